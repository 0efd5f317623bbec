/*
 * Base class for objects the player can act on. Subclasses set interactMessage, often per story
 * index in an onView override that then calls base.onView, and put their action in onInteract. The
 * parent and this node must both be visible for the prompt to show, for checkAndInteract to act
 * and for the Area's collision shape to stay enabled.
 */
using Godot;

public class Interactable : Spatial
{
    protected StoryState storyState;
    protected string interactMessage;
    protected Spatial parent;

    protected CollisionShape collisionShape;

    public override void _Ready()
    {
        collisionShape = GetNode<CollisionShape>("./Area/CollisionShape");
        storyState = GetNode<StoryState>("/root/StoryState");
        parent = GetParent<Spatial>();
    }

    public virtual void onView()
    {
        if (parent.Visible && this.Visible)
        {
            if (interactMessage != "")
            {
                // The message is centered and followed by a pulsing [E] hint in BBCode; an empty
                // message clears the prompt instead.
                storyState.showInteractableMessage("[center]" + interactMessage + "  [pulse alpha=0.0 height=0.0 freq=4.0][E][/pulse][/center]");
            }
            else
            {
                storyState.showInteractableMessage("");
            }
        }
    }

    public void checkAndInteract()
    {
        if (parent.Visible && this.Visible)
        {
            onInteract();
        }
    }

    public virtual void onInteract()
    {

    }

    public override void _PhysicsProcess(float delta)
    {
        // Checked every physics frame, so hiding the parent disables the collision shape on the
        // next frame.
        if (parent.Visible && this.Visible)
        {
            collisionShape.Disabled = false;
        }
        else
        {
            collisionShape.Disabled = true;
        }
    }
}
