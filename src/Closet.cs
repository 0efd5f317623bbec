/*
 * Plays the closet's open and close animations and keeps the opened flag that ClosetInteractable
 * reads to pick its prompt; canOpen is set from outside. On ready it registers its 3D audio player
 * with AudioManager under "closetBang".
 */
using Godot;

public class Closet : Spatial
{
    AnimationPlayer animationPlayer;

    public bool canOpen = false;
    public bool opened = false;

    public override void _Ready()
    {
        animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
        GetNode<AudioManager>("/root/AudioManager").addPlayer3dPlayer("closetBang", GetNode<AudioStreamPlayer3D>("./AudioStreamPlayer3D"));
    }

    public void open()
    {
        opened = true;
        animationPlayer.Play("open");
    }

    public void close()
    {
        opened = false;
        animationPlayer.Play("close");
    }

    public void closeQuick()
    {
        opened = false;
        animationPlayer.Play("closeQuick");
    }
}
