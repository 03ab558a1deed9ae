using UnityEngine;

public class menu_opcoes_sobre : MonoBehaviour
{
	public GameObject versao;
	
	void Start()
	{
		// The version value is concatenated with an empty string to turn it into text for the
		// mesh.
		versao.GetComponent<TextMesh>().text=""+_versao.versao;
	}
}
