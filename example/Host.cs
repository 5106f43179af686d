// The engine host's part: builds the game's three scenes in code, runs frames, and delivers the
// player's clicks, keys and triggers. It holds no game logic of its own.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host's static members are shared by every run and test in the process. Start can be called again
/// and rebuilds the menu, since each scene load clears the previous scene's objects other than
/// those kept by DontDestroyOnLoad.
/// </summary>
public static class Host
{
    /// <summary>
    /// Runs once, before Host is first used, so the three builders sit at indices 0, 1 and 2 of
    /// SceneManager.scenes, the build indices LoadScene takes; calling Start again does not add
    /// them twice.
    /// </summary>
    static Host()
    {
        SceneManager.scenes.AddRange(new Action[] { Menu, Mission, Survival });
    }

    public static void Start()
    {
        // LoadScene only marks scene 0 as pending. The Step that follows builds it at the start of
        // its frame and then wakes, starts and updates its behaviours, so the menu is live when
        // Start returns.
        SceneManager.LoadScene(0);
        Step();
    }

    // The level's frame rate; every frame is 1/FrameRate s long.
    const int FrameRate = 40;

    static void Step()
    {
        // With FrameRate 40, each step is 0.025 s, and Time.time grows by 0.025 times
        // Time.timeScale; at timeScale 0 scaled time stands still while Update still runs.
        Engine.Frame(1f / FrameRate);
    }

