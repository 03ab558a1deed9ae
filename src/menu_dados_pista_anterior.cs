/*
 * Clicking this object or pressing Up steps to the previous track through
 * menu_dados_pista.PistaAnterior.
 */
using UnityEngine;

public class menu_dados_pista_anterior : MonoBehaviour
{
	private void OnMouseDown()
	{
		menu_dados_pista.PistaAnterior();
	}
    private void Update()
    {
        if (Util.KeyPressed(KeyCode.UpArrow))
            menu_dados_pista.PistaAnterior();
    }
}
