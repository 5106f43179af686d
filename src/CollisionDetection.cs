using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// An enemy's entry counts as a survival kill when that manager exists.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (SurvivalModeManager.m_instance && other.transform.root.GetComponent<CharacterDamage>() != null) {
            SurvivalModeManager.m_instance.EnemyKilled();
        }
        // Only objects whose root carries CharacterDamage are destroyed, and their whole hierarchy
        // goes with them.
        if (other.transform.root.GetComponent<CharacterDamage>() != null)
        {
            Destroy(other.transform.root.gameObject);
           
        }
    }
    
}
