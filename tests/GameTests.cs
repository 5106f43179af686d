/*
 * Plays the game end to end through Host. Each test points PlayerPrefs at a fresh temporary file,
 * clears every object, then starts the menu or a level and feeds command lines to Host.Run exactly
 * as the program reads them. Play captures the console, so the ad stub's and the audio stub's log
 * lines can be counted, and any command that prints an error fails the test. Assertions read the
 * built objects directly by name through Host.Find: texts, slider values and whether panels are
 * shown. Time passes only in the frames that commands step, 40 to the second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game, played through the example's scenes as the program plays them, each test
/// on a PlayerPrefs file of its own.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // GetTempFileName creates an empty file, so the first read finds no values. Since
        // PlayerPrefs reloads whenever its path changes, nothing leaks in from the previous test.
        PlayerPrefs.path = Path.GetTempFileName();
        Restart();
    }

    // A new run of the program, on the same PlayerPrefs file, that has not loaded its menu yet.
    static void Restart()
    {
        // Destroys even the objects kept by DontDestroyOnLoad. It resets the time scale that a
        // pause or a death may have left at 0, and lowers the quit flag, without which Run would
        // read no further commands.
        Engine.Clear(true);
        Time.timeScale = 1;
        Application.hasQuit = false;
    }

    // Plays the commands, one a line as the program reads them, and returns what they printed.
    static string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        // Console output stays redirected, so Debug.Log lines from later calls also land in this
        // writer until the next Play replaces it.
        Console.SetOut(output);
        Host.Run(new StringReader(string.Join("\n", commands)));
        // Run catches every failing command and prints "Error:", so this assert is what turns such
        // a command into a failed test.
        Assert.DoesNotContain("Error:", output.ToString());
        return output.ToString();
    }

    static int Lines(string output, string line)
    {
        // Lines are trimmed before comparing, so a trailing carriage return does not stop a match.
        return output.Split('\n').Count(l => l.Trim() == line);
    }

    static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    static bool Shown(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    static bool Exists(string name)
    {
        return Engine.objects.Any(g => g.name == name);
    }

    static int[] ShownOf(string name, int count)
    {
        // Gives the indices i, from 0 to count − 1, whose object name+i is active in the
        // hierarchy, parents included.
        return Enumerable.Range(0, count).Where(i => Shown(name + i)).ToArray();
    }

    static void StartMission()
    {
        Host.Start();
        // A scene asked for during a command is built in the step that follows it, so when Play
        // returns, the level's objects exist and their Awake and Start have run.
        Play("MainMenuManager.MissionSpecificButtonCode 1");
    }

    static void StartSurvival()
    {
        Host.Start();
        Play("MainMenuManager.MainPlayFun", "MainMenuManager.ModeSelectionBtn 2", "MainMenuManager.NextButtonFun");
    }

    [Fact]
    public void MenuStartRestoresSettingsAndOpensAtModesAfterACompletedLevel()
    {
        PlayerPrefs.SetFloat("Volume", 40);
        PlayerPrefs.SetFloat("Senstivity", 3);
        PlayerPrefs.SetInt("TotalCash", 250);
        Host.Start();
        // The audio slider keeps the stored 40, while the listener takes 40 / 100 = 0.4.
        Assert.Equal(40, Get<Slider>("SettingAudioSlider").value);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal("3", Text("SettingSensText"));
        // Gun0 is stored as owned by the menu's start alone; the test never sets it.
        Assert.Equal(1, PlayerPrefs.GetInt("Gun0"));
        Assert.Equal("250", Text("TotalText"));
        Assert.Equal(new[] { 0 }, ShownOf("Panels", 5));

        // After a level ends through NextBtnFun, the menu reopens on panel 2; HomeBtnFun brings it
        // back on panel 0.
        Play("MainMenuManager.MissionSpecificButtonCode 1", "LevelManager.NextBtnFun");
        Assert.Equal(new[] { 2 }, ShownOf("Panels", 5));
        Play("MainMenuManager.MissionSpecificButtonCode 1", "LevelManager.HomeBtnFun");
        Assert.Equal(new[] { 0 }, ShownOf("Panels", 5));
    }

    [Fact]
    public void MenuButtonsShowOnePanelAndBackLeadsToQuit()
    {
        Host.Start();
        string[] buttons = { "MainPlayFun", "WeaponBtnFun", "SettingBtnFun", "MissionBtnFun" };
        int[] panels = { 2, 1, 4, 3 };
        for (int i = 0; i < buttons.Length; i++)
        {
            Play("MainMenuManager." + buttons[i]);
            Assert.Equal(new[] { panels[i] }, ShownOf("Panels", 5));
            Assert.Equal(panels[i] == 2 || panels[i] == 3, Shown("NextBtn"));
        }
        // Back from panel 3 leads to panel 2, then to 0, and a third Back opens the quit panel
        // instead.
        Play("MainMenuManager.BackBtnFun");
        Assert.Equal(new[] { 2 }, ShownOf("Panels", 5));
        Play("MainMenuManager.BackBtnFun");
        Assert.Equal(new[] { 0 }, ShownOf("Panels", 5));
        Assert.False(Shown("QuitPanel"));
        Play("MainMenuManager.BackBtnFun");
        Assert.True(Shown("QuitPanel"));
        // The 2.1 s wait, 84 frames, lets the daily reward panel come up on this first launch.
        Play("QuitPanel.NotQuitApp", "wait 2.1");
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("rewardPanel"));
        Play("rewardPanel.Close");
        Assert.False(Shown("rewardPanel"));

        // QuitApp raises the quit flag, so Run never reads MainPlayFun and panel 0 stays the only
        // one shown.
        Play("MainMenuManager.BackBtnFun", "QuitPanel.QuitApp", "MainMenuManager.MainPlayFun");
        Assert.True(Application.hasQuit);
        Assert.Equal(new[] { 0 }, ShownOf("Panels", 5));
    }

    [Fact]
    public void GunShopSellsAtThePriceOrOffersCashForAVideo()
    {
        PlayerPrefs.SetInt("TotalCash", 800);
        Host.Start();
        Play("MainMenuManager.WeaponBtnFun");
        Assert.True(Shown("SelectButton"));
        Assert.False(Shown("BuyBtn"));
        Play("MainMenuManager.ShowClickedGun 3");
        Assert.True(Shown("BuyBtn"));
        Assert.False(Shown("SelectButton"));
        Assert.Equal("800", Text("GunPrice"));

        // The price of 800 takes all 800 cash, and gun 3 becomes both owned and selected.
        Play("MainMenuManager.BuyGunButton");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gun3"));
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedGun"));
        Play("MainMenuManager.WeaponBtnFun", "MainMenuManager.ShowClickedGun 3");
        Assert.True(Shown("SelectButton"));

        // Gun 4 with no cash left plays the rewarded video instead. The ad stub always finishes
        // it, adding 600 cash without giving the gun.
        string output = Play("MainMenuManager.ShowClickedGun 4", "MainMenuManager.BuyGunButton");
        Assert.Equal(1, Lines(output, "Rewarded video watched to the end"));
        Assert.Equal(600, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Gun4"));
    }

    [Fact]
    public void VideoGivesGunTwoOnly()
    {
        Host.Start();
        // The video gives nothing on gun 3. Only gun 2 is granted by it, and that gun becomes
        // selected with its video button switched off.
        Play("MainMenuManager.WeaponBtnFun", "MainMenuManager.ShowClickedGun 3", "MainMenuManager.ShowRewardedVideo");
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3"));
        Play("MainMenuManager.ShowClickedGun 2");
        Assert.True(Shown("rewaedVIdeoButton"));
        Play("MainMenuManager.ShowRewardedVideo");
        Assert.Equal(1, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedGun"));
        Assert.False(Host.Find("rewaedVIdeoButton").activeSelf);
    }

    [Fact]
    public void VideoGivesCash()
    {
        PlayerPrefs.SetInt("TotalCash", 50);
        Host.Start();
        Play("MainMenuManager.ShowVideo");
        // The 50 stored plus the video's 600 gives 650.
        Assert.Equal("650", Text("TotalText"));
    }

    [Fact]
    public void SlidersSetAndSaveVolumeAndSensitivity()
    {
        Host.Start();
        // Setting value through reflection goes through the slider's setter, which calls the
        // menu's listener; 75 becomes a volume of 0.75, and both settings are stored.
        Play("MainMenuManager.SettingBtnFun", "SettingAudioSlider.value 75", "SettingSensSlider.value 4");
        Assert.Equal(0.75f, AudioListener.volume);
        Assert.Equal("75", Text("SettingAudioText"));
        Assert.Equal(75, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(4, PlayerPrefs.GetFloat("Senstivity"));
    }

    [Fact]
    public void ModesLeadToTheMissionListAndTheLevels()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 3);
        Host.Start();
        Play("MainMenuManager.MainPlayFun", "MainMenuManager.ModeSelectionBtn 1", "MainMenuManager.NextButtonFun");
        Assert.Equal(new[] { 3 }, ShownOf("Panels", 5));
        // With 3 levels unlocked, buttons 1 to 3 become usable and show their numbers, while
        // button 0 stays off.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 20).Where(i => Get<Button>("missionButtons" + i).interactable));
        Assert.Equal(new[] { 1, 2, 3 }, ShownOf("missionNumberText", 20));
        Play("MainMenuManager.MissionSpecificButtonCode 2");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        StartSurvival();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    // A later launch, with that many rewards taken, the last that many days ago.
    static void LaunchAfter(int taken, double days)
    {
        Restart();
        PlayerPrefs.SetInt("oneTimeTime", 1);
        PlayerPrefs.SetInt("totalRewardGet", taken);
        // The time of the last reward is stored as DateTime.ToBinary text, set the given number of
        // days back from now.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-days).ToBinary().ToString());
        Host.Start();
        Play("wait 2.1");
    }

    [Fact]
    public void DailyRewardGrowsWithTheDaysWaited()
    {
        Host.Start();
        Play("wait 2.1");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(Shown("rewardPanel"));
        Assert.Equal(new[] { 0 }, ShownOf("rewardIcon", 7));

        // Half a day later nothing is paid. A day and a half later, 600 more turns 500 into 1100
        // and lights two icons.
        LaunchAfter(1, 0.5);
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
        Assert.False(Shown("rewardPanel"));
        LaunchAfter(1, 1.5);
        Assert.Equal(1100, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(Shown("rewardPanel"));
        Assert.Equal(new[] { 0, 1 }, ShownOf("rewardIcon", 7));
    }

    [Fact]
    public void TheSeventhRewardIsTheLast()
    {
        // From an empty purse, with six rewards taken six and a half days back, the seventh pays
        // 1500 and lights all seven icons. Once seven are taken, even 30 days pay nothing.
        LaunchAfter(6, 6.5);
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(Shown("rewardPanel"));
        Assert.Equal(Enumerable.Range(0, 7), ShownOf("rewardIcon", 7));
        LaunchAfter(7, 30);
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCash"));
        Assert.False(Shown("rewardPanel"));
    }

    [Fact]
    public void LevelStartPlacesThePlayerAndStartsTheTimers()
    {
        StartMission();
        Assert.True(Shown("RunBtnLock"));
        Assert.False(Shown("RunBtn"));
        // SelectedLevel 1, stored by mission button 1, puts the player at the second level's
        // start, (10, 0, 5), shows Level_Object1 and picks the second mission text.
        Assert.Equal(10, Host.Find("Player").transform.position.x);
        Assert.True(Shown("Player"));
        Assert.Equal(new[] { 1 }, ShownOf("Level_Object", 2));
        Assert.Equal("完成目标并消灭2个敌人", Text("MissionText"));
        Assert.True(Shown("envv"));
        Assert.False(Shown("Logic"));
        Play("wait 2.1");
        Assert.Equal("2", Text("TimerText"));
        Assert.True(Shown("Logic"));
    }

    [Fact]
    public void HudFollowsGunHealthAndKills()
    {
        StartMission();
        Play("Guns0.bulletsLeft 12");
        // bulletTxt shows bullets left over ammo of the gun in hand. That is gun 0 here, since
        // none was selected: 12/60.
        Assert.Equal("12/60", Text("bulletTxt"));
        string output = Play("Player.hitPoints 90", "Player.hitPoints 85");
        // Going to 90 then 85 plays panel 5's sound once; going to 70 then 60 plays panel 3's
        // sound once, and the health slider follows to 60.
        Assert.Equal(1, Lines(output, "Sound plays: LevelPanels5"));
        Assert.Equal(0, Lines(output, "Sound plays: LevelPanels3"));
        output = Play("Player.hitPoints 70", "Player.hitPoints 60");
        Assert.Equal(0, Lines(output, "Sound plays: LevelPanels5"));
        Assert.Equal(1, Lines(output, "Sound plays: LevelPanels3"));
        Assert.Equal(60, Get<Slider>("Health").value);
        Play("LevelManager.EnemyKilled");
        Assert.Equal("1", Text("Killed"));
        Assert.Equal("1", Text("Killed2"));
    }

    [Fact]
    public void CountdownRunningOutFailsTheLevel()
    {
        StartMission();
        // With LevelManager.TimeScale at 3, the level has not failed after 1 s but has after 3 s,
        // showing panels 1 and 4; after that the timer text stays frozen.
        Play("LevelManager.TimeScale 3", "wait 1");
        Assert.False(Shown("LevelPanels1"));
        Play("wait 2");
        Assert.Equal(new[] { 1, 4 }, ShownOf("LevelPanels", 7));
        string timer = Text("TimerText");
        Play("wait 2");
        Assert.Equal(timer, Text("TimerText"));
    }

    [Fact]
    public void EscapePausesWithAnAdAndResumes()
    {
        StartMission();
        // Escape after 1.1 s (44 frames) pauses at timeScale 0 with panels 0 and 4. The
        // interstitial shows in the second second of the pause, not the first, while both timer
        // texts stand still.
        Play("wait 1.1", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { 0, 4 }, ShownOf("LevelPanels", 7));
        string countdown = Text("TimeText");
        Assert.Equal(0, Lines(Play("wait 1"), "Interstitial ad"));
        Assert.Equal(1, Lines(Play("wait 1"), "Interstitial ad"));
        Assert.Equal(countdown, Text("TimeText"));
        Assert.Equal("1", Text("TimerText"));

        // A second Escape resumes at timeScale 1 with panels 3, 5 and 6, and the pause button
        // pauses again.
        Play("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 3, 5, 6 }, ShownOf("LevelPanels", 7));
        Play("LevelManager.PausedBtnFun");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CompletionNeedsObjectiveAndKillsThenUnlocksAndPays()
    {
        PlayerPrefs.SetInt("TotalCash", 50);
        StartMission();
        // At TimeScale 8, two kills alone do not complete the level. With the objective done as
        // well, the end panel is not up after 2.8 s but is after 3.1 s.
        Play("LevelManager.TimeScale 8", "LevelManager.EnemyKilled", "LevelManager.EnemyKilled", "wait 3.5");
        Assert.False(Shown("LevelPanels2"));
        Play("LevelManager.LevelObjectiveisCompleted", "wait 2.8");
        Assert.False(Shown("LevelPanels2"));
        Play("wait 0.3");
        Assert.Equal(new[] { 2, 4 }, ShownOf("LevelPanels", 7));
        // Completing level 1 unlocks level 2 and pays 200, turning 50 into 250.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal("250", Text("TotalCash"));
        string time = Text("TotalTime");
        // After completion, Escape neither pauses nor changes the total time shown.
        Play("key Escape", "key Escape", "wait 2");
        Assert.Equal(time, Text("TotalTime"));
        Assert.Equal(new[] { 2, 4 }, ShownOf("LevelPanels", 7));

        // Replaying with 5 levels unlocked leaves 5 as it is, while the pay still comes: 250 + 200
        // = 450.
        PlayerPrefs.SetInt("LevelUnlocked", 5);
        Play("LevelManager.ReloadBtnFun", "LevelManager.LevelObjectiveisCompleted", "LevelManager.EnemyKilled", "LevelManager.EnemyKilled", "wait 3.1");
        Assert.Equal(5, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal(450, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void DeathStopsTimeWithNoAdUntilRevived()
    {
        StartMission();
        // After death, pressing Escape twice does not resume time, and no interstitial shows in 2
        // s.
        Play("Player.hitPoints 0", "LevelManager.PlayerDiedFun", "key Escape", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("RevivePanel"));
        Assert.False(Shown("LevelPanels6"));
        Assert.Equal(0, Lines(Play("wait 2"), "Interstitial ad"));

        Play("LevelManager.ReviveAdBtnFun");
        Assert.Equal(100, Get<FPSPlayer>("Player").hitPoints);
        Assert.Equal("活力 : 100", Text("healthUiObj"));
        Assert.Equal("活力 : 100", Text("healthUiObjShadow"));
        Assert.Equal(100, Get<Slider>("Health").value);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("RevivePanel"));
        Assert.True(Shown("LevelPanels6"));
    }

    [Fact]
    public void EndButtonsLoadTheNextLevelTheSameOrTheMenu()
    {
        StartMission();
        // NextBtnFun after level 1 selects level 2 and returns to the menu scene.
        Play("LevelManager.NextBtnFun");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Play("MainMenuManager.MissionSpecificButtonCode 1", "wait 1.1");
        Assert.Equal("1", Text("TimerText"));
        // Reloading rebuilds scene 1, so TimerText is a fresh Text whose text has not been set
        // yet.
        Play("LevelManager.ReloadBtnFun");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Text("TimerText"));
        Play("LevelManager.HomeBtnFun");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RunButtonStaysUnlockedAfterAVideo()
    {
        StartMission();
        // Run unlocked through a video stays unlocked across a reload of the level.
        Play("LevelManager.ClickLockRun", "LevelManager.ReloadBtnFun");
        Assert.True(Shown("RunBtn"));
        Assert.False(Shown("RunBtnLock"));
    }

    [Fact]
    public void AmmoShopRefillsForCashOrAVideoAndShowsGrenades()
    {
        PlayerPrefs.SetInt("TotalCash", 250);
        StartMission();
        Assert.False(Shown("reloadButton"));
        Assert.Equal("3", Text("gernadeText"));
        Play("Guns0.ammo 0", "Guns0.bulletsLeft 0");
        Assert.True(Shown("reloadButton"));
        Assert.False(Shown("ADSign"));
        // A cash refill costs 100 (250 → 150), restores 60 ammo, shown as 0/60, and hides the
        // button.
        Play("BulletShop.reloadThroughCashFun");
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("0/60", Text("bulletTxt"));
        Assert.False(Shown("reloadButton"));

        PlayerPrefs.SetInt("TotalCash", 100);
        // With 100 cash, the refill leaves 0, so the next empty gun asks for a video, which
        // refills without taking cash.
        Play("Guns0.ammo 0", "BulletShop.reloadThroughCashFun", "Guns0.ammo 0");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(Shown("ADSign"));
        Assert.Equal(1, Lines(Play("BulletShop.reloadThroughCashFun"), "Rewarded video watched to the end"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("0/60", Text("bulletTxt"));

        Play("frageGernade.ammo 0");
        Assert.Equal("BUY", Text("gernadeText"));
        Assert.True(Shown("gernadeAnim"));
    }

    [Fact]
    public void TheSelectedGunIsTheOneInHand()
    {
        PlayerPrefs.SetInt("Gun3", 1);
        Host.Start();
        Play("MainMenuManager.WeaponBtnFun", "MainMenuManager.ShowClickedGun 3", "MainMenuManager.SelectGunButton");
        // In the level, the HUD reads gun 3's 7/0. The refill then brings gun 3 to 60, while gun 0
        // keeps its own starting 60.
        Play("MainMenuManager.MissionSpecificButtonCode 1", "Guns3.bulletsLeft 7", "Guns3.ammo 0");
        Assert.Equal("7/0", Text("bulletTxt"));
        Play("Guns3.bulletsLeft 0", "BulletShop.reloadThroughCashFun");
        Assert.Equal(60, Get<WeaponBehavior>("Guns3").ammo);
        Assert.Equal(60, Get<WeaponBehavior>("Guns0").ammo);
    }

    [Fact]
    public void SurvivalTriggerCountsAndDestroysEnemiesOnly()
    {
        StartSurvival();
        // The head's Collider is passed in. Its enemy is destroyed with everything under it, so
        // the head goes too, while Enemy2 stays and the count rises to 1.
        Play("Trigger.OnTriggerEnter Enemy1Head");
        Assert.False(Exists("Enemy1"));
        Assert.False(Exists("Enemy1Head"));
        Assert.True(Exists("Enemy2"));
        Assert.Equal("1", Text("Killed"));
        // The Crate has no CharacterDamage, so it is neither counted nor destroyed.
        Play("Trigger.OnTriggerEnter Crate");
        Assert.True(Exists("Crate"));
        Assert.Equal("1", Text("Killed"));
    }

    [Fact]
    public void HeadShotRisesFacingThePlayerAndGoes()
    {
        StartSurvival();
        Transform popUp = Host.Find("HeadShot").transform;
        Vector3 start = popUp.position;
        Play("wait 0.5");
        Assert.True(popUp.position.y > start.y);
        Vector3 toPlayer = (Host.Find("Player").transform.position - popUp.position).normalized;
        // A dot product above 0.99 between unit vectors means facing within about 8.1 degrees of
        // the player, since cos 8.1° ≈ 0.990.
        Assert.True(popUp.forward.x * toPlayer.x + popUp.forward.y * toPlayer.y + popUp.forward.z * toPlayer.z > 0.99f);
        Play("wait 0.2");
        // 0.7 s after the scene started, the pop-up has been destroyed.
        Assert.False(Exists("HeadShot"));
    }
}
