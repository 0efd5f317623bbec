/*
 * Toggles the closet open or shut once Closet.canOpen is true, with a prompt matching its current
 * state; while canOpen is false it shows nothing and ignores input.
 */
using Godot;


public class ClosetInteractable : Interactable
{

    Closet closet;

    public override void _Ready()
    {
        base._Ready();
        interactMessage = "";
        // This node must be a direct child of the Closet, or GetParent<Closet> fails.
        closet = GetParent<Closet>();
    }

    public override void onView()
    {
        if (closet.canOpen)
        {
            if (closet.opened)
            {
                interactMessage = "Close closet";
            }
            else
            {
                interactMessage = "Open closet";
            }
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (closet.canOpen)
        {
            if (closet.opened)
            {
                closet.close();
            }
            else
            {
                closet.open();
                // Only an opening at index 9 calls nextStory; openings at other indices just
                // animate.
                if (storyState.storyIndex == 9)
                {
                    storyState.nextStory();
                }
            }
        }
    }
}
