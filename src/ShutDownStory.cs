/*
 * Seven advances: the first fades in the "scareReveal" track, and each of the first six shows one
 * line. The seventh moves to the next story point. Advancement is never blocked here, so each
 * press steps one branch.
 */
using Godot;

public class ShutDownStory : StoryPoint
{
    public ShutDownStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			storyState.getAudioManager().fadeIn("scareReveal");
            msg("The buttons are not working");
        } else if (advancement == 2) {
			msg("It doesn't stop!");
		} else if (advancement == 3) {
			msg("I can't even pull out the cable");
		} else if (advancement == 4) {
			msg("What is happening?!");
		} else if (advancement == 5) {
			msg("Alright");
		} else if (advancement == 6) {
			msg("I should have a hammer around here somewhere");
		} else if (advancement == 7) {
            storyState.nextStory();
		} else {
			msg("");
		}
    }
}
