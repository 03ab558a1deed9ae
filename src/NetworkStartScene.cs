/*
 * Starts the multiplayer scene as host or client according to NetworkEventos, points the manager
 * at the stored server address and shows the host-only menu buttons only to the host. Every frame
 * it returns to the offline scene once networking stops, then rebuilds a leaderboard of up to ten
 * panels from the cars' race positions, names, colors and elapsed times. Any error during setup is
 * only logged, and the scene carries on.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class NetworkStartScene : MonoBehaviour
{
    public GameObject netManagerObj;
    NetworkManager netManager;
    public Material matMultiplayerServer;
    public Material matMultiplayerClient;


    /// <summary>
    /// Holds the leaderboard panels indexed by race position 1 to 10; slot 0 stays empty so a
    /// position can be used as an index directly.
    /// </summary>
    GameObject[] dados_jogador;

    // Start is called before the first frame update
    void Start()
    {
        try
        {
            netManager = netManagerObj.GetComponents<NetworkManager>()[0];
            netManager.networkAddress = NetworkEventos.serverLocation;
            GameObject obGameCamera = GameObject.Find("CameraNetwork");
            GameObject obMultiplayer = obGameCamera.transform.Find("multiplayer").gameObject;

            dados_jogador = getArrayDadosJogador();

            // The host gets the server material and the track, lap and start buttons, while a
            // client sees the client material and no controls, since only the host's player
            // applies those choices.
            if (NetworkEventos.isServer)
            {
                netManager.StartHost();
                obMultiplayer.GetComponent<MeshRenderer>().material = matMultiplayerServer;

                obMultiplayer.transform.Find("menu_anterior").gameObject.SetActive(true);
                obMultiplayer.transform.Find("menu_proxima").gameObject.SetActive(true);
                obMultiplayer.transform.Find("menu_voltas_menos").gameObject.SetActive(true);
                obMultiplayer.transform.Find("menu_voltas_mais").gameObject.SetActive(true);
                obMultiplayer.transform.Find("menu_ok").gameObject.SetActive(true);
            }
            else
            {
                netManager.StartClient();
                obMultiplayer.GetComponent<MeshRenderer>().material = matMultiplayerClient;

                obMultiplayer.transform.Find("menu_anterior").gameObject.SetActive(false);
                obMultiplayer.transform.Find("menu_proxima").gameObject.SetActive(false);
                obMultiplayer.transform.Find("menu_voltas_menos").gameObject.SetActive(false);
                obMultiplayer.transform.Find("menu_voltas_mais").gameObject.SetActive(false);
                obMultiplayer.transform.Find("menu_ok").gameObject.SetActive(false);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The manager stops being active after a disconnect or stop, which sends this instance
        // back to the offline scene.
        if (!netManager.isNetworkActive)
        {
            SceneManager.LoadScene(netManager.offlineScene);
        }

        // dados da placar de pontos
        GameObject[] carros = GameObject.FindGameObjectsWithTag("carro");
        int posicao = 0;
        // Hides every panel first, so positions no longer held by any car stay blank this frame.
        foreach (GameObject objPanel in dados_jogador)
        {

            if (objPanel != null)
            {
                objPanel.SetActive(false);
            }
        }

        foreach (GameObject carro in carros)
        {
            NetworkPlayer player = carro.GetComponent<NetworkPlayer>();
            MoveCar moveCar = carro.GetComponent<MoveCar>();
            ContaVoltas contaVoltas = carro.GetComponent<ContaVoltas>();
            DateTime[] tempos = contaVoltas.tempos;

            string strTempo = "00:00:000";
            // Elapsed time runs from the first stored timestamp. With 3 laps it is tempos[2] -
            // tempos[0], and from 9 laps on it uses tempos[8]. The text is
            // minutes:seconds:milliseconds, and hours are not shown.
            if (contaVoltas.voltas >= 1)
            {
                // From the first stored crossing to the latest one; only nine are stored.
                TimeSpan t = tempos[Math.Min(contaVoltas.voltas, 9) - 1] - tempos[0];
                strTempo = t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + ":" + t.Milliseconds.ToString("000");
            }

            // atribui a informacao a tela response
            posicao = moveCar.posicao;
            // Positions outside 1 to 10 have no panel and are skipped.
            if (posicao >= 1 && posicao <= 10)
            {
                GameObject panel = dados_jogador[posicao];
                panel.SetActive(true);
                panel.transform.Find("posicao").GetComponent<TextMesh>().text = moveCar.posicao + "°";
                panel.transform.Find("minicar").GetComponent<MeshRenderer>().material.color = player.color;
                panel.transform.Find("nome").GetComponent<TextMesh>().text = player.playerName;
                panel.transform.Find("tempo").GetComponent<TextMesh>().text = strTempo;
            }
        }
    }

    /// <summary>
    /// Looks up the ten panels by name once; a panel that is not found leaves null in its slot.
    /// </summary>
    GameObject[] getArrayDadosJogador()
    {
        GameObject[] vetor = new GameObject[11];

        vetor[1] = GameObject.Find("dados_jogador (1)");
        vetor[2] = GameObject.Find("dados_jogador (2)");
        vetor[3] = GameObject.Find("dados_jogador (3)");
        vetor[4] = GameObject.Find("dados_jogador (4)");
        vetor[5] = GameObject.Find("dados_jogador (5)");

        vetor[6] = GameObject.Find("dados_jogador (6)");
        vetor[7] = GameObject.Find("dados_jogador (7)");
        vetor[8] = GameObject.Find("dados_jogador (8)");
        vetor[9] = GameObject.Find("dados_jogador (9)");
        vetor[10] = GameObject.Find("dados_jogador (10)");

        return vetor;
    }
}
