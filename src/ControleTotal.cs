/*
 * Handles keyboard controls for a race scene. P pauses play. When isControleTotal is set, number
 * keys choose the car that is driven and followed by the camera, V clears lap counts, K and M show
 * or hide a standings list drawn by OnGUI, and = and - keep Principal.voltas between 1 and 8. Cars
 * are found by the "carro" tag, and a track can be rebuilt from its name after pieces tagged
 * "peca-pista" are removed.
 */
using UnityEngine;
using System;

public class ControleTotal : MonoBehaviour {
	public Camera mainCamera;
	public GameObject objRefPista;
	public int nPista = 2;
    public bool paused;
    public bool showPos;
    public bool isControleTotal;

    void setWheels ()
    {
        // Applies the same fixed WheelCollider settings to every active object tagged "wheel";
        // each of these objects must carry a WheelCollider.
        GameObject[] wheelGobjs = GameObject.FindGameObjectsWithTag("wheel");
		foreach (GameObject w in wheelGobjs) {
			WheelCollider wc = w.transform.GetComponent<WheelCollider> ();
			wc.mass = 20;
			wc.radius = 0.6f;
			wc.wheelDampingRate = 0.25f;
			wc.suspensionDistance = 0.2f;
			wc.forceAppPointDistance = 0;
		}
	}
	void Update ()
	{
        // nPista follows Principal.nPista only once Pista.uboundCaminhoPista is nonzero; until
        // then the inspector value stays.
        if (Pista.uboundCaminhoPista != 0)
            nPista = Principal.nPista;
        if (Util.KeyPressed(KeyCode.P))
            pauseplay();
        if (isControleTotal)
        {
            if (Util.KeyPressed(KeyCode.Alpha1))
                controlar("carroBot1");
            if (Util.KeyPressed(KeyCode.Alpha2))
                controlar("carroBot2");
            if (Util.KeyPressed(KeyCode.Alpha3))
                controlar("carroBot3");
            if (Util.KeyPressed(KeyCode.Alpha4))
                controlar("carroBot4");
            if (Util.KeyPressed(KeyCode.Alpha5))
                controlar("carroBot5");
            if (Util.KeyPressed(KeyCode.Alpha0))
                controlar("carroPrincipal");
            if (Util.KeyPressed(KeyCode.V))
                reset_voltas();
            if (Util.KeyPressed(KeyCode.K))
            {
                Principal.CalculaPosicoes();
                showPos = true;
            }
            if (Util.KeyPressed(KeyCode.M))
            {
                showPos = !showPos;
            }
            if (Util.KeyPressed(KeyCode.Equals))
            {
                Principal.voltas++;
                if (Principal.voltas > 8)
                    Principal.voltas = 8;
            }
            if (Util.KeyPressed(KeyCode.Minus))
            {
                Principal.voltas--;
                if (Principal.voltas < 1)
                    Principal.voltas = 1;
            }
        }
    }
    void pauseplay()
    {
        paused = !paused;

        if (paused)
        {
            // Update still runs at time scale 0, so P can resume play.
            Time.timeScale = 0;
        } else
        {
            Time.timeScale = 1;
        }
    }

    void controlar(string nomeCarro){
		// The tag search returns active objects only, so an inactive car keeps its flag; the
		// chosen car's flag is set last, after all the others are cleared.
		GameObject[] carros = GameObject.FindGameObjectsWithTag ("carro");
		MoveCar c;

		foreach (GameObject carro1 in carros) {
			c = carro1.transform.GetComponent<MoveCar> ();
			c.isPrincipal = false;
		}
		// Transform.Find also reaches inactive children, which is why the car is activated right
		// after it is found.
		Transform n = objRefPista.transform.Find (nomeCarro);
		n.gameObject.SetActive (true);
		CameraSmoothFollow cs = this.mainCamera.GetComponent<CameraSmoothFollow> ();
		cs.target = n.transform;
		c = n.transform.GetComponent<MoveCar> ();
		c.isPrincipal = true;
	}
	void reset_voltas()
	{
		GameObject[] carros = GameObject.FindGameObjectsWithTag("carro");
		// Cars are visited in the order the tag search returns them, and the loop stops at the
		// first driven car, so only the cars before it are reset.
		foreach (GameObject carro in carros)
		{
			MoveCar mc = carro.transform.GetComponent<MoveCar>();
			if ( mc.isPrincipal == true)
				break;
			mc.isBot = false; 
			carro.transform.GetComponent<ContaVoltas>().voltas = 0;
		}
	}

	string[] mostraCarros(){
		string[] nomesCarros = new string[6];
		for (int i=0;i<6;i++){
			// Reads the first six tagged cars. Each string goes to slot posicao - 1, so posicao 3
			// lands in slot 2; a posicao below 1 leaves its slot null, and equal positions
			// overwrite each other.
			GameObject carro1 = GameObject.FindGameObjectsWithTag("carro")[i];
			MoveCar c = carro1.transform.GetComponent<MoveCar>();
			ContaVoltas cv = carro1.transform.GetComponent<ContaVoltas>();
			int pos = c.posicao-1;
			if ( pos >= 0)
				nomesCarros[pos] = cv.voltas + ";" + c.pontoProx + ";" + c.posicao + ";" + carro1.name;
		}
		return nomesCarros;
	}
	void OnGUI ()
	{
        if (showPos)
        {
            string[] carros = mostraCarros();
			for (int i=0;i<6;i++){
                // Rows start 20 px right of and 10 px above the screen centre, with 10 px between
                // rows.
                GUI.Label(new Rect(
                    (Screen.width / 2) + 20
                    , (Screen.height / 2 - 10 + (i * 10))
                    , 200
                    , 20)
                    , carros[i]);
			}
		}
	}
    void RecarregaPista(int i)
    {

        GameObject pista = GameObject.Find("pista");
        GameObject[] pecas;
        pecas = GameObject.FindGameObjectsWithTag("peca-pista");
        foreach (GameObject p in pecas)
        {
            // Destroy takes effect at the end of the frame, so the old pieces still exist while
            // the new track is loaded below.
            Destroy(p);
        }

        String[] nomesPistas = Pista.getNomesPistas();
        Pista.carregaPista(pista, nomesPistas[i]);
        Principal.nPista = i;
        Principal.CorridaTerminou = false;
        Principal.Valendo = true;

    }

}
