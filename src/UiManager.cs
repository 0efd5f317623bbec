/*
 * Looks up three child nodes of a given UI node once in init, then passes show and play requests
 * straight to them.
 */
using Godot;


public class UiManager : Node {
    private Godot.Node ui;
    private NoteCloseup noteCloseup;
    private LetterCloseup letterCloseup;
    private Thunder thunder;

    /// <summary>
    /// Must run before any show or play method, since the node fields stay null until then.
    /// </summary>
    public void init(Godot.Node ui) {
        this.ui = ui;

        noteCloseup = this.ui.GetNode<NoteCloseup>("./NoteCloseup");
        letterCloseup = this.ui.GetNode<LetterCloseup>("./LetterCloseup");
        thunder = this.ui.GetNode<Thunder>("./Thunder");  
    }

    public void showNoteCloseup(string text) {
        noteCloseup.show(text);
    }

    public void showLetterCloseup() {
        letterCloseup.show();
    }

    public void playThunder() {
        thunder.play();
    }
}
