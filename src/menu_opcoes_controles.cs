/*
 * Runs a controls menu where each option is a GameObject whose enabled Renderer marks it as
 * chosen: one of three for steering and one of three for acceleration. Start loads the saved
 * choices from PlayerPrefs into those renderers, and clicks raycast from the main camera to switch
 * the choice within a group. Return, the OK object, or opening the axis scene first writes the
 * enabled choices back to PlayerPrefs and then leaves through menu_goto_cene.go.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_opcoes_controles : MonoBehaviour {
	public GameObject virar_teclado;
	public GameObject virar_inclinacao;
	public GameObject virar_botoes;
	public GameObject acelerar_teclado;
	public GameObject acelerar_botoes;
	public GameObject acelerar_automatico;
	public GameObject botao_ok;
	public GameObject menu_inclinacao;
	public string level;	
	

	void Start () {
		lePreferencias();
	}
	
	void lePreferencias()
	{
		desmarcaTodosVirar();
        // A missing "virar" key reads as "I", so tilt is chosen by default; any value other than T
        // or B also selects it.
        if (PlayerPrefs.GetString("virar", "I") == "T")
            virar_teclado.GetComponent<Renderer>().enabled = true;
        else if (PlayerPrefs.GetString("virar", "I") == "B")
			virar_botoes.GetComponent<Renderer>().enabled = true;
		else
			virar_inclinacao.GetComponent<Renderer>().enabled = true;
        desmarcaTodosAcelerar();
        // This key has no default: any value other than T or A, including none stored, selects the
        // buttons option.
        if (PlayerPrefs.GetString("acelerar") == "T")
            acelerar_teclado.GetComponent<Renderer>().enabled = true;
        else if (PlayerPrefs.GetString("acelerar") == "A")
			acelerar_automatico.GetComponent<Renderer>().enabled = true;
		else
			acelerar_botoes.GetComponent<Renderer>().enabled = true;
    }
	
	/// <summary>
	/// A key is written only when an option in its group is enabled; with one choice per group,
	/// each key gets one write.
	/// </summary>
	void gravaPreferencias()
	{
		if (virar_teclado.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("virar", "T");
		if (virar_inclinacao.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("virar", "I");
		if (virar_botoes.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("virar", "B");
		if (acelerar_teclado.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("acelerar", "T");
		if (acelerar_botoes.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("acelerar", "B");
		if (acelerar_automatico.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("acelerar", "A");

	}
	
	void Update()
	{
		if (Util.KeyPressed(KeyCode.Return))
		{
			clickOk();
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit ;
			// Only the nearest collider hit by the ray is compared, against each option's collider
			// in turn.
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.Equals(botao_ok.GetComponent<Collider>()))
				{
					clickOk();
				}
				if (hit.collider.Equals(menu_inclinacao.GetComponent<Collider>()))
				{
					clickEixos();
				}
				if (hit.collider.Equals(virar_teclado.GetComponent<Collider>()))
				{
					desmarcaTodosVirar();
					virar_teclado.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(virar_inclinacao.GetComponent<Collider>()))
				{
					desmarcaTodosVirar();
					virar_inclinacao.GetComponent<Renderer>().enabled = true;
					// The choice is set before clickEixos so the saved steering value is tilt when
					// the axis scene opens.
					clickEixos();
				}
				if (hit.collider.Equals(virar_botoes.GetComponent<Collider>()))
				{
					desmarcaTodosVirar();
					virar_botoes.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(acelerar_teclado.GetComponent<Collider>()))
				{
					desmarcaTodosAcelerar();
					acelerar_teclado.GetComponent<Renderer>().enabled=true;
				}
				if (hit.collider.Equals(acelerar_botoes.GetComponent<Collider>()))
				{
					desmarcaTodosAcelerar();
					acelerar_botoes.GetComponent<Renderer>().enabled=true;
				}
				if (hit.collider.Equals(acelerar_automatico.GetComponent<Collider>()))
				{
					desmarcaTodosAcelerar();
					acelerar_automatico.GetComponent<Renderer>().enabled=true;
				}
				
			}
	   }
	}
	
	private void clickEixos()
	{
		// Saving first lets lePreferencias in a later Start read the choices made here.
		gravaPreferencias();
		menu_goto_cene.go("menu_opcoes-controles-eixo");
	}

	private void clickOk()
	{
		gravaPreferencias();
		menu_goto_cene.go(level);
	}
	
	private void desmarcaTodosVirar()
	{
		virar_teclado.GetComponent<Renderer>().enabled=false;
		virar_inclinacao.GetComponent<Renderer>().enabled=false;
		virar_botoes.GetComponent<Renderer>().enabled=false;
	}

	private void desmarcaTodosAcelerar()
	{
		acelerar_teclado.GetComponent<Renderer>().enabled=false;
		acelerar_botoes.GetComponent<Renderer>().enabled=false;
		acelerar_automatico.GetComponent<Renderer>().enabled=false;
	}
	
	void OnMouseDown()
	{
	}
}
