/*
 * Pays a chain of login rewards. totalRewardGet counts claimed steps from 0 to 7, and sysString
 * stores the time of the last claim as a DateTime binary value. Start measures the days since that
 * time, then after two seconds unlockReward checks the current step and rewardPanelFunc lights one
 * icon per claimed step. Step n pays only once at least n days have passed since the previous
 * claim. Each paid claim adds cash rising from 500 to 1500 and restarts the clock.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimeRewardTest : MonoBehaviour {
    public GameObject rewardPanel;
    public Text totalCashText;
    public static TimeRewardTest instance;
    System.DateTime currentDate;
    System.DateTime oldDate;
    double result;
    public GameObject[] rewardIcon;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Runs on the first launch only. It seeds sysString with the current time, so the first
        // check measures close to 0 days.
        if (PlayerPrefs.GetInt("oneTimeTime") == 0)
        {
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("oneTimeTime", 1);
        }
        currentDate= System.DateTime.Now;
        // ToBinary and FromBinary round-trip the stored time, and result holds fractional days,
        // e.g. 36 hours gives 1.5.
        oldDate= System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("sysString")));
        print("oldDate: "+oldDate);
        System.TimeSpan difference = currentDate.Subtract(oldDate);
        print("Difference: "+difference);
        result = currentDate.Subtract(oldDate).TotalDays;
        print("REsult: "+result);
        Invoke("unlockReward", 2);
        Invoke("rewardPanelFunc", 2);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void rewardPanelFunc() {
        // Lights one icon per claimed step, so rewardIcon needs as many entries as totalRewardGet
        // can reach, which is seven.
        for (int i = 0; i < PlayerPrefs.GetInt("totalRewardGet"); i++)
        {
            rewardIcon[i].SetActive(true);
        }
    }

    /// <summary>
    /// Only the branch for the current step runs, so at most one reward is paid per call. After
    /// step 6 the count is 7 and no branch matches.
    /// </summary>
    void unlockReward()
    {
        if (PlayerPrefs.GetInt("totalRewardGet") == 6)
        {
            // Example: 6.2 days after the previous claim pays 1500 and restarts the clock; 5.9
            // days pays nothing and leaves the stored time unchanged.
            if (result >= 6)
            {
                PlayerPrefs.SetInt("totalRewardGet",7);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 1500;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 5)
        {
            if (result >= 5)
            {
                PlayerPrefs.SetInt("totalRewardGet", 6);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 1000;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }

        else if (PlayerPrefs.GetInt("totalRewardGet") == 4)
        {
            if (result >= 4)
            {
                PlayerPrefs.SetInt("totalRewardGet", 5);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 900;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 3)
        {
            if (result >= 3)
            {
                PlayerPrefs.SetInt("totalRewardGet", 4);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 800;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 2)
        {
            if (result >= 2)
            {
                PlayerPrefs.SetInt("totalRewardGet", 3);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 700;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 1)
        {
            if (result >= 1)
            {
                PlayerPrefs.SetInt("totalRewardGet", 2);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 600;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("totalRewardGet") == 0)
        {
            // result is 0 or more unless the device clock is earlier than the stored time, so step
            // 0 normally pays 500 on the first check.
            if (result >=0 )
            {
                PlayerPrefs.SetInt("totalRewardGet", 1);
                PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
                int totalCash = PlayerPrefs.GetInt("TotalCash");
                totalCash += 500;
                PlayerPrefs.SetInt("TotalCash", totalCash);
                rewardPanel.SetActive(true);
            }
        }

    }

    public void closeReward() {
        // Only hides the panel; the reward was already saved by unlockReward.
        rewardPanel.SetActive(false);
    }
}
