// The host's part of the Godot 3 engine: the autoloads and the scenes the editor's files would
// give, frames 60 a second, and typed commands turned into input. It holds no game logic.
using System;
using System.Globalization;
using System.Linq;
using Godot;

public class Host
{
    /// <summary>
    /// Built first: the constructor registers a builder for this path and then asks for the scene
    /// by the same path.
    /// </summary>
    const string startScene = "res://scenes/screen/StartScreen.tscn";
    /// <summary>
    /// One frame is 1/60 s. Waits are turned into whole frames of this length, so game time only
    /// advances in these steps.
    /// </summary>
    const float frameTime = 1f / 60;
    /// <summary>
    /// These are the only names that press and hold accept. Any other name is refused before
    /// anything is pressed.
    /// </summary>
    static readonly string[] actions = { "forward", "backward", "left", "right", "sprint", "interact", "advanceDialog", "debug", "escape", "fullscreen" };

    public readonly SceneTree Tree = new SceneTree();

    public Host()
    {
        Tree.SceneBuilders[startScene] = () => make<StartScreen>("StartScreen", make<Button>("StartButton"), make<Button>("ExitButton"));
        Tree.SceneBuilders["res://scenes/screen/Screen.tscn"] = () => make<Screen>("Screen", bedroom(), ui());
        Tree.SceneBuilders["res://scenes/screen/EndScreen.tscn"] = () => make<EndScreen>("EndScreen",
            make<RichTextLabel>("TextLabelNotesFound"), make<RichTextLabel>("TextLabelNotes"), make<RichTextLabel>("TextLabelPassword"),
            make<Button>("SurveyButton"), make<Button>("BackButton"));
        // The four autoloads go straight under the root, which is already in the tree. Each one's
        // _Ready therefore runs as it is added, in this order, before any scene exists.
        Tree.Root.AddChild(make<State>("State"));
        Tree.Root.AddChild(make<StoryState>("StoryState"));
        Tree.Root.AddChild(make<AudioManager>("AudioManager"));
        Tree.Root.AddChild(make<UiManager>("UiManager"));
        // ChangeScene only records the path. The frame below builds the start screen from
        // SceneBuilders and adds it, so a new Host is already on the start screen.
        Tree.ChangeScene(startScene);
        Tree.Frame(frameTime);
    }

