/*
 * Owns the ordered list of story points and the pause and walk flags Player reads each frame.
 * MessageLabel presses reach advanceCurrentStory, and story points call nextStory or goToStory to
 * move along the list. Four signals carry messages, interact prompts, fades and index changes to
 * listeners. getAudioManager, getState and getUiManager fetch nodes under /root on first call and
 * cache them.
 */
using Godot;
using System;

public class StoryState : Node
{
    [Signal]
    public delegate void fade(Boolean fadeIn);
    [Signal]
    public delegate void newInteractableMessage(String message);
    [Signal]
    public delegate void newMessage(String message);
    [Signal]
    public delegate void storyChanged(int storyIndex);

    public int storyIndex = 0;
    public String interactableMessage;
    public Boolean playerCanWalk = true;
    public Boolean playerPaused = false;

    private AudioManager audioManager;
    private State state;
    private UiManager uiManager;

    private StoryPoint[] storyPoints = new StoryPoint[0];
    public Godot.Collections.Array<String> notesFound = new Godot.Collections.Array<string>();
    /// <summary>
    /// Building the list here means storyPoints is populated as soon as the object exists.
    /// </summary>
    public StoryState() {
        init();
    }
    
    public void init() {
        notesFound = new Godot.Collections.Array<string>();
        playerCanWalk = true;
        playerPaused = false;
        storyIndex = 0;
        // Fresh instances reset each point's step counter and block flag. The list has 26 entries,
        // indexes 0 to 25; Screen starts at 0 and each nextStory moves one slot.
        storyPoints = new StoryPoint[] {
            new IntroStory(this),
            new UnpackingStory(this),
            new EmptyStory(this),
            new EmptyStory(this),
            new EmptyStory(this),
            new EmptyStory(this),
            new InfraStory(this),
            new EmptyStory(this),
            new DoorStory(this),
            new ClosetStory(this),
            new EmptyStory(this),
            new PictureScareStory(this),
            new EmptyStory(this),
            new BedStory(this),
            new AwakeningStory(this),
            new ShutDownStory(this),
            new EmptyStory(this),
            new EmptyStory(this),
            new StillPlayingStory(this),
            new EmptyStory(this),
            new HangmanStory(this),
            new WaitingForGhostStory(this),
            new GhostAttackStory(this),
            new GhostDeadStory(this),
            new EmptyStory(this),
            new DeadGfStory(this),
        };
    }

    public void advanceCurrentStory() {
        // A blocked point ignores this press.
        storyPoints[storyIndex].advance();
    }

    public void nextStory() {
        goToStory(this.storyIndex + 1);
		showInteractableMessage("");

		GD.Print(this.storyIndex);
    }

    public void goToStory(int storyIndex) {
        this.storyIndex = storyIndex;
        // For a point not yet advanced, advancement goes from 0 to 1 here, so its step-1 branch
        // runs up to its first await before storyChanged is emitted.
        advanceCurrentStory();
        EmitSignal(nameof(storyChanged), this.storyIndex);
    }

    public void showMessage(String message) {
        EmitSignal(nameof(newMessage), message);
    }

    public void showInteractableMessage(String message) {
        // Only changes are emitted; the field starts null, so even the first empty-string call
        // emits.
        if (interactableMessage != message) {
            interactableMessage = message;
            EmitSignal(nameof(newInteractableMessage), message);
        }
    }

    public void fadeIn() {
        EmitSignal(nameof(fade), true);
    }
    public void fadeOut() {
        EmitSignal(nameof(fade), false);
    }

    public SignalAwaiter waitFor(float time) {
        // CreateTimer's second argument keeps the timer counting while the tree is paused, and
        // awaiting the result resumes the caller on timeout.
        return ToSignal(GetTree().CreateTimer(time, true), "timeout");
    }

    public void setPlayerCanWalk(Boolean playerCanWalk) {
        this.playerCanWalk = playerCanWalk;
    }
    public void pausePlayer(Boolean pausePlayer) {
        if (pausePlayer) {
            // Pausing clears the prompt because Player stops raycasting while paused.
            showInteractableMessage("");
        }
        playerPaused = pausePlayer;
    }

    public AudioManager getAudioManager() {
        // Cached after the first lookup so repeated calls skip the node search.
        if (audioManager != null) return audioManager;
        audioManager = GetNode<AudioManager>("/root/AudioManager");
        return audioManager;
    }

    public void goToEnd() {
        GetTree().ChangeScene("res://scenes/screen/EndScreen.tscn");
    }

    public State getState() {
        if (state != null) return state;
        state = GetNode<State>("/root/State");
        return state;
    }

    public UiManager getUiManager() {
        if (uiManager != null) return uiManager;
        uiManager = GetNode<UiManager>("/root/UiManager");
        return uiManager;
    }
}
