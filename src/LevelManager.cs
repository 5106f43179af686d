/*
 * Runs one mission scene. Start places the player in the configured level, starts a one-second
 * timer tick, and enables Logic after two seconds. Each frame it counts down the level time and
 * refreshes the ammo, health and kill labels. It also plays a warning sound on each of the first
 * two health drops, and it schedules the win panel once the objective is done and no enemies
 * remain. LevelPanels are switched by index: 0 is pause, 1 is failed, 2 is completed, 3 is in
 * play, and overlays 4 to 6 flip together on each change. Unlocks and cash are kept in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public Text bulletTxt;
    public Level[] m_levels;
    public GameObject[] LevelPanels;
    /// <summary>
    /// Start sets this to 1; m_levels and Missions are indexed by it.
    /// </summary>
    public static int m_CurrentSelectedLevel;
    public static int m_CurrentPanel;
    public GameObject Player;
    bool Paused;
    public int Timer;
    public Text TimerText;
    bool once = false;
    public static LevelManager m_instance;
    public Text TotalCash;
    public Text TotalTime;
    public Text Killed;
    public Text Killed2;

    int enemykilled;
    public GameObject Logic;
    public Slider Health;

    public FPSPlayer play;
    //mission
    public GameObject MissionStatement;
    public GameObject RateUsPanel;
    public Text MissionText;
    public string[] Missions;
    /// <summary>
    /// Static, so the failure count kept by LevelFailedFun outlives scene reloads within a session.
    /// </summary>
    public static int counting;
    bool changed;
    bool changed2;
    public GameObject RevivePanel;

    /// <summary>
    /// True while the pause, failed or completed panel is up. It stops the countdown from failing
    /// the level again and lets the interstitial delay run in Update.
    /// </summary>
    public bool StarTimescr;
    public float TimeforAD;
    public bool IsADshow;

    public bool IsDie;
    public Text TimeText;
    public float TimeScale;
    public GameObject RunBtnLock;
    public GameObject RunBtn;
    // Use this for initialization
    void Start()
    {
        // Caps rendering at 40 frames per second for this scene.
        Application.targetFrameRate = 40;
        if (m_instance == null)
        {
            m_instance = this;
        }
        if (PlayerPrefs.GetInt("IsLockRun") == 1)
        {
            RunBtnLock.SetActive(false);
            RunBtn.SetActive(true);
        }
        else
        {
            RunBtnLock.SetActive(true);
            RunBtn.SetActive(false);

        }
        m_CurrentSelectedLevel = 1;
        ADManager._instance.ShowInsetjg(1.2f);
        LoadSpecificLevel(PlayerPrefs.GetInt("SelectedLevel"));
        MissionText.text = Missions[m_CurrentSelectedLevel];
        // TimerTick runs every second from one second in. Invoke uses scaled time, so the count
        // stops while timeScale is 0.
        InvokeRepeating("TimerTick", 1, 1);
        Invoke("wait", 2);
        
    }
    void wait() {
        Logic.SetActive(true);

    }
    public void wait2() {
        MissionStatement.SetActive(false);
    }
    void TimerTick()
    {
        Timer++;
        TimerText.text = "" + Timer;
        TotalTime.text =Timer+"";
    }

    // Update is called once per frame
    void Update()
    {
        
        // Countdown in scaled seconds; it freezes while timeScale is 0 and fails the level once it
        // rounds to 0, e.g. at 0.4 remaining, unless paused or an end panel is already up.
        TimeScale -= Time.deltaTime;
        TimeText.text = Mathf.RoundToInt(TimeScale) + "";
        if (Mathf.RoundToInt(TimeScale) == 0 && !StarTimescr)
        {
            LevelFailedFun();
        }
       
        // Example: pausing sets TimeforAD to 1.2, so showInsert runs once about 1.2 real seconds
        // later. IsADshow blocks repeats until play resumes, and while the revive panel is up
        // IsDie holds the ad back.
        if (Time.timeScale == 0|| StarTimescr)
        {
            if (!IsDie)
            {
                TimeforAD -= Time.unscaledDeltaTime;
                if (TimeforAD<0&& !IsADshow)
                {
                    IsADshow = true;
                    ADManager._instance.showInsert();
                }
            }
            else
            {
                IsADshow = false;
            }
        }
        else
        {
            IsADshow = false;
        }
        if (bulletTxt)
        {
            bulletTxt.text = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft + "/" + WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo;
        }

      
            Health.value = play.hitPoints;

        // Each warning sound plays once per scene: the first below 100 hit points, the second
        // below 80.
        if (!changed && play.hitPoints< 100)
        {
            changed = true;
            SoundPlay();

        }
        if (!changed2 && play.hitPoints < 80)
        {
            changed2 = true;
            SoundPlay2();

        }
        // Escape is the Android back button; it toggles pause, but not on the death or end panels.
        if (Input.GetKeyUp(KeyCode.Escape) && !IsDie && (Paused || !StarTimescr))
        {
            PausedBtnFun();
        }
        // once keeps later frames from scheduling LevelCompletedFun again during its three-second
        // delay.
        if (m_levels[m_CurrentSelectedLevel].Objective_Completed && m_levels[m_CurrentSelectedLevel].No_of_Enemies == 0 && !once)
        {
            once = true;
            Invoke("LevelCompletedFun", 3);
        }
        Killed.text = "" + enemykilled;
        Killed2.text = "" + enemykilled;
    }
    void SoundPlay() {
        LevelPanels[5].GetComponent<AudioSource>().Play();
    }
    void SoundPlay2()
    {
        LevelPanels[3].GetComponent<AudioSource>().Play();
    }
    public void RateUs()
    {
    }
    /// <summary>
    /// Both the spawn point and the level object come from m_levels[m_CurrentSelectedLevel].
    /// </summary>
    public void LoadSpecificLevel(int level)
    {
        Player.transform.position = m_levels[m_CurrentSelectedLevel].Player_Postion.position;
        Player.SetActive(true);
        m_levels[m_CurrentSelectedLevel].Level_Object.SetActive(true);
    }
    /// <summary>
    /// Leaves exactly one panel active, including turning off overlays 4 to 6, so callers set those
    /// overlays afterwards.
    /// </summary>
    public void ChangeToSpecificPanel(int Number)
    {
        m_CurrentPanel = Number;
       
        for (int i = 0; i < LevelPanels.Length; i++)
        {
            if (i == Number)
            {
                LevelPanels[i].SetActive(true);
            }
            else
            {
                LevelPanels[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Toggles between the pause panel with timeScale 0 and the in-play panel with timeScale 1,
    /// swapping overlay 4 against overlays 5 and 6.
    /// </summary>
    public void PausedBtnFun()
    {
        Paused = !Paused;
        if (Paused)
        {
            StarTimescr = true;
            TimeforAD = 1.2f;
            Time.timeScale = 0;
            ChangeToSpecificPanel(0);
            LevelPanels[4].SetActive(true);
            LevelPanels[5].SetActive(false);
            LevelPanels[6].SetActive(false);
            
        }
        else
        {
            StarTimescr = false;
            Time.timeScale = 1;
            ChangeToSpecificPanel(3);
            LevelPanels[4].SetActive(false);
            LevelPanels[5].SetActive(true);
            LevelPanels[6].SetActive(true);
        }
    }

    public void showInter() {
    
    }

    public void LevelCompletedFun()
    {
        StarTimescr = true;
        TimeforAD = 1.2f;
        ADManager._instance.ShowInsetjg(1.5f);
        CancelInvoke("TimerTick");
        ChangeToSpecificPanel(2);
        LevelPanels[4].SetActive(true);
        LevelPanels[5].SetActive(false);
        LevelPanels[6].SetActive(false);
        // Unlocks only forward: with LevelUnlocked 3 and SelectedLevel 3 it becomes 4, while
        // replaying level 1 leaves it at 3.
        if (PlayerPrefs.GetInt("LevelUnlocked") <= PlayerPrefs.GetInt("SelectedLevel"))
        {
            PlayerPrefs.SetInt("LevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
        }
        // Every completion pays 200 cash, replays included.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 200);
        TotalCash.text = PlayerPrefs.GetInt("TotalCash") + "";

    }
    public void ratePanelClose() {
    }

    public void LevelFailedFun()
    {
        // Clearing IsDie lets the interstitial delay run on the failed panel, even if the player
        // had died first.
        IsDie = false;
        StarTimescr = true;
        TimeforAD = 1.2f;
        RevivePanel.SetActive(false);
        counting++;
        CancelInvoke("TimerTick");
        ChangeToSpecificPanel(1);
        LevelPanels[4].SetActive(true);
        LevelPanels[5].SetActive(false);
        LevelPanels[6].SetActive(false);
    }
  public void PlayerDiedFun()
    {
        // Freezes play and shows the revive panel; with IsDie set, Update keeps the interstitial
        // from showing.
        Time.timeScale = 0;
        IsDie = true;
        RevivePanel.SetActive(true);
        LevelPanels[6].SetActive(false);
    }

    public void LevelObjectiveisCompleted()
    {
        m_levels[m_CurrentSelectedLevel].Objective_Completed = true;
    }
    public void EnemyKilled()
    {
        m_levels[m_CurrentSelectedLevel].No_of_Enemies--;
        enemykilled++;
    }
    public void NextBtnFun()
    {
        // Advances the saved level and flags LevelMessage, so menu scene 0 opens straight on mode
        // selection.
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel") + 1);
        LevelMessage._instance.IsCompelet = true;
        SceneManager.LoadScene(0);
    }
    public void ReloadBtnFun()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void HomeBtnFun()
    {
        SceneManager.LoadScene(0);
    }
    public void FreeCoinsAdBtnFun()
    {
    }

    public void ReviveAdBtnFun()
    {
        ADManager._instance.androidToast("观看完整视频可获得奖励");//观看完整视频可获得奖励
        // Revive runs only from the video callback.
        ADManager._instance.showVideo(delegate
        {
            Revive();
        }, null);
    }
    /// <summary>
    /// Restores 100 hit points, resumes time and brings back overlay 6. The two health labels are
    /// rewritten here because they are not refreshed by this class's Update.
    /// </summary>
    public void Revive() {
         IsDie = false;
        play.hitPoints = 100;
        Health.value = play.hitPoints;
        play.healthUiObj.GetComponent<Text>().text = "活力 : " + play.hitPoints;
        play.healthUiObjShadow.GetComponent<Text>().text = "活力 : " + play.hitPoints;
        Time.timeScale = 1;
        RevivePanel.SetActive(false);
        LevelPanels[6].SetActive(true);


    }
    public void ClickLockRun() {
        ADManager._instance.androidToast("观看完整视频可获得奖励");
        ADManager._instance.showVideo(delegate
        {
            LockRun();
        }, null);
    }
    /// <summary>
    /// Saves IsLockRun as 1, which Start reads to choose between the locked and active run buttons.
    /// </summary>
    public void LockRun() {

        PlayerPrefs.SetInt("IsLockRun", 1);
        RunBtnLock.SetActive(false);
        RunBtn.SetActive(true);
    }

}
