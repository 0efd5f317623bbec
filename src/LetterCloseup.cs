/*
 * Full-screen letter view: show pauses the player, and after one second the interact action can
 * close it, which plays the letter sound, unpauses and calls nextStory.
 */
using Godot;
using System;

public class LetterCloseup : Control
{
	bool closeable = false;

	StoryState storyState;
	public override void _Ready()
	{
		Hide();
		storyState = GetNode<StoryState>("/root/StoryState");
	}

	public async void show()
	{
		storyState.pausePlayer(true);
		Show();
		// Until this delay ends, closeable is false and presses of interact are ignored.
		await ToSignal(GetTree().CreateTimer(1), "timeout");
		closeable = true;
	}

	public override void _PhysicsProcess(float delta)
	{
		if (closeable && Input.IsActionJustPressed("interact"))
		{
			Hide();
			storyState.getAudioManager().play("letter");
			closeable = false;
			storyState.pausePlayer(false);
			storyState.nextStory();
		}
	}
}
