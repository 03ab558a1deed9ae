/*
 * Runs an accelerometer setup menu: one of three axis options plus an invert toggle, each shown by
 * its enabled Renderer and saved to PlayerPrefs as "rotacao_eixo" and "rotacao_inverter". Each
 * frame three indicator objects are placed from the live accelerometer reading per axis, flipped
 * when invert is on. Clicks raycast from the main camera, and Return or the OK object saves and
 * leaves through menu_goto_cene.go.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_opcoes_controles_eixo : MonoBehaviour {
	public GameObject opcao_eixo_x;
	public GameObject opcao_eixo_y;
	public GameObject opcao_eixo_z;
	public GameObject opcao_inverter;
	public GameObject opcao_quadrado_x;
	public GameObject opcao_quadrado_y;
	public GameObject opcao_quadrado_z;
	public GameObject botao_ok;
	public string level;	
	

	void Start () {
		lePreferencias();
	}
	
	void lePreferencias()
	{
		desmarcaTodos();
        // Missing or unknown axis values fall back to x.
        if (PlayerPrefs.GetString("rotacao_eixo", "x") == "y")
			opcao_eixo_y.GetComponent<Renderer>().enabled = true;
        else if (PlayerPrefs.GetString("rotacao_eixo", "x") == "z")
			opcao_eixo_z.GetComponent<Renderer>().enabled = true;
		else
			opcao_eixo_x.GetComponent<Renderer>().enabled = true;
        // Any positive stored int turns invert on, while the save writes only 1 or 0.
        if (PlayerPrefs.GetInt("rotacao_inverter", 0) > 0)
			opcao_inverter.GetComponent<Renderer>().enabled = true;
		else
			opcao_inverter.GetComponent<Renderer>().enabled = false;
	}
	
	void gravaPreferencias()
	{
		if (opcao_eixo_y.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("rotacao_eixo", "y");
		if (opcao_eixo_z.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("rotacao_eixo", "z");
		if (opcao_eixo_x.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetString("rotacao_eixo", "x");
		if (opcao_inverter.GetComponent<Renderer>().enabled)
			PlayerPrefs.SetInt("rotacao_inverter", 1);
		else
            PlayerPrefs.SetInt("rotacao_inverter", 0);

    }
	
	void Update()
	{
		int sinal = opcao_inverter.GetComponent<Renderer>().enabled ? -1 : 1;
		// The value passed is 0.9 + 0.9 × reading × sign: a reading of 1 gives 1.8, 0 gives 0.9
		// and -1 gives 0; with invert on, 1 gives 0.
		Util.setPositionX(opcao_quadrado_x.transform, 0.9f+0.9f*Input.acceleration.x*sinal);
		Util.setPositionX(opcao_quadrado_y.transform, 0.9f+0.9f*Input.acceleration.y*sinal);
		Util.setPositionX(opcao_quadrado_z.transform, 0.9f+0.9f*Input.acceleration.z*sinal);
		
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
				if (hit.collider.Equals(opcao_eixo_x.GetComponent<Collider>()))
				{
					desmarcaTodos();
					opcao_eixo_x.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(opcao_eixo_y.GetComponent<Collider>()))
				{
					desmarcaTodos();
					opcao_eixo_y.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(opcao_eixo_z.GetComponent<Collider>()))
				{
					desmarcaTodos();
					opcao_eixo_z.GetComponent<Renderer>().enabled = true;
				}
				if (hit.collider.Equals(opcao_inverter.GetComponent<Collider>()))
				{
					// Invert toggles on its own and does not clear the axis choice.
					opcao_inverter.GetComponent<Renderer>().enabled = !opcao_inverter.GetComponent<Renderer>().enabled;
				}
				if (hit.collider.Equals(botao_ok.GetComponent<Collider>()))
				{
					clickOk();
				}
				
			}
	   }
	}
	
	
	private void clickOk()
	{
		gravaPreferencias();
		menu_goto_cene.go(level);
	}
	
	/// <summary>
	/// Leaves opcao_inverter untouched, since it is not one of the exclusive axis options.
	/// </summary>
	private void desmarcaTodos()
	{
		opcao_eixo_x.GetComponent<Renderer>().enabled=false;
		opcao_eixo_y.GetComponent<Renderer>().enabled=false;
		opcao_eixo_z.GetComponent<Renderer>().enabled=false;
	}
	
	
	void OnMouseDown()
	{
	}
}
