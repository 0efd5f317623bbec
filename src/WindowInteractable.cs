/*
 * Handles the window at three story indices: at 7 it closes the window and fades out the rain
 * sound, and at 10 and 19 it offers "Look outside". Each of these actions calls nextStory.
 */
using Godot;

public class WindowInteractable : Interactable
{

    Window window;
    AudioManager audioManager;

    public override void _Ready()
    {
        base._Ready();
        interactMessage = "";
        window = GetParent<Window>();
        audioManager = GetNode<AudioManager>("/root/AudioManager");
    }

    public override void onView()
    {
        if (storyState.storyIndex == 7)
        {
            interactMessage = "Close window";
        }
        else if (storyState.storyIndex == 10 || storyState.storyIndex == 19)
        {
            interactMessage = "Look outside";
        }
        else
        {
            interactMessage = "";
        }
        base.onView();
    }

    public override void onInteract()
    {
        if (storyState.storyIndex == 7)
        {
            window.closeWindow();
            audioManager.fadeOut("rain");
            storyState.nextStory();
        }
        else if (storyState.storyIndex == 10 || storyState.storyIndex == 19)
        {
            // Only index 10 plays seeGhost; at 19 looking out only calls nextStory. Bedroom shows
            // ghostAtTree at 10 and nooseWriting at 19.
            if (storyState.storyIndex == 10)
            {
                audioManager.play("seeGhost");
            }
            storyState.nextStory();
        }
    }
}
