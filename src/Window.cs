/*
 * Wraps the window's open and close animations; WindowInteractable calls closeWindow at story
 * index 7.
 */
using Godot;

public class Window : Spatial
{
    AnimationPlayer animationPlayer;
    public override void _Ready()
    {
        animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
    }

    public void openWindow()
    {
        animationPlayer.Play("open");
    }

    public void closeWindow()
    {
        animationPlayer.Play("close");

    }
}
