/*
 * Plays the door's animations and keeps the open flag that DoorInteractable checks before offering
 * to close it.
 */
using Godot;
using System;

public class Door : Spatial
{
	AnimationPlayer animationPlayer;

	public bool open = false;

	public override void _Ready()
	{
		animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
	}

	public async void creakOpen()
	{
		animationPlayer.Play("creakOpen");
		// open becomes true only after creakOpen finishes, so the close prompt cannot appear
		// mid-swing; creakClose and doorBangOpen set the flag at once.
		await ToSignal(animationPlayer, "animation_finished");
		open = true;
	}

	public void creakClose()
	{
		animationPlayer.Play("creakClose");
		open = false;
	}

	public void doorBangOpen()
	{
		animationPlayer.Play("bangopen");
		open = true;
	}

	public void close()
	{
		animationPlayer.Play("close");
	}
}
