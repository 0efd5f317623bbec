/*
 * Holds the bedroom that story points reach through getState, and the mouse sensitivity Player
 * reads. "escape" toggles fullscreen and captures the cursor when entering it; "fullscreen"
 * toggles without touching the cursor.
 */
using Godot;

public class State : Node
{
    public Bedroom bedroom;
    public float mouseSensitivity = 6;
    public override void _PhysicsProcess(float delta)
    {
        if (Input.IsActionJustPressed("escape")) {
            OS.WindowFullscreen = !OS.WindowFullscreen;
            if (OS.WindowFullscreen) {
                Input.SetMouseMode(Input.MouseMode.Captured);
            }
            else {
                Input.SetMouseMode(Input.MouseMode.Visible);
            }
        }
        if (Input.IsActionJustPressed("fullscreen")) {
            OS.WindowFullscreen = !OS.WindowFullscreen;
        }
    }
}
