/*
 * Drives the level-select scene end to end through the Play helpers and the host. Each test starts
 * from fresh saved data, clicks buttons by object name and waits for animations. It then checks
 * visible text, sprites, positions and the saved preferences. Restart tests pass the returned data
 * directory back into Play.Fresh, so the scene reloads from the same save. Several tests end with
 * Play.NoErrors to catch errors logged during the run.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level map, scene select1: JOBS.md 1 to 11 and 20.</summary>
public class MapTests
{
    /// <summary>
    /// Each chapter page is 1080 units wide, so page n sits at x = -1080 * n; page 5 reads -5400.
    /// </summary>
    static float Page() { return GameObject.Find("levels").transform.localPosition.x; }
    static Image LevelImage(int level) { return GameObject.Find("level" + level).GetComponent<Image>(); }

    [Fact]
    public void FirstStartSeedsProgressAndShowsTheMapAfterTheTitle()
    {
        // A fresh save seeds 30 power, level 1 unlocked, and 122 star slots and 122 score slots.
        Play.Fresh();
        Assert.Equal(30, Data.preference.power);
        Assert.Equal(1, Data.preference.level);
        Assert.Equal(122, Data.preference.levelStars.Count);
        Assert.Equal(122, Data.preference.levelScores.Count);
        Assert.True(Data.getMusic() && Data.getSound());
        // The title overlay shows first because Play.Fresh sets select.bStart.
        Assert.True(Play.Open("title"));
        Assert.Equal("30/30", Play.Text("powerText"));
        Assert.Equal("0", Play.Text("gemText"));
        Assert.Equal("--:--", Play.Text("countdownText"));
        Assert.Equal("level_highlight", LevelImage(1).sprite.name);
        Assert.Equal("level_gray", LevelImage(2).sprite.name);
        // Level 2 is locked, so the first child of its button is inactive.
        Assert.False(GameObject.Find("level2").transform.GetChild(0).gameObject.activeSelf);

        Play.Click("start");
        // One second after start the title is gone, and background music plays because fresh
        // settings have music on.
        Host.Wait(1);
        Assert.False(Play.Open("title"));
        Assert.True(GameObject.Find("audioManager_select").GetComponent<audioManager_select>().BGMSc.isPlaying);
        Play.NoErrors();
    }

    [Fact]
    public void RestartReadsProgressAndSettingsBack()
    {
        string dir = Play.Fresh();
        // Level 2 can be unlocked directly because it follows the seeded level 1; writeLevelPref
        // then records 2 stars and 900 points at index 0, which is level 1.
        Data.unlockLevelPref(2);
        Data.writeLevelPref(0, 2, 900);
        Data.setMusic(false);
        // Reusing dir makes the reload read the values written above instead of a new save.
        Play.Fresh("select1", dir);
        Assert.Equal(2, Data.preference.level);
        Assert.False(Data.getMusic());
        var stars = GameObject.Find("level1").GetComponent<selectLevel>().stars;
        // With two stars saved, the second star is lit white and the third stays tinted.
        Assert.Equal(Color.white, stars[1].GetComponent<Image>().color);
        Assert.NotEqual(Color.white, stars[2].GetComponent<Image>().color);
        Assert.Equal("level_highlight", LevelImage(2).sprite.name);
        Play.Click("start");
        // Music was saved as off, so leaving the title starts no background music.
        Assert.False(GameObject.Find("audioManager_select").GetComponent<audioManager_select>().BGMSc.isPlaying);
    }

    [Fact]
    public void ChaptersChangeByArrowsAndLongDragsAndTheSavedPageReopens()
    {
        string dir = Play.Fresh();
        Play.Click("start");
        Host.Wait(1);
        // Arrow clicks move one page and stop at the ends, so moveleft on page 0 stays at 0.
        Assert.Equal(0, Page());
        Play.Click("moveleft");
        Host.Wait(1);
        Assert.Equal(0, Page());
        Play.Click("moveright");
        Host.Wait(1);
        Assert.Equal(-1080, Page());
        // A 400 unit leftward drag turns from page 1 to page 2, while the 200 unit drag back below
        // is too short and leaves page 2.
        Host.Drag(900, 900, 500, 900);
        Host.Wait(1);
        Assert.Equal(-2160, Page());
        Host.Drag(500, 900, 700, 900);
        Host.Wait(1);
        Assert.Equal(-2160, Page());
        // Eight clicks from page 2 would reach page 10, but paging stops at page 6.
        for (int i = 0; i < 8; i++) { Play.Click("moveright"); Host.Wait(0.5f); }
        Assert.Equal(-1080 * 6, Page());
        // A 500 unit rightward drag turns back one page to 5; the page is also written to the
        // save, which readPref reloads.
        Host.Drag(300, 900, 800, 900);
        Host.Wait(1);
        Assert.Equal(-1080 * 5, Page());
        Data.readPref();
        Assert.Equal(5, Data.preference.curStageIndex);

        // With bStart false the reload skips the title and opens on the saved page 5.
        select.bStart = false;
        Runtime.Load("select1");
        Host.Wait(1);
        Assert.Null(GameObject.Find("title"));
        Assert.Equal(-1080 * 5, Page());

        // Reopened on the first page, a short drag springs back and the arrows still work.
        Data.writeStagePref(0);
        Runtime.Load("select1");
        Host.Wait(1);
        Host.Drag(500, 900, 700, 900);
        Host.Wait(1);
        // The spring-back ends near 0 rather than exactly on it, so the comparison uses three
        // decimal places.
        Assert.Equal(0, Page(), 3);
        Play.Click("moveright");
        Host.Wait(1);
        Assert.Equal(-1080, Page());
        Play.NoErrors();
    }

    [Fact]
    public void ALevelButtonOpensItsGoalsAndALockedOneDoesNot()
    {
        Play.Fresh();
        Play.Click("start");
        // Level 2 is still locked on a fresh save, so its button opens no dialog.
        Play.Click("level2");
        Assert.False(Play.Open("dlg_startGame"));
        Play.Click("level1");
        Assert.True(Play.Open("dlg_startGame"));
        Assert.Equal("level1", Play.Text("levelNumber"));
        // Level 1's dialog shows the count 18 beside one target item whose sprite is target2.
        Assert.Equal("18", Play.Text("number"));
        Assert.Equal("target2", GameObject.Find("targetItem(Clone)").GetComponent<Image>().sprite.name);
        Play.Click("removeStartGame");
        // Closing takes a moment; after 0.2 seconds the dialog is inactive and its target items
        // are destroyed, so the count below sees only level 3's dialog.
        Host.Wait(0.2f);
        Assert.False(Play.Open("dlg_startGame"));
        Assert.Null(GameObject.Find("targetItem(Clone)"));

        // Levels unlock one at a time, so 2 must be unlocked before 3.
        Data.unlockLevelPref(2);
        Data.unlockLevelPref(3);
        Play.Click("level3");
        Assert.Equal(2, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == "number").Length);
        Play.NoErrors();
    }

    [Fact]
    public void LevelNumberIsChineseOnAChineseSystem()
    {
        // Play.Fresh is not used because it would reset LANG to English, so the state it resets is
        // set here by hand before the scene starts; the finally block restores English for later
        // tests.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        try
        {
            Data.preference = new Data.CData_pref();
            select.bStart = true;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Host.Start("select1");
            Assert.Equal("开始游戏", Play.Text("startText"));
            Play.Click("start");
            Play.Click("level1");
            Assert.Equal("关卡1", Play.Text("levelNumber"));
        }
        finally { Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8"); }
    }

    [Fact]
    public void BoostersToggleAndShowTheirState()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("level1");
        // The Add5 booster starts off, with its first child hidden.
        Assert.False(GameObject.Find("dlg_startGame").transform.Find("Add5").GetChild(0).gameObject.activeSelf);
        Play.Click("Add5");
        Play.Click("Cross");
        // Each click flips one static MagicElim flag; Color was never clicked, so it stays off.
        Assert.True(MagicElim.bStartProp_Add5 && MagicElim.bStartProp_Cross && !MagicElim.bStartProp_Color);
        Assert.Equal("+5", Play.Text("Add5Text"));
        // Selected boosters are drawn white and unselected ones tinted.
        Assert.Equal(Color.white, GameObject.Find("Add5").GetComponent<Image>().color);
        Assert.NotEqual(Color.white, GameObject.Find("Color").GetComponent<Image>().color);
        Play.Click("Add5");
        Assert.False(MagicElim.bStartProp_Add5);
        // Turning Add5 off leaves no active Add5Text, so Play.Text returns null.
        Assert.Null(Play.Text("Add5Text"));
    }

    [Fact]
    public void StartingALevelSpendsFivePowerAndLoadsIt()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("level1");
        Play.Click("startGame");
        Host.Wait(1);
        // Starting costs 5 power, 30 to 25, and curStageNumber moves from the 999 set by
        // Play.Fresh to 0, showing the stage was really chosen.
        Assert.Equal("level_circle", Runtime.sceneName);
        Assert.Equal(25, Data.preference.power);
        Assert.Equal("level1.json", MagicElim.curLevelDir);
        Assert.Equal(0, MagicElim.curStageNumber);
        // bStart is cleared, so a later return to the map skips the title.
        Assert.False(select.bStart);
    }

    [Fact]
    public void StartingWithTooLittlePowerOpensTheFillPowerDialog()
    {
        Play.Fresh();
        // 4 is below the 5 power a start costs, so the level is not loaded, power is unchanged and
        // the fill-power dialog replaces the start dialog.
        Data.preference.power = 4;
        Play.Click("start");
        Play.Click("level1");
        Play.Click("startGame");
        Host.Wait(1);
        Assert.Equal("select1", Runtime.sceneName);
        Assert.Equal(4, Data.preference.power);
        Assert.True(Play.Open("dlg_fillPower"));
        Assert.False(Play.Open("dlg_startGame"));
    }

    [Fact]
    public void PowerRegeneratesOnePerSixMinutesSinceTheSavedTime()
    {
        string dir = Play.Fresh();
        Data.preference.power = 20;
        // Power regenerates one point per 6 minutes: 15 minutes since powerTick gives 2 points, 20
        // to 22, and 3 minutes into the next point leave just under 3:00, so the countdown reads
        // 2:5x.
        Data.preference.powerTick = DateTime.Now.Ticks - TimeSpan.FromMinutes(15).Ticks;
        Data.writePref();
        Play.Fresh("select1", dir);
        Host.Wait(0.1f);
        Assert.Equal(22, Data.preference.power);
        Assert.Equal("22/30", Play.Text("powerText"));
        Assert.StartsWith("+1 in2:5", Play.Text("countdownText"));
        Play.NoErrors();
    }

    [Fact]
    public void ARewardedAdRefillsPowerAndAMissingAdShowsTheNotice()
    {
        Play.Fresh();
        // setPower adds its argument: 30 - 22 = 8.
        Data.setPower(-22);
        Play.Click("start");
        Host.Wait(0.5f);
        Play.Click("showFillPower");
        // With ads initialized, the reward fills power to the 30 maximum and closes the dialog.
        Play.Click("fill");
        Assert.Equal(30, Data.preference.power);
        Assert.Equal("30/30", Play.Text("powerText"));
        Assert.False(Play.Open("dlg_fillPower"));

        Data.setPower(-10);
        // With ads reported as uninitialized, fill leaves power at 20 and shows the adsfail
        // notice, which is gone after about two seconds.
        UnityEngine.Advertisements.Advertisement.isInitialized = false;
        Host.Wait(0.2f);
        Play.Click("showFillPower");
        Play.Click("fill");
        Assert.Equal(20, Data.preference.power);
        Assert.True(Play.Open("adsfail"));
        Host.Wait(2.1f);
        Assert.False(Play.Open("adsfail"));
        Play.NoErrors();
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSurviveARestart()
    {
        string dir = Play.Fresh();
        Play.Click("start");
        var bgm = GameObject.Find("audioManager_select").GetComponent<audioManager_select>().BGMSc;
        Play.Click("showSetting");
        // Once the settings dialog opens, the showSetting button is no longer active.
        Assert.False(Play.Open("showSetting"));
        Play.Click("music");
        Play.Click("sound");
        Assert.Equal("music_off", GameObject.Find("music").GetComponent<Image>().sprite.name);
        Assert.Equal("sound_off", GameObject.Find("sound").GetComponent<Image>().sprite.name);
        // Music off stops the playing background music and music on restarts it; sound stays off
        // and must survive the restart below.
        Assert.False(bgm.isPlaying);
        Play.Click("music");
        Assert.True(bgm.isPlaying);
        Play.Click("removeSetting");
        Play.Fresh("select1", dir);
        Assert.True(Data.getMusic());
        Assert.False(Data.getSound());
        Play.Click("start");
        Host.Wait(0.2f);
        Play.Click("showSetting");
        Assert.Equal("sound_off", GameObject.Find("sound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheBagShowsGemsAndProps()
    {
        Play.Fresh();
        // These setters add to fresh zero counts, so the bag shows exactly these numbers and 0 for
        // addstep.
        Data.setGem(7);
        Data.setProp_bomb(2);
        Data.setProp_swap(1);
        Play.Click("start");
        Play.Click("showBag");
        Assert.Equal("7", Play.Text("bagGem"));
        Assert.Equal("2", Play.Text("bagBomb"));
        Assert.Equal("1", Play.Text("bagSwap"));
        Assert.Equal("0", Play.Text("bagAddstep"));
        Play.Click("removeBag");
        Assert.False(Play.Open("dlg_bag"));
    }

    [Fact]
    public void ShopDialogsOpenAndClose()
    {
        Play.Fresh();
        Play.Click("start");
        Play.Click("showpurchaseGem");
        Assert.True(Play.Open("dlg_purchaseGem"));
        Play.Click("removepurchaseGem");
        Host.Wait(0.2f);
        Play.Click("showpurchaseProp");
        Play.Click("showpurchasePropDetail");
        // The detail dialog replaces the prop shop rather than stacking on it.
        Assert.False(Play.Open("dlg_purchaseProp"));
        Assert.True(Play.Open("dlg_purchaseDetailProp"));
        Play.Click("removepurchasePropDetail");
        Host.Wait(0.2f);
        Play.Click("showpurchaseProp");
        Play.Click("showNoEnoughGem");
        Assert.True(Play.Open("dlg_NoEnoughGem"));
        Play.Click("removeNoEnoughGem");
        Assert.False(Play.Open("dlg_NoEnoughGem"));
        Play.NoErrors();
    }

    [Fact]
    public void TheBannerIsCreatedShownAndHidden()
    {
        Play.Fresh();
        // BannerView.last is the most recently created banner; starting the scene both loads and
        // shows it.
        BannerView banner = BannerView.last;
        Assert.True(banner.loaded && banner.shown);
        var ads = GameObject.Find("AdsManager").GetComponent<AdsManager>();
        ads.admob_hideBanner();
        Assert.False(banner.shown);
        ads.admob_showBanner();
        Assert.True(banner.shown);
        // Starting the scene again destroys the previous banner.
        Play.Fresh();
        Assert.True(banner.destroyed);
    }

    [Fact]
    public void KeyPSavesAScreenshot()
    {
        Play.Fresh();
        // The old file is deleted first, so ReadAllBytes can only succeed on a new screenshot.
        File.Delete("1.png");
        Host.Key(KeyCode.P);
        byte[] png = File.ReadAllBytes("1.png");
        // 0x89 is the first PNG signature byte; bytes 16 to 19 and 20 to 23 hold the big-endian
        // width and height from the IHDR chunk, here 1080 by 1920.
        Assert.Equal(0x89, png[0]);
        Assert.Equal(1080, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        Assert.Equal(1920, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
    }

    [Fact]
    public void DataClampsPowerAndRefusesNegativeCounts()
    {
        Play.Fresh();
        // setPower is relative and clamped to 0..30: 30 - 3 = 27, plus 10 caps at 30, and minus 40
        // floors at 0.
        Data.setPower(-3);
        Data.setPower(10);
        Assert.Equal(30, Data.getPower());
        Data.setPower(-40);
        Assert.Equal(0, Data.getPower());
        // Counts may not drop below zero: setGem(-1) on 0 gems and setProp_cross(-2) on 1 both
        // return false and change nothing.
        Assert.False(Data.setGem(-1));
        Assert.True(Data.setProp_cross(1));
        Assert.False(Data.setProp_cross(-2));
        Assert.Equal(1, Data.getProp_cross());
    }

    [Fact]
    public void OnlyTheNextLevelUnlocksAndOnlyBestResultsAreSaved()
    {
        Play.Fresh();
        // Only the level right after the current one unlocks, so 3 is ignored while level is 1;
        // the loop walks 2 through 21 in order.
        Data.unlockLevelPref(3);
        Assert.Equal(1, Data.preference.level);
        for (int level = 2; level <= 21; level++) Data.unlockLevelPref(level);
        Assert.Equal(21, Data.preference.level);
        // After unlocking up to level 21, curStageIndex reads 1.
        Assert.Equal(1, Data.preference.curStageIndex);

        // Stars and scores each keep their own best: the later 1 star does not replace 2, but 800
        // replaces 500.
        Data.writeLevelPref(0, 2, 500);
        Data.writeLevelPref(0, 1, 800);
        // Index 21 is level 22, beyond the unlocked level 21, so nothing is saved for it.
        Data.writeLevelPref(21, 3, 900);
        Data.readPref();
        Assert.Equal(2, Data.preference.levelStars[0]);
        Assert.Equal(800, Data.preference.levelScores[0]);
        Assert.Equal(0, Data.preference.levelStars[21]);
    }
}
