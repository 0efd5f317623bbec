/*
 * Shows story messages with a typewriter reveal and turns "advanceDialog" presses into
 * StoryState.advanceCurrentStory calls, at most one per second.
 */
using Godot;
using System;

public class MessageLabel : RichTextLabel
{
    // Called when the node enters the scene tree for the first time.
    private StoryState storyState;
    private float nextMessagePossibleTimer = 0;
    private float audioTimer = 0;
    private Random random = new Random();

    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");
        onNewMessage("");
        storyState.Connect("newMessage", this, "onNewMessage");
    }

    public void onNewMessage(String newMessage)
    {
        BbcodeText = newMessage;
        PercentVisible = 0;
    }

    public override void _PhysicsProcess(float delta) {
        if (nextMessagePossibleTimer > 0) {
            nextMessagePossibleTimer -= delta;
        }
        if (nextMessagePossibleTimer <= 0 && Input.IsActionJustPressed("advanceDialog")) {
                storyState.advanceCurrentStory();
                nextMessagePossibleTimer = 1;
                // Text is read after the advance, so it already holds any message the story point
                // set before its first await.
                if (Text != "") {
                    storyState.getAudioManager().play("typewriter");
                }
        }
        if (this.PercentVisible < 1) {
            // This reveals 0.6 characters per tick whatever the length: a 30-character message
            // gains 0.02 per tick and is fully shown after 50 ticks.
            this.PercentVisible +=  0.6f / Text.Length;
            
            if (audioTimer <= 0 && Text != "" && PercentVisible > 0) {
                storyState.getAudioManager().play("typewriter");
                // Next(3, 20) yields 3 to 19, so clicks come 0.03 to 0.19 seconds apart.
                audioTimer = random.Next(3, 20) * 0.01f;
            } else if (audioTimer > 0) {
                audioTimer -= delta;
            }
        }
    }
}
