/*
 * Hides the GameObject this component is attached to when Close is called.
 */
using UnityEngine;

public class CloseIT : MonoBehaviour {

	public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
