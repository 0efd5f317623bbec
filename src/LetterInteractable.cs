/*
 * Reading the letter pauses the player, plays the letter sound and opens the closeup through
 * UiManager; the parent letter node is then freed, so this works once.
 */
using Godot;

public class LetterInteractable : Interactable
{
    UiManager uiManager;
    public override void _Ready()
    {
        base._Ready();
        interactMessage = "Read letter";
        uiManager = GetNode<UiManager>("/root/UiManager");
    }

    public override void onInteract()
    {
        storyState.pausePlayer(true);
        storyState.getAudioManager().play("letter");
        uiManager.showLetterCloseup();
        GetParent().QueueFree();
    }
}
