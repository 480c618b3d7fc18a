using UnityEngine;

public class MyOwn : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The integer overload of Random.Range excludes the maximum, so this is always 0.
        int randomValue = Random.Range(0, 1);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
