/*
 * Carries one flag across scene loads. A copy created by reloading its scene destroys itself.
 */
using UnityEngine;

public class LevelMessage : MonoBehaviour {

    public bool IsCompelet = false;
    public static LevelMessage _instance;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else {

            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this);
    }
}
