/*
 * The first advance places the player at a fixed pose and reveals the noose. It then flashes the
 * ghost at the noose and then at the window, each for one second with its own sound. Control
 * returns after the window scare, and two seconds later a sound plays and the story moves on by
 * itself.
 */
using Godot;
using System;

public class HangmanStory : StoryPoint
{
    public HangmanStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			pausePlayer();
			blockAdvancement(true);
			msg("");
			var bedroom = storyState.getState().bedroom;
			bedroom.player.Translation = new Vector3(0.6123569f, 2.2415f, 0.7410001f);
			bedroom.player.RotationDegrees = new Vector3(0, -20.83872f, 0);
			await waitFor(1.5f);
        	bedroom.noose.Show();
			await waitFor(2);
			bedroom.ghostAtNoose.Show();
			storyState.getAudioManager().play("seeGhost");
			await waitFor(1);
			bedroom.ghostAtNoose.Hide();
			await waitFor(2);
			bedroom.ghostAtWindow.Show();
			storyState.getAudioManager().play("bigJumpscare");

			await waitFor(1);
			bedroom.ghostAtWindow.Hide();
			blockAdvancement(false);
			unpausePlayer();
			await waitFor(2);
			storyState.getAudioManager().play("postscare");
			storyState.nextStory();
        } else {
			msg("");
		}
    }
}
