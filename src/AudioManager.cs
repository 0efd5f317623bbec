using Godot;
using System;
using System.Collections.Generic;

public class AudioManager : Node
{
    /// <summary>
    /// Both lengths are in seconds and become the Tween duration, so every fade lasts one second.
    /// </summary>
    float fadeInDuration = 1;
    float fadeOutDuration = 1;

    Godot.Collections.Dictionary<string, AudioStreamPlayer> players = new Godot.Collections.Dictionary<string, AudioStreamPlayer>();
    Godot.Collections.Dictionary<string, AudioStreamPlayer3D> players3d = new Godot.Collections.Dictionary<string, AudioStreamPlayer3D>();
    public override void _Ready()
    {
        addPlayer("noteFound", "sfx/note_found.ogg", -14f);
        addPlayer("infra", "sfx/infra.ogg", 0f);
        addPlayer("rain", "sfx/rain.ogg", 0f);
        addPlayer("walk1", "sfx/walk1.wav", -12f);
        addPlayer("walk2", "sfx/walk2.wav", -12f);
        addPlayer("unpack", "sfx/unpack.ogg", 0f);
        addPlayer("letter", "sfx/letter.ogg", 0f);
        addPlayer("diskmanPlay", "sfx/diskman_on.ogg", -8f);
        addPlayer("lightswitch", "sfx/lightswitch.ogg", -8f);
        addPlayer("seeGhost", "sfx/see_ghost.ogg", -8f);
        addPlayer("bigJumpscare", "sfx/big_jumpscare.ogg", 1f);
        addPlayer("slightJumpscare", "sfx/slight_jumpscare.ogg", 0f);
        addPlayer("scareReveal", "sfx/scare_reveal.ogg", -4f);
        addPlayer("hammerDiskman", "sfx/hammer_diskman.ogg", -10f);
        addPlayer("bgm", "sfx/bgm.ogg", -26f);
        addPlayer("typewriter", "sfx/typewriter.ogg", -15f);
        addPlayer("toolbox", "sfx/toolbox.ogg", -8f);
        addPlayer("postscare", "sfx/postscare.ogg", -4f);
        addPlayer("ghostAttack", "sfx/ghostattack.ogg", 1f);
        addPlayer("punch", "sfx/punch.ogg", 0f);
        addPlayer("menu", "sfx/menu.ogg", 0f);

    }

    /// <summary>
    /// Replaces the 3D map with an empty one, dropping every earlier registration; the 2D players
    /// are kept.
    /// </summary>
    public void init()
    {
        players3d = new Godot.Collections.Dictionary<string, AudioStreamPlayer3D>();
    }

    public void addPlayer3dPlayer(string name, AudioStreamPlayer3D player)
    {
        // A second registration under the same key is ignored, so the first player keeps the name.
        if (!players3d.ContainsKey(name))
        {
            players3d.Add(name, player);
        }
    }

    private void addPlayer(string name, string audioFile, float volumeDB)
    {
        var audioPlayer = new AudioStreamPlayer();
        var audioStream = ResourceLoader.Load<AudioStream>("res://assets/" + audioFile);
        audioPlayer.Stream = audioStream;
        audioPlayer.VolumeDb = volumeDB;
        players.Add(name, audioPlayer);
        AddChild(audioPlayer);
    }

    public void play3d(string name)
    {
        players3d[name].Play();
    }

    public void stop3d(string name)
    {
        players3d[name].Stop();
    }

    public void play(string name)
    {
        players[name].Play();
    }

    public void stop(string name)
    {
        players[name].Stop();
    }

    public void fadeIn(string name)
    {
        // The target is 0 dB, not the volume set in _Ready: fading in bgm, registered at -26 dB,
        // would end 26 dB louder than its normal level.
        fade(name, false, 0);
    }

    public void fadeInToVolume(string name, float volume_db)
    {
        fade(name, false, volume_db);
    }

    public void fadeOut(string name)
    {
        fade(name, true, 0);
    }

    private async void fade(string name, bool fadeOut, float volume_db)
    {
        Tween tween = new Tween();
        AddChild(tween);
        // initialDb is read before the tween changes the volume, so a fade-out can put it back.
        AudioStreamPlayer player = players[name];
        float initialDb = player.VolumeDb;
        if (fadeOut)
        {
            tween.InterpolateProperty(player, new NodePath("volume_db"), player.VolumeDb, -80, fadeOutDuration, Tween.TransitionType.Sine);
        }
        else
        {
            // Fade-in always starts from -80 dB, the usual silence floor.
            tween.InterpolateProperty(player, new NodePath("volume_db"), -80, volume_db, fadeInDuration, Tween.TransitionType.Sine);
            player.Play();
        }
        tween.Start();
        // The method is async void, so callers continue at once while this waits; only one
        // property is tweened, so the signal fires once.
        await ToSignal(tween, "tween_completed");
        if (fadeOut)
        {
            player.Stop();
            // Restoring after Stop keeps the next play() from starting silent at -80 dB.
            player.VolumeDb = initialDb;
        }
        tween.QueueFree();
    }
}
