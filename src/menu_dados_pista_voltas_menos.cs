/*
 * Lowers Principal.voltas by one, never below one, on click or left arrow, then reloads
 * menu_dados_pista.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_dados_pista_voltas_menos : MonoBehaviour {
	void OnMouseDown()
	{
		Principal.voltas--;
		if (Principal.voltas < 1)
			Principal.voltas = 1;
		
		SceneManager.LoadScene("menu_dados_pista");
	}
	
	void Update()
	{
		if (Util.KeyPressed(KeyCode.LeftArrow))
		{
			OnMouseDown();
		}
	}
}
