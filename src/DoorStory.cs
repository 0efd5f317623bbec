/*
 * Blocks advancement and, forty-five seconds later, makes the bedroom's Door node creak open;
 * later advances only clear the message.
 */
using Godot;
using System;

public class DoorStory : StoryPoint
{
    public DoorStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			msg("");
			blockAdvancement(true);
			await waitFor(45);
			storyState.getState().bedroom.GetNode<Door>("./Door").creakOpen();
        } else {
			msg("");
		}
    }
}
