/*
 * Two seconds in, fades in the background music to volume -15 and the screen, then shows the first
 * line two seconds later and unblocks. The next two advances show further lines.
 */
using Godot;
using System;

public class IntroStory : StoryPoint
{
    public IntroStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			await waitFor(2);
			storyState.getAudioManager().fadeInToVolume("bgm", -15);
			fadeIn();
			await waitFor(2);
            msg("...Finally back home.");
			blockAdvancement(false);
        } else if (advancement == 2) {
			msg("I received this package today.");
		} else if (advancement == 3) {
			msg("Let's see...");
		} else {
            msg("");
		}
    }
}
