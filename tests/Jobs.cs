/*
 * Checks the game's behaviour through the same command lines that Game.Run accepts, reading
 * captured console output, UI texts, static counters and screen positions. xUnit builds a new Jobs
 * for each test. Its constructor redirects the console into a fresh log, seeds Random with 1 so
 * spawn times repeat, and restarts the host on the title scene. Statics such as the hit counters,
 * Cursor.visible and the console outlive a test and are shared, and the assembly runs tests one at
 * a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    readonly StringWriter log = new StringWriter();

    public Jobs()
    {
        Console.SetOut(log);
        Random.InitState(1);
        Game.Start();
    }

    static void Run(params string[] lines) => Array.ForEach(lines, Game.Run);

    /// <summary>
    /// The space is read in the blank frame that follows, which loads Level001.
    /// </summary>
    static void Round() => Run("key space", "");

    /// <summary>
    /// Counts lines that begin with the prefix, over everything printed since this test's
    /// constructor.
    /// </summary>
    int Count(string start) => log.ToString().Split('\n').Count(l => l.StartsWith(start));

    static string[] Texte() => Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();

    static int frames;

    /// <summary>
    /// Returns the first T that was not there before, checking before each of up to 600 frames (10
    /// seconds), else null. frames counts the frames run before it appeared.
    /// </summary>
    static T Neu<T>() where T : Component
    {
        var alt = Object.FindObjectsOfType<T>();
        for (int i = 0; i < 600; i++, frames++, Run(""))
            foreach (var neu in Object.FindObjectsOfType<T>().Except(alt))
                return neu;
        return null;
    }

    static void Triff(Component c)
    {
        // Neither mouse nor click runs a frame, so the first frame of the 0.2 s wait (12 frames)
        // sees both the position and the click.
        var p = Camera.main.WorldToScreenPoint(c.transform.position);
        Run(FormattableString.Invariant($"mouse {p.x} {p.y}"), "click", "wait 0.2");
    }

    [Fact]
    public void Title_plays_music_shows_the_cursor_and_space_resets_the_counters_and_starts_the_round()
    {
        // The title needs one frame before its music line is printed.
        Run("");
        Assert.Equal(1, Count("sound: Level_01 (loop)"));
        Assert.True(Cursor.visible);
        // The counters are made nonzero so the check after Round shows they were reset.
        wurfi.Gehaunworden = 3;
        Muecken.MGehaunworden = 2;
        Round();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, wurfi.Gehaunworden);
        Assert.Equal(0, Muecken.MGehaunworden);
    }

    [Fact]
    public void Hammer_follows_the_mouse()
    {
        Round();
        Run("mouse 100 450", "");
        var p = Camera.main.WorldToScreenPoint(Object.FindObjectsOfType<Hammer>()[0].transform.position);
        // Precision 1 compares after rounding to one decimal place.
        Assert.Equal(100, p.x, 1);
        Assert.Equal(450, p.y, 1);
    }

    [Fact]
    public void Click_sounds_and_swings_the_hammer_down_and_back_with_the_cursor_hidden()
    {
        Round();
        var kopf = Object.FindObjectsOfType<test>()[0].transform;
        // 0.3 s is 18 frames; by then the head has swung from height 1 down to 0.
        Run("click", "wait 0.3");
        Assert.Equal(1, Count("sound: Hammer at"));
        Assert.Equal(0, kopf.position.y, 1);
        Run("wait 1");
        Assert.Equal(1, kopf.position.y, 1);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void Click_within_the_cooldown_sounds_but_starts_no_swing()
    {
        Round();
        Run("click", "wait 0.4", "click", "");
        Assert.Equal(2, Count("sound: Hammer at"));
        Assert.False(Object.FindObjectsOfType<Hammer>()[0].IsAttacking);
    }

    [Fact]
    public void Moles_appear_at_the_holes_while_the_ground_loop_plays_and_vanish_after_a_second()
    {
        Round();
        frames = 0;
        var orte = Enumerable.Range(0, 5).Select(_ => Neu<wurfi>().transform.position).ToList();
        // 59 to 301 frames for five moles is roughly one to five seconds.
        Assert.InRange(frames, 59, 301);
        Assert.Equal(1, Count("sound: Boden (loop)"));
        var loecher = Object.FindObjectsOfType<bodenspawner>()[0].Maulwurfloch.Select(t => t.position);
        Assert.All(orte, o => Assert.Contains(o, loecher));
        Assert.True(orte.Distinct().Count() > 1);
        var maulwurf = Neu<wurfi>();
        // 57 frames and then 6 more put the mole's lifetime between 0.95 and 1.05 seconds.
        Run("wait 0.95");
        Assert.False(maulwurf == null);
        Run("wait 0.1");
        Assert.True(maulwurf == null);
    }

    [Fact]
    public void Whacking_a_mole_counts_it_sounds_and_squashes_it()
    {
        Round();
        var maulwurf = Neu<wurfi>();
        Triff(maulwurf);
        Assert.Equal(1, wurfi.Gehaunworden);
        Assert.Equal(1, Count("sound: Maulwurf at"));
        Assert.False(maulwurf.Maulwurfi.activeSelf);
        Assert.True(maulwurf.Maulwurfplatt.activeSelf);
    }

    [Fact]
    public void Mosquitoes_appear_with_their_sound_fly_along_minus_x_and_vanish_after_ten_seconds()
    {
        Round();
        frames = 0;
        // Keeps the third mosquito, so its start sound is the third line counted below.
        var muecke = Enumerable.Range(0, 3).Select(_ => Neu<Muecken>()).ToList()[2];
        Assert.InRange(frames, 179, 721);
        var start = muecke.transform.position;
        Assert.Contains(start, Object.FindObjectsOfType<Mueckenspawner>()[0].Mueckenflugplatz.Select(t => t.position));
        Run("wait 1");
        Assert.Equal(3, Count("sound: Muecke at"));
        Assert.Equal(start.x - 1, muecke.transform.position.x, 2);
        // Together with the earlier 1 s this reaches 9.9 s, and 0.2 s more passes ten seconds.
        Run("wait 8.9");
        Assert.False(muecke == null);
        Run("wait 0.2");
        Assert.True(muecke == null);
    }

    [Fact]
    public void Swatting_a_mosquito_counts_it_and_squashes_it_until_it_is_gone()
    {
        Round();
        var muecke = Neu<Muecken>();
        Triff(muecke);
        Assert.Equal(1, Muecken.MGehaunworden);
        Assert.False(muecke.MueckeHauptmodell.activeSelf);
        Assert.True(muecke.Mueckeklatschmodell.activeSelf);
        Run("wait 0.3");
        Assert.True(muecke == null);
    }

    [Fact]
    public void Screen_shows_both_counts_and_the_whole_seconds_left()
    {
        Round();
        wurfi.Gehaunworden = 2;
        Muecken.MGehaunworden = 1;
        // 10.3 s of the 120 leaves 109.7, shown as 110.
        Run("wait 10.3");
        Assert.Equal(new[] { "Erpochte Maulwürfe : 2", "Erpochte Mücken : 1", "Zeit übrig : 110" }, Texte());
    }

    [Fact]
    public void After_120_seconds_the_end_screen_shows_the_totals_and_space_starts_a_new_round()
    {
        Round();
        wurfi.Gehaunworden = 4;
        Muecken.MGehaunworden = 2;
        // At 119.9 s the round is still running; 0.2 s later the end scene, index 2, is loaded.
        Run("wait 119.9");
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(new[] { "Erpochte Maulwürfe : 4", "Erpochte Mücken : 2", "Zeit übrig : 0" }, Texte());
        Assert.True(Cursor.visible);
        Round();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Music_survives_loads_restarting_each_time_and_a_second_player_removes_itself()
    {
        // Title frame, space, then the frame that loads Level001: the loop line appears twice,
        // once per load.
        Run("", "key space", "");
        var musik = Object.FindObjectsOfType<MusicPlayer>().Single();
        Assert.Equal(2, Count("sound: Level_01 (loop)"));
        // Loading the title again builds a second MusicPlayer, which removes itself and leaves the
        // kept one.
        Run("button LoadLevel Titel", "", "");
        Assert.Same(musik, Object.FindObjectsOfType<MusicPlayer>().Single());
        Assert.Equal(1, Count("Duplicate music player self-destructing!"));
        Assert.Equal(3, Count("sound: Level_01 (loop)"));
    }

    [Fact]
    public void Level_buttons_load_by_name_load_the_next_level_win_and_quit()
    {
        Run("button LoadLevel Level001", "");
        Assert.Equal(1, Application.loadedLevel);
        Run("button LoadNextLevel", "");
        Assert.Equal(2, Application.loadedLevel);
        // From the title, win leads to index 1.
        Run("button LoadLevel Titel", "", "button win", "");
        Assert.Equal(1, Application.loadedLevel);
        Run("button QuitRequest");
        Assert.True(Host.quit);
    }

    [Fact]
    public void Hammer_parts_log_when_they_touch_the_ground_or_a_mole()
    {
        Round();
        // The hammer's tall box overlaps the ground in its first frame of Level001.
        Run("");
        Assert.Equal(1, Count("Bodenwurdegetroffen"));
        Run("mouse 504 274", "click", "wait 1");
        Assert.Equal(0, wurfi.Gehaunworden + Muecken.MGehaunworden);
        Assert.Equal(24, Count("Bodenwurdegetroffen"));
        Triff(Neu<wurfi>());
        // Only lines starting with Maulwurf count, so the "sound: Maulwurf at" line is not among
        // them.
        Assert.Equal(1, Count("Maulwurf"));
    }
}
