/*
 * Clicking this object or pressing Down steps to the next track through
 * menu_dados_pista.ProximaPista.
 */
using UnityEngine;

public class menu_dados_pista_proxima : MonoBehaviour
{
	private void OnMouseDown()
	{
		menu_dados_pista.ProximaPista();
	}
    void Update()
    {
        if (Util.KeyPressed(KeyCode.DownArrow))
            menu_dados_pista.ProximaPista();
    }
}
