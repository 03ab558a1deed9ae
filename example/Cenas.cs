/*
 * Builds every scene the host can load as bare objects that the game's scripts find by name, tag
 * or public field. Registra maps each scene name to a builder in Engine.scenes. Engine.Load
 * removes every object and then runs the builder, so each builder starts from an empty world. The
 * helpers Obj, Botao, Texto and NovaCamera make the objects. Builders wire scripts together by
 * setting their fields before the next frame, so each script's Start already sees them. Every
 * level string a button passes on must be one of the keys registered here.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The host's part of each scene: only the objects its scripts look up by name or tag and those
/// their public fields point to, set as a scene would set them. No art: plain objects and blank
/// materials.
/// </summary>
public static class Cenas
{
    public static void Registra()
    {
        // A name that is not a key here makes Engine.Load print an error and leave the current
        // scene as it is.
        Engine.scenes["splash"] = Splash;
        Engine.scenes["menu_carregando"] = () => Obj("carregando").AddComponent<menu_carregando>();
        Engine.scenes["menu_principal"] = MenuPrincipal;
        Engine.scenes["menu_dados_jogador"] = DadosJogador;
        Engine.scenes["menu_dados_pista"] = DadosPista;
        Engine.scenes["menu_opcoes-controles"] = Controles;
        Engine.scenes["menu_opcoes-controles-eixo"] = Eixo;
        Engine.scenes["menu_opcoes-controles-dificuldade"] = Dificuldade;
        Engine.scenes["menu_opcoes-sobre"] = Sobre;
        Engine.scenes["corrida"] = Corrida;
        Engine.scenes["menu_multiplayer"] = Multiplayer;
        Engine.scenes["corrida_rede"] = CorridaRede;
    }

    static GameObject Obj(string nome, GameObject pai = null)
    {
        GameObject obj = new GameObject(nome);
        if (pai != null)
            obj.transform.SetParent(pai.transform);
        return obj;
    }

    static Material Material(string nome)
    {
        // Each call makes a new material, white from its constructor, so no two objects share one,
        // and a colour set on one object shows on no other.
        return new Material(Shader.Find("Standard")) { name = nome };
    }

    /// <summary>An object that can be clicked and seen: a collider and its own blank material.</summary>
    static GameObject Botao(string nome, GameObject pai = null)
    {
        GameObject obj = Obj(nome, pai);
        obj.AddComponent<BoxCollider>();
        // The material is named after the object, so Mostra prints which object's material is
        // showing. Scripts that recolour it, such as menu_cor_carro through its carro field,
        // change only this one.
        obj.AddComponent<MeshRenderer>().material = Material(nome);
        return obj;
    }

    static GameObject Texto(string nome, GameObject pai = null)
    {
        GameObject obj = Obj(nome, pai);
        // The renderer gets no material, so Mostra prints a Texto as plain "shown" followed by its
        // text.
        obj.AddComponent<TextMesh>();
        obj.AddComponent<MeshRenderer>();
        return obj;
    }

    static GameObject NovaCamera(string nome)
    {
        GameObject obj = Obj(nome);
        obj.AddComponent<Camera>();
        // Only this name gets the MainCamera tag, and Camera.main looks for that tag. CameraMapa,
        // CameraNetwork and camera_livre therefore never become Camera.main.
        if (nome == "Main Camera")
            obj.tag = "MainCamera";
        return obj;
    }

    static void Ir(string nome, string level, bool escape = false, bool enter = false)
    {
        // With escape or enter set, the button also fires on that key. The voltar buttons use
        // escape, and the track screen's ok uses enter.
        menu_goto_cene botao = Botao(nome).AddComponent<menu_goto_cene>();
        botao.level = level;
        botao.triggerOnEscape = escape;
        botao.triggerOnEnter = enter;
    }

    static void Splash()
    {
        NovaCamera("Main Camera");
        // Splash has no Ir button: this one object is what leads on to menu_principal.
        menu_goto_cene_after_timeout splash = Botao("splash").AddComponent<menu_goto_cene_after_timeout>();
        splash.level = "menu_principal";
        splash.showWaiting = true;
        splash.acceptClick = true;
        splash.timeOutSecconds = 3;
    }

    static void MenuPrincipal()
    {
        NovaCamera("Main Camera");
        Ir("jogar", "menu_dados_jogador");
        Ir("controles", "menu_opcoes-controles");
        Ir("dificuldade", "menu_opcoes-controles-dificuldade");
        Ir("sobre", "menu_opcoes-sobre");
        Ir("multiplayer", "menu_multiplayer");
        // sair is the only main-menu button without a level; it carries menu_finalizar instead of
        // menu_goto_cene.
        Botao("sair").AddComponent<menu_finalizar>();
    }

    static void DadosJogador()
    {
        NovaCamera("Main Camera");
        // The car is a Botao, so it has a material of its own. menu.carro is that very material,
        // so any colour the menu sets on it shows on carro in Mostra.
        GameObject carro = Botao("carro");
        GameObject seletor = Obj("seletor_cores");
        // seletor_cores gets a collider but no renderer, so Mostra prints only its path and
        // position.
        seletor.AddComponent<MeshCollider>();
        menu_cor_carro menu = seletor.AddComponent<menu_cor_carro>();
        menu.carro = carro.GetComponent<MeshRenderer>().material;
        menu.botao_ok = Botao("ok");
        menu.seletor_cores = seletor;
        menu.level = "menu_dados_pista";
        Ir("voltar", "menu_principal", escape: true);
    }

    static void DadosPista()
    {
        NovaCamera("Main Camera");
        menu_dados_pista menu = Obj("menu").AddComponent<menu_dados_pista>();
        menu.objPista = Obj("preview");
        menu.objNomePista = Texto("nome_pista");
        menu.objVoltas = Texto("voltas");
        // The four arrow buttons carry their own scripts and get no reference to menu.
        Botao("anterior").AddComponent<menu_dados_pista_anterior>();
        Botao("proxima").AddComponent<menu_dados_pista_proxima>();
        Botao("voltas_menos").AddComponent<menu_dados_pista_voltas_menos>();
        Botao("voltas_mais").AddComponent<menu_dados_pista_voltas_mais>();
        Ir("ok", "corrida", enter: true);
        Ir("voltar", "menu_dados_jogador", escape: true);
    }

    static void Controles()
    {
        NovaCamera("Main Camera");
        menu_opcoes_controles menu = Obj("menu").AddComponent<menu_opcoes_controles>();
        // Every field the menu script reads is set before the next Engine.Frame calls its Start.
        menu.virar_teclado = Botao("virar_teclado");
        menu.virar_inclinacao = Botao("virar_inclinacao");
        menu.virar_botoes = Botao("virar_botoes");
        menu.acelerar_teclado = Botao("acelerar_teclado");
        menu.acelerar_botoes = Botao("acelerar_botoes");
        menu.acelerar_automatico = Botao("acelerar_automatico");
        menu.botao_ok = Botao("ok");
        menu.menu_inclinacao = Botao("inclinacao");
        menu.level = "menu_principal";
        Ir("voltar", "menu_principal", escape: true);
    }

    static void Eixo()
    {
        NovaCamera("Main Camera");
        menu_opcoes_controles_eixo menu = Obj("menu").AddComponent<menu_opcoes_controles_eixo>();
        menu.opcao_eixo_x = Botao("eixo_x");
        menu.opcao_eixo_y = Botao("eixo_y");
        menu.opcao_eixo_z = Botao("eixo_z");
        menu.opcao_inverter = Botao("inverter");
        menu.opcao_quadrado_x = Botao("quadrado_x");
        menu.opcao_quadrado_y = Botao("quadrado_y");
        menu.opcao_quadrado_z = Botao("quadrado_z");
        menu.botao_ok = Botao("ok");
        // ok returns to menu_opcoes-controles through level, and voltar does the same on a click
        // or on escape.
        menu.level = "menu_opcoes-controles";
        Ir("voltar", "menu_opcoes-controles", escape: true);
    }

    static void Dificuldade()
    {
        NovaCamera("Main Camera");
        menu_opcoes_controles_dificuldade menu = Obj("menu").AddComponent<menu_opcoes_controles_dificuldade>();
        menu.facil = Botao("facil");
        menu.medio = Botao("medio");
        menu.dificil = Botao("dificil");
        menu.botao_ok = Botao("ok");
        menu.level = "menu_principal";
        Ir("voltar", "menu_principal", escape: true);
    }

    static void Sobre()
    {
        NovaCamera("Main Camera");
        // versao is a Texto, so whatever menu_opcoes_sobre writes into it appears in quotes in
        // Mostra.
        Obj("menu").AddComponent<menu_opcoes_sobre>().versao = Texto("versao");
        Ir("voltar", "menu_principal", escape: true);
    }

    static void Corrida()
    {
        // Principal.Start loads the track under the object named pista. It then puts each object
        // tagged carro on Pista.Posicao in turn, so the six cars take slots 1 to 6 of the ten.
        Obj("principal").AddComponent<Principal>();
        GameObject pista = Obj("pista");
        foreach (string nome in new[] { "carroPrincipal", "carroBot1", "carroBot2", "carroBot3", "carroBot4", "carroBot5" })
        {
            GameObject carro = Obj(nome, pista);
            // The tag is how Principal finds the cars. Each car also needs ContaVoltas and
            // MoveCar, because CalculaPosicoes reads both from every tagged object on every frame.
            carro.tag = "carro";
            MoveCar move = carro.AddComponent<MoveCar>();
            // carroPrincipal is the player's car; the other five are bots.
            move.isPrincipal = nome == "carroPrincipal";
            move.isBot = !move.isPrincipal;
            carro.AddComponent<ContaVoltas>();
            carro.AddComponent<Rigidbody>();
            for (int i = 1; i <= 4; i++)
            {
                GameObject roda = Obj("roda" + i, carro);
                roda.tag = "wheel";
                roda.AddComponent<WheelCollider>();
            }
        }
        // Transform.Find looks among pista's children, which is why the cars were parented to it.
        Transform principal = pista.transform.Find("carroPrincipal");
        Texto("nome", principal.gameObject).AddComponent<Billboard>();

        GameObject camera = NovaCamera("Main Camera");
        camera.AddComponent<CameraSmoothFollow>().target = principal;
        camera.AddComponent<CameraMouseOrbit>().target = principal;
        // CameraMapa is not tagged MainCamera, so ChangeMap reaches it through cameraMapa rather
        // than Camera.main.
        GameObject mapa = NovaCamera("CameraMapa");
        mapa.AddComponent<CameraSmoothFollow>().target = principal;
        Botao("mapa").AddComponent<ChangeMap>().cameraMapa = mapa.GetComponent<Camera>();
        NovaCamera("camera_livre").AddComponent<MoveCamera>();

        // ControleTotal is handed the main camera and the track root directly instead of looking
        // them up.
        ControleTotal controle = Obj("controle").AddComponent<ControleTotal>();
        controle.isControleTotal = true;
        controle.mainCamera = camera.GetComponent<Camera>();
        controle.objRefPista = pista;
        Obj("finalizar").AddComponent<Finalizar>();
    }

    static void Multiplayer()
    {
        // The two buttons differ only in servidor. On a click, NetworkEventos copies it to its
        // static isServer. Only entrar, with servidor false, draws the address field. Both load
        // corrida_rede.
        NetworkEventos host = Botao("host").AddComponent<NetworkEventos>();
        host.servidor = true;
        host.level = "corrida_rede";
        Botao("entrar").AddComponent<NetworkEventos>().level = "corrida_rede";
    }

    static void CorridaRede()
    {
        Obj("principal").AddComponent<Principal>();
        GameObject pista = Obj("pista");
        for (int i = 1; i <= 10; i++)
            Obj("startPos (" + i + ")", pista).tag = "start-pos";
        Obj("network_pista");
        NovaCamera("Main Camera").AddComponent<CameraSmoothFollow>();
        NovaCamera("CameraMapa").AddComponent<CameraSmoothFollow>();
        // NetworkBotao picks the host player's method from the object's name, so these five names
        // must match its case labels exactly; any other name does nothing.
        GameObject multiplayer = Botao("multiplayer", NovaCamera("CameraNetwork"));
        foreach (string nome in new[] { "menu_anterior", "menu_proxima", "menu_voltas_menos", "menu_voltas_mais", "menu_ok" })
            Botao(nome, multiplayer).AddComponent<NetworkBotao>();
        Texto("voltas", multiplayer);
        for (int i = 1; i <= 10; i++)
        {
            // Each of the ten rows holds the same four child names, so the children are told apart
            // only by their row's numbered name.
            GameObject dados = Obj("dados_jogador (" + i + ")");
            Texto("posicao", dados);
            Botao("minicar", dados);
            Texto("nome", dados);
            Texto("tempo", dados);
        }
        Botao("sair").AddComponent<NetworkSair>();
        Botao("parar").AddComponent<NetworkStop>();

        // The player prefab: an asset in Unity, here an inactive object that is never found.
        GameObject carro = Obj("carro");
        // Inactive, it stays out of Engine.Active, so no frame sends it messages and Mostra skips
        // it. The tag, MoveCar and ContaVoltas let spawned copies be ranked by CalculaPosicoes
        // like the offline cars.
        carro.tag = "carro";
        carro.SetActive(false);
        carro.AddComponent<NetworkPlayer>();
        carro.AddComponent<MoveCar>();
        carro.AddComponent<ContaVoltas>();
        carro.AddComponent<Rigidbody>();
        carro.AddComponent<AudioListener>().enabled = false;
        Texto("PlayerName", carro).AddComponent<Billboard>();
        Botao("Carro", Obj("f1carroCap", carro));

        // Program's join command finds this object by the name NetworkManager and spawns remote
        // players from playerPrefab.
        NetworkManager manager = Obj("NetworkManager").AddComponent<NetworkManager>();
        manager.playerPrefab = carro;
        manager.offlineScene = "menu_multiplayer";
        // NetworkStartScene gets the manager's object and two separate materials, server and
        // client, both white when made.
        NetworkStartScene cena = Obj("cena").AddComponent<NetworkStartScene>();
        cena.netManagerObj = manager.gameObject;
        cena.matMultiplayerServer = Material("servidor");
        cena.matMultiplayerClient = Material("cliente");
    }
}
