/*
 * Drives the race scene with text commands through `Run` and checks the outcome against `Pista`'s
 * statics and the scene's components. The checks cover the track grid and closed path, lap
 * counting at the start line, race ranking, waypoint advance, keyboard control and the cameras.
 * `Frente` gives the start direction, `Ao` projects onto it so a point's sign tells behind from
 * ahead, and `Move` turns a point into a move command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 to 14: the race, and the rules it rests on.</summary>
public class CorridaTests : Cena
{
    /// <summary>
    /// Car `i` belongs in grid slot `Pista.Posicao[i + 1]`, so this order has to match the starting
    /// grid.
    /// </summary>
    static readonly string[] carros = { "carroPrincipal", "carroBot1", "carroBot2", "carroBot3", "carroBot4", "carroBot5" };

    /// <summary>
    /// Turns world forward by `iniDir` degrees about y. For example, an `iniDir` of 90 gives
    /// roughly (1, 0, 0).
    /// </summary>
    static Vector3 Frente()
    {
        return Quaternion.Euler(0, Pista.iniDir, 0) * Vector3.forward;
    }

    /// <summary>
    /// Dot product. With a unit direction this gives the signed distance along it: negative means
    /// behind, positive means ahead.
    /// </summary>
    static float Ao(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    /// <summary>
    /// The int casts truncate toward zero. For example, p = (12.7, 0, -3.2) with dx 40 gives "move
    /// carro 52 0 -3".
    /// </summary>
    static string Move(string carro, Vector3 p, float dx)
    {
        return "move " + carro + " " + (int)(p.x + dx) + " " + (int)p.y + " " + (int)p.z;
    }

    [Fact]
    public void Largada_CarregaAPistaEscolhidaEPoeOsCarrosNasVagas()
    {
        Principal.nPista = 2;
        Run("scene corrida");
        // Track 2 is the 5 by 7 grid, matching the theory row (2, 5, 7).
        Assert.Equal(5 * 7, GameObject.FindGameObjectsWithTag("peca-pista").Length);
        Assert.NotNull(Obj("pista/largada"));
        for (int i = 0; i < carros.Length; i++)
        {
            Transform carro = Obj("pista/" + carros[i]).transform;
            // Comparisons use a tolerance because world positions come back through the transform
            // matrices.
            Assert.True(Vector3.Distance(Pista.Posicao[i + 1], carro.position) < 0.01f);
            Assert.Equal(Pista.iniDir, carro.eulerAngles.y, 2);
        }
        Assert.True(Principal.Valendo);
    }

    [Theory]
    [InlineData(0, 4, 6)]
    [InlineData(1, 5, 8)]
    [InlineData(2, 5, 7)]
    public void Pista_GradeVagasCaminhoFechadoEGatilhos(int n, int rows, int cols)
    {
        GameObject pai = new GameObject("pai");
        Pista.carregaPista(pai, Pista.getNomesPistas()[n]);
        Assert.Equal(rows, Pista.rows);
        Assert.Equal(cols, Pista.cols);
        // Counts only direct children tagged "peca-pista", so the start line and the cars are left
        // out.
        Assert.Equal(rows * cols, pai.transform.Cast<Transform>().Count(t => t.gameObject.tag == "peca-pista"));

        Vector3[] caminho = Pista.caminhoPista;
        Assert.Equal(caminho.Length - 1, Pista.uboundCaminhoPista);
        Assert.Equal(caminho.Length, caminho.Distinct().Count());
        // The modulo pairs the last point with the first, so this checks that the path is closed
        // with every step exactly one piece long.
        for (int i = 0; i < caminho.Length; i++)
            Assert.Equal(Pista.tamanhoPeca, Vector3.Distance(caminho[i], caminho[(i + 1) % caminho.Length]), 3);
        // The first step runs a full piece along the start direction.
        Assert.Equal(Pista.tamanhoPeca, Ao(caminho[1] - caminho[0], Frente()), 3);

        Assert.Equal(10, Pista.Posicao.Skip(1).Distinct().Count());
        // Every one of the ten grid slots lies behind the first path point.
        Assert.All(Pista.Posicao.Skip(1), p => Assert.True(Ao(p - caminho[0], Frente()) < 0));
        Transform largada = pai.transform.Find("largada");
        Assert.True(Vector3.Distance(caminho[0], largada.position) < 0.01f);
        Assert.True(Ao(largada.Find("antes").position - caminho[0], Frente()) < 0);
        Assert.True(Ao(largada.Find("depois").position - caminho[0], Frente()) > 0);
        Assert.True(largada.Find("depois").GetComponent<Collider>().isTrigger);
    }

    [Fact]
    public void ContaVoltas_AntesEntaoDepoisContaUmaVezRecuarDescontaTempoMmSsFff()
    {
        Run("scene corrida");
        ContaVoltas cv = Com<ContaVoltas>("pista/carroBot1");
        // The second enter on "depois" must not count a lap again.
        Run("trigger enter pista/carroBot1 antes", "trigger enter pista/carroBot1 depois", "trigger enter pista/carroBot1 depois");
        Assert.Equal(1, cv.voltas);
        // Leaving "depois" backward takes the lap back, so the count goes from 1 to 0.
        Run("trigger exit pista/carroBot1 depois");
        Assert.Equal(0, cv.voltas);
        Run("trigger enter pista/carroBot1 depois", "trigger exit pista/carroBot1 antes", "trigger exit pista/carroBot1 depois",
            "trigger enter pista/carroBot1 antes", "trigger enter pista/carroBot1 depois");
        Assert.Equal(2, cv.voltas);
        // The lap time is written as two digits, two digits and three digits joined by colons.
        Assert.Matches(@"^\d\d:\d\d:\d\d\d$", cv.temposStr[1]);
    }

    [Fact]
    public void ContaVoltas_DepoisSemAntesNaoConta()
    {
        Run("scene corrida", "trigger enter pista/carroBot1 depois", "trigger exit pista/carroBot1 depois");
        Assert.Equal(0, Com<ContaVoltas>("pista/carroBot1").voltas);
    }

    [Fact]
    public void CalculaPosicoes_MaisVoltasPrimeiroDepoisPontoMaisAdiante()
    {
        Run("scene corrida");
        // Extra laps outrank a further waypoint: carroBot4 with one lap leads carroBot2 at
        // waypoint 5. The untouched cars keep their grid order.
        Com<ContaVoltas>("pista/carroBot4").voltas = 1;
        Com<MoveCar>("pista/carroBot2").pontoProx = 5;
        Run("frame");
        var ordem = GameObject.FindGameObjectsWithTag("carro").OrderBy(c => c.GetComponent<MoveCar>().posicao).Select(c => c.name);
        Assert.Equal(new[] { "carroBot4", "carroBot2", "carroPrincipal", "carroBot1", "carroBot3", "carroBot5" }, ordem);
    }

    [Fact]
    public void MoveCar_PontoProxAvancaAMeiaPecaEVoltaAZero()
    {
        Run("scene corrida");
        MoveCar carro = Com<MoveCar>("pista/carroBot1");
        Assert.Equal(1, carro.pontoProx);
        // An x offset of 60 from waypoint 1 leaves the target unchanged, while an offset of 40
        // advances it to 2.
        Run(Move("pista/carroBot1", Pista.caminhoPista[1], 60));
        Assert.Equal(1, carro.pontoProx);
        Run(Move("pista/carroBot1", Pista.caminhoPista[1], 40));
        Assert.Equal(2, carro.pontoProx);
        // From the last waypoint the target wraps around to 0.
        carro.pontoProx = Pista.uboundCaminhoPista;
        Run(Move("pista/carroBot1", Pista.caminhoPista[Pista.uboundCaminhoPista], 0));
        Assert.Equal(0, carro.pontoProx);
    }

    [Fact]
    public void ControleTotal_PausaControlaZeraMostraEMudaVoltas()
    {
        // P toggles the time scale between 0 and 1.
        Run("scene corrida", "key P");
        Assert.Equal(0, Time.timeScale);
        Run("key P");
        Assert.Equal(1, Time.timeScale);

        Com<ContaVoltas>("pista/carroPrincipal").voltas = 2;
        Com<ContaVoltas>("pista/carroBot3").voltas = 2;
        // Alpha2 moves the principal role and the camera target to carroBot2.
        Run("key Alpha2");
        Assert.Equal(new[] { "carroBot2" }, GameObject.FindGameObjectsWithTag("carro").Where(c => c.GetComponent<MoveCar>().isPrincipal).Select(c => c.name));
        Assert.Same(Obj("pista/carroBot2").transform, Com<CameraSmoothFollow>("Main Camera").target);
        // V zeroes carroPrincipal's laps while carroBot3 keeps its 2.
        Run("key V");
        Assert.Equal(0, Com<ContaVoltas>("pista/carroPrincipal").voltas);
        Assert.Equal(2, Com<ContaVoltas>("pista/carroBot3").voltas);

        Run("key K");
        // K shows one label per car, with the leader carroBot3 first.
        Assert.Equal(6, Engine.labels.Count);
        Assert.Equal("2;1;1;carroBot3", Engine.labels[0]);
        Run("key M");
        Assert.Empty(Engine.labels);
        // Laps start from the 3 set in `Cena`.
        Run("key Equals 6");
        Assert.Equal(8, Principal.voltas);
        Run("key Minus 9");
        Assert.Equal(1, Principal.voltas);
    }

    [Fact]
    public void ControleTotal_SemIsControleTotalSoOPauseResponde()
    {
        Run("scene corrida");
        // With `isControleTotal` off, the car switch, the label list and the lap change all do
        // nothing; only P still acts.
        Com<ControleTotal>("controle").isControleTotal = false;
        Run("key Alpha3", "key K", "key Equals");
        Assert.Empty(Engine.labels);
        Assert.True(Com<MoveCar>("pista/carroPrincipal").isPrincipal);
        Assert.Equal(3, Principal.voltas);
        Run("key P");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Cameras_SegueTrocaComCMapaCiclaLivreMoveERotuloEncara()
    {
        Run("scene corrida", "frame 200");
        Transform camera = Obj("Main Camera").transform, carro = Obj("pista/carroPrincipal").transform;
        Vector3 atras = carro.position - Frente() * 10 + new Vector3(0, 5, 0);
        // After 200 frames the follow camera sits 10 units behind the car and 5 above it.
        Assert.True(Vector3.Distance(atras, camera.position) < 0.1f);

        // C switches to the orbiting camera; after the mouse move it is still 10 units from the
        // car and turned to yaw 50.
        Run("key C", "mouse 10 0");
        Assert.Equal(10, Vector3.Distance(carro.position, camera.position), 3);
        Assert.Equal(50, camera.eulerAngles.y, 2);

        // The first click on the map shrinks its camera distance to 1 and turns the car's name
        // label to the same yaw 50. The next click hides the map camera, and a third shows it
        // again at distance 0.
        Run("click mapa");
        Assert.Equal(50, Obj("pista/carroPrincipal/nome").transform.eulerAngles.y, 2);
        Assert.Equal(1, Com<CameraSmoothFollow>("CameraMapa").distance);
        Run("click mapa");
        Assert.False(Com<Camera>("CameraMapa").enabled);
        Run("click mapa");
        Assert.True(Com<Camera>("CameraMapa").enabled);
        Assert.Equal(0, Com<CameraSmoothFollow>("CameraMapa").distance);

        // The free camera ends at z 10 and turned to yaw 50.
        Run("key W 50", "key D 50");
        Assert.Equal(10, Obj("camera_livre").transform.position.z, 3);
        Assert.Equal(50, Obj("camera_livre").transform.eulerAngles.y, 2);
    }

    [Fact]
    public void Finalizar_EscapeAbreOsDadosDoJogador()
    {
        // Escape leaves the race for the player-data menu.
        Assert.Equal("menu_dados_jogador", Run("scene corrida", "key Escape").Last());
    }
}
