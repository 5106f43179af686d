using UnityEngine;

/// <summary>
/// Floating pop-up that faces the player, drifts upward and removes itself after 0.7 seconds.
/// </summary>
public class HeadShot : MonoBehaviour {

    GameObject player;
    public int speed;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        Destroy(this.gameObject, 0.7f);
	}
	
	// Update is called once per frame
	void Update () {
        // The player may be absent or destroyed, so facing is skipped rather than throwing.
        if (player != null)
        {
            this.transform.LookAt(player.transform);
        }
        this.transform.Translate(Vector3.up * Time.deltaTime * speed);
    }
}
