/*
 * Opening the package works only at index 0: it pauses the player, fades out, waits one second and
 * calls nextStory. Bedroom hides the package at index 1.
 */
using Godot;
using System;


public class PackageInteractable : Interactable
{
    public override void _Ready()
    {
        base._Ready();
        interactMessage = "Open package";
    }

    public override void onInteract()
    {
        if(storyState.storyIndex == 0)
        {
            interact();
        }
    }

    public async void interact()
    {
        storyState.pausePlayer(true);
		storyState.fadeOut();
        await storyState.waitFor(1);
        storyState.nextStory();
    }
}
