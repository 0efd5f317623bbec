/*
 * On the first advance, pauses the player and blocks advancement. A second later it turns the
 * player toward the door, shows the ghost and bangs the door open. Two seconds after that the
 * ghost starts its attack with a scare sound.
 */
using Godot;

public class GhostAttackStory : StoryPoint
{
    public GhostAttackStory(StoryState storyState) : base(storyState) {

    }

    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			pausePlayer();
			msg("");
			await waitFor(1);
			var bedroom = storyState.getState().bedroom;
			bedroom.player.LookAt(bedroom.door.GlobalTransform.origin, Vector3.Up);
         	bedroom.ghostInRoom.Show();
			bedroom.door.doorBangOpen();
			await waitFor(2);
			bedroom.ghostInRoom.startAttack();
			storyState.getAudioManager().play("slightJumpscare");
        } else {
			msg("");
		}
    }
}
