/*
 * Keeps one DontDestroy object alive across scene loads: if another already exists at Start, this
 * one destroys itself.
 */
using UnityEngine;

public class DontDestroy : DALLETROBase {
	
	void Start () {
        if (FindObjectsOfType<DontDestroy>().Length >=2)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
