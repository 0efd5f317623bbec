/*
 * Offers "Check" on deadGf only at story index 24, where interacting calls nextStory; Bedroom
 * makes this node visible when index 24 is entered.
 */
using Godot;

public class DeadGfInteractable : Interactable
{
    public override void _Ready()
    {
        base._Ready();
        interactMessage = "";
    }

    public override void onView()
    {
        if (storyState.storyIndex == 24)
        {
            interactMessage = "Check";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 24)
        {
            storyState.nextStory();
        }
    }
}
