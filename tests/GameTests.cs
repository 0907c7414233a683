/*
 * Drives the game through Program.Step and the engine's frame loop and checks what a player would
 * see: scene changes, the countdown, score, movement, falling acorns, the end and options screens,
 * and the sound lines printed to the console. The constructor clears the in-memory prefs, resets
 * the volume, captures console output in Out and loads the start menu. xUnit builds a new instance
 * for each test, so each test starts from a freshly loaded menu. Tests that need saved prefs to
 * survive a restart start the built program as a new process in a temporary folder instead.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Collects every console line, including the sound lines that AudioSource prints.
    /// </summary>
    readonly StringWriter Out = new();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1;
        System.Console.SetOut(Out);
        Program.Start();
    }

    static void Steps(params string[] lines)
    {
        foreach (var line in lines)
            Program.Step(line);
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Each call is a fresh process whose working directory holds playerprefs.txt, so state passes
    /// between runs only through that file; closing input makes ReadLine return null, which ends
    /// Main's loop.
    /// </summary>
    static string Run(string folder, string input)
    {
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = folder };
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        return process.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void MenusLoadTheScenesThatTheyName()
    {
        // Step's reply begins with the scene reached after its 30 frames, so StartsWith checks
        // where each click led.
        foreach (var (button, scene) in new[] { ("Options", "Options"), ("MainMenu", "StartMenu"), ("Rate", "Rate"), ("MainMenu", "StartMenu"),
            ("Information", "Information"), ("MainMenu", "StartMenu"), ("Play", "DodgeArrow") })
            Assert.StartsWith(scene, Program.Step(button));
        Engine.Load("EndGame");
        Assert.StartsWith("DodgeArrow", Program.Step("PlayAgain"));
    }

    [Fact]
    public void CountdownShowsThreeTwoOneGoThenNothing()
    {
        // The Play click loads the round at the end of the first frame, leaving 29 frames in which
        // the countdown already shows 3.
        Assert.Contains("Countdown=3", Program.Step("Play"));
        var shown = new List<string> { "3" };
        // Records each change of the countdown text frame by frame, for up to 300 frames, and
        // stops once the text turns null.
        for (int i = 0; i < 300 && shown.Last() != null; i++)
        {
            Engine.Frame(1 / 60f);
            var text = Find<Text>("Countdown").text;
            if (text != shown.Last())
                shown.Add(text);
        }
        Assert.Equal(new[] { "3", "2", "1", "GO!", null }, shown);
    }

    [Fact]
    public void ScoreRisesBy92ASecondFromThreeSeconds()
    {
        Program.Step("Play");
        // With the generator gone, no acorn can end the round while the score is being timed.
        Object.Destroy(GameObject.Find("AcornGeneratorSlow"));
        // Play's 29 frames plus these 150 make 179 frames, just under three seconds at 1/60 s, so
        // the score is still 0.
        Steps("", "", "", "", "");
        Assert.Equal(0, PlayerPrefs.GetFloat("ThisScore"));
        Program.Step("");
        var before = PlayerPrefs.GetFloat("ThisScore");
        var shown = Program.Step("");
        var after = PlayerPrefs.GetFloat("ThisScore");
        // 30 frames are half a second, so 92 points a second give 46.
        Assert.Equal(46, after - before, 0.01);
        Assert.Contains($"Realtime={after:F0}", shown);
        // Prefs were cleared, so the running score is also the best score.
        Assert.Equal(after, PlayerPrefs.GetFloat("HighScore"));
    }

    [Fact]
    public void LeftAndRightMoveThePlayerNoFurtherThanTheEdges()
    {
        Program.Step("Play");
        Object.Destroy(GameObject.Find("AcornGeneratorSlow"));
        var player = GameObject.Find("player").transform;
        // Holding Left for 30 frames at speed 0.05 moves 1.5, from x 0 to -1.5; the next hold
        // would reach -3.0 but stops at the edge, -2.4.
        Program.Step("Left");
        Assert.Equal(-1.5, player.position.x, 0.001);
        Program.Step("Left");
        Assert.Equal(-2.4, player.position.x, 0.001);
        // Four holds of +1.5 from -2.4 would reach 3.6 but stop at 2.4. Left then gives 0.9, and
        // the empty line, coming after the release, moves nothing.
        Steps("Right", "Right", "Right", "Right");
        Assert.Equal(2.4, player.position.x, 0.001);
        Steps("Left", "");
        Assert.Equal(0.9, player.position.x, 0.001);
    }

    [Fact]
    public void AcornsFallFromThreeSecondsAndBurstBelowTheGround()
    {
        // These are the same 179 frames as in the score test, with still no acorn; the next 30
        // frames pass the three-second mark.
        Steps("Play", "", "", "", "", "");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Acorn");
        Program.Step("");
        var acorns = Engine.Objects.Where(o => o.name == "Acorn").ToList();
        Assert.NotEmpty(acorns);
        Assert.All(acorns, a => Assert.InRange(a.transform.position.x, -2.7f, 2.7f));
        var y = acorns[0].transform.position.y;
        Engine.Frame(1 / 60f);
        // One frame drops an acorn by 0.15.
        Assert.Equal(y - 0.15, acorns[0].transform.position.y, 0.001);
        // A copy at y -3.1 drops to -3.25 in one frame, and by then it must be gone and replaced
        // by an Explosion below -3.2.
        var low = Object.Instantiate(acorns[0], new Vector3(2.7f, -3.1f, 0), new Quaternion());
        Engine.Frame(1 / 60f);
        Assert.DoesNotContain(low, Engine.Objects);
        Assert.Contains(Engine.Objects, o => o.name == "Explosion" && o.transform.position.y < -3.2f);
    }

    [Fact]
    public void AnAcornWithinHalfAUnitOfThePlayerEndsTheRound()
    {
        Program.Step("Play");
        var acorn = Find<AcornGeneratorSlow>("AcornGeneratorSlow").arrowPrefab;
        // The player stands at (0, -3). This acorn falls to (0.6, -3.0), 0.6 away, so the round
        // goes on. The next falls to (0.3, -2.65), about 0.46 away, and ends the round, with the
        // scene changing at the end of that frame.
        Object.Instantiate(acorn, new Vector3(0.6f, -2.85f, 0), new Quaternion());
        Engine.Frame(1 / 60f);
        Assert.Equal("DodgeArrow", Engine.Scene);
        Object.Instantiate(acorn, new Vector3(0.3f, -2.5f, 0), new Quaternion());
        Engine.Frame(1 / 60f);
        Assert.Equal("EndGame", Engine.Scene);
    }

    [Fact]
    public void EndScreenTellsANewBestOrTheScore()
    {
        // A score equal to the stored best counts as a new best. The end screen is loaded
        // directly, and an empty step gives it 30 frames.
        PlayerPrefs.SetFloat("ThisScore", 120);
        PlayerPrefs.SetFloat("HighScore", 120);
        Engine.Load("EndGame");
        Assert.Contains("NewtonsApple=120 HighScore=NEW HIGHSCORE", Program.Step(""));
        // No button was clicked, so the only sound line is the end screen's own.
        Assert.Equal("sound highscore", Out.ToString().Trim());
        Out.GetStringBuilder().Clear();
        // Against a best of 120, a score of 50 leaves the HighScore text empty and Newton reading
        // YOUR SCORE.
        PlayerPrefs.SetFloat("ThisScore", 50);
        Engine.Load("EndGame");
        Assert.Contains("NewtonsApple=50 HighScore= Newton=YOUR SCORE", Program.Step(""));
        Assert.Equal("sound score", Out.ToString().Trim());
    }

    [Fact]
    public void OptionsShowTheBestScoreAndResetClearsIt()
    {
        PlayerPrefs.SetFloat("HighScore", 1234);
        Assert.Contains("HighScore=1234", Program.Step("Options"));
        Assert.Contains("HighScore=0", Program.Step("ResetHighScore"));
    }

    [Fact]
    public void MusicStartsThreeSecondsIntoARound()
    {
        // Play plus four empty lines make 149 frames, before the three-second mark; two more lines
        // reach 209.
        Steps("Play", "", "", "", "");
        Assert.DoesNotContain("sound music", Out.ToString());
        Steps("", "");
        Assert.Contains("sound music", Out.ToString());
    }

    [Fact]
    public void ButtonsClick()
    {
        Program.Step("Options");
        // The click sound is the only output of a plain button press.
        Assert.Equal("sound click", Out.ToString().Trim());
    }

    [Fact]
    public void MuteSilencesTheGameUntilClickedAgain()
    {
        Steps("Options", "Mute");
        Out.GetStringBuilder().Clear();
        // While muted, even another button's click prints nothing.
        Program.Step("ResetHighScore");
        Assert.Empty(Out.ToString());
        Program.Step("Mute");
        Assert.Equal("sound click", Out.ToString().Trim());
    }

    [Fact]
    public void MusicSettingAndItsSpriteSurviveARestart()
    {
        PlayerPrefs.SetInt("music", 1);
        Program.Step("Options");
        Out.GetStringBuilder().Clear();
        // With music set to 1, these four clicks print a single click sound between them.
        Steps("ResetHighScore", "MainMenu", "Options", "MainMenu");
        Assert.Equal("sound click", Out.ToString().Trim());
        var folder = Directory.CreateTempSubdirectory().FullName;
        // The first run starts without a prefs file and must show musicoff. The second must show
        // musicoff before musicon, and with no Quit in either run, that first musicoff can only
        // come from the file the previous run left.
        Assert.Contains("Sound=musicoff", Run(folder, "Options\nSound\n"));
        Assert.Matches("(?s)Sound=musicoff.*Sound=musicon", Run(folder, "Options\nSound\n"));
        Assert.Contains("Sound=musicon", Run(folder, "Options\n"));
    }

    [Fact]
    public void RateNowOpensTheStorePage()
    {
        Steps("Rate", "RateNow");
        // OpenURL prints the address to the console instead of opening it.
        Assert.Contains("open market://details?id=", Out.ToString());
    }

    [Fact]
    public void QuitSavesAndEnds()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // Output has to end with the bare lines of MainMenu and Quit, since the start menu shows
        // no text or sprite. Quit stops the loop, so its frames do nothing and the trailing
        // Options is never read.
        Assert.EndsWith("StartMenu\nStartMenu\n", Run(folder, "Options\nSound\nResetHighScore\nMainMenu\nQuit\nOptions\n"));
        // The second run reads the state that Quit saved.
        Assert.Contains("Sound=musicon", Run(folder, "Options\n"));
    }
}
