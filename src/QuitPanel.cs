/*
 * One button exits the application; the other hides the assigned quit panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPanel : MonoBehaviour {

    public GameObject quitPanel;
    public void QuitApp()
    {
        Application.Quit();
    }
    public void NotQuitApp()
    {
        quitPanel.SetActive(false);
    }
}
