/*
 * Holds the text shown when this note is picked up, set per instance through the editor export.
 */
using Godot;

public class Note : Spatial
{
    public override void _Ready()
    {

    }
    [Export]
    public string noteText = "";
}
