/*
 * Shows a note's text centered in a RichTextLabel, pausing the player and playing noteFound; after
 * one second the interact action hides it and unpauses. Unlike LetterCloseup, closing does not
 * call nextStory.
 */
using Godot;
using System;

public class NoteCloseup : Control
{
    RichTextLabel textLabel;

    AudioManager audioManager;


    bool closeable = false;
    StoryState storyState;

    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");
        audioManager = GetNode<AudioManager>("/root/AudioManager");
        textLabel = GetNode<RichTextLabel>("./RichTextLabel");
        Hide();
    }

    public async void show(string text)
    {
        storyState.pausePlayer(true);
        audioManager.play("noteFound");
        textLabel.BbcodeText = "[center]" + text + "[/center]";
        Show();
        // Waiting a second keeps an early press of interact from closing the note.
        await ToSignal(GetTree().CreateTimer(1), "timeout");
        closeable = true;
    }

    public override void _PhysicsProcess(float delta)
    {
        if (closeable && Input.IsActionJustPressed("interact"))
        {
            storyState.pausePlayer(false);
            Hide();
            closeable = false;
        }
    }
}
