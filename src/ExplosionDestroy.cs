using UnityEngine;

public class ExplosionDestroy : MonoBehaviour {

	void Start () {
        // Removes the effect 0.8 s after it spawns, so explosions do not pile up.
        Invoke("DestroyThis", 0.8f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void DestroyThis()
    {
       Destroy(this.gameObject);
    }
}
