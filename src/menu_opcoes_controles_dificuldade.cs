/*
 * Runs a difficulty menu with three options whose enabled Renderer marks the chosen one, stored in
 * PlayerPrefs as the int "nivel". Start shows the saved level, clicks raycast from the main camera
 * to select an option, and Return or the OK object saves and leaves through menu_goto_cene.go.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_opcoes_controles_dificuldade : MonoBehaviour {
	public GameObject facil;
	public GameObject medio;
	public GameObject dificil;
	public GameObject botao_ok;
	public string level;	
	

	void Start () {
		lePreferencias();
	}
	
	void lePreferencias()
	{
		desmarcaTodos();
        // GetInt returns 0 when "nivel" is missing, so no stored value, like any value besides 6
        // or 8, selects dificil, which saves as 10.
        if (PlayerPrefs.GetInt("nivel") == 6)
            facil.GetComponent<Renderer>().enabled = true;
        else if (PlayerPrefs.GetInt("nivel") == 8)
            medio.GetComponent<Renderer>().enabled = true;
        else
            dificil.GetComponent<Renderer>().enabled = true;
	}
	
	void gravaPreferencias()
	{
		// Maps facil to 6, medio to 8 and dificil to 10; if no renderer is enabled, the stored
		// value is left as it was.
		if (facil.GetComponent<Renderer>().enabled)
            PlayerPrefs.SetInt("nivel", 6);
        if (medio.GetComponent<Renderer>().enabled)
            PlayerPrefs.SetInt("nivel", 8);
        if (dificil.GetComponent<Renderer>().enabled)
            PlayerPrefs.SetInt("nivel", 10);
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
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.Equals(botao_ok.GetComponent<Collider>()))
				{
					clickOk();
				}
				if (hit.collider.Equals(facil.GetComponent<Collider>()))
				{
					desmarcaTodos();
					facil.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(medio.GetComponent<Collider>()))
				{
					desmarcaTodos();
					medio.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(dificil.GetComponent<Collider>()))
				{
					desmarcaTodos();
					dificil.GetComponent<Renderer>().enabled=true;
				}
				
			}
	   }
	}
	
	
	private void clickOk()
	{
		gravaPreferencias();
		menu_goto_cene.go(level);
	}
	
	private void desmarcaTodos()
	{
		facil.GetComponent<Renderer>().enabled=false;
		medio.GetComponent<Renderer>().enabled=false;
		dificil.GetComponent<Renderer>().enabled=false;
	}

	
	void OnMouseDown()
	{
	}
}