    public static void Main()
    {
        var host = new Host();
        string line;
        // Reading stops at the end of input or once the game has asked to quit. QuitRequested is
        // checked before each line is read.
        while (!host.Tree.QuitRequested && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
    }

    /// <summary>Runs one typed command; one that can't be run is said on standard error.</summary>
    public void Run(string line)
    {
        // Runs of spaces count as one, and a blank line gives no words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line whose first word starts with # is a comment and runs nothing, not even a frame.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // The command is echoed into the trace, rebuilt from its words and stamped with the game
        // time.
        GD.Print("> " + string.Join(" ", words));
        Action command;
        try
        {
            command = parse(words);
        }
        catch (Exception e) // parse only looks names and numbers up: no game code runs in it
        {
            Console.Error.WriteLine(line + ": " + e.Message);
            return;
        }
        // The command runs outside the try, so an exception thrown by game code is not caught here
        // and ends the run.
        command();
    }

    Action parse(string[] words)
    {
        // Every case looks its nodes up now, while parsing, and returns an action that acts and
        // then runs at least one frame. A missing word throws here, and Run reports it.
        switch (words[0])
        {
            case "click":
                var button = Tree.CurrentScene.GetNode<Button>(words[1]);
                return () => { button.EmitSignal("pressed"); run(0); };
            case "press":
                // One action is held for zero seconds. run(0) still runs one frame, so the action
                // is down, and just pressed, for exactly that frame.
                return hold(words[1..2], 0);
            case "hold":
                // Every word between the first and the last is an action, and the last is the
                // time: "hold sprint forward 1" holds two actions for 60 frames.
                return hold(words[1..^1], number(words[^1]));
            case "mouse":
                // The motion is only queued; the next frame run hands it to every node's _Input.
                var motion = new InputEventMouseMotion { Relative = new Vector2(number(words[1]), number(words[2])) };
                return () => { Input.ParseInputEvent(motion); run(0); };
            case "look":
                var ray = (RayCast)bedroom("Player/Head/RayCast");
                // With a name, the ray aims at the first node called Area under that bedroom node.
                // With no name the aimed collider becomes null, so the ray stops colliding.
                var area = words.Length > 1 ? areaOf(bedroom(words[1])) : null;
                return () => { ray.AimedCollider = area; run(0); };
            case "enter":
                var entered = (Area)bedroom(words[1]);
                var player = bedroom("Player");
                return () => { entered.EmitSignal("body_entered", player); run(0); };
            case "wait":
                var seconds = number(words[1]);
                // "wait 0" still runs one frame.
                return () => run(seconds);
        }
        throw new InvalidOperationException("no such command");
    }

    /// <summary>The actions are down together for that long, then released.</summary>
    Action hold(string[] held, float seconds)
    {
        // Except is a set difference, so repeated names pass and only an unknown name is refused.
        // An empty list is refused too, as in "hold 1".
        if (held.Length == 0 || held.Except(actions).Any())
        {
            throw new InvalidOperationException("no such action");
        }
        return () =>
        {
            // An action that is already down is not marked just pressed again by this hold.
            Array.ForEach(held, Input.ActionPress);
            run(seconds);
            Array.ForEach(held, Input.ActionRelease);
        };
    }

    /// <summary>Runs frames for that long, at least one, until the game quits.</summary>
    void run(float seconds)
    {
        // The count is seconds / frameTime, rounded, with a minimum of one. 0.5 s gives 30 frames,
        // 4.1 s gives 246, and 0.005 s rounds to 0 but still gives 1. A quit ends the loop at
        // once.
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / frameTime)) && !Tree.QuitRequested; frame++)
        {
            Tree.Frame(frameTime);
        }
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" parses the same on every locale. Bad text throws
    /// FormatException, which Run reports.
    /// </summary>
    static float number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Paths start at the current scene's Bedroom, so these commands fail unless the game screen is
    /// showing.
    /// </summary>
    Node bedroom(string path) => Tree.CurrentScene.GetNode("Bedroom/" + path);

    /// <summary>
    /// Throws when the node has no descendant named Area.
    /// </summary>
    static Area areaOf(Node node) => node.FindNode("Area") as Area ?? throw new InvalidOperationException("no Area");

    /// <summary>
    /// Children are added while the node is still outside the tree. No _Ready runs until the whole
    /// subtree joins the tree, and then children run first.
    /// </summary>
    static T make<T>(string name, params Node[] children) where T : Node, new()
    {
        var node = new T { Name = name };
        foreach (var child in children)
        {
            node.AddChild(child);
        }
        return node;
    }

    static T at<T>(T node, float x, float z) where T : Spatial
    {
        // Only x and z are chosen; every placed node gets the same height.
        node.Translation = new Vector3(x, 2.2415f, z);
        return node;
    }

    /// <summary>An interactable with its Area and CollisionShape, for the object it sits under.</summary>
    static Node use<T>() where T : Interactable, new() => make<T>(typeof(T).Name, make<Area>("Area", make<CollisionShape>("CollisionShape")));

    /// <summary>
    /// The overlay under Screen, next to the Bedroom; the closeups and labels that the tests read
    /// by UI/ paths sit here.
    /// </summary>
    static Node ui() => make<UI>("UI",
        make<NoteCloseup>("NoteCloseup", make<RichTextLabel>("RichTextLabel")),
        make<LetterCloseup>("LetterCloseup"),
        make<Thunder>("Thunder", make<AnimationPlayer>("AnimationPlayer")),
        make<InteractLabel>("InteractLabel"),
        make<MessageLabel>("MessageLabel"),
        make<FadeAnimationPlayer>("FadeAnimationPlayer"));

    static Node bedroom()
    {
        var room = make<Bedroom>("Bedroom",
            at(make<Player>("Player", make<Spatial>("Head", make<Camera>("Camera"), make<RayCast>("RayCast"), make<Spatial>("Hammer"), make<Spatial>("Armature"))), 0, 0),
            make<Spatial>("Rain"), make<Spatial>("Speakers"), make<Spatial>("Noose"), make<Spatial>("GhostAtTree"), make<Spatial>("GhostAtNoose"),
            make<Spatial>("GhostAtWindow"), make<Spatial>("DestroyedDiskman"), make<Spatial>("NooseOnTheTree"),
            make<Diskman>("Diskman", make<AnimationPlayer>("AnimationPlayer"), use<DiskmanInteractable>()),
            make<Window>("Window", make<AnimationPlayer>("AnimationPlayer"), use<WindowInteractable>()),
            at(make<Door>("Door", make<AnimationPlayer>("AnimationPlayer"), make<Spatial>("Leaf", use<DoorInteractable>())), 0, -8),
            make<Closet>("Closet", make<AnimationPlayer>("AnimationPlayer"), make<AudioStreamPlayer3D>("AudioStreamPlayer3D"), use<ClosetInteractable>()),
            make<NightLight>("NightLight", make<OmniLight>("Light"), use<NightLightInteractable>()),
            at(make<Ghost>("GhostInRoom", make<AnimationPlayer>("AnimationPlayer"), make<CollisionShape>("CollisionShape"), make<Spatial>("Armature")), 0, -7),
            make<EndArea>("EndArea"),
            make<Spatial>("Letter", use<LetterInteractable>()), make<Spatial>("Package", use<PackageInteractable>()),
            make<Spatial>("DeadGf", use<DeadGfInteractable>()), make<Spatial>("Toolbox", use<ToolboxInteractable>()), make<Spatial>("Bed", use<BedInteractable>()));
        // Six notes, Note1 to Note6, each given the text "Note i" before it joins the tree.
        for (int i = 1; i <= 6; i++)
        {
            var note = make<Note>("Note" + i, use<NoteInteractable>());
            note.noteText = "Note " + i;
            room.AddChild(note);
        }
        return room;
    }
}
