/*
 * The first advance plays the unpack sound with the player paused and advancement blocked. It
 * fades in after three seconds and returns control a second later.
 */
using Godot;
using System;

public class UnpackingStory : StoryPoint
{
    public UnpackingStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			storyState.getAudioManager().play("unpack");
			blockAdvancement(true);
			pausePlayer();
			await waitFor(3);
			fadeIn();
			await waitFor(1);
			unpausePlayer();
        } else {
			msg("");
		}
    }
}
