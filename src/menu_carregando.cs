using UnityEngine;

public class menu_carregando : MonoBehaviour {
	public static string level;
    // Use this for initialization
    void Start () {
		// The scene name must be set in the static level before this scene loads.
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);

    }
}
