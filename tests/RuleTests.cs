/*
 * Drives the game through Session's recorded playthrough and host commands, then checks the shown
 * label text and the StoryState fields to pin down when dialogue and interactables respond.
 */
using Godot;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void DialogueIgnoresPressesWhileBlockedAndWithinASecond()
    {
        var session = new Session();
        session.Run("click StartButton", "wait 1", "press advanceDialog", "wait 3.1");
        Assert.Equal("...Finally back home.", session.Text("UI/MessageLabel"));
        // The second press comes half a second after the accepted one, inside a second, so only
        // the first advances the line.
        session.Run("wait 1", "press advanceDialog", "wait 0.5", "press advanceDialog");
        Assert.Equal("I received this package today.", session.Text("UI/MessageLabel"));
        // Another half second brings the gap since the accepted press to one second, so this press
        // counts.
        session.Run("wait 0.5", "press advanceDialog");
        Assert.Equal("Let's see...", session.Text("UI/MessageLabel"));
    }

    [Fact]
    public void InteractablesActOnlyAtTheirStepsWhileShownAndTheDoorOnlyOnceOpen()
    {
        var session = new Session();
        session.PlayBefore("look Note1");
        // Note2 comes later in the playthrough, so here interacting with it neither prompts nor
        // records a note.
        session.Run("look Note2", "press interact");
        Assert.Equal("", session.Text("UI/InteractLabel"));
        Assert.Empty(session.Story.notesFound);

        session.PlayBefore("look Window");
        Assert.Equal(7, session.Story.storyIndex);
        session.Run("look Diskman", "press interact");
        Assert.Equal("", session.Text("UI/InteractLabel"));
        Assert.Equal(7, session.Story.storyIndex);

        session.PlayBefore("wait 45");
        var door = session.Get<AnimationPlayer>("Bedroom/Door/AnimationPlayer");
        // Poll in half-second steps until the door's opening animation is playing.
        while (door.CurrentAnimation != "creakOpen")
        {
            session.Run("wait 0.5");
        }
        // While it still plays, the door gives no prompt and leaves storyIndex at 8.
        session.Run("look Door", "press interact");
        Assert.Equal("", session.Text("UI/InteractLabel"));
        Assert.Equal(8, session.Story.storyIndex);
        session.Run("wait 1", "look Door");
        Assert.Equal("Close door", session.Text("UI/InteractLabel"));
        session.Run("press interact");
        Assert.Equal(9, session.Story.storyIndex);
    }
}
