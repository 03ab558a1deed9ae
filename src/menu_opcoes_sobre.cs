/*
 * Shows _versao.versao in the versao object's TextMesh at start.
 */
using UnityEngine;

public class menu_opcoes_sobre : MonoBehaviour
{
	public GameObject versao;
	
	void Start()
	{
		versao.GetComponent<TextMesh>().text=_versao.versao;
	}
}
