/*
 * Ends the ghost fight while the player is paused and advancement is blocked. It fades out, stops
 * the attack on the player, plays and later fades a punch sound, and fades the ambient track. It
 * then moves the player to a fixed pose, fades the screen in, brings the background music back to
 * volume -15 and moves on.
 */
using Godot;
using System;

public class GhostDeadStory : StoryPoint
{
    public GhostDeadStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			pausePlayer();
			blockAdvancement(true);
			msg("");
			await waitFor(2);
			fadeOut();
			await waitFor(1.5f);
			storyState.getState().bedroom.player.stopGhostAttack();
			await waitFor(2);
			storyState.getAudioManager().play("punch");
			await waitFor(12);
			storyState.getAudioManager().fadeOut("punch");
			await waitFor(1.5f);
			storyState.getAudioManager().fadeOut("infra");
            storyState.getState().bedroom.player.Translation = new Vector3(1.397992f, 2.2415f, 5.246479f);
			storyState.getState().bedroom.player.RotationDegrees = new Vector3(0, -158.1642f, 0);
			await waitFor(1);
			fadeIn();
			storyState.getAudioManager().fadeInToVolume("bgm", -15);
			storyState.nextStory();
        } else {
			msg("");
		}
    }
}
