using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example as a player would and types its commands; returns what they printed.
/// </summary>
static class Play
{
    static StringWriter output;

    public static void Start(string prefsFile = null)
    {
        // Game settings are static and outlive a test, so each start puts them back to their
        // defaults.
        GameManager.multiplier = 1;
        GameManager.slowSpeed = 1f;
        GameManager.hasPowerUp = GameManager.lightLies = GameManager.superCollector = false;
        // A fresh writer per start, so earlier output never leaks in.
        Host.Out = output = new StringWriter();
        Commands.Start(prefsFile);
        Run("seed 7");
    }

    public static string Run(params string[] lines)
    {
        // Output keeps growing across calls; remembering its length lets Run return only what
        // these lines printed.
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Commands.Run(line);
        return output.ToString().Substring(from);
    }

    public static void Menu(string prefsFile = null)
    {
        Start(prefsFile);
        Run("wait 5.04");
    }

    public static Player Game(string mode = "Normal Mode")
    {
        Menu();
        Run("click " + mode, "wait 0.02");
        return Get<Player>("Player");
    }

    /// <summary>
    /// A ball from the cannon's own prefab, below the cannon and flying up; it has had its Start.
    /// </summary>
    public static CannonBall Ball(Colors colour = Colors.red, bool powerUp = false)
    {
        var go = (GameObject)Object.Instantiate(Get<Player>("Player").cannonBallPrefab, new Vector3(0, -3, 0), Quaternion.identity);
        CannonBall ball = go.GetComponent<CannonBall>();
        ball.SetTheColor(colour);
        ball.powerUp = powerUp;
        Run("wait 0.02");
        return ball;
    }

    /// <summary>
    /// Moves the ball onto the cannon for one frame.
    /// </summary>
    public static string Touch(CannonBall ball)
    {
        ball.transform.position = Get<Transform>("Player").position;
        return Run("wait 0.02");
    }

    public static string CatchPowerUp(PowerUp power)
    {
        CannonBall ball = Ball(powerUp: true);
        ball.GetComponent<PowerUps>().power = power;
        return Touch(ball);
    }

    /// <summary>
    /// Sums the red, green and blue differences and ignores alpha; 0 means the same colour.
    /// </summary>
    public static float Distance(Color a, Color b) => System.Math.Abs(a.r - b.r) + System.Math.Abs(a.g - b.g) + System.Math.Abs(a.b - b.b);

    /// <summary>
    /// Steps to the next colour modulo 3, so it never equals the goal; goal 2 gives 0.
    /// </summary>
    public static Colors NotGoal() => (Colors)(((int)Player.goalColor + 1) % 3);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The line that show prints for this object.
    /// </summary>
    public static string Shown(string name) => Host.Show().Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(name + " "));
}
