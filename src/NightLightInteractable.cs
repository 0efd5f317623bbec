/*
 * Offers to turn the night light back on whenever it is off, at any story index; interacting plays
 * the lightswitch sound and shows the light. Bedroom switches it off when index 8 is entered.
 */
using Godot;

public class NightLightInteractable : Interactable
{
    NightLight light;

    public override void _Ready()
    {
        base._Ready();
        light = GetParent<NightLight>();
        interactMessage = "";
    }

    public override void onView()
    {
        if (!light.isLightOn())
        {
            interactMessage = "Turn back on";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (!light.isLightOn())
        {
            storyState.getAudioManager().play("lightswitch");
            light.lightOn();
        }
    }
}
