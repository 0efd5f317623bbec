/*
 * Base for each scripted beat. advance increments the step counter and calls actStory, which
 * subclasses switch on, often running timed sequences awaited through StoryState timers. While
 * blocked, a point ignores advance, so player presses cannot move a running sequence on.
 */
using Godot;
using System;

public abstract class StoryPoint : Node
{
    protected StoryState storyState;
    private bool advancementBlocked;
    protected int advancement;

    public StoryPoint(StoryState storyState) {
        this.storyState = storyState;
    }

    public void advance() {
        // The player is unpaused before the step runs, so a step that must keep the player frozen
        // has to pause again.
        if (!advancementBlocked) {
            unpausePlayer();
            advancement++;
            actStory();
        }
    }

    public virtual async void actStory() {

    }
    protected void msg(string message) {
        if (message != "") {
            pausePlayer();
            // Non-empty messages also pause the player; clearing with an empty string does not.
            storyState.showMessage("[center]" + message + "  [pulse alpha=0.0 height=0.0 freq=4.0][space][/pulse][/center]");
        }
        else {
            storyState.showMessage("");
        }
    }

    protected void fadeIn() {
        storyState.fadeIn();
    }

    protected void fadeOut() {
        storyState.fadeOut();
    }

    protected SignalAwaiter waitFor(float time) {
        return storyState.waitFor(time);
    }

    protected void blockAdvancement(Boolean advancementBlocked) {
        this.advancementBlocked = advancementBlocked;
    }

    public void pausePlayer() {
        storyState.pausePlayer(true);
    }
    public void unpausePlayer() {
        storyState.pausePlayer(false);
    }

    public void playerCanWalk() {
        storyState.setPlayerCanWalk(true);
    }

    public void playerCanNotWalk() {
        storyState.setPlayerCanWalk(false);
    }
}
