/*
 * Makes the bed usable only at story index 13: the prompt reads "Lie down" there, and interacting
 * fades out and calls nextStory; at any other index the prompt is blank and input is ignored.
 */
using Godot;


public class BedInteractable : Interactable
{
    public override void onView()
    {
        if (storyState.storyIndex == 13)
        {
            interactMessage = "Lie down";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 13)
        {
            storyState.fadeOut();
            storyState.nextStory();
        }
    }
}
