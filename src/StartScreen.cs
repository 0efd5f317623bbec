/*
 * Start menu: wires the start and exit buttons, fades in the menu track, frees the cursor and goes
 * fullscreen. Starting resets audio and StoryState, loads the game screen and fades the menu music
 * out.
 */
using Godot;

public class StartScreen : Control
{
    // Called when the node enters the scene tree for the first time.
    private StoryState storyState;
    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");

        GetNode<Button>("./StartButton").Connect("pressed", this, "onStart");
        GetNode<Button>("./ExitButton").Connect("pressed", this, "onExit");

        storyState.getAudioManager().fadeInToVolume("menu", -8);
		Input.SetMouseMode(Input.MouseMode.Visible);
	OS.WindowFullscreen = true;
    }

    public void onStart() {
        storyState.getAudioManager().init();
		storyState.getAudioManager().play("typewriter");
        // This rebuilds every story point, so a replay starts from the intro with notes cleared.
        storyState.init();
        GetTree().ChangeScene("res://scenes/screen/Screen.tscn");
        storyState.getAudioManager().fadeOut("menu");
    }

    public void onExit() {
        GetTree().Quit();
    }
}
