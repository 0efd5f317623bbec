/*
 * Lets the player close the door only at story index 8 and only while Door.open is true, playing
 * creakClose and calling nextStory.
 */
using Godot;

public class DoorInteractable : Interactable
{

    Door door;

    public override void _Ready()
    {
        base._Ready();
        // The Door is the grandparent, so this node must sit one level below it; the base class's
        // parent is that middle node.
        door = GetParent().GetParent<Door>();
    }

    public override void onView()
    {
        if (storyState.storyIndex == 8 && door.open)
        {
            interactMessage = "Close door";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 8 && door.open)
        {
            door.creakClose();
            storyState.nextStory();
        }
    }
}
