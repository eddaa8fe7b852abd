using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Theory]
    [InlineData("Normal Mode", "NormalLight", "FlashLight", "sky", true)]
    [InlineData("Impossible Mode", "FlashLight", "NormalLight", "dark sky", false)]
    public void TheGameStartsWithTheLightsSkyAndGlowOfItsModeAndAGoalColour(string mode, string on, string off, string sky, bool glow)
    {
        Player player = Play.Game(mode);
        Assert.NotNull(GameObject.Find(on));
        Assert.Null(GameObject.Find(off));
        Assert.EndsWith("skybox " + sky, Play.Shown("Main Camera"));
        Assert.Matches("^Player #Player \\(0.00, 0.00\\) \\| cannon [1-4] white$", Play.Shown("Player"));
        Assert.EndsWith("indicator " + Player.goalColor, Play.Shown("IndicatorLight"));
        Assert.Contains("light " + Player.goalColor, Play.Shown("GoalLight"));
        Assert.Equal(glow, Play.Ball().GetComponentInChildren<LightEffect>().enabled);
    }

    [Fact]
    public void TheCannonFiresABallFromItsHoleEveryShootTime()
    {
        Player player = Play.Game();
        Assert.DoesNotContain("play shoot", Play.Run("wait 0.9"));
        Assert.Contains("play shoot", Play.Run("wait 0.1"));
        Transform ball = GameObject.FindGameObjectWithTag("CannonBall").transform;
        Assert.Equal(0f, (ball.position - player.cannonHole.transform.position).magnitude, 1);
        Assert.Matches(" ball (red|cyan|green|white)$", Play.Shown("CannonBall(Clone)"));
        Assert.DoesNotContain("play shoot", Play.Run("wait 1.9"));
        Assert.Contains("play shoot", Play.Run("wait 0.2"));
    }

    [Fact]
    public void AWhitePowerUpBallComesByChanceAndOnlyOneAtATime()
    {
        Player player = Play.Game();
        player.GetComponent<SphereCollider>().enabled = false;
        int most = 0;
        for (int i = 0; i < 20; i++)
        {
            Play.Run("wait 1");
            most = System.Math.Max(most, GameObject.FindGameObjectsWithTag("CannonBall").Count(b => b.renderer.material.color.Equals(Color.white)));
        }
        Assert.Equal(1, most);
    }

    [Fact]
    public void DraggingPushesTheCannonInvertedAndSlowUnderPowerUpsUpToSpeedThreeAndItWraps()
    {
        Player player = Play.Game();
        Play.Run("drag 1 0 0.2");
        Assert.Equal(2.7f, player.rigidbody.velocity.x, 2);
        Player.invertControls = -1;
        GameManager.slowSpeed = 0.2f;
        Play.Run("drag 1 0 0.2");
        GameManager.slowSpeed = 1f;
        Assert.Equal(2.7f - 0.54f, player.rigidbody.velocity.x, 2);
        Play.Run("drag 1 1 1");
        Assert.Equal(3f, player.rigidbody.velocity.magnitude, 2);
        player.transform.position = new Vector3(8.2f, 0, 0);
        player.rigidbody.velocity = new Vector3(3, 0, 0);
        Play.Run("wait 0.1");
        Assert.InRange(player.transform.position.x, -8.5f, -8f);
    }

    [Fact]
    public void BallsFlyAtTheCurrentSpeedWrapAndAreRemovedWhenOffScreenAtThreeSeconds()
    {
        Play.Game();
        CannonBall ball = Play.Ball();
        ball.transform.rotation = Quaternion.Euler(0, 0, -90);
        Assert.Equal(GameManager.cannonBallSpeed, ball.speed);
        Vector3 at = ball.transform.position;
        Play.Run("wait 1");
        Assert.Equal(1.5f, (ball.transform.position - at).magnitude, 2);
        ball.transform.position = new Vector3(8.3f, -3, 0);
        Play.Run("wait 0.04");
        Assert.InRange(ball.transform.position.x, -8.4f, -8f);
        CannonBall gone = Play.Ball();
        gone.transform.position = new Vector3(20, 0, 0);
        gone.speed = 0;
        Play.Run("wait 2.9");
        Assert.True(gone);
        Play.Run("wait 0.1");
        Assert.False(gone);
        Assert.True(ball);
    }

    [Fact]
    public void ABallOfTheGoalColourScoresWithTheMultiplierAndAnotherColourLoses()
    {
        Play.Game();
        Colors goal = Player.goalColor;
        GameManager.multiplier = 5;
        string said = Play.Touch(Play.Ball(goal));
        GameManager.multiplier = 1;
        Assert.Contains("play score", said);
        Assert.Equal("5", Play.Get<UILabel>("ScoreAmount").text);
        Assert.NotEqual(goal, Player.goalColor);
        Assert.EndsWith("indicator " + Player.goalColor, Play.Shown("IndicatorLight"));
        Assert.Contains("play lose", Play.Touch(Play.Ball(Play.NotGoal())));
    }

    [Theory]
    [InlineData(true, false, true, "play lose")]
    [InlineData(true, false, false, "play score")]
    [InlineData(false, true, false, "play score")]
    public void LightLiesInvertsTheRuleAndSuperCollectorTakesAll(bool lies, bool collector, bool goal, string sound)
    {
        Play.Game();
        GameManager.lightLies = lies;
        GameManager.superCollector = collector;
        string said = Play.Touch(Play.Ball(goal ? Player.goalColor : Play.NotGoal()));
        GameManager.lightLies = GameManager.superCollector = false;
        Assert.Contains(sound, said);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void BallsGetQuickerAtEachScoreStepAndFiringFasterFrom45(int multiplier)
    {
        Play.Game();
        GameManager.multiplier = multiplier;
        var table = new[] { (0, 2, 1.5f), (14, 2, 1.5f), (15, 2, 2f), (25, 2, 2.5f), (35, 2, 3f), (45, 1, 4f), (55, 1, 5f), (60, 1, 5f) };
        int score = 0;
        foreach (var (at, shootTime, speed) in table)
        {
            for (; score < at; score += multiplier) EventManager.EnableIncreaseScore();
            Play.Run("wait 0.02");
            Assert.Equal((shootTime, speed), (GameManager.shootTime, GameManager.cannonBallSpeed));
        }
    }

    [Theory]
    [InlineData(PowerUp.X2, 15, "X2 score multiplier", "multiplier")]
    [InlineData(PowerUp.X5, 10, "X5 score multiplier", "multiplier")]
    [InlineData(PowerUp.UpsideDown, 10, "Inverted controls", "inverted")]
    [InlineData(PowerUp.LightLies, 20, "Don't trust the light!", "light lies")]
    [InlineData(PowerUp.Slow, 10, "Snail mode", "snail")]
    [InlineData(PowerUp.SuperCollector, 5, "Collect everything!", "collector")]
    [InlineData(PowerUp.CannonMute, 10, "Broken cannon", "broken cannon")]
    public void EachPowerUpShowsItselfAndIsUndoneWhenItsTimeEnds(PowerUp power, float seconds, string hint, string sound)
    {
        Player player = Play.Game();
        string said = Play.CatchPowerUp(power);
        player.GetComponent<SphereCollider>().enabled = false;
        Assert.Contains("play " + sound, said);
        Assert.EndsWith("sprite " + power, Play.Shown("PowerUp"));
        Assert.Equal(hint, Play.Get<UILabel>("PowerUpHint").text);
        string during = Play.Run($"wait {seconds - 0.5f}");
        Assert.Equal("0.5", Play.Get<UILabel>("Timer").text);
        Assert.True(Play.Get<UILabel>("PowerUpHint").enabled);
        Assert.True(On(power, during));
        string after = Play.Run("wait 0.6");
        Assert.False(Play.Get<UILabel>("Timer").enabled);
        Assert.False(Play.Get<UILabel>("PowerUpHint").enabled);
        Assert.EndsWith("sprite none", Play.Shown("PowerUp"));
        Assert.False(On(power, after));
    }

    static bool On(PowerUp power, string said) => power switch
    {
        PowerUp.X2 => GameManager.multiplier == 2,
        PowerUp.X5 => GameManager.multiplier == 5,
        PowerUp.UpsideDown => Player.invertControls == -1,
        PowerUp.LightLies => GameManager.lightLies,
        PowerUp.Slow => GameManager.slowSpeed == 0.2f,
        PowerUp.SuperCollector => GameManager.superCollector && Play.Shown("IndicatorLight").EndsWith("white"),
        _ => !said.Contains("play shoot"),
    };

    [Fact]
    public void DestructionBlowsUpEveryBall()
    {
        Play.Game();
        CannonBall other = Play.Ball();
        Assert.Contains("play destruction", Play.CatchPowerUp(PowerUp.Destruction));
        Assert.False(other.renderer.enabled);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Play.Run("wait 0.02");
        Assert.False(GameManager.hasPowerUp);
        Play.Run("wait 2");
        Assert.False(other);
    }

    [Fact]
    public void PauseStopsEverythingUntilResumed()
    {
        Play.Game();
        Play.Run("wait 1.1");
        Transform ball = GameObject.FindGameObjectWithTag("CannonBall").transform;
        Vector3 at = ball.position;
        Play.Run("click Pause");
        Assert.NotNull(GameObject.Find("Dim"));
        Assert.DoesNotContain("play shoot", Play.Run("wait 3"));
        Assert.Equal(at, ball.position);
        Play.Run("click Pause");
        Assert.Null(GameObject.Find("Dim"));
        Assert.Contains("play shoot", Play.Run("wait 2"));
        Assert.NotEqual(at, ball.position);
    }

    [Fact]
    public void LosingKeepsTheBestScoreResetsPowerUpsAndShowsTheEndScreen()
    {
        Play.Game();
        string submitted = null;
        EventManager.Scores submit = (text, value) => submitted = text;
        EventManager.SubmitScore += submit;
        GameManager.multiplier = 2;
        Play.Touch(Play.Ball(Player.goalColor));
        string said = Play.Touch(Play.Ball(Play.NotGoal()));
        EventManager.SubmitScore -= submit;
        Assert.Equal("play lose\nplay destruction\n", said.Replace("play shoot\n", ""));
        Assert.Equal("2 Points", submitted);
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, GameManager.multiplier);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.NotNull(GameObject.Find("Retry"));
        Assert.Null(GameObject.Find("Pause"));
        Assert.Null(GameObject.Find("PowerUp"));
        Assert.StartsWith("TheScore (175.00, 450.00)", Play.Shown("TheScore"));
    }

    [Theory]
    [InlineData("Normal Mode", "HighScore", "3 Points")]
    [InlineData("Impossible Mode", "HighScoreHard", "3 Points (Impossible mode)")]
    public void EachModeKeepsItsOwnBestScoreAndASubmitNeedsAScore(string mode, string key, string text)
    {
        Play.Game(mode);
        PlayerPrefs.SetInt(key, 5);
        string submitted = null;
        EventManager.Scores submit = (t, value) => submitted = t;
        EventManager.SubmitScore += submit;
        EventManager.EnableLost();
        Assert.Null(submitted);
        Play.Run("wait 0.1", "click Retry", "wait 0.04");
        for (int i = 0; i < 3; i++) EventManager.EnableIncreaseScore();
        EventManager.EnableLost();
        EventManager.SubmitScore -= submit;
        Assert.Equal(text, submitted);
        Assert.Equal(5, PlayerPrefs.GetInt(key));
        Assert.Equal(0, PlayerPrefs.GetInt(key == "HighScore" ? "HighScoreHard" : "HighScore"));
    }

    [Fact]
    public void RetryStartsTheSameModeWithNoScoreAndMenuGoesBack()
    {
        Play.Game("Impossible Mode");
        EventManager.EnableIncreaseScore();
        EventManager.EnableLost();
        Play.Run("wait 0.92");
        Color first = Play.Get<UILabel>("Retry").color;
        Play.Run("wait 1");
        Assert.True(Play.Distance(first, Play.Get<UILabel>("Retry").color) > 0.5f);
        Assert.EndsWith("play start\nload Game\n", Play.Run("click Retry"));
        Play.Run("wait 0.02");
        Assert.Equal(1, GameManager.modeLevel);
        Assert.Equal("0", Play.Get<UILabel>("ScoreAmount").text);
        EventManager.EnableLost();
        Play.Run("wait 0.1");
        Assert.Contains("load Menu", Play.Run("click Menu"));
    }
}
