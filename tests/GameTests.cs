/*
 * Plays the example through Program.Run lines and asserts on the objects, texts and ScoreKeeper
 * values that result. Most tests call Program.Start, which re-registers the scene builders and
 * loads Menu. They then load the scene they need and set ScoreKeeper values directly. Helpers find
 * the spawned tools by their (Clone) suffix and the faults through GameControler.defeitos. Drop
 * turns a tool and a fault into one drag along the free lanes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so every test is in this one class and they run one at a time.
// They play the example's scenes through its commands, as a user does, and read the scene.
public class GameTests
{
    static void Play(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Clones made by Instantiate end in (Clone); only active ones are listed.
    /// </summary>
    static List<GameObject> Tools() { return Engine.ActiveObjects().Where(o => o.name.EndsWith("(Clone)")).ToList(); }
    /// <summary>
    /// The list built with all 27 faults, shown or not; FindObjectOfType finds only a controller on
    /// an active object.
    /// </summary>
    static List<GameObject> Defeitos() { return UnityEngine.Object.FindObjectOfType<GameControler>().defeitos; }
    static List<GameObject> Faults() { return Defeitos().Where(d => d.activeSelf).ToList(); }
    static GameObject Fault(string name) { return Defeitos().Find(d => d.name == name); }
    /// <summary>
    /// Matches when the lowercased fault tag contains the tool tag, so roda fits Roda and extintor
    /// fits Extintor.
    /// </summary>
    static GameObject Target(GameObject tool) { return Faults().FirstOrDefault(f => f.tag.ToLower().Contains(tool.tag)); }
    /// <summary>
    /// Two fingers go on the lift pads at x -2 and 2 in successive frames, then two more frames
    /// pass.
    /// </summary>
    static void Lift() { Play("touch 0 began -2 5", "touch 1 began 2 5", "wait 0.04"); }

    // A new "Game" at this wave, played until the car has stopped.
    static void Arrive(int wave)
    {
        Program.Start();
        ScoreKeeper.setWave(wave);
        SceneManager.LoadScene("Game");
        Play("wait 3");
    }

    // The draws are random: cars come until one brings what the test needs.
    static void ArriveUntil(int wave, Func<bool> drawn)
    {
        for (int i = 0; i < 100; i++)
        {
            Arrive(wave);
            if (drawn()) return;
        }
        Assert.Fail("no such draw in 100 cars");
    }

    // From the tool's anchor into the free lane beside it, up or down to the lane above the fault's row, along it, onto the fault.
    static void Drop(GameObject tool, GameObject fault)
    {
        Vector3 t = tool.transform.position, f = fault.transform.position;
        float lane = t.x < 0 ? -6.5f : 6.5f;
        Play(FormattableString.Invariant($"drag 2 {t.x} {t.y} {lane} {t.y} {lane} {f.y + 1.25f} {f.x} {f.y + 1.25f} {f.x} {f.y}"));
    }

    [Theory]
    [InlineData("Menu", "StartButton", "HowTo")]
    [InlineData("HowTo", "HowtoButton", "Game")]
    [InlineData("RecordScreen", "BackToMenu", "HowTo")]
    public void ButtonOpensItsScene(string scene, string button, string opened)
    {
        Program.Start();
        SceneManager.LoadScene(scene);
        // One frame builds the loaded scene, and click then gives its scripts a frame before
        // pressing.
        Play("wait 0.02", "click " + button);
        Assert.Equal(opened, Program.scene);
    }

    [Fact]
    public void SoundOutlivesSceneLoads()
    {
        Program.Start();
        Play("click StartButton", "click HowtoButton");
        Assert.Equal("Game", Program.scene);
        Assert.NotNull(GameObject.Find("Sound"));
    }

    [Fact]
    public void CarArrivesAndRoundStarts()
    {
        Arrive(1);
        // The car's x must not change over the next 50 frames, meaning it has stopped.
        float x = GameObject.Find("Car").transform.position.x;
        Play("wait 1");
        Assert.Equal(x, GameObject.Find("Car").transform.position.x);
        Assert.True(GameObject.Find("TireMark").GetComponent<SpriteRenderer>().enabled);
        List<Vector3> anchors = Engine.ActiveObjects().Where(o => o.name.StartsWith("Anchor")).Select(o => o.transform.position).ToList();
        Assert.Equal(4, Tools().Count);
        Assert.All(Tools(), t => Assert.Contains(t.transform.position, anchors));
        Assert.NotNull(GameObject.Find("Lift"));
        Assert.Equal(2, ScoreKeeper.getWave());
    }

    [Theory]
    [InlineData(5, 4)]
    [InlineData(10, 8)]
    [InlineData(15, 12)]
    [InlineData(16, 16)]
    public void SetUpByWave(int wave, int tools)
    {
        Arrive(wave);
        // count tallies tools by their lowercase tag; on tallies the shown faults by their
        // capitalised tag.
        Func<string, int> count = tag => Tools().Count(t => t.tag == tag);
        Func<string, int> on = tag => Faults().Count(f => f.tag == tag);
        Assert.Equal(tools, Tools().Count);
        Assert.Equal(2 * count("roda"), count("chave"));
        Assert.Equal(count("roda"), on("Chave"));
        Assert.Equal(count("extintor"), on("Extintor"));
        foreach (string tool in new[] { "gasolina", "bico", "aerofolio" })
            Assert.Equal(Math.Min(count(tool), 1), on(tool.Substring(0, 1).ToUpper() + tool.Substring(1)));
        Assert.NotNull(GameObject.Find("Lift"));
    }

    [Theory]
    [InlineData("HH:mm:ss")]
    [InlineData("H:mm:ss")]
    public void BothLiftPadsLiftTheCarAndStartTheTimer(string longTimePattern)
    {
        // InvariantCulture is read-only, so a clone is changed. The timer must read 00:01 after
        // wait 1.1 whichever pattern the current culture uses.
        CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.DateTimeFormat.LongTimePattern = longTimePattern;
        CultureInfo.CurrentCulture = culture;
        Arrive(1);
        Lift();
        Assert.Null(GameObject.Find("Lift"));
        Play("wait 1.1");
        Assert.Equal("00:01", Text("Timer"));
        Play("wait 1");
        Assert.Equal("00:02", Text("Timer"));
    }

    [Fact]
    public void WrenchWheelWrenchSwapsTheWheel()
    {
        ArriveUntil(1, () => Tools().Any(t => t.tag == "roda"));
        Lift();
        GameObject chave = Faults().First(f => f.tag == "Chave");
        // Chave3 gives 3, the number shared by the Roda fault and the Pneu wheel.
        string k = chave.name.Substring(5);
        // The wrench removes the wheel and opens Roda, the wheel refits it and reopens Chave, and
        // a second wrench closes it.
        Drop(Tools().First(t => t.tag == "chave"), chave);
        Assert.False(chave.activeSelf);
        Assert.True(Fault("Roda" + k).activeSelf);
        Assert.Null(GameObject.Find("Pneu" + k));
        Drop(Tools().First(t => t.tag == "roda"), Fault("Roda" + k));
        Assert.False(Fault("Roda" + k).activeSelf);
        Assert.True(chave.activeSelf);
        Assert.NotNull(GameObject.Find("Pneu" + k));
        Drop(Tools().First(t => t.tag == "chave"), chave);
        Assert.False(chave.activeSelf);
    }

    [Fact]
    public void FaultStaysOnWhileAnotherCopyOfItsToolIsLeft()
    {
        foreach (string kind in new[] { "gasolina", "bico", "aerofolio" })
        {
            // Wave 10 is used so that two copies of one kind can come; each kind gets a fresh
            // arrival.
            ArriveUntil(10, () => Tools().Count(t => t.tag == kind) == 2);
            Lift();
            GameObject fault = Faults().First(f => f.tag.ToLower() == kind);
            Drop(Tools().First(t => t.tag == kind), fault);
            Assert.True(fault.activeSelf);
            Drop(Tools().First(t => t.tag == kind), fault);
            Assert.False(fault.activeSelf);
        }
    }

    [Fact]
    public void WrongDropCountsAnErrorAndSnapsBack()
    {
        Arrive(16);
        ScoreKeeper.SetPlayerScore(0);
        Lift();
        // Picks a tool with some shown fault it does not fit, and that fault; at wave 16 there are
        // 16 tools.
        GameObject tool = Tools().First(t => Faults().Any(f => !f.tag.ToLower().Contains(t.tag)));
        GameObject fault = Faults().First(f => !f.tag.ToLower().Contains(tool.tag));
        Vector3 anchor = tool.transform.position;
        Drop(tool, fault);
        Assert.Equal(anchor, tool.transform.position);
        Assert.True(fault.activeSelf);
        // Past the 20 s limit the run ends on RecordScreen, whose Score text shows the points
        // after one wrong drop.
        Play("wait 21");
        Assert.Equal("-5", Text("Score"));
    }

    [Fact]
    public void EveryToolUsedThenLowerScoresAndBringsTheNextCar()
    {
        Arrive(1);
        ScoreKeeper.SetPlayerScore(0);
        ScoreKeeper.SetRecord(0);
        Lift();
        for (int i = 0; i < 4; i++)
        {
            // Target is read again on each pass, as used faults close.
            GameObject tool = Tools().First(t => Target(t) != null);
            Drop(tool, Target(tool));
        }
        Play("wait 0.04");
        Assert.Empty(Faults());
        Assert.NotNull(GameObject.Find("Lower"));
        // Fingers go on the lower pads at x -4 and 4.
        Play("touch 3 began -4 5", "touch 4 began 4 5", "wait 0.1");
        // The score lies between 85 and 180, and the record, set to 0, follows it.
        Assert.InRange(ScoreKeeper.GetPlayerScore(), 4 * 20 + 5, 4 * 20 + 100);
        Assert.Equal(ScoreKeeper.GetPlayerScore(), ScoreKeeper.GetRecord());
        Assert.Equal(2, ScoreKeeper.getWave());
        Assert.Equal("Game", Program.scene);
        Assert.True(GameObject.Find("Car").transform.position.x < -15);
    }

    [Fact]
    public void TwentySecondsLiftedEndsTheRun()
    {
        // A score of 40 below the record of 1000 leaves the record unchanged on RecordScreen, and
        // the wave resets to 1.
        Arrive(3);
        ScoreKeeper.SetPlayerScore(40);
        ScoreKeeper.SetRecord(1000);
        Lift();
        Play("wait 21");
        Assert.Equal("RecordScreen", Program.scene);
        Assert.Equal(1, ScoreKeeper.getWave());
        Assert.Equal("40", Text("Score"));
        Assert.Equal("1000", Text("Record"));
    }

    [Fact]
    public void RecordScreenShowsScoreThenClearsIt()
    {
        Program.Start();
        ScoreKeeper.SetPlayerScore(40);
        ScoreKeeper.SetRecord(70);
        SceneManager.LoadScene("RecordScreen");
        Play("wait 0.04");
        Assert.Equal("40", Text("Score"));
        Assert.Equal("70", Text("Record"));
        Assert.Equal(0, ScoreKeeper.GetPlayerScore());
    }

    [Fact]
    public void ScoreCalcFollowsItsRule()
    {
        ScoreCalc calc = new GameObject("Calc").AddComponent<ScoreCalc>();
        Assert.Equal(90, calc.Calculate(12, 2, 3));
        Assert.Equal(-15, calc.Calculate(20, 3, 0));
    }
}
