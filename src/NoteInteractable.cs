/*
 * Picking up a note opens its text in the closeup, records it in storyState.notesFound and hides
 * the note, which also makes this interactable inactive.
 */
using Godot;

public class NoteInteractable : Interactable
{
    public override void _Ready()
    {
        base._Ready();
        interactMessage = "Pickup note";
    }

    public override void onInteract()
    {
        GetNode<UiManager>("/root/UiManager").showNoteCloseup(GetParent<Note>().noteText);
        storyState.notesFound.Add(GetParent<Note>().noteText);
        GetParent<Note>().Hide();
    }
}
