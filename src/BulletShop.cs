/*
 * Drives the in-game shop HUD. Each frame it shows the saved TotalCash, and it shows either the
 * grenade ammo count or a BUY prompt. It also reveals the reload button once the current weapon is
 * fully empty. That button buys 60 rounds for 100 cash. When cash is short it plays a rewarded
 * video instead, and the same rounds are granted through GetWea.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletShop : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged.
    /// </summary>
    public static BulletShop m_instance;
    public GameObject reloadButton;
    public Text totalCashText;
    public Text totalCashTextAni;

    public Text gernadeText;
    public GameObject ADSign;

    public GameObject frageGernade;
    public GameObject gernadeAnim;
    // Use this for initialization
    void Start () {
        if (!m_instance)
        {
            m_instance = this;
        }
        reloadButton.SetActive(false);



    }
	
	// Update is called once per frame
	void Update () {
        totalCashText.text  = PlayerPrefs.GetInt("TotalCash") + "";

        if (frageGernade.GetComponent<WeaponBehavior>().ammo > 0)
        {
            gernadeText.text = frageGernade.GetComponent<WeaponBehavior>().ammo.ToString();
            gernadeAnim.SetActive(false);
        }
        else
        {
            gernadeText.text = "BUY";
            gernadeAnim.SetActive(true);
        }

        // The button appears only when both the reserve ammo and the loaded bullets are zero, and
        // it stays up until reloadThroughCashFun or GetWea hides it.
        if (WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo == 0 && WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft == 0)
        {
            reloadButton.SetActive(true);
        }
        // ADSign marks that the 100-cash price can't be met: 80 cash shows it, 100 hides it.
        if (reloadButton.activeInHierarchy)
        {
            if (PlayerPrefs.GetInt("TotalCash") >= 100)
            {
                ADSign.SetActive(false);
            }
            else
            {
                ADSign.SetActive(true);
            }
        }

    }

    public void reloadThroughCashFun() {
        Debug.Log("I0000000000nterecting");
        int TotalCash = PlayerPrefs.GetInt("TotalCash");
        if (TotalCash>=100)
        {
            TotalCash -= 100;
            PlayerPrefs.SetInt("TotalCash", TotalCash);
            reloadButton.SetActive(true);
            totalCashTextAni.gameObject.SetActive(true);

            // Adds 60 to the reserve ammo, not to the loaded bullets, e.g. 0 becomes 60.
            WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo+60;
            reloadButton.SetActive(false);
        }
        else
        {
            ADManager._instance.androidToast("观看完整视频可获得奖励");//观看完整视频可获得奖励
            // GetWea runs only if ADManager invokes this callback, so the ammo is granted only
            // then.
            ADManager._instance.showVideo(delegate
            {
                GetWea();
            }, null);
        }
     }
    public void GetWea()
    {
        reloadButton.SetActive(true);
        WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo + 60;
        reloadButton.SetActive(false);
    }
}
