using UnityEngine;

public class Finalizar:MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Escape leaves this scene for the player data menu.
        if (Util.KeyPressed(KeyCode.Escape))
            UnityEngine.SceneManagement.SceneManager.LoadScene("menu_dados_jogador");
	}
}
