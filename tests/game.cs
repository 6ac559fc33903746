using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class game
{
    readonly StringWriter output = new();

    /// <summary>
    /// Objects left by the previous test need no clearing: the menu load in host.start destroys
    /// every object in the list before building.
    /// </summary>
    public game()
    {
        PlayerPrefs.keys.Clear();
        Social.best.Clear();
        Social.localUser.authenticated = PlayGamesPlatform.activated = false;
        Time.timeScale = 1;
        Console.SetOut(output);
        host.start();
    }

    // Runs the host's commands and gives the last status line.
    static string run(params string[] commands) => commands.Aggregate("", (_, c) => host.command(c));
    static GameObject first(string tag) => SceneManager.objects.First(g => g.tag == tag);
    static GameObject find(string name) => SceneManager.objects.First(g => g.name == name);
    static Vector3 at(string name) => find(name).transform.position;
    /// <summary>
    /// A fresh run has six, the starting stairs.
    /// </summary>
    static int stairs() => SceneManager.objects.Count(g => g.tag == "Finish");
    static string sprite(string name) => find(name).GetComponent<UnityEngine.UI.Image>().sprite.name;

    [Fact]
    public void menu_signs_in_and_toggles_the_settings_then_plays()
    {
        Assert.True(Social.localUser.authenticated);
        var panel = find("settings panel");
        run("tap settingbutton");
        Assert.True(panel.live);
        foreach (var (tap, key, name) in new[] { ("vibreatbutton", "vibrate", "vibration"), ("soundbutton", "sound", "sound") })
        {
            run("tap " + tap);
            Assert.Equal(("yes", name + " on", false), (PlayerPrefs.GetString(key), sprite(name + " button"), panel.live));
            run("tap " + tap);
            Assert.Equal(("no", name + " off"), (PlayerPrefs.GetString(key), sprite(name + " button")));
        }
        run("tap vibreatbutton");
        Assert.StartsWith("playgame", run("tap playbutton"));
        run("tap homebutton", "tap vibreatbutton");
        Assert.Equal(("no", "vibration off"), (PlayerPrefs.GetString("vibrate"), sprite("vibration button")));
    }

    [Fact]
    public void leaderboard_signs_in_when_needed_and_gets_the_best_score_at_the_next_load()
    {
        Social.localUser.authenticated = false;
        run("tap showleaderboard");
        Assert.True(Social.localUser.authenticated);
        Assert.DoesNotContain("leaderboard YOUR", output.ToString());
        run("tap showleaderboard");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best 0", output.ToString());
        PlayerPrefs.SetInt("hscore", 7);
        run("tap playbutton", "tap homebutton");
        Assert.Equal(7, Social.best["YOUR_LEADERBOARD_ID"]);
    }

    [Fact]
    public void the_run_bounces_scores_and_speeds_up()
    {
        PlayerPrefs.SetString("sound", "yes");
        Assert.EndsWith("tscore=1", run("tap playbutton", "frames 41", "hit stairt"));
        Assert.Contains("sound: jumpaudio", output.ToString());
        var made = SceneManager.objects.Last(g => g.tag == "Finish");
        Assert.Matches(@"^stair[56]?\(Clone\)$", made.name);
        // Six starting stairs plus the one the landing asked for, placed 9 ahead of the ball, the
        // distance host gives the creator.
        Assert.Equal((7, at("ball").z + 9), (stairs(), made.transform.position.z));
        run("frames 40");
        Assert.InRange(at("ball").z, 1.5f, 1.6f);
        PlayerPrefs.SetString("sound", "no");
        output.GetStringBuilder().Clear();
        run("hit stairt", "touch 700");
        Assert.DoesNotContain("sound:", output.ToString());
        Assert.Equal(8, stairs());
        Assert.InRange(at("ball").x, 1.4f, 1.5f);

        var diamond = first("diamond");
        diamond.SetActive(true);
        // Two landings give 2, so the diamond is worth 3 here; the point further on is worth 2.
        Assert.EndsWith("tscore=5", run("hit diamond"));
        var effect = find("diamond effect(Clone)");
        Assert.True(diamond == null && effect.live);
        run("frames 50");
        Assert.True(effect == null);
        var point = first("ponit");
        Assert.EndsWith("tscore=7", run("hit ponit"));
        Assert.True(point == null);

        Assert.EndsWith("tscore=19", run(Enumerable.Repeat("hit stairt", 12).ToArray()));
        Assert.Equal(1, Time.timeScale);
        // The twentieth point, not the nineteenth, raises the time scale to 1.2.
        run("hit stairt");
        Assert.Equal(1.2f, Time.timeScale);
    }

    [Theory]
    [InlineData("touch 1080", true)]
    [InlineData("frames 58", false)]
    [InlineData("hit destory", true)]
    public void leaving_the_lane_falling_or_an_obstacle_ends_the_run(string end, bool vibrate)
    {
        PlayerPrefs.SetString("vibrate", vibrate ? "yes" : "no");
        run("tap playbutton", "frames 1", "hit ponit", end, "frames 2");
        // Split gives one more piece than there are matches, so 2 means one vibration and 1 means
        // none.
        Assert.Equal((2, vibrate ? 2 : 1), (PlayerPrefs.GetInt("score"), output.ToString().Split("the phone vibrated").Length));
        Assert.True(find("game over effect").live && find("game over effect 2").live);
        // The run stays in playgame for 45 frames after the end and has moved to gameover within 5
        // more.
        Assert.StartsWith("playgame", run("frames 45"));
        Assert.StartsWith("gameover", run("frames 5"));
    }

    [Fact]
    public void game_over_screen_shows_the_scores_and_retries_or_goes_home()
    {
        PlayerPrefs.SetInt("hscore", 5);
        Assert.EndsWith("best=5 score=1", run("tap playbutton", "frames 1", "hit stairt", "touch 1080", "frames 60"));
        PlayerPrefs.SetInt("score", 9);
        Assert.Contains("best=9", run("frames 1"));
        run("tap returnbutton", "frames 1", "hit stairt");
        // The retried scene has its six fresh stairs plus the one the landing added.
        Assert.Equal(7, stairs());
        Assert.StartsWith("mainmenu", run("touch 1080", "frames 60", "tap homebutton"));
        Assert.Contains("an ad was shown", output.ToString());
    }

    [Fact]
    public void pause_stops_the_ball_and_resume_keeps_its_speed()
    {
        run("tap playbutton", "frames 5", "tap pushbutton");
        var ball = at("ball");
        run("frames 10");
        // At time scale 0 a frame adds nothing to the step count, so no FixedUpdate or Rigidbody
        // step runs and the ball stays put.
        Assert.Equal((0f, ball, true), (Time.timeScale, at("ball"), find("pause panel").live));
        // Resume is expected to restore this value as the time scale.
        player.p2.tim = 1.4f;
        run("tap resumbtton");
        Assert.Equal((1.4f, false), (Time.timeScale, find("pause panel").live));
        Assert.StartsWith("mainmenu", run("tap homebutton"));
    }

    [Fact]
    public void stairs_move_and_turn_the_camera_follows_and_the_destroyer_removes()
    {
        run("tap playbutton", "frames 33");
        // The stair5 and stair6 copies mirror each other across x = 0: plus and minus 1.32 after
        // 33 frames, plus and minus 0.92 ten frames later.
        Assert.Equal((1.32, -1.32), (Math.Round(at("stair5(Clone)").x, 2), Math.Round(at("stair6(Clone)").x, 2)));
        run("frames 10");
        Assert.Equal((0.92, -0.92), (Math.Round(at("stair5(Clone)").x, 2), Math.Round(at("stair6(Clone)").x, 2)));

        float camera = at("camera").y;
        run("frames 1");
        // Each frame the camera moves a tenth of the way to 7 above the ball and stays 11.15
        // behind it.
        Assert.Equal(Mathf.Lerp(camera, at("ball").y + 7, 0.1f), at("camera").y, 3);
        Assert.Equal(at("ball").z - 11.15f, at("camera").z, 3);

        var landing = first("stairt");
        run("hit Finish");
        // The count falls from 6 to 5 and the first landing is gone, consistent with one stair
        // being destroyed together with its children, since Destroy takes a whole tree.
        Assert.True(stairs() == 5 && landing == null);
    }
}
