/*
 * Drives the love-test flows by typed commands: the category menu and its ad, the name, photo and
 * thumb tests, and the save and share buttons of the result screen. Each test starts from a fresh
 * launch with the data folder that Game gives it, reaches a scene through ToNameScreen or its own
 * command script, and reads singletons and found objects between batches. NameResult is the shared
 * prefix of the save and share tests. Lines the player prints, such as ad and Android calls, are
 * checked in the strings Run returns.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoveTests : Game
{
    [Fact]
    public void CategoryOpensTheNameScreenAfterAnAdUnlessEscapeCancels()
    {
        Run("wait 7\nclick lovebutton\nwait 3");
        Assert.Equal("Main Menu", Scene);
        Run("click namebutton\nwait 1");
        Assert.True(MenuController.instance.categorypanel.activeSelf);
        Run("key Escape\nwait 1");
        Assert.False(MenuController.instance.categorypanel.activeSelf);
        Assert.Equal("Main Menu", Scene);

        // Pins the timing: no ad line within 1.5 seconds of the click, the interstitial in the
        // next 0.1 while Main Menu is still loaded, and NameLevel only 0.1 after that, so the ad
        // comes before the scene change.
        Assert.DoesNotContain("ad:", Run("click thumbbutton\nwait 1.5"));
        Assert.Contains("ad: interstitial", Run("wait 0.1"));
        Assert.Equal("Main Menu", Scene);
        Run("wait 0.1");
        Assert.Equal("NameLevel", Scene);
        Assert.Equal("Thumb match", Find("titleText").GetComponent<Text>().text);

        // Escape steps back one scene at a time: NameLevel to Main Menu, then Main Menu to Select
        // Menu.
        Run("key Escape\nwait 0.1");
        Assert.Equal("Main Menu", Scene);
        Run("key Escape\nwait 0.1");
        Assert.Equal("Select Menu", Scene);

        // The picture category is opened and cancelled before the thumb one; ending in ThumbLevel
        // shows that the cancelled choice did not carry over.
        Run("click lovebutton\nwait 3\nclick picturebutton\nwait 1\nkey Escape\nwait 1\nclick thumbbutton\nwait 2");
        Run("type mainInputField Ann\ntype mainInputField2 Bob\nclick testButton\nwait 1.5");
        Assert.Equal("ThumbLevel", Scene);
    }

    [Fact]
    public void NameTestShowsTheNamesRunsTheMeterAndShowsMessageEmojiAndButtons()
    {
        ToNameScreen("namebutton");
        // The name typed with a space is expected back without it, here and in the field after the
        // relaunch below.
        Run("type mainInputField Ann Marie\ntype mainInputField2 Bob\nclick testButton\nwait 3");
        Assert.Equal("AnnMarie", Find("YourName").GetComponent<Text>().text);
        Assert.Equal("Bob", Find("PartnerName").GetComponent<Text>().text);

        var meter = RPB.instance;
        var seen = new List<int>();
        string printed = "";
        // Samples the percentage every 0.1 seconds for 30 seconds; TrimEnd turns 73% into 73. The
        // meter must reach 100 and read below 55 at some later sample, so it fills up and then
        // falls back.
        for (int i = 0; i < 300; i++)
        {
            printed += Run("wait 0.1");
            seen.Add(int.Parse(meter.TextIndicator.GetComponent<Text>().text.TrimEnd('%')));
        }
        int full = seen.IndexOf(100);
        Assert.True(full >= 0);
        Assert.Contains(seen.Skip(full), v => v < 55);
        AssertResult(meter.TextIndicator, meter.result, meter.textarea, meter.fullText, meter.emojis);
        Assert.True(meter.retrybtn.gameObject.activeSelf && meter.savebtn.gameObject.activeSelf && meter.sharebtn.gameObject.activeSelf);
        Assert.Contains("ad: interstitial", printed);
        Assert.DoesNotContain("ToAndroidClipBoard", printed);

        // Launches again over the same data folder that Game's constructor set, so whatever the
        // first run saved there is still present for the name field.
        Player.Launch();
        ToNameScreen("namebutton");
        Assert.Equal("AnnMarie", Find("mainInputField").GetComponent<InputField>().text);
    }

    [Fact]
    public void NameTestRefusesEmptyOrEqualNamesWithTheWarning()
    {
        ToNameScreen("namebutton");
        // Each pair is one refused input: the first name empty, the second empty, both empty, or
        // both the same.
        foreach (var (first, second) in new[] { ("", "Bob"), ("Ann", ""), ("", ""), ("Ann", "Ann") })
        {
            Run($"wait 1.1\ntype mainInputField {first}\ntype mainInputField2 {second}\nclick testButton");
            Assert.True(SoundManager.instance.Sounds[10].isPlaying);
            Run("wait 2");
            Assert.Equal("NameLevel", Scene);
            Assert.NotNull(Find("testButton"));
            Assert.Null(Find("resultpanel"));
        }
    }

    [Fact]
    public void PhotoTestTakesBothPhotosFromThePickerThenRunsTheMeter()
    {
        ToNameScreen("picturebutton");
        Run("type mainInputField Ann\ntype mainInputField2 Bob\nclick testButton\nwait 1.5");
        Assert.Equal("photo", Scene);
        var photo = Find("PhotoSelect").GetComponent<PhotoSelect>();
        Run("click testButton");
        Assert.True(photo.msgtext.gameObject.activeSelf);

        Assert.Contains("android: OpenCameraAct(activity)", Run("click urphotobtn\nclick CameraPickerButton\nwait 0.4"));
        // Sizes 30 by 20 and 40 by 50 are unequal, so a photo shown with width and height swapped
        // fails these checks.
        Run("pick " + Photo(30, 20));
        Assert.Equal(30, photo.urImage.sprite.texture.width);
        Assert.Equal(20, photo.urresultImage.sprite.texture.height);
        // A pick with no path must end with YourPhototext showing and the loading indicator off.
        Run("click urphotobtn\nclick ImagePickerButton\nwait 0.4\npick");
        Assert.True(photo.YourPhototext.activeSelf);
        Assert.False(photo.yourloading.activeSelf);
        Assert.Contains("android: OpenGellaryAct(activity)", Run("click partnerphotobtn\nclick partnerImagePickerButton\nwait 0.4"));
        Run("pick " + Photo(40, 50));
        Assert.Equal(50, photo.parterresultImage.sprite.texture.height);

        Run("click testButton\nwait 40");
        Assert.Equal("Ann", photo.YourName.text);
        Assert.Equal("Bob", photo.PartnerName.text);
        var meter = RPB.instance;
        AssertResult(meter.TextIndicator, meter.result, meter.textarea, meter.fullText, meter.emojis);
    }

    [Fact]
    public void ThumbTestRevealsBothThumbsByHoldingThenRunsTheMeter()
    {
        ToNameScreen("thumbbutton");
        Run("type mainInputField Ann\ntype mainInputField2 Bob\nclick testButton\nwait 1.5");
        Assert.Equal("ThumbLevel", Scene);
        var thumb = Thumb.instance;
        int longPresses = 0;
        thumb.onLongPress.AddListener(() => longPresses++);
        Thumb2.instance.onLongPress.AddListener(() => longPresses++);
        // Holds of 1 and 0.5 seconds must fire no onLongPress and keep the thumbprint image; the
        // 6-second hold below does change the image, so the hold needed lies between them.
        Run("press thumbbtn\nwait 1\nrelease thumbbtn\nwait 2\npress partnerthumbbtn\nwait 0.5\nrelease partnerthumbbtn\nwait 1");
        Assert.Equal(0, longPresses);
        Assert.True(thumb.msgtext.gameObject.activeSelf);
        Assert.Equal("thumbprint", thumb.abcimg.sprite.name);

        Assert.Contains("device: vibrate", Run("press thumbbtn\nwait 6\nrelease thumbbtn"));
        Assert.Contains(thumb.abcimg.sprite, thumb.thumbs);
        Assert.Equal(Color.green, thumb.abcimg.color);
        Assert.Same(thumb.abcimg.sprite, thumb.resultthumbimg.sprite);
        // With only your thumb revealed, testButton must show the message and open no result
        // panel.
        Run("click testButton");
        Assert.True(thumb.msgtext.gameObject.activeSelf);
        Assert.Null(Find("resultpanel"));

        Run("press partnerthumbbtn\nwait 6\nrelease partnerthumbbtn");
        Assert.Same(Thumb2.instance.xyzimg.sprite, Thumb2.instance.resultpartnerthumbimg.sprite);
        Run("click testButton\nwait 40");
        Assert.Equal("Bob", Find("PartnerName").GetComponent<Text>().text);
        var meter = RPB.instance;
        AssertResult(meter.TextIndicator, meter.result, meter.textarea, meter.fullText, meter.emojis);
    }

    void NameResult()
    {
        ToNameScreen("namebutton");
        Run("type mainInputField Ann\ntype mainInputField2 Bob\nclick testButton\nwait 30");
        Assert.NotNull(Find("savebtn"));
    }

    [Fact]
    public void SaveWritesTheScreenshotIntoTheGalleryAndCancelCloses()
    {
        NameResult();
        var save = SaveScreenShort.instance;
        Run("click savebtn");
        Assert.True(save.savedmgspanel.activeSelf);
        Assert.False(save.savebtn.gameObject.activeSelf);
        var printed = Run("click OnSaveScreenshotPress\nwait 1.1");
        string gallery = Path.Combine(data, "Gallery");
        string shot = Directory.GetFiles(gallery, "LoveScreenShot_*.png").Single();
        // 137, 80, 78, 71 open the PNG file signature, so the file must hold PNG data and not only
        // carry the name.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
        Assert.Contains("android: MakeDirectoryFolder()", printed);
        Assert.Contains($"android: RefressGellary(activity, {shot})", printed);
        Assert.True(save.savebtn.gameObject.activeSelf && save.sharebtn.gameObject.activeSelf && save.retrybtn.gameObject.activeSelf);

        Run("click savebtn\nclick cancelsave");
        Assert.True(save.savebtn.gameObject.activeSelf && save.retrybtn.gameObject.activeSelf);
    }

    [Fact]
    public void ShareTogglesTheIconsAndEachShareHandsTheImageToTheDevice()
    {
        NameResult();
        var share = ShareScreenShort.instance;
        Run("click sharebtn");
        // sharebtn toggles: one click sets ClickCount to 1, and a second one 1.3 seconds later
        // brings it back to 0.
        Assert.Equal(1, share.ClickCount);
        Run("wait 1.3\nclick sharebtn\nwait 1.3");
        Assert.Equal(0, share.ClickCount);

        string image = Path.Combine(data, "ShareImage.png");
        foreach (var (button, call) in new[] {
            ("WhatsappShareSS", "shareImage(com.whatsapp, Whatsapp, " + image),
            ("FacebookShareSS", "shareImage(com.facebook.katana, Facebook, " + image),
            ("InstaShareSS", "shareImage(com.instagram.android, Instagram, " + image),
            ("OtherShareSS", "generalShare(" + image) })
        {
            var printed = Run($"click sharebtn\nwait 1.3\nclick {button}\nwait 1.5");
            Assert.Contains("android: " + call + ", activity)", printed);
            Assert.DoesNotContain("ReadPixels", printed);
            Assert.True(File.Exists(image));
            Assert.True(share.sharebtn.gameObject.activeSelf && share.retrybtn.gameObject.activeSelf);
        }

        // Retry from the share screen passes through NameLevel and lands on Main Menu 0.3 seconds
        // later.
        Run("click sharebtn\nwait 1.3\nclick retrybtn\nwait 1");
        Assert.Equal("NameLevel", Scene);
        Run("wait 0.3");
        Assert.Equal("Main Menu", Scene);
    }
}
