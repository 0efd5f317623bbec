using Godot;

public class GhostAttackStory : StoryPoint
{
    public GhostAttackStory(StoryState storyState) : base(storyState) {

    }

    /// <summary>
    /// These waitFor calls are not awaited, so every step here runs in the same frame with no
    /// pauses.
    /// </summary>
    public async override void actStory() {
        if (advancement == 1) {
			blockAdvancement(true);
			pausePlayer();
			msg("");
			waitFor(1);
			var bedroom = storyState.getState().bedroom;
			// The player is turned toward the door before the ghost appears.
			bedroom.player.LookAt(bedroom.door.GlobalTransform.origin, Vector3.Up);
         	bedroom.ghostInRoom.Show();
			bedroom.door.doorBangOpen();
			waitFor(2);
			bedroom.ghostInRoom.startAttack();
			storyState.getAudioManager().play("slightJumpscare");
        } else {
			msg("");
		}
    }
}