    /// <summary>
    /// Reads commands until the end of input or Application.Quit: wait SECONDS, key KEY, show, and
    /// OBJECT.member [argument].
    /// </summary>
    public static void Run(TextReader input)
    {
        string line;
        // The quit flag is checked before each read, so a command after one that calls
        // Application.Quit is never read: "QuitPanel.QuitApp" followed by
        // "MainMenuManager.MainPlayFun" leaves the menu as it was.
        while (!Application.hasQuit && (line = input.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps all the text after the first space as one
            // argument; a blank line gives the single word "" and falls through every branch
            // without a step.
            string[] words = line.Trim().Split(' ', 2);
            try
            {
                if (words[0] == "wait")
                {
                    // The wait becomes whole frames: "wait 2.1" runs round(2.1 × 40) = 84 frames,
                    // while "wait 0.01" rounds 0.4 down to none. It stops early once
                    // Application.Quit has been called.
                    for (int i = Mathf.RoundToInt(float.Parse(words[1], CultureInfo.InvariantCulture) * FrameRate); i > 0 && !Application.hasQuit; i--)
                        Step();
                }
                else if (words[0] == "key")
                {
                    // The key counts as released only for the one frame stepped here, because
                    // Frame clears Input.released at its end. An unknown key name makes Enum.Parse
                    // throw, which prints an error line.
                    Input.released.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    Step();
                }
                else if (words[0] == "show")
                {
                    // Lists active objects in creation order, without stepping. An object with a
                    // Text prints its text, else one with a Slider prints its value, else only its
                    // name; a missing component is null and reads as false.
                    foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
                    {
                        Text text = g.GetComponent<Text>();
                        Slider slider = g.GetComponent<Slider>();
                        Console.WriteLine(g.name + (text ? ": " + text.text : slider ? ": " + slider.value : ""));
                    }
                }
                else if (words[0] != "")
                {
                    // The call happens between frames. The step right after lets Update and any
                    // due calls react, and loads any scene the call asked for.
                    Do(words[0], words.Length > 1 ? words[1] : null);
                    Step();
                }
            }
            catch (Exception e)
            {
                // Exceptions from methods invoked through reflection arrive wrapped, so the inner
                // one carries the game's own message. An error ends only that command, and the
                // loop goes on reading.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>
    /// What a button, a slider or the physics engine does: on the named object, the first component
    /// that has the member has its method called, or its field or property set, with the argument.
    /// </summary>
    static void Do(string target, string argument)
    {
        // The part before the first dot names the object and the rest names the member. With no
        // dot, IndexOf gives -1 and Substring(0, -1) throws, which Run prints as an error.
        int dot = target.IndexOf('.');
        string member = target.Substring(dot + 1);
        // Components are searched in the order they were added, the Transform first. So
        // "Player.hitPoints 90" passes Transform, which has no such member, and sets FPSPlayer's
        // field.
        foreach (Component c in Find(target.Substring(0, dot)).components)
        {
            // Only the first member of that name is taken, so for an overloaded method it is
            // whichever one reflection returns first.
            MemberInfo m = c.GetType().GetMember(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault();
            if (m is MethodInfo method)
                method.Invoke(c, method.GetParameters().Select(p => Value(argument, p.ParameterType)).ToArray());
            else if (m is FieldInfo field)
                field.SetValue(c, Value(argument, field.FieldType));
            else if (m is PropertyInfo property)
                property.SetValue(c, Value(argument, property.PropertyType));
            else
                continue;
            // Only the first component with the member is acted on; a later component with the
            // same member is left alone.
            return;
        }
        throw new MissingMemberException(target);
    }

    // A number or a text, or the name of an object whose component the member takes.
    static object Value(string argument, Type type)
    {
        // For a component-typed parameter, the argument is an object's name and that object's
        // first component of the type is passed: "Trigger.OnTriggerEnter Enemy1Head" hands over
        // Enemy1Head's Collider.
        if (typeof(Component).IsAssignableFrom(type))
            return Find(argument).GetComponent(type);
        // Other values are converted with the invariant culture, so "0.5" reads the same whatever
        // the machine's locale.
        return Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    public static GameObject Find(string name)
    {
        // Matches inactive objects too and takes the first in creation order; an unknown name
        // throws instead of giving null.
        return Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("No object " + name);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // Only the object's own flag is set here. Whether it counts as active also depends on
        // every parent up the chain, as activeInHierarchy reads it.
        g.SetActive(active);
        if (parent != null)
            g.transform.parent = parent.transform;
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    // Scene 0: the main menu, with the daily reward.
    static void Menu()
    {
        Make("LevelMessage").AddComponent<LevelMessage>();
        MainMenuManager menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        // Five panels, of which only Panels0 starts active.
        menu.Panels = Enumerable.Range(0, 5).Select(i => Make("Panels" + i, null, i == 0)).ToArray();
        menu.Bars = Make("Bars", null, false);
        menu.Bars.AddComponent<Image>().enabled = false;
        menu.NextBtn = Make("NextBtn", null, false);
        menu.TotalText = Add<Text>("TotalText");
        GameObject shop = menu.Panels[1];
        menu.GunsStatus = Enumerable.Range(0, 5).Select(i => Make("GunsStatus" + i, shop, false)).ToArray();
        menu.BuyBtn = Make("BuyBtn", shop, false);
        menu.SelectButton = Make("SelectButton", shop, false);
        menu.rewaedVIdeoButton = Make("rewaedVIdeoButton", shop, false);
        menu.GunPrice = Add<Text>("GunPrice", menu.BuyBtn);
        GameObject settings = menu.Panels[4];
        menu.SettingSensText = Add<Text>("SettingSensText", settings);
        menu.SettingAudioText = Add<Text>("SettingAudioText", settings);
        menu.SettingSensSlider = Add<Slider>("SettingSensSlider", settings);
        menu.SettingSensSlider.onValueChanged = menu.SensListenerValue;
        menu.SettingAudioSlider = Add<Slider>("SettingAudioSlider", settings);
        menu.SettingAudioSlider.onValueChanged = menu.AudioListenerValue;
        menu.LoadingScreen = Make("LoadingScreen", null, false);
        // Twenty mission buttons under Panels3, each made non-interactable here and given an
        // inactive missionNumberText child on the next line.
        menu.missionButtons = Enumerable.Range(0, 20).Select(i => Add<Button>("missionButtons" + i, menu.Panels[3])).ToArray();
        foreach (Button button in menu.missionButtons)
            button.interactable = false;
        menu.missionNumberText = Enumerable.Range(0, 20).Select(i => Make("missionNumberText" + i, menu.missionButtons[i].gameObject, false)).ToArray();
        menu.QuitPanel = Make("QuitPanel", null, false);
        // The QuitPanel component is handed its own object as quitPanel.
        menu.QuitPanel.AddComponent<QuitPanel>().quitPanel = menu.QuitPanel;
        TimeRewardTest reward = Make("TimeRewardTest").AddComponent<TimeRewardTest>();
        reward.rewardPanel = Make("rewardPanel", null, false);
        reward.rewardPanel.AddComponent<CloseIT>();
        reward.totalCashText = Add<Text>("totalCashText", reward.rewardPanel);
        reward.rewardIcon = Enumerable.Range(0, 7).Select(i => Make("rewardIcon" + i, reward.rewardPanel, false)).ToArray();
    }

    // Scene 1: a mission. Panels 3, 5 and 6 are the in-game ones, 6 holding the HUD.
    static void Mission()
    {
        LevelManager level = Make("LevelManager").AddComponent<LevelManager>();
        // Two levels, each with its own start transform, an inactive level object and two enemies;
        // only the second start is moved, to (10, 0, 5).
        level.m_levels = Enumerable.Range(0, 2).Select(i => new Level { Player_Postion = Make("Player_Postion" + i).transform, Level_Object = Make("Level_Object" + i, null, false), No_of_Enemies = 2 }).ToArray();
        level.m_levels[1].Player_Postion.position = new Vector3(10, 0, 5);
        level.Missions = new[] { "消灭所有敌人", "完成目标并消灭2个敌人" };
        // Seven panels, with 3, 5 and 6 active.
        level.LevelPanels = Enumerable.Range(0, 7).Select(i => Make("LevelPanels" + i, null, i == 3 || i >= 5)).ToArray();
        // AudioSource.Play logs "Sound plays: " plus the component's name, which AddComponent
        // copies from the object, so the output names LevelPanels3 or LevelPanels5.
        level.LevelPanels[3].AddComponent<AudioSource>();
        level.LevelPanels[5].AddComponent<AudioSource>();
        GameObject hud = level.LevelPanels[6];
        level.Player = Make("Player", null, false);
        // The player is built inactive, and FindGameObjectWithTag returns only active objects, so
        // a lookup by this tag finds it only after something turns it on.
        level.Player.tag = "Player";
        level.play = level.Player.AddComponent<FPSPlayer>();
        level.play.hitPoints = 100;
        level.play.healthUiObj = Make("healthUiObj", hud);
        level.play.healthUiObj.AddComponent<Text>();
        level.play.healthUiObjShadow = Make("healthUiObjShadow", hud);
        level.play.healthUiObjShadow.AddComponent<Text>();
        level.bulletTxt = Add<Text>("bulletTxt", hud);
        level.TimerText = Add<Text>("TimerText", hud);
        level.TimeText = Add<Text>("TimeText", hud);
        level.Killed = Add<Text>("Killed", hud);
        level.Health = Add<Slider>("Health", hud);
        level.TotalCash = Add<Text>("TotalCash", level.LevelPanels[2]);
        level.TotalTime = Add<Text>("TotalTime", level.LevelPanels[2]);
        level.Killed2 = Add<Text>("Killed2", level.LevelPanels[2]);
        level.Logic = Make("Logic", null, false);
        level.MissionStatement = Make("MissionStatement");
        level.MissionText = Add<Text>("MissionText", level.MissionStatement);
        level.RevivePanel = Make("RevivePanel", null, false);
        level.TimeScale = 120;
        level.TimeforAD = 1.2f;
        level.RunBtnLock = Make("RunBtnLock", hud);
        level.RunBtn = Make("RunBtn", hud);
        WeaponSystemControll weapons = Make("WeaponSystemControll").AddComponent<WeaponSystemControll>();
        // WeaponSystemControll's Awake reads WeaponScript and Guns. They are filled in here before
        // any frame runs, because Awake waits for the next Frame rather than running inside
        // AddComponent.
        weapons.WeaponScript = weapons.gameObject.AddComponent<PlayerWeapons>();
        weapons.Guns = Enumerable.Range(0, 5).Select(i => Add<WeaponBehavior>("Guns" + i, weapons.gameObject)).ToArray();
        // Every gun starts with 60 ammo and 30 bullets left.
        foreach (WeaponBehavior gun in weapons.Guns)
        {
            gun.ammo = 60;
            gun.bulletsLeft = 30;
        }
        BulletShop bullets = Make("BulletShop").AddComponent<BulletShop>();
        bullets.reloadButton = Make("reloadButton", hud);
        bullets.ADSign = Make("ADSign", bullets.reloadButton);
        bullets.totalCashText = Add<Text>("totalCashText", hud);
        bullets.totalCashTextAni = Add<Text>("totalCashTextAni", hud, false);
        bullets.gernadeText = Add<Text>("gernadeText", hud);
        bullets.frageGernade = Make("frageGernade");
        // The grenade object carries a WeaponBehavior holding 3 in ammo.
        bullets.frageGernade.AddComponent<WeaponBehavior>().ammo = 3;
        bullets.gernadeAnim = Make("gernadeAnim", hud, false);
        Make("LoadingEnv").AddComponent<LoadingEnv>().envv = Make("envv", null, false);
    }

    // Scene 2: survival, with a trigger that kills what enters it.
    static void Survival()
    {
        Text killed = Add<Text>("Killed");
        killed.text = "0";
        Make("SurvivalModeManager").AddComponent<SurvivalModeManager>().Killed = killed;
        Make("Trigger").AddComponent<CollisionDetection>();
        // Two enemies, each with CharacterDamage and a Collider on itself and a child carrying a
        // head Collider; destroying an enemy takes its head with it.
        for (int i = 1; i <= 2; i++)
        {
            GameObject enemy = Make("Enemy" + i);
            enemy.AddComponent<CharacterDamage>();
            enemy.AddComponent<Collider>();
            Add<Collider>("Enemy" + i + "Head", enemy);
        }
        // A Collider with no CharacterDamage, to send into the trigger as something that is not an
        // enemy.
        Add<Collider>("Crate");
        HeadShot headShot = Add<HeadShot>("HeadShot");
        headShot.speed = 2;
        headShot.transform.position = new Vector3(0, 2, 0);
        // The player is active and tagged here, so FindGameObjectWithTag("Player") finds it in
        // this scene.
        GameObject player = Make("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 5);
    }
}
