/*
 * A filler point: its first advance blocks further advancement and clears the message, so moving
 * on relies on nextStory or goToStory.
 */
using Godot;

public class EmptyStory : StoryPoint
{
    public EmptyStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        blockAdvancement(true);
		msg("");
    }
}
