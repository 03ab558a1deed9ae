/*
 * Track selection screen. Start shows the current track's name and Principal.voltas, builds that
 * track under objPista through Pista.carregaPista, and scales it to fit. The static stepping
 * methods move Principal.nPista with wrap-around and reload this scene so that Start draws it
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_dados_pista : MonoBehaviour
{
    private void Start()
    {
        menu_dados_pista.nomesPistas = Pista.getNomesPistas();
        string nomePista = menu_dados_pista.nomesPistas[Principal.nPista];
        this.objNomePista.GetComponent<TextMesh>().text = nomePista;
        this.objVoltas.GetComponent<TextMesh>().text = string.Empty + Principal.voltas;
        Pista.carregaPista(this.objPista, nomePista);
        // Takes the smaller of 6 / rows and 9 / cols, then a hundredth of it; with 12 rows and 10
        // cols that is min(0.5, 0.9) = 0.5, giving a scale of 0.005.
        float escalaW = 6f / Pista.rows;

        float escalaH = 9f / Pista.cols;
        float escala = escalaW;
        if (escala > escalaH)
        {
            escala = escalaH;
        }
        escala *= 0.01f;
        this.objPista.transform.localScale = new Vector3(escala, escala, escala);
    }
    public static void ProximaPista()
    {
        Principal.nPista++;
        // The name list may not be loaded yet if this runs before any Start, so it is fetched
        // here.
        if (menu_dados_pista.nomesPistas == null) {
            menu_dados_pista.nomesPistas = Pista.getNomesPistas();
        }
        if (Principal.nPista >= nomesPistas.Length)
        {
            Principal.nPista = 0;
        }
        SceneManager.LoadScene("menu_dados_pista");
    }
    public static void PistaAnterior()
    {
        Principal.nPista--;
        if (nomesPistas == null)
        {
            menu_dados_pista.nomesPistas = Pista.getNomesPistas();
        }
        if (Principal.nPista < 0 )
        {
            Principal.nPista = nomesPistas.Length - 1;
        }
        SceneManager.LoadScene("menu_dados_pista");
    }
    public static string[] nomesPistas;
    public GameObject objPista;
    public GameObject objNomePista;
    public GameObject objVoltas;
}
