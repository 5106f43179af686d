/*
 * Runs the main menu as panels switched by index: 0 is the screen where Back offers to quit, then
 * 1 weapons, 2 mode selection, 3 missions and 4 settings. NextButtonFun moves from mode selection
 * to missions or to survival (scene 2), and from a chosen mission to scene 1 after saving
 * SelectedLevel. Gun ownership is stored per index as Gun0 to Gun4. Guns are bought with
 * TotalCash, and gun 2 can also be unlocked by a rewarded video. The volume and sensitivity
 * sliders are restored from PlayerPrefs and written back to it. A LevelMessage flag set after a
 * won mission makes Start open mode selection directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// -1 means no mission chosen; NextButtonFun won't load a mission until this is set.
    /// </summary>
    public int MissionSelect = -1;
    /// <summary>
    /// -1 means no gun chosen; ShowClickedGun sets it, and SelectGunButton saves it as SelectedGun.
    /// </summary>
    public int GunChoosed = -1;
    public GameObject[] Panels;
    public GameObject Bars;
    public int m_currentPanel = 0;
    public static MainMenuManager instance;
    public GameObject NextBtn;
    public GameObject[] GunsStatus;
    public GameObject BuyBtn;
    public GameObject SelectButton;
    public Text TotalText;
    public Text GunPrice;
    public Text SettingSensText;
    public Text SettingAudioText;
    public Slider SettingSensSlider;
    public Slider SettingAudioSlider;
    public GameObject LoadingScreen;
    public GameObject Missions;
    /// <summary>
    /// Read by NextButtonFun: 1 opens missions, 2 starts survival. Every panel change resets it to
    /// 0.
    /// </summary>
    public int ModeChoosed;
    bool bannermade = false;

    public GameObject rewaedVIdeoButton;

    bool unityAdsOnce = false;
    public Button[] missionButtons;
    public GameObject[] missionNumberText;
    public GameObject QuitPanel;
    // Use this for initialization
    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
        Time.timeScale = 1;
        // Gun 0 is always owned, so it shows Select rather than Buy.
        PlayerPrefs.SetInt("Gun0", 1);
        // A stored 0 counts as unset, so the slider keeps its scene value and the listener is not
        // reapplied.
        if (PlayerPrefs.GetFloat("Volume") != 0)
        {
            SettingAudioSlider.value = PlayerPrefs.GetFloat("Volume");
            AudioListenerValue();
        }
        if (PlayerPrefs.GetFloat("Senstivity") != 0)
        {
            SettingSensSlider.value = PlayerPrefs.GetFloat("Senstivity");
            SensListenerValue();
        }

        MissionSelect = -1;
        GunChoosed = -1;
        print(LevelMessage._instance.IsCompelet);
        // Set by LevelManager.NextBtnFun. Clearing it means only the first menu load after a win
        // skips to mode selection.
        if (LevelMessage._instance.IsCompelet)
        {
            Invoke("MainPlayFun", 0);
            LevelMessage._instance.IsCompelet = false;

        }
    }


    // Update is called once per frame
    void Update()
    {

        TotalText.text = PlayerPrefs.GetInt("TotalCash") + "";

    }
    public void ShowVideo() {
        ADManager._instance.androidToast("观看完整的视频获得奖励");//观看完整视频可获得奖励
        ADManager._instance.showVideo(delegate
        {
            print("这里写获得奖励的方法");
            // AddCash runs only if the video callback fires, adding 600 cash.
            AddCash();
        }, null);
    }

    public void AddCash() {
        PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+600);
    }
    private void AdsAfterTime()
    {
        Debug.Log("requesting banner 22222222222222222222222222222222");
    }


    public void MainPlayFun()
    {
        Bars.SetActive(true);
        ADManager._instance.ShowInsetjg(1.2f);
        ChangeToSpecific(2);
    }
    /// <summary>
    /// Every switch hides Buy and Select and resets ModeChoosed, so a mode must be picked again on
    /// each visit to panel 2. NextBtn shows only on panels 2 and 3.
    /// </summary>
    public void ChangeToSpecific(int index)
    {
        m_currentPanel = index;
        BuyBtn.SetActive(false);
        SelectButton.SetActive(false);

        for (int i = 0; i < Panels.Length; i++)
        {
            if (i == index)
            {
                Panels[i].SetActive(true);
            }
            else
            {
                Panels[i].SetActive(false);
            }
            if (index == 2 || index == 3)
            {
                NextBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(false);
            }
        }

        ModeChoosed = 0;
    }
    public void ModeBtnFun()
    {
        ChangeToSpecific(2);
    }
    public void WeaponBtnFun()
    {
        ADManager._instance.ShowInsetjg(1.5f);
        ChangeToSpecific(1);
        ShowClickedGun(0);
        Bars.GetComponent<Image>().enabled = true;
    }
    public void SettingBtnFun()
    {
        ChangeToSpecific(4);
        ADManager._instance.ShowInsetjg(1.2f);
    }
    public void MissionBtnFun()
    {
        ADManager._instance.ShowInsetjg(1.2f);
        ChangeToSpecific(3);

        // Buttons 1 to 19 are checked against LevelUnlocked, e.g. 3 enables buttons 1 to 3. Locked
        // buttons only lose their number text and keep their current interactable state. Both
        // arrays need at least 20 entries.
        for (int i = 1; i < 20; i++)
        {
            if (i <= PlayerPrefs.GetInt("LevelUnlocked"))
            {
                missionButtons[i].interactable = true;
                missionNumberText[i].SetActive(true);
            }
            else
            {
                missionNumberText[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// The weapon and mission panels go back to mode selection; the others go to panel 0, where
    /// only the Bars image state differs.
    /// </summary>
    public void BackBtnFun()
    {
        if (m_currentPanel == 0) {
            QuitPanel.SetActive(true);
        }
        if (m_currentPanel != 2 && m_currentPanel != 0 && m_currentPanel != 4)
        {
            ModeBtnFun();
            Bars.GetComponent<Image>().enabled = true;
        }
        else if (m_currentPanel == 4)
        {
            ChangeToSpecific(0);
        }
        else
        {
            ChangeToSpecific(0);
            Bars.GetComponent<Image>().enabled = false;
        }
    }
    public void RateUsFun()
    {
    }


    /// <summary>
    /// Shows only the chosen gun's status object. If Gun&lt;val&gt; is 1 it offers Select;
    /// otherwise it offers Buy with a price of 400, 600, 800 or 1400 for guns 1 to 4.
    /// </summary>
    public void ShowClickedGun(int val)
    {
        GunChoosed = val;
        for (int i = 0; i < GunsStatus.Length; i++)
        {
            if (i == val)
            {
                GunsStatus[i].SetActive(true);
            }
            else
            {
                GunsStatus[i].SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("Gun" + val) == 1)
        {
            SelectButton.SetActive(true);
            BuyBtn.SetActive(false);
            if (rewaedVIdeoButton) {
                rewaedVIdeoButton.SetActive(false);
            }

        }
        else
        {
            BuyBtn.SetActive(true);
            // The video button shows only while the stored value is exactly 0; any other unowned
            // value hides it.
            if (PlayerPrefs.GetInt("Gun" + val) == 0)
            {
                rewaedVIdeoButton.SetActive(true);
            }
            else {
                rewaedVIdeoButton.SetActive(false);
            }
            SelectButton.SetActive(false);
            if (GunChoosed == 1)
            {
                GunPrice.text = "400";
            }
            if (GunChoosed == 2)
            {
                GunPrice.text = "600";
            }
            if (GunChoosed == 3)
            {
                GunPrice.text = "800";
            }
            if (GunChoosed == 4)
            {
                GunPrice.text = "1400";
            }
        }
    }

    public void AudioListenerValue()
    {
        SettingAudioText.text = SettingAudioSlider.value + "";
        // Divides by 100, so a slider value of 50 sets AudioListener.volume to 0.5.
        AudioListener.volume = SettingAudioSlider.value / 100.0f;
        PlayerPrefs.SetFloat("Volume", SettingAudioSlider.value);

    }
    public void SensListenerValue()
    {
        SettingSensText.text = SettingSensSlider.value + "";
        PlayerPrefs.SetFloat("Senstivity", SettingSensSlider.value);
    }

    public void ModeSelectionBtn(int Index)
    {
        ModeChoosed = Index;

    }
    public void NextButtonFun()
    {
        if (m_currentPanel == 2)
        {
            if (ModeChoosed == 1)
            {
                MissionBtnFun();
            }
            if (ModeChoosed == 2)
            {
                SurvivalButtonFun();
            }
        }

        // The chosen level is saved before the asynchronous load of scene 1, and the loading
        // screen covers the wait.
        if (m_currentPanel == 3 && MissionSelect != -1)
        {

            PlayerPrefs.SetInt("SelectedLevel", MissionSelect);
            LoadingScreen.SetActive(true);
            SceneManager.LoadSceneAsync(1);
        }


    }
    void SurvivalButtonFun()
    {
        LoadingScreen.SetActive(true);
        SceneManager.LoadSceneAsync(2);
    }

    /// <summary>
    /// Picks and launches a mission in one step, without going through NextButtonFun.
    /// </summary>
    public void MissionSpecificButtonCode(int indx)
    {
        MissionSelect = indx;
        PlayerPrefs.SetInt("SelectedLevel", MissionSelect);
        LoadingScreen.SetActive(true);
        SceneManager.LoadSceneAsync(1);
    }

    public void SelectGunButton()
    {
        PlayerPrefs.SetInt("SelectedGun", GunChoosed);
        ModeBtnFun();
    }
    public void BuyGunButton()
    {

        // GunChoosed matches at most one of the four blocks, so only one price is checked.
        // Example: with 500 cash, gun 1 is bought for 400 and leaves 100, while gun 2 at 600 opens
        // the cash video instead.
        if (GunChoosed == 1 && PlayerPrefs.GetInt("TotalCash") >= 400)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 400);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        else {
            if (GunChoosed == 1 && PlayerPrefs.GetInt("TotalCash") < 400)
            {
                ShowVideo();
            }
        }
        if (GunChoosed == 2 && PlayerPrefs.GetInt("TotalCash") >= 600)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 600);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        else {
            if (GunChoosed == 2 && PlayerPrefs.GetInt("TotalCash") < 600)
            {
                ShowVideo();
            }
        }
        if (GunChoosed == 3 && PlayerPrefs.GetInt("TotalCash") >= 800)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 800);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        else {
            if (GunChoosed == 3 && PlayerPrefs.GetInt("TotalCash") < 800)
            {
                ShowVideo();
            }
        }
        if (GunChoosed == 4 && PlayerPrefs.GetInt("TotalCash") >= 1400)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 1400);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        else {
            if (GunChoosed == 4 && PlayerPrefs.GetInt("TotalCash") < 1400)
            {
                ShowVideo();
            }
        }
    }


    public void buyVideobuyReward() {
        // Only gun 2 is granted by the reward video; for any other choice the callback changes
        // nothing.
        if (GunChoosed == 2)
        {
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
            rewaedVIdeoButton.SetActive(false);
        }
    }

    public void ShowRewardedVideo()
    {
        ADManager._instance.androidToast("观看完整的视频获得奖励");
        ADManager._instance.showVideo(delegate
        {
            buyVideobuyReward();
        }, null);
    }

}
