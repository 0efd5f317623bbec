/*
 * The first advance clears the text and, with advancement blocked, shows a dizzy line six seconds
 * later. The second advance prompts the player to lie down, and any later one clears the message.
 */
using Godot;
using System;

public class BedStory : StoryPoint
{
    public BedStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
            msg("");
			blockAdvancement(true);
			await waitFor(6);
			msg("I feel so dizzy...");
			blockAdvancement(false);
        } else if (advancement == 2) {
			msg("I should lie down and rest for a moment");
		} else {
            msg("");
        }
    }
}
