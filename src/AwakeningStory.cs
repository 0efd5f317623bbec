/*
 * On the first advance, closes the closet instantly and fades in the "infra" track. Six seconds
 * later it sets the player to a fixed pose, fades the screen in and plays a scare sound.
 * Advancement stays blocked until three seconds after control returns, and later advances clear
 * the message.
 */
using Godot;
using System;

public class AwakeningStory : StoryPoint
{
    public AwakeningStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
            pausePlayer();
			blockAdvancement(true);
			msg("");
            storyState.getState().bedroom.closet.closeQuick();
			await waitFor(3);
			storyState.getAudioManager().fadeIn("infra");
            await waitFor(3);
            storyState.getState().bedroom.player.Translation = new Vector3(11.167f, 2.738f, 8.729f);
			storyState.getState().bedroom.player.RotationDegrees = new Vector3(0, 93.057f, 0);
            fadeIn();
            await waitFor(1);
            storyState.getAudioManager().play("slightJumpscare");
            unpausePlayer();
            await waitFor(3);
			blockAdvancement(false);
        } else {
            msg("");
        }
    }
}
