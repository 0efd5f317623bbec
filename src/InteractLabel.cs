using Godot;
using System;

/// <summary>
/// Shows the current interaction prompt; it is cleared at startup before the signal is connected.
/// </summary>
public class InteractLabel : RichTextLabel
{
    // Called when the node enters the scene tree for the first time.
    private StoryState storyState;
    public override void _Ready()
    {
        BbcodeText = "";
        storyState = GetNode<StoryState>("/root/StoryState");
        storyState.Connect("newInteractableMessage", this, "onNewInteractableMessage");
    }

    public void onNewInteractableMessage(String message) {
        BbcodeText = message;
    }
}
