/*
 * Runs the closing dialogue. The first advance fades out, takes the hammer away, places the player
 * at a fixed pose and fades back in before the first line. Advances two through nine each show one
 * more line. The tenth fades out the screen and background music, plays the "infra" track briefly
 * and loads the end screen.
 */
using Godot;
using System;

public class DeadGfStory : StoryPoint
{
    public DeadGfStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			msg("");
			pausePlayer();
			fadeOut();
			await waitFor(1.5f);
		 	// The hammer and pose change after fadeOut and a 1.5 second wait but before fadeIn, so
		 	// they happen during the fade.
		 	storyState.getState().bedroom.player.setHasHammer(false);
		 	storyState.getState().bedroom.player.Translation = new Vector3(1.750127f, 2.2415f, 10.0446f);
		 	storyState.getState().bedroom.player.RotationDegrees = new Vector3(0, 178.25f, 0);
		 	fadeIn();
			await waitFor(2.5f);
			msg("Sarah?");
			blockAdvancement(false);
			pausePlayer();
        } else if (advancement == 2) {
			// Each dialogue branch pauses again because advance() unpauses the player just before
			// it calls actStory.
			pausePlayer();
			msg("Sarah!");
		} else if (advancement == 3) {
			pausePlayer();
			msg("Is she...?");
		} else if (advancement == 4) {
			pausePlayer();
			msg("She is......");
		}  else if (advancement == 5) {
			pausePlayer();
			msg("I...");
		}
		  else if (advancement == 6) {
			pausePlayer();
			msg("I didn't");
		}
		else if (advancement == 7) {
			pausePlayer();
			msg("I thought it was......");
		}
		else if (advancement == 8) {
			pausePlayer();
			msg("What...");
		} else if (advancement == 9) {
			pausePlayer();
			msg("What... have I done?");
		} else if (advancement == 10) {
			// Three, three and one second pass here, so the end screen loads seven seconds after
			// this step starts.
			msg("");
			pausePlayer();
			fadeOut();
			storyState.getAudioManager().fadeOut("bgm");
			await waitFor(3);
			storyState.getAudioManager().fadeIn("infra");
			await waitFor(3);
			storyState.getAudioManager().fadeOut("infra");
			await waitFor(1);
			storyState.goToEnd();
		}
    }
}
