/*
 * Drives the game through the base class's Run script (waits, clicks, key presses, scene loads)
 * and checks the printed output, the current Scene, singleton menu and sound state, and the saved
 * PlayerPrefs file. Player.Launch starts the game again, so settings and the rate state must
 * survive a relaunch. The Pick helper follows the love-test button and comes back, so several
 * tests can count picks. Most tests wait 7 seconds first to get past the splash.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectMenuTests : Game
{
    [Fact]
    public void LaunchPlaysTheSplashThenOpensTheSelectMenuWithSettingsOn()
    {
        // At 6.4 seconds the splash is still showing, and 0.2 seconds later the select menu is up,
        // so the scene switch falls between the two.
        Run("wait 6.4");
        Assert.Equal("Splash", Scene);
        var screen = Run("wait 0.2\nshow");
        Assert.Equal("Select Menu", Scene);
        Assert.Contains("banner: hidden", screen);
        foreach (var name in new[] { "lovebutton", "crushbutton", "myCreationbtn", "ChangeSoundSprite", "ChangeMusicSprite" })
            Assert.Contains($"Canvas/{name}  ", screen);
        // The background sprite must be one of the entries in the BG array.
        Assert.Contains(Selectmenu.instance.changeimage.sprite, Selectmenu.instance.BG);
        // On first launch both switches are saved as 1 in the PlayerPrefs file.
        string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
        Assert.Contains("\"Music\":1", prefs);
        Assert.Contains("\"Sound\":1", prefs);
        Assert.DoesNotContain("Exception", Run("load Crush\nwait 1"));
        Assert.Equal("Crush", Scene);
    }

    [Fact]
    public void SoundAndMusicSwitchesToggleAndHoldInLaterScenesAndLaunches()
    {
        Run("wait 7\nclick ChangeSoundSprite");
        Assert.Equal(0, GameController.instance.GetSound());
        Assert.Equal("SoundOff", Find("ChangeSoundSprite").GetComponent<Image>().sprite.name);
        Assert.All(SoundManager.instance.Sounds, s => Assert.True(s.mute));
        Run("click ChangeSoundSprite");
        Assert.Equal(1, GameController.instance.GetSound());
        Assert.Equal("SoundOn", Find("ChangeSoundSprite").GetComponent<Image>().sprite.name);
        Assert.All(SoundManager.instance.Sounds, s => Assert.False(s.mute));

        // The third sound click turns sound off again before music goes off, so both are off from
        // here on.
        Run("click ChangeSoundSprite\nclick ChangeMusicSprite");
        Assert.Equal("MusicOff", Find("ChangeMusicSprite").GetComponent<Image>().sprite.name);
        Assert.All(SoundManager.instance.Bgmusic, s => Assert.True(s.mute));
        Run("click lovebutton\nwait 3");
        Assert.Equal("Main Menu", Scene);
        // The mute states carry over into the Main Menu scene.
        Assert.All(SoundManager.instance.Sounds.Concat(SoundManager.instance.Bgmusic), s => Assert.True(s.mute));

        // After a relaunch the saved prefs must restore both off sprites and every mute.
        Player.Launch();
        Run("wait 7");
        Assert.Equal("SoundOff", Find("ChangeSoundSprite").GetComponent<Image>().sprite.name);
        Assert.Equal("MusicOff", Find("ChangeMusicSprite").GetComponent<Image>().sprite.name);
        Assert.All(SoundManager.instance.Sounds.Concat(SoundManager.instance.Bgmusic), s => Assert.True(s.mute));
    }

    /// <summary>Picks the love test; true when it went on to the category menu (then goes back).</summary>
    bool Pick()
    {
        var printed = Run("click lovebutton\nwait 3");
        // When the rate dialog opens instead, the scene stays on the select menu and false is
        // returned.
        if (Scene != "Main Menu") return false;
        Assert.Contains("ad: interstitial", printed);
        // Escape leads back to the select menu for the next pick.
        Run("key Escape\nwait 0.1");
        return true;
    }

    [Fact]
    public void RateDialogOpensEveryFourthPickUntilRated()
    {
        Run("wait 7");
        // Three picks go through and the fourth opens the rate dialog.
        Assert.True(Pick() && Pick() && Pick());
        Assert.False(Pick());
        Assert.True(Selectmenu.instance.rateUsDialog.activeSelf);
        // Closing the dialog carries on to the Main Menu.
        Run("click CloseRateUsDialog\nwait 3");
        Assert.Equal("Main Menu", Scene);
        Run("key Escape\nwait 0.1");

        // After a close, the dialog comes back on the third pick.
        Assert.True(Pick() && Pick());
        Assert.False(Pick());
        var printed = Run("click RateUsfromDialog\nwait 3");
        Assert.Contains("url: market://details?id=com.example.lovetest", printed);
        Assert.Equal("Main Menu", Scene);

        // Once rated, four picks in a row pass even after a relaunch.
        Player.Launch();
        Run("wait 7");
        Assert.True(Pick() && Pick() && Pick() && Pick());
    }

    [Fact]
    public void EscapeOpensTheExitPanelWithTheOtherGameEachTime()
    {
        Run("wait 7\nkey Escape");
        var menu = Selectmenu.instance;
        Assert.True(menu.exitpanel.activeSelf);
        Assert.True(menu.BottleShootBtn.activeSelf);
        // Successive Escape presses alternate which of the two promoted-game buttons shows.
        Assert.False(menu.AutoRickshawBtn.activeSelf);
        Assert.Contains("url: market://details?id=com.example.bottleshoot", Run("click BottleShootBtn"));

        // Choosing no closes the panel and also opens this game's store page.
        var printed = Run("click no\nwait 0.2");
        Assert.False(menu.exitpanel.activeSelf);
        Assert.Contains("url: market://details?id=com.example.lovetest", printed);

        Run("key Escape");
        Assert.True(menu.AutoRickshawBtn.activeSelf);
        Assert.False(menu.BottleShootBtn.activeSelf);
        Assert.Contains("app: quit", Run("click yes"));
        Assert.True(Engine.quit);

        Player.Launch();
        // Escape pressed right after the love button click leaves the exit panel closed.
        Run("wait 7\nclick lovebutton\nkey Escape");
        Assert.False(Selectmenu.instance.exitpanel.activeSelf);
    }

    [Fact]
    public void MyCreationShowsAnAdThenOpensTheCreationsAndShareGameShares()
    {
        var printed = Run("wait 7\nclick myCreationbtn\nclick GeneralShare");
        int ad = printed.IndexOf("ad: interstitial");
        Assert.True(ad >= 0);
        // The interstitial ad is printed before the Android call that opens the creations.
        Assert.True(printed.IndexOf("android: OpenMyCreation(activity)") > ad);
        Assert.Contains("android: ShareGame(activity)", printed);
    }
}
