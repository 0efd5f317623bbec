/*
 * Plays the thunder animation on its AnimationPlayer each time play is called.
 */
using Godot;

public class Thunder : Control
{
    AnimationPlayer animationPlayer;
    public override void _Ready()
    {
        animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
    }

    public void play()
    {
        animationPlayer.Play("thunder");
    }
}
