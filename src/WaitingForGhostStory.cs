/*
 * Blocks advancement and, fifteen seconds later, shows the bedroom's end area; later advances
 * clear the message.
 */
using Godot;
using System;

public class WaitingForGhostStory : StoryPoint
{
    public WaitingForGhostStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			msg("");
			await waitFor(15);
			storyState.getState().bedroom.endArea.Show();
        } else {
			msg("");
		}
    }
}
