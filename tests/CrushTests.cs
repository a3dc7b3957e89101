/*
 * Walks the Crush flow with typed Run commands: the name step and its instruction panel, the
 * crush-name bubbles, the spin wheel and the result screen, then a retry back to the menu.
 * ToBubbles is the shared prefix that reaches the bubbles with the name Ann, and the second test
 * starts from there to check the bubble rules. Between batches the tests read scene singletons
 * such as CrushGeneration.instance and SpinWheel.instance, so each wait must cover the timed steps
 * before the next check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrushTests : Game
{
    void ToBubbles()
    {
        Run("wait 7\nclick crushbutton\nwait 3");
        Assert.Equal("Crush", Scene);
        Run("type Yourname Ann\nclick testButton\nwait 1.8\nclick InstructionClose\nwait 0.2");
    }

    [Fact]
    public void CrushTestSpinsTheWheelToANameAndShowsTheCrushResult()
    {
        // The first click comes before any name is typed: it must play sound 10 and leave the
        // bubble panel hidden.
        Run("wait 7\nclick crushbutton\nwait 3\nclick testButton");
        Assert.True(SoundManager.instance.Sounds[10].isPlaying);
        Run("wait 1.3");
        Assert.False(CrushGeneration.instance.BubblePanel.activeSelf);
        Run("type Yourname Ann\nclick testButton\nwait 1.8");
        Assert.Equal(4, CrushGeneration.instance.saveGameObjects.Count);
        Assert.True(CrushGeneration.instance.instructionPanel.activeSelf);
        Run("click InstructionClose\nwait 0.2\nclick Addbtn");
        var names = new[] { "Amy", "Bea", "Cat", "Dee", "Eve" };
        // Addbtn turned the four starting inputs into five, so CrushInput#1 to #5 each get a name.
        for (int i = 0; i < 5; i++) Run($"type CrushInput#{i + 1} {names[i]}");
        Assert.Contains("ad: interstitial", Run("click nextbtn\nwait 0.2"));
        var wheel = CrushGeneration.instance.SpinTextField.Select(t => t.text).ToArray();
        // Five names among eight fields leave three Badluck entries; both sides are sorted because
        // the test does not fix the wheel's order.
        Assert.Equal(names.Concat(new[] { "Badluck", "Badluck", "Badluck" }).OrderBy(n => n), wheel.OrderBy(n => n));

        var spin = SpinWheel.instance;
        string printed = "";
        // Spins at most 20 rounds, alternating the Spin button and the Space key, and stops once a
        // round ends with the agree panel showing; printed keeps only the last round's output.
        for (int tries = 0; tries < 20 && !spin.AgreeMsgPanle.activeSelf; tries++)
        {
            printed = Run((tries % 2 == 0 ? "click Spin" : "key Space") + "\nwait 24");
            var underArrow = CrushGeneration.instance.SpinTextField
                .OrderBy(t => Distance2(t.transform.position, spin.Arrow.transform.position)).First().text;
            Assert.Equal(underArrow, spin.DialogCrushText.text);
            Assert.True(underArrow == "Badluck" ? spin.BadluckMsgPanle.activeSelf : spin.AgreeMsgPanle.activeSelf);
            Run("click AgreeMSgNo");
        }
        Assert.Contains("ad: interstitial", printed);
        string crush = spin.DialogCrushText.text;
        Assert.Contains(crush, names);

        Run("click AgreeMSgYes\nwait 30");
        Assert.Equal("Close", spin.DialogPanal.state);
        Assert.Equal("Ann", spin.CurshResultYourname.text);
        Assert.Equal(crush, spin.CurshResultCrushname.text);
        var meter = CrushresultProgress.instance;
        AssertResult(meter.TextIndicator, meter.result, meter.textarea, meter.fullText, meter.emojis);
        Assert.True(meter.retrybtn.gameObject.activeSelf && meter.savebtn.gameObject.activeSelf && meter.sharebtn.gameObject.activeSelf);

        Run("click Bg 100 100");
        var heart = Find("heartparticle(Clone)").GetComponent<GenerateParticle>();
        Assert.Equal(new Vector2(-1.7f, -3.8f), heart.destiny);
        Run("wait 0.6\nclick Bg 270 680");
        Assert.Null(Find("heartparticle(Clone)"));
        Run("click retrybtn\nwait 0.1");
        Assert.Equal("Select Menu", Scene);
        Run("click crushbutton\nwait 3");
        Assert.Equal("Ann", CrushGeneration.instance.Yourname.text);
        Run("click testButton\nwait 1.8\nclick InstructionClose\nwait 0.2");
        for (int i = 0; i < 4; i++) Run($"type CrushInput#{i + 1} {names[i]}");
        Assert.Contains("ad: interstitial", Run("click nextbtn\nwait 0.2"));
    }

    /// <summary>
    /// Squared distance in x and y only; skipping the root keeps the order of distances, which is
    /// all the arrow lookup needs.
    /// </summary>
    static float Distance2(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);

    [Fact]
    public void CrushNamesMustDifferNumberFourAtLeastAndEightAtMost()
    {
        ToBubbles();
        Run("type CrushInput Amy\ntype CrushInput#2 Amy");
        Assert.True(CrushGeneration.instance.MsgPanel.activeSelf);
        Assert.Equal("Your Crushs' names should be different", CrushGeneration.instance.Dialogetext.text);
        Assert.Equal("", Find("CrushInput#2").GetComponent<InputField>().text);
        // The same name in lower case is accepted, so the duplicate check tells case apart.
        Run("click panel_OK\ntype CrushInput#2 amy");
        Assert.False(CrushGeneration.instance.MsgPanel.activeSelf);

        Run("click nextbtn");
        Assert.Equal("to proceed further enter at least four crushes' names", CrushGeneration.instance.Dialogetext.text);
        Assert.False(CrushGeneration.instance.SpinPanel.activeSelf);

        // Two inputs hold names; four Addbtn clicks take the four starting inputs to eight without
        // a message, and a fifth click is refused with the count still 8.
        Run("click panel_OK\nclick Addbtn\nclick Addbtn\nclick Addbtn\nclick Addbtn");
        Assert.False(CrushGeneration.instance.MsgPanel.activeSelf);
        Run("click Addbtn");
        Assert.Equal("you can add upto 8 crushes maximum.", CrushGeneration.instance.Dialogetext.text);
        Assert.Equal(8, CrushGeneration.instance.saveGameObjects.Count);
    }
}
