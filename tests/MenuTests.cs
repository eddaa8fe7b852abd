/*
 * Plays the start-up warning and the menu scene through the Play helper's text commands (wait,
 * tap, click, key), then checks what they printed and the state of named scene objects. Every test
 * begins with Play.Start or Play.Menu, which resets the shared static engine state and the output
 * buffer. Play.Menu also waits 5.04 s, so the menu has already loaded when its test begins. The
 * clock tests change the TZ variable and restore it in a finally block, so later tests see the
 * real local time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void WarningFadesInAndATapAfterThreeSecondsSkipsToTheMenu()
    {
        Play.Start();
        Play.Run("wait 1");
        // One second in, the title is part way through fading in.
        Assert.InRange(Play.Get<UILabel>("WarningTitle").color.a, 0.4f, 0.6f);
        // A tap at about 1 s is ignored, and the menu still hasn't loaded at 3.5 s.
        Assert.DoesNotContain("load Menu", Play.Run("tap", "wait 2.5"));
        float faded = Play.Get<UILabel>("WarningTitle").color.a;
        Play.Run("wait 0.2");
        // Between 3.5 s and 3.7 s the alpha drops, so the title is fading out.
        Assert.True(Play.Get<UILabel>("WarningTitle").color.a < faded);
        Assert.Contains("load Menu", Play.Run("tap"));
    }

    [Fact]
    public void WithoutATapTheMenuComesAtFiveSeconds()
    {
        Play.Start();
        Assert.DoesNotContain("load Menu", Play.Run("wait 4.9"));
        // 4.9 + 0.12 = 5.02 s, which crosses the five-second mark.
        Assert.Contains("load Menu", Play.Run("wait 0.12"));
    }

    [Theory]
    [InlineData(12, "white", "black", 0.4f)]
    [InlineData(0, "black", "white", 0.3f)]
    public void DayAndNightFollowTheLocalClock(int hour, string background, string labels, float light)
    {
        // Picks the UTC offset that makes local time equal hour; with hour 12 and UTC hour 5, (12
        // − 5 + 36) % 24 − 12 = 7, so TZ becomes Etc/GMT-7, whose POSIX sign is inverted and which
        // means UTC+7, giving local hour 12.
        int offset = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
        // Without this, TimeZoneInfo.Local keeps the zone it cached earlier and ignores the new
        // TZ.
        TimeZoneInfo.ClearCachedData();
        try
        {
            Play.Menu();
            Play.Run("wait 0.1");
            Assert.StartsWith("Main Camera #MainCamera (0.00, 0.00) | camera " + background, Play.Shown("Main Camera"));
            Assert.EndsWith(labels, Play.Shown("HighScoreValue"));
            Assert.Equal(light, Play.Get<Light>("Light").intensity);
            // Only the midnight case expects a nonzero rand1 or rand2.
            Assert.Equal(hour == 0, Play.Get<RotateLight>("Light").rand1 != 0 || Play.Get<RotateLight>("Light").rand2 != 0);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", null);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Theory]
    [InlineData("Normal Mode", 0)]
    [InlineData("Impossible Mode", 1)]
    public void ModeLabelsCycleColoursAndAClickPlaysStartAndLoadsTheGameInThatMode(string mode, int level)
    {
        Play.Menu();
        Play.Run("wait 0.92");
        Color first = Play.Get<UILabel>(mode).color;
        Play.Run("wait 1");
        // Distance sums the absolute RGB differences, so a value above 0.5 means a clear colour
        // change within one second.
        Assert.True(Play.Distance(first, Play.Get<UILabel>(mode).color) > 0.5f);
        Assert.Equal("play start\nload Game\n", Play.Run("click " + mode));
        Assert.Equal(level, GameManager.modeLevel);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Menu();
        Assert.Equal("quit\n", Play.Run("key Escape"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void HighScoresOfBothModesAreShownFromThePrefsFile()
    {
        // A fresh directory each run keeps high scores from other runs out of this prefs file.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "/prefs.txt");
        Play.Start(file);
        PlayerPrefs.SetInt("HighScore", 12);
        PlayerPrefs.SetInt("HighScoreHard", 4);
        // Restarting with the same file means the menu reads the values stored above.
        Play.Menu(file);
        Play.Run("wait 0.02");
        Assert.Equal("12", Play.Get<UILabel>("HighScoreValue").text);
        Assert.Equal("4", Play.Get<UILabel>("HighScoreHard").text);
    }

    [Fact]
    public void SettingsShowTheTogglesWhichMuteSoundAndPauseMusic()
    {
        Play.Menu();
        // The toggles can't be clicked until Settings opens them.
        Assert.Equal("can't click Sound\n", Play.Run("click Sound"));
        Play.Run("click Settings", "click Sound");
        Assert.EndsWith("sprite sound off | animator Show", Play.Shown("Sound"));
        Assert.False(Play.Get<AudioSource>("GameManager").enabled);
        Assert.False(Play.Get<AudioSource>("PowerUpSounds").enabled);
        // Turning music off prints nothing, and turning it back on prints play music.
        Assert.Equal("", Play.Run("click Music"));
        Assert.EndsWith("sprite music off | animator Show", Play.Shown("Music"));
        Assert.Equal("play music\n", Play.Run("click Music"));
        Play.Run("click Settings");
        Assert.Equal("can't click Music\n", Play.Run("click Music"));
    }

    [Fact]
    public void HintShowsAndHidesButIgnoresPressesWithinASecond()
    {
        Play.Menu();
        Play.Run("click Hint");
        Assert.EndsWith("animator Show", Play.Shown("HintPanel"));
        // At 0.5 s the second press is ignored, and at 1.0 s the third press hides the panel.
        Play.Run("wait 0.5", "click Hint");
        Assert.EndsWith("animator Show", Play.Shown("HintPanel"));
        Play.Run("wait 0.5", "click Hint");
        Assert.EndsWith("animator Hide", Play.Shown("HintPanel"));
    }

    [Fact]
    public void TheStudioLogoOpensItsAddress()
    {
        Play.Menu();
        Assert.Equal("open http://www.studio-site.example\n", Play.Run("click Torteria"));
    }

    [Fact]
    public void MenuBallsAreColouredAndFastInTheMenuAndWrapAtTheEdges()
    {
        Play.Start();
        Play.Run("wait 0.02");
        Transform ball = Play.Get<Transform>("MenuBall1");
        Vector3 before = ball.position;
        Play.Run("wait 1");
        // Before the menu loads, the ball moves 0.5 units per second, checked to two decimal
        // places.
        Assert.Equal(0.5f, (ball.position - before).magnitude, 2);
        Play.Run("wait 4.1");
        // The lookup is repeated because the menu has loaded by now, 5.12 s after the start.
        ball = Play.Get<Transform>("MenuBall1");
        Assert.Matches(" ball (red|cyan|green)$", Play.Shown("MenuBall1"));
        before = ball.position;
        Play.Run("wait 1");
        Assert.Equal(2f, (ball.position - before).magnitude, 2);
        // Places the ball just inside x = 8.3, moving outward along its up vector; in 0.2 s at 2
        // units per second it crosses that point.
        ball.position = new Vector3(8.3f, 0, 0) - ball.up * 0.1f;
        Play.Run("wait 0.2");
        Assert.InRange(Math.Abs(ball.position.x), 7f, 9f);
        // After the wrap, the ball stays 7 to 9 units from the centre and heads back toward it.
        Assert.Equal(Math.Sign(ball.up.x), -Math.Sign(ball.position.x));
    }

    [Fact]
    public void MusicPlaysAtStartAndOneGameManagerLastsAcrossScenes()
    {
        Play.Start();
        Assert.Contains("play music", Play.Run("wait 5.04"));
        GameManager first = Play.Get<GameManager>("GameManager");
        Play.Run("click Normal Mode");
        Assert.True(first == Play.Get<GameManager>("GameManager"));
        EventManager.EnableLost();
        Play.Run("wait 0.1", "click Menu", "wait 0.04");
        // Returning to the menu must leave exactly one object tagged Manager, and it must be the
        // first one.
        Assert.Single(GameObject.FindGameObjectsWithTag("Manager"));
        Assert.True(first == Play.Get<GameManager>("GameManager"));
    }

    [Fact]
    public void TheViewportCameraFitsItsCorners()
    {
        Play.Menu();
        Play.Run("wait 0.02");
        Assert.EndsWith("rect (0.26, 0.20, 0.48, 0.60) size 0.6", Play.Shown("Viewport"));
    }
}
