/*
 * The first advance stops walking and sets a fixed pose. It hides the ghost at the tree two
 * seconds later, restores walking after two more, and after five more unblocks with a line. The
 * second advance shows another line, and the third moves to the next story point.
 */
using Godot;
using System;

public class PictureScareStory : StoryPoint
{
    public PictureScareStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			msg("");
			blockAdvancement(true);
			playerCanNotWalk();
			storyState.getState().bedroom.player.Translation = new Vector3(0.6123569f, 2.2415f, 0.7410001f);
			storyState.getState().bedroom.player.RotationDegrees = new Vector3(0, -20.83872f, 0);
			await waitFor(2);

			storyState.getState().bedroom.ghostAtTree.Hide();
			await waitFor(2);
			playerCanWalk();
			await waitFor(5);
			blockAdvancement(false);
			msg("Ok. That's enough.");
        } else if (advancement == 2) {
			msg("I'm gonna turn this thing off!");
		} else if (advancement == 3) {
			storyState.nextStory();
		} else {
            msg("");
		}
    }
}
