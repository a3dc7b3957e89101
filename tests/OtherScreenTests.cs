/*
 * Loads single scenes with the load command and checks each on its own: BFFTest's prompts and
 * meter, text to speech against a local Python server reached through http_proxy, Crush_UserName's
 * name check, and CrushNameAdd's wheel. The speech test starts the server as a child process on a
 * random port and polls until the port accepts a connection. Its finally block clears the proxy
 * variable and kills the process, so later tests run without either.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens that no flow of the game opens: each is loaded by name after launch.</summary>
public class OtherScreenTests : Game
{
    [Fact]
    public void BffTestAsksForEachMissingPieceThenRunsTheMeter()
    {
        Run("wait 7\nload BFFTest");
        var bff = Find("BFFTest").GetComponent<BFFTest>();
        // Each step adds one piece, and clicking test must then name the next missing one in the
        // order your name, BFF name, your photo, BFF photo; each message must be hidden 2.6
        // seconds later.
        foreach (var (step, message) in new[] {
            ("", "Enter Your Name"),
            ("type mainInputField Ann\n", "Enter BFF Name."),
            ("type mainInputField2 Bo\n", "Select Your Photo."),
            ($"click BFFurphotobtn\nclick urcameraOpen\nwait 0.4\npick {Photo(30, 20)}\n", "Select BFF Photo.") })
        {
            Run(step + "click test");
            Assert.Equal(message, bff.Message.text);
            Assert.True(bff.Message.gameObject.activeSelf);
            Run("wait 2.6");
            Assert.False(bff.Message.gameObject.activeSelf);
        }
        Assert.Equal(30, bff.BFFYourresultPhoto.sprite.texture.width);

        Run($"click BFFpartnerphotobtn\nclick urGallaryOpen#2\nwait 0.4\npick {Photo(40, 50)}\nclick test\nwait 20");
        Assert.Equal(50, bff.BFFPartnerPhoto.sprite.texture.height);
        Assert.True(bff.resultpanel.activeSelf);
        Assert.Equal("Ann", bff.yourresultText.text);
        Assert.Equal("Bo", bff.partnerResultText.text);
        var meter = BFFResultPrograss.instance;
        Assert.Equal(meter.result + "%", meter.TextIndicator.GetComponent<Text>().text);
        Assert.True(meter.retrybtn.gameObject.activeSelf && meter.savebtn.gameObject.activeSelf && meter.sharebtn.gameObject.activeSelf);
    }

    [Fact]
    public void TextToSpeechPlaysTheSpeechThatTheServerMadeOfTheText()
    {
        string server = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/voicerss/server.py"));
        // The upper bound is excluded, so ports run from 20000 to 39999.
        int port = new System.Random().Next(20000, 40000);
        using var process = Process.Start(new ProcessStartInfo("python3", $"{server} {port}") { RedirectStandardError = true });
        try
        {
            // Polls up to 50 times at 100 ms, about five seconds; the test goes on after that even
            // if the port never opens.
            for (int i = 0; i < 50 && !Listening(port); i++) Thread.Sleep(100);
            // Set before the scene is loaded, so requests made by the clicks below already see the
            // proxy.
            Environment.SetEnvironmentVariable("http_proxy", $"http://127.0.0.1:{port}");
            Run("wait 7\nload texttospeech\ntype inputText Hi\nclick Buttonclick");
            var audio = Find("texttospeech").GetComponent<AudioSource>();
            var shortSpeech = audio.clip.data;
            Assert.True(audio.isPlaying);
            Run("type inputText Hello there, this is a much longer sentence.\nclick Buttonclick");
            Assert.Equal("RIFF", new string(shortSpeech.Take(4).Select(b => (char)b).ToArray()));
            // The long sentence must give more than twice the bytes of Hi, so the clip follows the
            // text and is not fixed.
            Assert.True(audio.clip.data.Length > shortSpeech.Length * 2);
        }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", null);
            process.Kill();
        }
    }

    static bool Listening(int port)
    {
        try { using var client = new TcpClient("127.0.0.1", port); return true; }
        catch (SocketException) { return false; }
    }

    [Fact]
    public void CrushUserNameWarnsOnAnEmptyNameAndGoesOnWithOne()
    {
        Run("wait 7\nload Crush_UserName\nclick next\nwait 0.1");
        Assert.Equal("Crush_UserName", Scene);
        Assert.Equal("text", Find("UrNameFieldAnim").GetComponent<Animator>().state);
        Run("type UrNameField Zed\nclick next\nwait 0.1");
        Assert.Equal("Select Menu", Scene);
    }

    [Fact]
    public void CrushNameAddWritesTheEightNamesIntoTheWheelShuffled()
    {
        Run("wait 7\nload CrushNameAdd");
        var names = new[] { "Amy", "Bea", "Cat", "Dee", "Eve", "Fay", "Gus", "Hal" };
        for (int i = 0; i < 8; i++) Run($"type Crushnamefield[{i}] {names[i]}");
        Run("click CrushTestBtn");
        var add = CrushNameAdd.instance;
        Assert.True(add.ResultPanel.activeSelf);
        // Sorted because the wheel's order is shuffled; each of the eight names must appear
        // exactly once.
        Assert.Equal(names, add.SpinTextField.Select(t => t.text).OrderBy(n => n));
    }
}
