/*
 * Three blocked steps build the scene: a remark after five seconds, then a prompt after 4.5
 * seconds. The third brings thunder, a fade-in, returned control, rain audio and visuals, and a
 * hint to close the window. Each step unblocks once its text is shown, and the fourth advance
 * moves on.
 */
using Godot;
using System;

public class InfraStory : StoryPoint
{
    public InfraStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			pausePlayer();
			blockAdvancement(true);
			await waitFor(5);
			msg("What a strange sound...");
			blockAdvancement(false);
        } else if (advancement == 2) {
			blockAdvancement(true);
			msg("");
			await waitFor(3);
			await waitFor(1.5f);
			msg("Listen closely...");
			blockAdvancement(false);
		} else if (advancement == 3) {
			msg("");
			blockAdvancement(true);
			await waitFor(4);
			storyState.getUiManager().playThunder();
			fadeIn();
			await waitFor(1.5f);
			unpausePlayer();
			storyState.getAudioManager().fadeIn("rain");
			storyState.getState().bedroom.startRain();
			await waitFor(2);
			msg("I should close the window");
			blockAdvancement(false);
		} else if (advancement == 4) {
			msg("");

            storyState.nextStory();
		} else {
            msg("");
        }
    }
}
