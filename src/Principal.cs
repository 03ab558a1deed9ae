using System.Linq;
using UnityEngine;

/// <summary>
/// One in each race scene. The statics carry the player's choices between scenes.
/// </summary>
public class Principal : MonoBehaviour
{
    public static int nPista;
    public static string[] nomesPistas;
    public static int voltas = 3;
    public static string nomePrincipal = "";
    public static Color corPrincipal;
    public static bool CorridaTerminou;
    public static bool Valendo;
    private static Principal instance;

    public static Principal getInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;
        nomesPistas = Pista.getNomesPistas();
        Pista.carregaPista(GameObject.Find("pista"), nomesPistas[nPista]);
        // Cars take the start slots from Posicao[1] on, all facing the driving direction.
        int i = 0;
        foreach (GameObject carro in GameObject.FindGameObjectsWithTag("carro"))
        {
            i++;
            carro.transform.position = Pista.Posicao[i];
            Util.setEulerAngleY(carro.transform, Pista.iniDir);
        }
        Iniciar();
    }

    void Update()
    {
        // The scoreboard reads posicao every frame.
        CalculaPosicoes();
    }

    public void Iniciar()
    {
        CorridaTerminou = false;
        Valendo = true;
    }

    /// <summary>
    /// More laps first, then the further point of the track; ties keep the cars' order.
    /// </summary>
    public static void CalculaPosicoes()
    {
        var carros = GameObject.FindGameObjectsWithTag("carro")
            .OrderByDescending(c => c.GetComponent<ContaVoltas>().voltas)
            .ThenByDescending(c => c.GetComponent<MoveCar>().pontoProx);
        int posicao = 0;
        foreach (GameObject carro in carros)
        {
            posicao++;
            carro.GetComponent<MoveCar>().posicao = posicao;
        }
    }
}
