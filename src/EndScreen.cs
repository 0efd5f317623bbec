/*
 * Fills the end screen from StoryState's collected notes: a found count out of six, each note's
 * text separated by blank lines, and a password line shown only when all six were found. It frees
 * the cursor and wires a survey button that opens an external page and a back button that returns
 * to the start screen.
 */
using Godot;

public class EndScreen : Control
{
    // Called when the node enters the scene tree for the first time.
    StoryState storyState;
    public override void _Ready()
    {
        storyState = GetNode<StoryState>("/root/StoryState");
		var notesLabel = GetNode<RichTextLabel>("./TextLabelNotesFound");
		// With four notes collected this reads "NOTES FOUND: 4/6".
		notesLabel.BbcodeText = "[center]NOTES FOUND: " + storyState.notesFound.Count + "/6[/center]";

		var note = "";
		for (int i = 0; i < storyState.notesFound.Count; i++) {
			note += storyState.notesFound[i] + "\n\n";
		}

		var notesConclusionLabel = GetNode<RichTextLabel>("./TextLabelNotes");
		notesConclusionLabel.Text = note;


		GetNode<RichTextLabel>("./TextLabelPassword").Hide();
		// The label is hidden first so it stays hidden unless the count is exactly six.
		if (storyState.notesFound.Count == 6) {
			GetNode<RichTextLabel>("./TextLabelPassword").Show();
			GetNode<RichTextLabel>("./TextLabelPassword").BbcodeText = "[center]The password is: sound[/center]";
		}

		GetNode<Button>("./SurveyButton").Connect("pressed", this, "onSurveyClicked");
		GetNode<Button>("./BackButton").Connect("pressed", this, "onBackClicked");

		Input.SetMouseMode(Input.MouseMode.Visible);
    }

	public void onSurveyClicked() {
		OS.ShellOpen("https://survey.example/feedback");
	}

	public void onBackClicked() {
		storyState.getAudioManager().fadeOut("bgm");
		GetTree().ChangeScene("res://scenes/screen/StartScreen.tscn");
	}
}
