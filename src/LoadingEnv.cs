using UnityEngine;

/// <summary>
/// Enables the environment in Awake, before any Start method runs.
/// </summary>
public class LoadingEnv : MonoBehaviour {

    public GameObject envv;
    void Awake () {
        envv.SetActive(true);
	}
	
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
