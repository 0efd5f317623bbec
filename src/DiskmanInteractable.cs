/*
 * Drives the Diskman through a fixed sequence: each story index gives its own prompt and action,
 * and each action ends with nextStory, so the next interaction gets the next step. Indices 2 to 5
 * open it, insert the CD, close it while fading out bgm, then start playback with infra fading in.
 * Index 12 stops infra, 14 only advances, and 17 fades the screen and advances.
 */
using Godot;


public class DiskmanInteractable : Interactable
{
    Diskman diskman;

    AudioManager audioManager;
    public override void _Ready()
    {
        base._Ready();
        audioManager = GetNode<AudioManager>("/root/AudioManager");
        interactMessage = "";
        diskman = GetParent<Diskman>();
    }

    public override void onView()
    {
        if (storyState.storyIndex == 2)
        {
            interactMessage = "Open Diskman";
        }
        else if (storyState.storyIndex == 3)
        {
            interactMessage = "Put CD in";
        }
        else if (storyState.storyIndex == 4)
        {
            interactMessage = "Close Diskman";
        }
        else if (storyState.storyIndex == 5)
        {
            interactMessage = "Play Diskman";
        }
        else if (storyState.storyIndex == 12 || storyState.storyIndex == 14)
        {
            interactMessage = "Stop Playback";
        }
        else if (storyState.storyIndex == 17)
        {
            interactMessage = "Destroy Diskman";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 2)
        {
            diskman.openPlayer();
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 3)
        {
            diskman.cdIn();
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 4)
        {
            // bgm fades for one second, then stops with its volume restored.
            storyState.getAudioManager().fadeOut("bgm");
            diskman.closePlayer();
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 5)
        {
            audioManager.play("diskmanPlay");
            // infra fades in to 0 dB, which matches its registered volume.
            audioManager.fadeIn("infra");
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 12)
        {
            audioManager.play("diskmanPlay");
            audioManager.stop("infra");
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 14)
        {
            // At 14 nothing is played or stopped here; only nextStory is called.
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 17)
        {
            storyState.fadeOut();
            storyState.nextStory();
        }
    }
}
