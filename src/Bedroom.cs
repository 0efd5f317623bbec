/*
 * Sets up the bedroom scene: it registers itself on the State singleton, caches its child props
 * and subscribes to the StoryState storyChanged signal. storyChanged shows and hides props by
 * story index, and _Ready calls it with 0 for the starting layout. Most indices change only a few
 * props, so the room at any point depends on the earlier indices having run in order. startRain
 * and stopRain toggle the rain node outside that sequence.
 */
using Godot;

public class Bedroom : Spatial
{
    public Player player;

    public Spatial rain;
    public Spatial diskman;
    public Spatial speaker;
    public Spatial letter;
    public Spatial noose;
    public Spatial ghostAtTree;
    public Spatial ghostAtNoose;
    public Spatial ghostAtWindow;
    public Ghost ghostInRoom;
    public Spatial endArea;
    public Spatial package;
    public NightLight nightLight;
    public Spatial destroyedDiskman;
    public Spatial nooseWriting;
    Spatial deadGf;
    public Closet closet;
    public Door door;
    Spatial note1;
    Spatial note2;
    Spatial note3;
    Spatial note4;
    Spatial note5;
    Spatial note6;

    public override void _Ready()
    {
        // Registering here lets other nodes reach the room through State, as Ghost and
        // ToolboxInteractable do to find the player.
        GetNode<State>("/root/State").bedroom = this;


        // The handler is bound by its name string, so renaming storyChanged breaks the connection
        // without a compile error.
        GetNode<StoryState>("/root/StoryState").Connect("storyChanged", this, "storyChanged");
        player = GetNode<Player>("./Player");
        rain = GetNode<Spatial>("./Rain");
        diskman = GetNode<Spatial>("./Diskman");
        speaker = GetNode<Spatial>("./Speakers");
        letter = GetNode<Spatial>("./Letter");
        noose = GetNode<Spatial>("./Noose");
        ghostAtTree = GetNode<Spatial>("./GhostAtTree");
        ghostAtNoose = GetNode<Spatial>("./GhostAtNoose");
        ghostAtWindow = GetNode<Spatial>("./GhostAtWindow");
        ghostInRoom = GetNode<Ghost>("./GhostInRoom");
        package = GetNode<Spatial>("./Package");
        nightLight = GetNode<NightLight>("./NightLight");
        destroyedDiskman = GetNode<Spatial>("./DestroyedDiskman");
        nooseWriting = GetNode<Spatial>("./NooseOnTheTree");
        endArea = GetNode<Spatial>("./EndArea");
        door = GetNode<Door>("./Door");
        deadGf = GetNode<Spatial>("./DeadGf");
        closet = GetNode<Closet>("./Closet");

        note1 = GetNode<Spatial>("./Note1");
        note2 = GetNode<Spatial>("./Note2");
        note3 = GetNode<Spatial>("./Note3");
        note4 = GetNode<Spatial>("./Note4");
        note5 = GetNode<Spatial>("./Note5");
        note6 = GetNode<Spatial>("./Note6");
        // Called directly once every node is fetched, because index 0 touches nearly all of them;
        // it does not wait for the signal.
        storyChanged(0);
    }

    /// <summary>
    /// Each branch applies only its own index's changes, not those of earlier indices, so a skipped
    /// index leaves its props wrong. Empty branches, and any index above 24, change nothing.
    /// </summary>
    public void storyChanged(int storyIndex)
    {
        if (storyIndex == 0)
        {
            // Index 0 is the full reset: the package is shown, every other prop here is hidden and
            // the player loses the hammer.
            player.setHasHammer(false);
            rain.Hide();
            diskman.Hide();
            speaker.Hide();
            letter.Hide();
            noose.Hide();
            ghostAtTree.Hide();
            package.Show();
            destroyedDiskman.Hide();
            nooseWriting.Hide();
            ghostAtNoose.Hide();
            ghostAtWindow.Hide();
            ghostInRoom.Hide();
            endArea.Hide();
            deadGf.Hide();
            note1.Hide();
            note2.Hide();
            note3.Hide();
            note4.Hide();
            note5.Hide();
            note6.Hide();

        }
        else if (storyIndex == 1)
        {
            package.Hide();
            diskman.Show();
            speaker.Show();
            letter.Show();

            note1.Show();
        }
        else if (storyIndex == 2)
        {
            note1.Hide();
        }
        else if (storyIndex == 3 || storyIndex == 4 || storyIndex == 5 || storyIndex == 6)
        {
        }
        else if (storyIndex == 7)
        {
            note2.Show();
        }
        else if (storyIndex == 8)
        {
            note2.Hide();
            note3.Show();
            // Entering index 8 also turns the night light off, which NightLightInteractable then
            // offers to turn back on.
            nightLight.lightOff();
        }
        else if (storyIndex == 9)
        {
            note3.Hide();
            note4.Show();
        }
        else if (storyIndex == 10)
        {
            ghostAtTree.Show();
        }
        else if (storyIndex == 11)
        {
            note4.Hide();
        }
        else if (storyIndex == 12)
        {

        }
        else if (storyIndex == 13)
        {
            note5.Show();
        }
        else if (storyIndex == 14)
        {
            note5.Hide();
        }
        else if (storyIndex == 15 || storyIndex == 16 || storyIndex == 17 || storyIndex == 18)
        {
        }
        else if (storyIndex == 19)
        {
            nooseWriting.Show();
        }
        else if (storyIndex == 20)
        {

        }
        else if (storyIndex == 21)
        {
            note6.Show();
        }
        else if (storyIndex == 22)
        {
            note6.Hide();
        }
        else if (storyIndex == 23)
        {
        }
        else if (storyIndex == 24)
        {
            ghostInRoom.Hide();
            // Index 24 closes the door with the plain close animation, which leaves Door.open
            // unchanged, and shows deadGf.
            door.close();
            deadGf.Show();
            nooseWriting.Hide();
            noose.Hide();
        }

    }

    public void startRain()
    {
        rain.Show();
    }

    public void stopRain()
    {
        rain.Hide();
    }
}
