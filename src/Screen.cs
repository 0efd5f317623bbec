using Godot;

/// <summary>
/// Entering the play scene restarts the story from its first point.
/// </summary>
public class Screen : ViewportContainer
{
    // Called when the node enters the scene tree for the first time.
    private StoryState storyState;
    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");
        storyState.goToStory(0);
    }
}
