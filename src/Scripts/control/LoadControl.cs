using UnityEngine;

public class LoadControl : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    public enum LoadSceneState
    {
        idle,
        start2Main,
        main2Game,
        gameBack2Main
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public static LoadSceneState currentLoadState;

    public static void LoadScene( LoadSceneState state){
        if (state == LoadSceneState.start2Main) {
        }

    }
}
