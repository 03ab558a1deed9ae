/*
 * Clicking this object or pressing Right adds one lap to Principal.voltas, capped at 8, then
 * reloads the track menu scene to show the new count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_dados_pista_voltas_mais : MonoBehaviour
{
	private void OnMouseDown()
	{
        Principal.voltas++;
        if (Principal.voltas > 8)
            Principal.voltas = 8;
        SceneManager.LoadScene("menu_dados_pista");
    }
    void Update()
    {
        if (Util.KeyPressed(KeyCode.RightArrow))
            OnMouseDown();
    }
}
