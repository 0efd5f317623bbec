using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Godot;
using Xunit;

// The stand-in's Input and OS are static, and the trace goes to the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the game through the host, as the start does, drives it with the host's commands and
/// reads its trace.
/// </summary>
public class Session
{
    /// <summary>Commands that play from the start menu to the end screen, finding all six notes.</summary>
    const string playthrough = @"
        click StartButton; wait 5; press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1
        look Package; press interact; wait 5
        look Note1; press interact; wait 1; press interact
        look Letter; press interact; wait 1; press interact
        look Diskman; press interact; press interact; press interact; press interact
        wait 6; press advanceDialog; wait 5; press advanceDialog; wait 8; press advanceDialog; wait 1
        look Note2; press interact; wait 1; press interact
        look Window; press interact
        look Note3; press interact; wait 1; press interact
        wait 45; look Door; press interact
        look Note4; press interact; wait 1; press interact
        wait 30; look Closet; press interact
        look Window; press interact
        wait 10; press advanceDialog; wait 1; press advanceDialog; wait 1
        look Diskman; press interact
        wait 7; press advanceDialog; wait 1; press advanceDialog; wait 1
        look Note5; press interact; wait 1; press interact
        look Bed; press interact
        wait 11; look Diskman; press interact
        wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1
        press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1
        look Toolbox; press interact
        look Diskman; press interact
        wait 7; press advanceDialog; wait 1
        look Window; press interact
        wait 12; look Note6; press interact; wait 1; press interact
        wait 15; enter EndArea
        wait 5; wait 20; look DeadGf; press interact
        wait 5; press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1
        press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 1
        press advanceDialog; wait 1; press advanceDialog; wait 1; press advanceDialog; wait 8";

    readonly string[] commands = playthrough.Split(';', '\n').Select(c => c.Trim()).Where(c => c != "").ToArray();
    readonly StringWriter trace = new StringWriter();
    int next;

    public readonly Host Host;

    public Session()
    {
        // As in the engine, no SynchronizationContext: xunit's own would wait for every async void
        // story step, and some wait on timers that no longer run.
        SynchronizationContext.SetSynchronizationContext(null);
        Console.SetOut(trace);
        Host = new Host();
    }

    public StoryState Story => Host.Tree.Root.GetNode<StoryState>("StoryState");

    public AudioManager Audio => Host.Tree.Root.GetNode<AudioManager>("AudioManager");

    public Node Scene => Host.Tree.CurrentScene;

    public T Get<T>(string path) where T : class => Scene.GetNode<T>(path);

    public string Text(string label) => Get<RichTextLabel>(label).Text.Trim();

    /// <summary>One of the AudioManager's named 2D players.</summary>
    public AudioStreamPlayer Sound(string name) => ((Godot.Collections.Dictionary<string, AudioStreamPlayer>)
        typeof(AudioManager).GetField("players", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Audio))[name];

    public void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>Plays the playthrough on up to the first command that reads so.</summary>
    public void PlayBefore(string command) => PlayUntil(() => commands[next] == command);

    /// <summary>Plays the playthrough on, a command at a time, until done holds; skip leaves a command out.</summary>
    public void PlayUntil(Func<bool> done, string skip = null)
    {
        while (!done())
        {
            var command = commands[next++];
            if (command != skip)
            {
                Host.Run(command);
            }
        }
    }

    /// <summary>The trace since the last call.</summary>
    public string Trace()
    {
        var text = trace.ToString();
        trace.GetStringBuilder().Clear();
        return text;
    }
}
