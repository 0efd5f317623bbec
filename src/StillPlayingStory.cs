/*
 * The first advance pauses and blocks, then after two seconds swaps the diskman for its destroyed
 * version with a hammer sound. After two more seconds it fades in the screen, and after two more
 * it fades in "scareReveal" and shows an exclamation. The second advance returns control and moves
 * on.
 */
using Godot;
using System;

public class StillPlayingStory : StoryPoint
{
    public StillPlayingStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			pausePlayer();
			msg("");
			blockAdvancement(true);
			await waitFor(2);
			storyState.getState().bedroom.diskman.Hide();
			storyState.getState().bedroom.destroyedDiskman.Show();
			storyState.getAudioManager().play("hammerDiskman");
			await waitFor(2);
			fadeIn();
			await waitFor(2);
			storyState.getAudioManager().fadeIn("scareReveal");
			msg("What? How? It's still playing!");
			blockAdvancement(false);
        } else if (advancement == 2) {
			unpausePlayer();
			storyState.nextStory();
		} else {
			msg("");
		}
    }
}
