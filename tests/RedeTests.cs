/*
 * Checks the local-network flow: joining or hosting from the multiplayer menu, the lobby shown on
 * CameraNetwork, the race start, and the scoreboard. NetworkEventos.isServer picks whether a scene
 * starts as host, and join commands add remote players with a name and color. Helpers read car
 * colors and collect cars by tag, with the host's car expected at index 0. Assertions read the
 * cars' NetworkPlayer, ContaVoltas and child objects after frames run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>Jobs 15 to 20: the local-network lobby and race, and the rules they rest on.</summary>
public class RedeTests : Cena
{
    /// <summary>
    /// Returns the object's material color as six hex digits, so colors compare as text such as
    /// 00FF00.
    /// </summary>
    static string Cor(string nome)
    {
        return ColorUtility.ToHtmlStringRGB(Com<Renderer>(nome).material.color);
    }

    static GameObject[] Carros()
    {
        // The tests index this array with the host car first and joined cars after it.
        return GameObject.FindGameObjectsWithTag("carro");
    }

    [Fact]
    public void Multiplayer_HospedaOuEntraNoEnderecoDigitado()
    {
        // After typing the address, entrar passes through the loading scene into the network race.
        // One more frame is run before the manager's address and client role are checked.
        Assert.Equal(new[] { "menu_multiplayer", "menu_multiplayer", "menu_carregando", "corrida_rede" },
            Run("scene menu_multiplayer", "type maquina-local", "click entrar", "frame"));
        Run("frame");
        Assert.Equal("maquina-local", Com<NetworkManager>("NetworkManager").networkAddress);
        Assert.False(Com<NetworkPlayer>("pista/carro").isServer);
        // Hosting takes two frames before the car reports isServer.
        Run("scene menu_multiplayer", "click host", "frame", "frame");
        Assert.True(Com<NetworkPlayer>("pista/carro").isServer);
    }

    [Fact]
    public void InicioRede_HostTemBotoesEOCarroLocalTemNomeECor()
    {
        NetworkEventos.isServer = true;
        Principal.nomePrincipal = "Ana";
        Principal.corPrincipal = new Color(1, 0, 0);
        Run("scene corrida_rede");
        Assert.Equal("servidor", Com<Renderer>("CameraNetwork/multiplayer").material.name);
        // The host sees five active NetworkBotao children on its lobby panel.
        Assert.Equal(5, Obj("CameraNetwork/multiplayer").transform.Cast<Transform>().Count(t => t.GetComponent<NetworkBotao>() && t.gameObject.activeSelf));
        Assert.True(Com<NetworkPlayer>("pista/carro").isLocalPlayer);
        Assert.Equal("Ana", Texto("pista/carro/PlayerName"));
        // The local car carries its player name but does not show it, and it takes the chosen red.
        Assert.False(Visivel("pista/carro/PlayerName"));
        Assert.Equal("FF0000", Cor("pista/carro/f1carroCap/Carro"));
        // Only the lobby camera is on until the race starts.
        Assert.True(Com<Camera>("CameraNetwork").enabled);
        Assert.False(Com<Camera>("Main Camera").enabled);
        Assert.False(Com<Camera>("CameraMapa").enabled);
    }

    [Fact]
    public void InicioRede_ClienteSemBotoesComOMaterialDoCliente()
    {
        Run("scene corrida_rede");
        Assert.Equal("cliente", Com<Renderer>("CameraNetwork/multiplayer").material.name);
        Assert.Null(Obj("CameraNetwork/multiplayer/menu_ok"));
        Assert.True(Com<NetworkPlayer>("pista/carro").isLocalPlayer);
        // A client has no server player to find.
        Assert.Null(NetworkPlayer.getNetworkServerPlayer());

        // Console output is captured so any exception printed by Escape then sair can be found,
        // and it is restored before the assert.
        var saida = Console.Out;
        var log = new System.IO.StringWriter();
        Console.SetOut(log);
        Run("key Escape", "click sair");
        Console.SetOut(saida);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void Lobby_TrocaPistaMudaVoltasComecaEVolta()
    {
        NetworkEventos.isServer = true;
        // N moves to track 1, which has 8 columns and a 0.012 preview, and the car is placed on
        // that track's start position.
        Run("scene corrida_rede", "frame", "key N");
        Assert.Equal(1, Principal.nPista);
        Assert.Equal(8, Pista.cols);
        Assert.Equal(0.012f, Obj("network_pista").transform.localScale.x, 5);
        Assert.True(Vector3.Distance(Pista.Posicao[1], Obj("pista/startPos (1)").transform.localPosition) < 0.01f);
        Assert.True(Vector3.Distance(Pista.Posicao[1], Obj("pista/carro").transform.position) < 0.01f);

        Run("click menu_voltas_mais");
        Assert.Equal("4", Texto("CameraNetwork/multiplayer/voltas"));
        // Laps are set to 2 first so the reset to 0 on ok can be seen.
        Com<ContaVoltas>("pista/carro").voltas = 2;
        Run("click menu_ok");
        Assert.True(Com<Camera>("Main Camera").enabled);
        Assert.True(Com<Camera>("CameraMapa").enabled);
        Assert.False(Com<Camera>("CameraNetwork").enabled);
        Assert.Equal(0, Com<ContaVoltas>("pista/carro").voltas);
        Assert.True(Principal.Valendo);

        // Escape during the race brings back the lobby camera, and ok then sair ends on the lobby
        // again.
        Run("key Escape");
        Assert.True(Com<Camera>("CameraNetwork").enabled);
        Assert.False(Com<Camera>("Main Camera").enabled);
        Run("click menu_ok", "click sair");
        Assert.True(Com<Camera>("CameraNetwork").enabled);
    }

    [Fact]
    public void Lobby_PistaDaAVoltaNosDoisSentidosEVoltasFicamEm1a8()
    {
        NetworkEventos.isServer = true;
        // From track 0, anterior wraps to 2 and proxima wraps back to 0, as N does from 2.
        Run("scene corrida_rede", "frame", "click menu_anterior");
        Assert.Equal(2, Principal.nPista);
        Run("click menu_proxima");
        Assert.Equal(0, Principal.nPista);
        Principal.nPista = 2;
        Run("key N");
        Assert.Equal(0, Principal.nPista);
        Principal.voltas = 8;
        Run("click menu_voltas_mais");
        Assert.Equal("8", Texto("CameraNetwork/multiplayer/voltas"));
        Principal.voltas = 1;
        Run("click menu_voltas_menos");
        Assert.Equal("1", Texto("CameraNetwork/multiplayer/voltas"));
    }

    [Fact]
    public void Placar_UmPainelPorJogadorNaOrdemComCorNomeETempo()
    {
        NetworkEventos.isServer = true;
        Principal.nomePrincipal = "Ana";
        Run("scene corrida_rede", "join Beto 00FF00");
        DateTime largada = DateTime.Now;
        ContaVoltas beto = Carros()[1].GetComponent<ContaVoltas>(), ana = Carros()[0].GetComponent<ContaVoltas>();
        // Beto's laps 0 and 1 are 65.5 seconds apart, shown as minutes, seconds and milliseconds:
        // 01:05:500. With 2 laps against Ana's 0, he ranks first.
        beto.tempos[0] = largada;
        beto.tempos[1] = largada.AddSeconds(65.5);
        beto.voltas = 2;
        Run("frame");
        Assert.Equal("1°", Texto("dados_jogador (1)/posicao"));
        Assert.Equal("Beto", Texto("dados_jogador (1)/nome"));
        Assert.Equal("00FF00", Cor("dados_jogador (1)/minicar"));
        Assert.Equal("01:05:500", Texto("dados_jogador (1)/tempo"));
        Assert.Equal("Ana", Texto("dados_jogador (2)/nome"));
        Assert.Equal("00:00:000", Texto("dados_jogador (2)/tempo"));
        // Two players give exactly two panels.
        Assert.Null(Obj("dados_jogador (3)"));

        // Giving Ana 12 laps and two minutes from tempos[0] to tempos[8] moves her to first with
        // 02:00:000.
        ana.tempos[0] = largada;
        ana.tempos[8] = largada.AddMinutes(2);
        ana.voltas = 12;
        Run("frame");
        Assert.Equal("Ana", Texto("dados_jogador (1)/nome"));
        Assert.Equal("02:00:000", Texto("dados_jogador (1)/tempo"));
    }

    [Fact]
    public void SegundoJogador_EntraComNomeCorEUmaLinhaNoPlacar()
    {
        NetworkEventos.isServer = true;
        Run("scene corrida_rede", "join Beto 00FF00", "frame");
        Transform beto = Carros()[1].transform;
        Assert.False(beto.GetComponent<NetworkPlayer>().isLocalPlayer);
        // A joined car is a remote player under pista, and its name is shown, unlike the local
        // car's.
        Assert.Same(Obj("pista").transform, beto.parent);
        Assert.Equal("Beto", beto.Find("PlayerName").GetComponent<TextMesh>().text);
        Assert.True(beto.Find("PlayerName").GetComponent<Renderer>().enabled);
        Assert.Equal("00FF00", ColorUtility.ToHtmlStringRGB(beto.Find("f1carroCap").Find("Carro").GetComponent<Renderer>().material.color));
        Assert.Equal("Beto", Texto("dados_jogador (2)/nome"));
    }

    [Fact]
    public void GetNetworkServerPlayer_DevolveOJogadorDoHostEntreVarios()
    {
        NetworkEventos.isServer = true;
        // Load is used so a remote player can join before any frame runs. The host's car must
        // still be the one returned among three.
        Engine.Load("corrida_rede");
        GameObject remoto = Engine.Join(Com<NetworkManager>("NetworkManager"));
        Run("frame", "join Beto 00FF00");
        Assert.Equal(3, Carros().Length);
        NetworkPlayer host = NetworkPlayer.getNetworkServerPlayer();
        Assert.True(host.isLocalPlayer);
        Assert.NotSame(remoto, host.gameObject);
    }

    [Fact]
    public void SairDoMultiplayer_NetworkStopAbreACenaOffline()
    {
        NetworkEventos.isServer = true;
        // Stopping the network from the race returns to the multiplayer menu.
        Assert.Equal("menu_multiplayer", Run("scene corrida_rede", "click parar").Last());
    }
}
