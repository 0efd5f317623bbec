/*
 * Wraps the Diskman's AnimationPlayer with one method per animation (open, cdIn, close), which
 * DiskmanInteractable calls in story order.
 */
using Godot;

public class Diskman : Spatial
{
    AnimationPlayer animationPlayer;


    public override void _Ready()
    {
        animationPlayer = GetNode<AnimationPlayer>("./AnimationPlayer");
    }

    public void openPlayer()
    {
        animationPlayer.Play("open");
    }

    public void cdIn()
    {
        animationPlayer.Play("cdIn");
    }

    public void closePlayer()
    {
        animationPlayer.Play("close");
    }
}
