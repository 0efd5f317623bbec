/*
 * Plays the game through the host, one typed command at a time, and checks the result against node
 * state, story state and the trace. The stubs print what would be drawn, played or opened instead
 * of doing it, so many asserts look for those traced words, such as "plays" or "open". Waits are
 * whole 1/60 s frames, so a time in a command such as "wait 4.1" stands for 246 frames. Input, OS
 * and SceneTree.Current are static in the stubs, so their values carry over from one session to
 * the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Godot;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the host.</summary>
public class JobTests
{
    /// <summary>
    /// Regex.Escape makes the dots in names like "walk1.wav" match literally; the count is of
    /// non-overlapping occurrences.
    /// </summary>
    static int count(string trace, string line) => Regex.Matches(trace, Regex.Escape(line)).Count;

    [Fact]
    public void StartMenuFadesInItsMusicAndStartsANewGameOrQuits()
    {
        var session = new Session();
        Assert.True(session.Sound("menu").Playing);
        Assert.Equal(Input.MouseMode.Visible, Input.GetMouseMode());
        Assert.True(OS.WindowFullscreen);
        // One second of frames is enough for the menu music to reach -8 dB.
        session.Run("wait 1");
        Assert.Equal(-8, session.Sound("menu").VolumeDb);
        // A note left from an earlier game, so the check after Start can show that starting clears
        // the list.
        session.Story.notesFound.Add("a note of an earlier game");
        session.Trace();

        session.Run("click StartButton");
        Assert.Contains("typewriter.ogg plays", session.Trace());
        Assert.IsType<Screen>(session.Scene);
        Assert.Empty(session.Story.notesFound);
        session.Run("wait 1");
        Assert.False(session.Sound("menu").Playing);

        session = new Session();
        session.Run("click ExitButton");
        Assert.True(session.Host.Tree.QuitRequested);
    }

    [Fact]
    public void DialogueTypesALineWithClicksPausesThePlayerAndMovesOn()
    {
        var session = new Session();
        // 4.1 s after Start, the first line is still being typed, so PercentVisible is below 1 and
        // the player is paused.
        session.Run("click StartButton", "wait 4.1");
        var label = session.Get<RichTextLabel>("UI/MessageLabel");
        Assert.Equal("...Finally back home.", session.Text("UI/MessageLabel"));
        Assert.True(label.PercentVisible < 1);
        Assert.True(session.Story.playerPaused);
        session.Trace();
        session.Run("wait 1");
        Assert.True(label.PercentVisible >= 1);
        // More than two typewriter sounds show that the line clicks as it types, not once per
        // line.
        Assert.True(count(session.Trace(), "typewriter.ogg plays") > 2);

        session.Run("press advanceDialog");
        Assert.Equal("I received this package today.", session.Text("UI/MessageLabel"));
    }

    [Fact]
    public void TheObjectInViewShowsItsPromptAndInteractUsesIt()
    {
        var session = new Session();
        session.PlayBefore("look Package");
        session.Run("look Package");
        Assert.Equal("Open package", session.Text("UI/InteractLabel"));
        // "look" with no name clears the aimed collider, and the prompt empties.
        session.Run("look");
        Assert.Equal("", session.Text("UI/InteractLabel"));
        session.Run("look Package", "press interact", "wait 1");
        Assert.Equal(1, session.Story.storyIndex);
    }

    [Fact]
    public void TheStoryRunsThroughAllItsPointsToTheEndScreen()
    {
        var session = new Session();
        var steps = new List<int>();
        // Expected visibility of bedroom nodes at chosen story steps. A step with no entry gets an
        // empty array from GetValueOrDefault and checks nothing.
        var room = new Dictionary<int, (string name, bool visible)[]>
        {
            [1] = new[] { ("Package", false), ("Diskman", true), ("Letter", true), ("Note1", true) },
            [10] = new[] { ("GhostAtTree", true) },
            [18] = new[] { ("Diskman", true) },
            [19] = new[] { ("Diskman", false), ("DestroyedDiskman", true), ("NooseOnTheTree", true) },
            [24] = new[] { ("DeadGf", true), ("NooseOnTheTree", false), ("Noose", false), ("GhostInRoom", false) },
        };
        session.PlayUntil(() =>
        {
            // A step is recorded only when storyIndex differs from the last one recorded on the
            // game screen. The final assert, 0 to 25, therefore proves every index is reached
            // once, in order, with none skipped.
            if (session.Scene is Screen && (steps.Count == 0 || steps[^1] != session.Story.storyIndex))
            {
                steps.Add(session.Story.storyIndex);
                foreach (var (name, visible) in room.GetValueOrDefault(steps[^1], new (string, bool)[0]))
                {
                    // The message names the node and the step, so a failure says which one was
                    // wrong.
                    Assert.True(session.Get<Spatial>("Bedroom/" + name).Visible == visible, name + " at step " + steps[^1]);
                }
            }
            return session.Scene is EndScreen;
        });
        Assert.Equal(Enumerable.Range(0, 26), steps);
    }

    [Fact]
    public void ANotePickedUpShowsItsTextPlaysItsSoundAndIsCounted()
    {
        var session = new Session();
        session.PlayBefore("look Note1");
        session.Trace();
        session.Run("look Note1", "press interact");
        var closeup = session.Get<Control>("UI/NoteCloseup");
        Assert.True(closeup.Visible);
        Assert.Equal("Note 1", session.Text("UI/NoteCloseup/RichTextLabel"));
        Assert.Contains("note_found.ogg plays", session.Trace());
        Assert.Equal(new[] { "Note 1" }, session.Story.notesFound);
        Assert.False(session.Get<Spatial>("Bedroom/Note1").Visible);
        // The closeup ignores interact at first; only a press after "wait 1" closes it and frees
        // the player.
        session.Run("press interact");
        Assert.True(closeup.Visible);
        session.Run("wait 1", "press interact");
        Assert.False(closeup.Visible);
        Assert.False(session.Story.playerPaused);
    }

    [Fact]
    public void TheLetterIsReadClosedAfterASecondAndGone()
    {
        var session = new Session();
        session.PlayBefore("look Letter");
        var letter = session.Get<Spatial>("Bedroom/Letter");
        session.Run("look Letter", "press interact");
        var closeup = session.Get<Control>("UI/LetterCloseup");
        Assert.True(closeup.Visible);
        session.Run("press interact");
        Assert.True(closeup.Visible);
        session.Run("wait 1", "press interact");
        Assert.False(closeup.Visible);
        Assert.Equal(2, session.Story.storyIndex);
        // The letter is out of the tree, not merely hidden.
        Assert.False(letter.IsInsideTree());
    }

    [Fact]
    public void TheNightLightOnceOffIsSwitchedBackOnWithAClick()
    {
        var session = new Session();
        session.PlayBefore("wait 45");
        var light = session.Get<Spatial>("Bedroom/NightLight/Light");
        Assert.False(light.Visible);
        session.Trace();
        session.Run("look NightLight");
        Assert.Equal("Turn back on", session.Text("UI/InteractLabel"));
        session.Run("press interact");
        Assert.True(light.Visible);
        Assert.Contains("lightswitch.ogg plays", session.Trace());
        // 0.1 s is six frames, after which the prompt is empty again.
        session.Run("wait 0.1");
        Assert.Equal("", session.Text("UI/InteractLabel"));
    }

    [Fact]
    public void TheClosetOpensOnlyOnceAllowedAndOpeningMovesStepNineOn()
    {
        var session = new Session();
        session.PlayBefore("wait 30");
        var closet = session.Get<Closet>("Bedroom/Closet");
        // At step 9 the closet is not yet allowed: interact leaves it shut and the step unchanged.
        session.Run("look Closet", "press interact");
        Assert.Equal("", session.Text("UI/InteractLabel"));
        Assert.False(closet.opened);
        Assert.Equal(9, session.Story.storyIndex);

        // Another 30 seconds, after which the prompt offers to open the closet.
        session.Run("wait 30", "look Closet");
        Assert.Equal("Open closet", session.Text("UI/InteractLabel"));
        session.Run("press interact");
        Assert.True(closet.opened);
        Assert.Equal(10, session.Story.storyIndex);
        session.Run("wait 1");
        Assert.Equal("Close closet", session.Text("UI/InteractLabel"));
        session.Run("press interact");
        // Closing the closet does not move the story on; the step stays at 10.
        Assert.False(closet.opened);
        Assert.Equal(10, session.Story.storyIndex);
    }

    [Fact]
    public void ThePlayerWalksSprintsAndLooksOnlyWhileFreeToMove()
    {
        var session = new Session();
        session.Run("click StartButton", "wait 4.1");
        var player = session.Get<Player>("Bedroom/Player");
        var head = session.Get<Spatial>("Bedroom/Player/Head");
        var start = player.Translation;
        // While the dialogue pauses the player, neither walking nor mouse motion changes the
        // player.
        session.Run("hold forward 1", "mouse 100 100");
        Assert.Equal(start, player.Translation);
        Assert.Equal(new Vector3(), player.RotationDegrees);

        session.PlayBefore("look Package");
        session.Trace();
        session.Run("hold forward 1");
        var walked = start.z - player.Translation.z;
        // One second of walking moves 4 to 6 units along -z, with x unchanged to three decimals.
        Assert.InRange(walked, 4, 6);
        Assert.Equal(start.x, player.Translation.x, 3);
        var trace = session.Trace();
        // Two footsteps, of either sound, in one second of walking.
        Assert.Equal(2, count(trace, "walk1.wav plays") + count(trace, "walk2.wav plays"));
        session.Run("wait 1");
        start = player.Translation;
        session.Run("hold sprint forward 1");
        // Sprinting covers more than twice the walking distance in the same time.
        Assert.True(start.z - player.Translation.z > 2 * walked);

        // 1500 pixels sideways turn the body -90 degrees, 0.06 degrees per pixel. 1000 pixels down
        // tilt the head to -60, and 1500 up add 90 to reach 30.
        session.Run("mouse 1500 0");
        Assert.Equal(-90, player.RotationDegrees.y, 3);
        session.Run("mouse 0 1000");
        Assert.Equal(-60, head.RotationDegrees.x, 3);
        session.Run("mouse 0 -1500");
        Assert.Equal(30, head.RotationDegrees.x, 3);
        // After escape, mouse motion no longer turns the head.
        session.Run("press escape", "mouse 0 -500");
        Assert.Equal(30, head.RotationDegrees.x, 3);
        session.Trace();
        session.Run("press debug");
        // Debug prints the position and rotation joined by " /// ".
        Assert.Contains(player.Translation + " /// " + player.RotationDegrees, session.Trace());
    }

    [Fact]
    public void TheGhostAttackTurnsThePlayerChasesScaresAndEnds()
    {
        var session = new Session();
        session.PlayBefore("enter EndArea");
        var room = session.Get<Bedroom>("Bedroom");
        var ghostStart = room.ghostInRoom.Translation;
        // 0.9 s after entering EndArea the story is at step 22 and the ghost is still hidden. By
        // 1.1 s it is shown.
        session.Run("enter EndArea", "wait 0.9");
        Assert.Equal(22, session.Story.storyIndex);
        Assert.False(room.ghostInRoom.Visible);

        session.Run("wait 0.2");
        Assert.True(room.ghostInRoom.Visible);
        var toDoor = (room.door.GlobalTransform.origin - room.player.GlobalTransform.origin).Normalized();
        // The player faces the door: -Z of the player's basis and the direction to the door differ
        // by under about 2.6 degrees, since their dot product is above 0.999.
        Assert.True((-room.player.GlobalTransform.basis.z).Dot(toDoor) > 0.999f);
        Assert.Equal("bangopen", session.Get<AnimationPlayer>("Bedroom/Door/AnimationPlayer").CurrentAnimation);
        session.Run("wait 1.8");
        // 1.8 s later the ghost is back where it started.
        Assert.Equal(ghostStart, room.ghostInRoom.Translation);

        session.Run("wait 0.5");
        Assert.Equal(23, session.Story.storyIndex);
        Assert.False(room.ghostInRoom.Visible);
        Assert.True(session.Story.playerPaused);
        Assert.False(session.Get<Spatial>("Bedroom/Player/Head/Hammer").Visible);
        var face = session.Get<Spatial>("Bedroom/Player/Head/Armature");
        Assert.True(face.Visible);
        Assert.True(session.Sound("ghostAttack").Playing);
        // For 120 frames, two seconds, the face shakes by at most 0.008 per frame in x and y. It
        // ends away from the origin.
        for (int frame = 0; frame < 120; frame++)
        {
            var before = face.Translation;
            session.Run("wait 0");
            Assert.InRange(face.Translation.x - before.x, -0.00801f, 0.00801f);
            Assert.InRange(face.Translation.y - before.y, -0.00801f, 0.00801f);
        }
        Assert.NotEqual(new Vector3(), face.Translation);

        // Twenty more seconds end the attack: step 24, hammer back, face hidden.
        session.Run("wait 20");
        Assert.Equal(24, session.Story.storyIndex);
        Assert.True(session.Get<Spatial>("Bedroom/Player/Head/Hammer").Visible);
        Assert.False(face.Visible);
    }

    [Fact]
    public void TheEndScreenListsTheNotesShowsThePasswordOnlyForAllSixAndLeadsBack()
    {
        var session = new Session();
        session.PlayUntil(() => session.Scene is EndScreen);
        Assert.Equal("NOTES FOUND: 6/6", session.Text("TextLabelNotesFound"));
        // The notes are listed in order, separated by blank lines.
        Assert.Equal(string.Join("\n\n", Enumerable.Range(1, 6).Select(i => "Note " + i)), session.Text("TextLabelNotes"));
        Assert.True(session.Get<Control>("TextLabelPassword").Visible);
        Assert.Equal("The password is: sound", session.Text("TextLabelPassword"));
        Assert.Equal(Input.MouseMode.Visible, Input.GetMouseMode());
        session.Trace();
        session.Run("click SurveyButton");
        Assert.Contains("open https://survey.example/feedback", session.Trace());

        session.Run("click BackButton");
        Assert.IsType<StartScreen>(session.Scene);
        session.Run("click StartButton");
        Assert.IsType<Screen>(session.Scene);
        // Back and Start begin a fresh game: step 0, no notes, and the package visible again.
        Assert.Equal(0, session.Story.storyIndex);
        Assert.Empty(session.Story.notesFound);
        Assert.True(session.Get<Spatial>("Bedroom/Package").Visible);

        session = new Session();
        // With five of six notes the count reads 5/6 and the password label is hidden.
        session.PlayUntil(() => session.Scene is EndScreen, skip: "look Note6");
        Assert.Equal("NOTES FOUND: 5/6", session.Text("TextLabelNotesFound"));
        Assert.False(session.Get<Control>("TextLabelPassword").Visible);
    }

    [Fact]
    public void EscapeAndFullscreenToggleTheWindowAndTheMouse()
    {
        var session = new Session();
        session.Run("click StartButton");
        Assert.Equal(Input.MouseMode.Captured, Input.GetMouseMode());
        // Escape leaves fullscreen and frees the mouse, and a second press restores both. The
        // fullscreen action toggles only the window.
        session.Run("press escape");
        Assert.False(OS.WindowFullscreen);
        Assert.Equal(Input.MouseMode.Visible, Input.GetMouseMode());
        session.Run("press escape");
        Assert.True(OS.WindowFullscreen);
        Assert.Equal(Input.MouseMode.Captured, Input.GetMouseMode());
        session.Run("press fullscreen");
        Assert.False(OS.WindowFullscreen);
    }

    [Fact]
    public void SoundsPlayStopAndFadeAndTheClosetBangPlaysByName()
    {
        var session = new Session();
        session.Run("click StartButton");
        var audio = session.Audio;
        audio.play("rain");
        Assert.True(session.Sound("rain").Playing);
        audio.stop("rain");
        Assert.False(session.Sound("rain").Playing);

        audio.play("toolbox");
        audio.fadeOut("toolbox");
        session.Run("wait 0.5");
        Assert.True(session.Sound("toolbox").Playing);
        // Half way through the fade the sound still plays, between -79 and -9 dB. After it ends
        // the sound stops and its volume is back at -8.
        Assert.InRange(session.Sound("toolbox").VolumeDb, -79, -9);
        session.Run("wait 0.6");
        Assert.False(session.Sound("toolbox").Playing);
        Assert.Equal(-8, session.Sound("toolbox").VolumeDb);

        // Sets the private field by reflection to a 2 s fade, so its midpoint can be checked. The
        // field name must match exactly.
        typeof(AudioManager).GetField("fadeInDuration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(audio, 2f);
        audio.fadeIn("rain");
        session.Run("wait 1");
        // After 1 s of the 2 s fade in, the volume is between -50 and -30 dB; after 2.1 s it is 0.
        Assert.InRange(session.Sound("rain").VolumeDb, -50, -30);
        session.Run("wait 1.1");
        Assert.Equal(0, session.Sound("rain").VolumeDb);

        var bang = session.Get<AudioStreamPlayer3D>("Bedroom/Closet/AudioStreamPlayer3D");
        var other = new AudioStreamPlayer3D();
        // Registering another player under the existing name does not replace the closet's own:
        // only the closet's player plays.
        audio.addPlayer3dPlayer("closetBang", other);
        audio.play3d("closetBang");
        Assert.True(bang.Playing);
        Assert.False(other.Playing);
        audio.stop3d("closetBang");
        Assert.False(bang.Playing);
        // After init the name is unknown, and play3d throws KeyNotFoundException.
        audio.init();
        Assert.Throws<KeyNotFoundException>(() => audio.play3d("closetBang"));
    }
}
