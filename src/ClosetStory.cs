/*
 * Blocks advancement and turns the night light off after fifteen seconds. Fifteen seconds after
 * that it plays a positional bang and sets the closet's canOpen flag. Advancement is never
 * unblocked here, so leaving this point relies on nextStory or goToStory.
 */
using Godot;
using System;

public class ClosetStory : StoryPoint
{
    public ClosetStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			msg("");
            await waitFor(15);
			storyState.getState().bedroom.nightLight.lightOff();
            await waitFor(15);
            storyState.getAudioManager().play3d("closetBang");
            storyState.getState().bedroom.GetNode<Closet>("./Closet").canOpen = true;
        } else {
			msg("");
		}
    }
}
