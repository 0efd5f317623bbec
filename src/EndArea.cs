/*
 * Calls nextStory once when the Player body enters while the area is visible, then removes the
 * area.
 */
using Godot;

public class EndArea : Area
{
	StoryState storyState;
	bool activated = false;
	public override void _Ready()
	{
		storyState = GetNode<StoryState>("/root/StoryState");
		Connect("body_entered", this, "onBodyEntered");
	}

	public void onBodyEntered(Node body)
	{
		if (Visible)
		{
			// activated blocks a second call if another body enters before QueueFree takes effect.
			if (body is Player && !activated)
			{
				activated = true;
				storyState.nextStory();
				QueueFree();
			}
		}
	}
}
