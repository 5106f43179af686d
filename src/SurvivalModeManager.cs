using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the survival level: counts the kills and shows them.
/// </summary>
public class SurvivalModeManager : MonoBehaviour
{
    public static SurvivalModeManager m_instance;
    public Text Killed;
    int enemykilled;

    void Awake()
    {
        m_instance = this;
    }

    public void EnemyKilled()
    {
        enemykilled++;
        Killed.text = "" + enemykilled;
    }
}
