/*
 * Switches its OmniLight by visibility; isLightOn reports that visibility, which
 * NightLightInteractable uses to offer "Turn back on".
 */
using Godot;

public class NightLight : Spatial
{
    OmniLight light;
    AudioManager audioManager;
    public override void _Ready()
    {
        light = GetNode<OmniLight>("./Light");
    }

    public void lightOn()
    {
        light.Show();
    }

    public void lightOff()
    {
        light.Hide();
    }

    public bool isLightOn()
    {
        return light.Visible;
    }
}
