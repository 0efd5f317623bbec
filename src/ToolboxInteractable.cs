/*
 * Only at story index 16, checking the toolbox gives the player the hammer, plays the toolbox
 * sound and calls nextStory; Bedroom removes the hammer again at index 0.
 */
using Godot;


public class ToolboxInteractable : Interactable
{

    public override void _Ready()
    {
        base._Ready();
        interactMessage = "";
    }

    public override void onView()
    {
        if (storyState.storyIndex == 16)
        {
            interactMessage = "Check toolbox";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 16)
        {
            storyState.getState().bedroom.player.setHasHammer(true);
            storyState.getAudioManager().play("toolbox");
            storyState.nextStory();
        }
    }
}
