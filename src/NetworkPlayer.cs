/*
 * Synchronizes one networked car in a multiplayer race and drives the pre-race menu around it.
 * Name, color, track, lap count and started flag are SyncVars whose hooks update the car's label,
 * paint, the loaded track, the lap display and the active cameras. Start wires the local player to
 * the cameras and sends its name and color to the server, then applies the current synced values
 * through the same hooks. Only the host's local player changes the track and lap count, through
 * the N key or the menu buttons. Track index, lap count and track names are kept in static fields
 * on Principal.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkPlayer : NetworkBehaviour
{
    private Camera cameraPrincipal;
    private Camera cameraNetwork;
    private Camera cameraMapa;
    private GameObject telaMultiplayer;

    #region SyncVar
    [SyncVar(hook = "OnChangePlayerName")] public string playerName=string.Empty;
    [SyncVar(hook = "OnChangePlayerColor")] public string playerColor=string.Empty;
    [SyncVar(hook = "OnChangePista")] public string nomePista=string.Empty;
    [SyncVar(hook = "OnChangeVoltas")] public int qtdVoltas;
    [SyncVar(hook = "OnChangeStartGame")] public bool gameStarted;
    #endregion SyncVar

    // load da cor do carro
    public Color color;

    void Start()
    {
        GameObject pistaObj = GameObject.Find("pista");
        transform.SetParent(pistaObj.transform);
        cameraPrincipal = Camera.main;
        cameraNetwork = GameObject.Find("CameraNetwork").GetComponent<Camera>();
        cameraMapa = GameObject.Find("CameraMapa").GetComponent<Camera>();
        telaMultiplayer = cameraNetwork.transform.Find("multiplayer").gameObject;

        // Only the owning client follows this car with the main and map cameras and hides its own
        // floating name label; remote cars keep theirs visible.
        if (isLocalPlayer)
        {
            MoveCar moveCar = GetComponent<MoveCar>();
            moveCar.isPrincipal = true;
            GetComponent<AudioListener>().enabled = true;
            CmdSetPlayerName(Principal.nomePrincipal);
            CmdSetPlayerColor(ColorUtility.ToHtmlStringRGB(Principal.corPrincipal)); // envia a cor para o server
            cameraPrincipal.GetComponent<CameraSmoothFollow>().target = transform;
            cameraMapa.GetComponent<CameraSmoothFollow>().target = transform;

            Transform nameObj = transform.Find("PlayerName");
            MeshRenderer nameMesh = nameObj.GetComponent<MeshRenderer>();
            nameMesh.enabled = false;
        }

        // Applies the synced values already held at spawn through the hooks, so cars that joined
        // earlier show their color, name and track.
        OnChangePlayerColor(playerColor);
        OnChangePlayerName(playerName);
        OnChangePista(nomePista);
        if (isLocalPlayer)
        {
            // Only the local player's copy touches the cameras here, so each machine opens on the
            // network menu view.
            OnChangeStartGame(false);
        }
    }

    void Update()
    {
        // Only the host's own player may pick the track, so every other instance skips this block.
        if (isServer && isLocalPlayer)
        {
            // analisa se um das teclas está sendo apertada
            if (Util.KeyPressed(KeyCode.N))
            {
                // incrementa o numero da pista da lista
                Principal.nPista++;
                // Wraps around; with three track names, an index going from 2 to 3 resets to 0.
                if (Principal.nPista >= Principal.nomesPistas.Length)
                {
                    Principal.nPista = 0;
                }

                nomePista = Principal.nomesPistas[Principal.nPista];
                OnChangePista(nomePista);
            }

            // Ensures the host always publishes a track name, even when none was chosen yet.
            if (string.IsNullOrEmpty(nomePista))
            {
                nomePista = Principal.nomesPistas[Principal.nPista];
                OnChangePista(nomePista);
            }
        }

    }

    // POSICIONAMENTO
    [ClientRpc]
    void RpcRespawn(Vector3 newPosition, Quaternion newRotation)
    {
        OnMoveTo(newPosition);
        OnRotateTo(newRotation);
    }


    // COR
    [Command]
    void CmdSetPlayerColor(string rgb)
    {
        playerColor = rgb;
    }
    /// <summary>
    /// A SyncVar hook must store the new value itself, because the field is not assigned
    /// automatically when a hook is set. The value is a hex string without '#', as produced by
    /// ToHtmlStringRGB, so the prefix is added before parsing.
    /// </summary>
    void OnChangePlayerColor(string rgb)
    {
        playerColor = rgb;
        ColorUtility.TryParseHtmlString("#" + rgb, out color);
        Transform playerCarCap = transform.Find("f1carroCap");
        Transform playerCar = playerCarCap.Find("Carro");
        MeshRenderer playerMeshRenderer = playerCar.GetComponent<MeshRenderer>();
        Shader shader = playerMeshRenderer.material.shader;
        // A fresh material built from the car's current shader gives this car its own color
        // without changing the other cars' paint.
        Material newMat = new Material(shader);
        newMat.name = "temp";
        newMat.color = color;
        playerMeshRenderer.material = newMat;
    }

    // NAME
    [Command]
    void CmdSetPlayerName(string name)
    {
        playerName = name;
    }
    /// <summary>
    /// Stores the value because the hook replaces the automatic assignment, then writes it to the
    /// car's floating label.
    /// </summary>
    void OnChangePlayerName(string name)
    {
        playerName = name;
        Transform nameObj = transform.Find("PlayerName");
        TextMesh nameMesh = nameObj.GetComponent<TextMesh>();
        nameMesh.text = name;
    }

    // MOVE PLAYER 
    public void OnMoveTo(Vector3 newPosition)
    {
        transform.position = newPosition;
    }
    public void OnRotateTo(Quaternion newRotation)
    {
        transform.rotation = newRotation;
    }

    // insere novo valor de voltas no carro recebido como parametro
    public void ResetVoltas(GameObject carro, int newVoltas)
    {
        ContaVoltas contaVoltas = carro.GetComponent<ContaVoltas>();
        contaVoltas.voltas = newVoltas;
        contaVoltas.passouAntes = false;
        contaVoltas.passouDepois = false;

        MoveCar moveCar = carro.GetComponent<MoveCar>();
        moveCar.isBot = false;
        moveCar.stopImediately();
    }

    // POSICIONAMENTO DO NOME DA PISTA NO MENU DE INICIALIZAÇÃO
    void OnChangePista(string nome)
    {
        // An empty name is ignored, which covers the initial default before the host chooses a
        // track.
        if (!string.IsNullOrEmpty(nome))
        {
            GameObject pistaObj = GameObject.Find("network_pista");
            GameObject pistaMundo = GameObject.Find("pista");
            // Removes every existing track piece first, so the new track does not overlap the
            // previous one.
            GameObject[] pecas = GameObject.FindGameObjectsWithTag("peca-pista");
            foreach (GameObject peca in pecas)
            {
                Destroy(peca);
            }

            // The same track is built twice: once into the small preview shown in the menu and
            // once into the world that is driven on.
            Pista.carregaPista(pistaObj, nome);
            Pista.carregaPista(pistaMundo, nome);
            Util.SetLayerRecursively(pistaObj, pistaObj.layer);

            // Scales the preview to fit an area 7 wide and 8 high using the smaller ratio. For
            // example, 14 rows and 10 columns give 0.5 and 0.8, so 0.5 × 0.012 = 0.006.
            float escalaW = 7f / Pista.rows;
            float escalaH = 8f / Pista.cols;

            float escala = escalaW;
            if (escala > escalaH)
            {
                escala = escalaH;
            }

            escala = escala * 0.012f;
            pistaObj.transform.localScale = new Vector3(escala, escala, escala);

            // reposiciona os carros se a pista mudar
            posiciona("startPos (1)", 1);
            posiciona("startPos (2)", 2);
            posiciona("startPos (3)", 3);
            posiciona("startPos (4)", 4);
            posiciona("startPos (5)", 5);
            posiciona("startPos (6)", 6);
            posiciona("startPos (7)", 7);
            posiciona("startPos (8)", 8);
            posiciona("startPos (9)", 9);
            posiciona("startPos (10)", 10);
            posicionaPlayer();
        }
    }

    // aumenta o numero de voltar no placar de voltas
    void OnChangeVoltas(int voltas)
    {
        // Only the server writes the SyncVar; each side updates the static lap count and the
        // on-screen number.
        if (isServer)
        {
            qtdVoltas = voltas;
        }
        Principal.voltas = voltas;
        telaMultiplayer.transform.Find("voltas").GetComponent<TextMesh>().text = string.Empty + voltas;
    }

    // inicia ou finaliza o game
    void OnChangeStartGame(bool val)
    {
        // Assigns the synced flag directly; the lap buttons keep Principal.voltas between 1 and 8.
        gameStarted = val;
        if (gameStarted)
        {
            // Starting switches from the menu camera to the driving and map cameras, places every
            // car on the grid and starts the race; stopping clears Principal.Valendo and goes back
            // to the menu view.
            cameraNetwork.enabled = false;
            cameraPrincipal.enabled = true;
            cameraMapa.enabled = true;
            posicionaPlayer();
            Principal.getInstance().Iniciar();
        }
        else
        {
            Principal.Valendo = false;
            cameraPrincipal.enabled = false;
            cameraNetwork.enabled = true;
            cameraMapa.enabled = false;
        }
    }

    // rotaciona e reposiciona um carro com base na pista atual
    void posiciona(string nomeCarro, int pos)
    {
        GameObject pista = GameObject.Find("pista");
        Transform startPos = pista.transform.Find(nomeCarro);
        startPos.localPosition = Pista.Posicao[pos];
        Util.setEulerAngleY(startPos, Pista.iniDir);
    }

    // coloca o player na pista
    // reposiciona o player, na inicializado da corrida, 
    // com base na posicao do carro na pista
    void posicionaPlayer()
    {
        // posicionando o player principal
        GameObject[] carros = GameObject.FindGameObjectsWithTag("carro");
        // Increments before indexing, so the first car found gets start position 1. The grid order
        // follows the order in which the cars are found.
        int x = 0;
        foreach (GameObject carro in carros)
        {
            x++;
            carro.transform.position = Pista.Posicao[x];
            Util.setEulerAngleY(carro.transform, Pista.iniDir);
            ResetVoltas(carro, 0);
        }
    }

    #region Events
    /** botoes de navegacao  **/
    public void PistaAnterior()
    {
        Principal.nPista--;
        // Loads the track names on first use, because the buttons can run before the names are
        // set.
        if (Principal.nomesPistas == null)
        {
            Principal.nomesPistas = Pista.getNomesPistas();
        }
        // Wraps backwards: going from index 0 selects the last track.
        if (Principal.nPista < 0)
        {
            Principal.nPista = Principal.nomesPistas.Length - 1;
        }

        nomePista = Principal.nomesPistas[Principal.nPista];
        OnChangePista(nomePista);
    }

    public void PistaProxima()
    {
        Principal.nPista++;
        if (Principal.nomesPistas == null)
        {
            Principal.nomesPistas = Pista.getNomesPistas();
        }
        if (Principal.nPista >= Principal.nomesPistas.Length)
        {
            Principal.nPista = 0;
        }
        nomePista = Principal.nomesPistas[Principal.nPista];
        OnChangePista(nomePista);
    }

    public void PistaVoltasMais()
    {
        Principal.voltas++;
        // The lap count is kept between 1 and 8 by PistaVoltasMais and PistaVoltasMenos.
        if (Principal.voltas > 8)
        {
            Principal.voltas = 8;
        }
        OnChangeVoltas(Principal.voltas);
    }

    public void PistaVoltasMenos()
    {
        Principal.voltas--;
        if (Principal.voltas < 1)
        {
            Principal.voltas = 1;
        }
        OnChangeVoltas(Principal.voltas);
    }

    public void PistaOk()
    {
        OnChangeStartGame(true);
    }

    public void PistaStop()
    {
        OnChangeStartGame(false);
        // Reloading the current track after stopping puts the start markers and cars back on the
        // grid.
        OnChangePista(nomePista);
    }
    #endregion


    /// <summary>
    /// Returns the host's own player, or null when no car has both isServer and isLocalPlayer set,
    /// as on a pure client.
    /// </summary>
    public static NetworkPlayer getNetworkServerPlayer()
    {
        // captura o player local do servidor
        GameObject[] carros = GameObject.FindGameObjectsWithTag("carro");
        foreach (GameObject carro in carros)
        {
            NetworkPlayer player = carro.GetComponents<NetworkPlayer>()[0];
            if (player.isServer && player.isLocalPlayer)
            {
                return player;
            }
        }
        return null;
    }

}
