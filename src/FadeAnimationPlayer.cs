using Godot;
using System;

/// <summary>
/// Plays the fadeIn or fadeOut animation when StoryState emits fade.
/// </summary>
public class FadeAnimationPlayer : AnimationPlayer
{
    // Called when the node enters the scene tree for the first time.
    private StoryState storyState;
    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");
        storyState.Connect("fade", this, "onFade");
    }

    public void onFade(Boolean fadeIn) {
        if (fadeIn) {
            Play("fadeIn");
        } else {
            Play("fadeOut");
        }
    }
}
