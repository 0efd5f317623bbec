/*
 * When ready, hands itself to the node at /root/UiManager.
 */
using Godot;

public class UI : Godot.Control
{
    public override void _Ready()
    {
        GetNode<UiManager>("/root/UiManager").init(this);
    }
}
