/*
 * Drives each menu scene through scripted input and checks where it leads, what it shows and what
 * it stores in PlayerPrefs. Each test feeds commands to Run, which returns one scene name per
 * command, so a test can assert the exact chain of scenes, usually through menu_carregando. Com,
 * Obj, Texto and Visivel then inspect the objects left in the current scene. Some tests set static
 * fields or Engine.frameStep before running so the scene starts from a known state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 9: the menus, and the rules they rest on.</summary>
public class MenusTests : Cena
{
    [Fact]
    public void Splash_AbreOMenuPrincipalPeloCarregandoAoFimDoTempo()
    {
        // The first 140 frames keep the splash up, and the 20 frames after them must pass through
        // the loading scene once and end on the main menu, in that order.
        Run("scene splash", "frame 140");
        var cenas = Run(Enumerable.Repeat("frame", 20).ToArray());
        Assert.Equal(new[] { "splash", "menu_carregando", "menu_principal" }, cenas.Distinct());
    }

    [Fact]
    public void Splash_CliqueSoComAcceptClickEDiretoSemShowWaiting()
    {
        Run("scene splash");
        // With acceptClick off, a click must leave the splash in place; turning it on makes the
        // same click go through the loading scene.
        Com<menu_goto_cene_after_timeout>("splash").acceptClick = false;
        Assert.Equal("splash", Run("click splash").Last());
        Com<menu_goto_cene_after_timeout>("splash").acceptClick = true;
        Assert.Equal(new[] { "menu_carregando", "menu_principal" }, Run("click splash", "frame"));
        Run("scene splash");
        // With showWaiting off, the click skips menu_carregando and lands straight on the main
        // menu.
        Com<menu_goto_cene_after_timeout>("splash").showWaiting = false;
        Assert.Equal("menu_principal", Run("click splash").Last());
    }

    [Fact]
    public void Botoes_CliqueToqueEscapeEEnterVaoPeloCarregando()
    {
        Run("scene menu_principal");
        // Click, Escape, touch and Return all take the same route: loading scene first, then the
        // target on the next frame.
        Assert.Equal(new[] { "menu_carregando", "menu_opcoes-controles" }, Run("click controles", "frame"));
        Assert.Equal(new[] { "menu_carregando", "menu_principal" }, Run("key Escape", "frame"));
        Assert.Equal(new[] { "menu_carregando", "menu_opcoes-sobre" }, Run("touch sobre", "frame"));
        Run("scene menu_dados_pista");
        Assert.Equal(new[] { "menu_carregando", "corrida" }, Run("key Return", "frame"));
    }

    [Fact]
    public void Botoes_TeclaSemAFlagNaoMuda()
    {
        // On the main menu, Escape and Return change nothing, so these keys only act on buttons
        // that enable them.
        Assert.Equal("menu_principal", Run("scene menu_principal", "key Escape", "key Return").Last());
    }

    [Fact]
    public void Carregando_AbreONivelQueRecebeu()
    {
        // The static level is set before the loading scene opens, and that scene must open it.
        menu_carregando.level = "menu_opcoes-sobre";
        Assert.Equal("menu_opcoes-sobre", Run("scene menu_carregando").Last());
    }

    [Fact]
    public void Sair_CliqueOuToqueNoBotaoFechaOJogo()
    {
        // Touching a button other than sair must not set Engine.quit.
        Run("scene menu_principal", "touch jogar");
        Assert.False(Engine.quit);
        Run("scene menu_principal", "touch sair");
        Assert.True(Engine.quit);
        // Engine.quit is cleared so the click path is checked on its own and not passed by the
        // earlier touch.
        Engine.quit = false;
        Run("click sair");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Sobre_MostraAVersao()
    {
        Run("scene menu_opcoes-sobre");
        Assert.Equal(_versao.versao, Texto("versao"));
    }

    [Fact]
    public void DadosJogador_LeEscolheDigitaEGrava()
    {
        // Stored channels 0.2, 0.4 and 0.6 times 255 give 51, 102 and 153, so the car must read
        // 336699.
        PlayerPrefs.SetString("nome_principal", "Ana");
        PlayerPrefs.SetString("cor_carro_principal_R", 0.2f.ToString());
        PlayerPrefs.SetString("cor_carro_principal_G", 0.4f.ToString());
        PlayerPrefs.SetString("cor_carro_principal_B", 0.6f.ToString());
        Run("scene menu_dados_jogador");
        Assert.Equal("Ana", Principal.nomePrincipal);
        Assert.Equal("336699", ColorUtility.ToHtmlStringRGB(Com<Renderer>("carro").material.color));

        Engine.frameStep = 0.01f;
        // Forty characters are typed but only thirty stay in the name, and the palette click at
        // 0.53, 0.9 sets the color to 0.2, 0.4, 0.2.
        Run("click seletor_cores 0.53 0.9", "type " + new string('x', 40));
        Assert.Equal(new Color(0.2f, 0.4f, 0.2f), Principal.corPrincipal);
        Assert.Equal("336633", ColorUtility.ToHtmlStringRGB(Com<Renderer>("carro").material.color));
        Assert.Equal(new string('x', 30), Principal.nomePrincipal);

        // Return stores the name and color while opening the track menu, so the new blue 0.2
        // replaces the 0.6 read at the start.
        Assert.Equal(new[] { "menu_carregando", "menu_dados_pista" }, Run("key Return", "frame"));
        Assert.Equal(new string('x', 30), PlayerPrefs.GetString("nome_principal"));
        Assert.Equal(0.2f.ToString(), PlayerPrefs.GetString("cor_carro_principal_B"));
    }

    [Fact]
    public void DadosJogador_SemCorGravadaMostraBrancoEGravaUm()
    {
        // With no color stored, the car starts white, and Return writes 1 for each of R, G and B.
        Run("scene menu_dados_jogador", "frame");
        Assert.Equal(new Color(1, 1, 1), Principal.corPrincipal);
        Assert.Equal("FFFFFF", ColorUtility.ToHtmlStringRGB(Com<Renderer>("carro").material.color));
        Run("key Return");
        Assert.Equal(new[] { "1", "1", "1" }, new[] { "R", "G", "B" }.Select(c => PlayerPrefs.GetString("cor_carro_principal_" + c)));
    }

    [Fact]
    public void Paleta_LinhaEColunaDaCoordenadaComLimitesNoCliqueArrastoEToque()
    {
        // Coordinates at 1 and 0 hit the palette edges and must still give a color. Click, touch
        // and a drag ending at 0, 0 all pick one.
        Run("scene menu_dados_jogador", "click seletor_cores 1 0.95");
        Assert.Equal(new Color(0.4f, 1f, 0f), Principal.corPrincipal);
        Run("touch seletor_cores 0.02 0.5");
        Assert.Equal(new Color(1f, 0f, 0f), Principal.corPrincipal);
        Run("drag seletor_cores 0.5 0.5", "drag seletor_cores 0 0");
        Assert.Equal(new Color(1f, 0f, 1f), Principal.corPrincipal);
        // Touching ok leaves for the loading scene.
        Assert.Equal("menu_carregando", Run("touch ok").Last());
    }

    [Fact]
    public void DadosPista_MostraNomeVoltasEPreviewETrocaPorTeclas()
    {
        Run("scene menu_dados_pista");
        // The first track is Oval with 3 laps and preview scale 0.015.
        Assert.Equal("Oval", Texto("nome_pista"));
        Assert.Equal("3", Texto("voltas"));
        Assert.Equal(0.015f, Obj("preview").transform.localScale.x, 5);
        // DownArrow moves to Cotovelo, RightArrow raises laps to 4, and the preview shrinks to
        // 0.01125.
        Run("key DownArrow", "frame", "key RightArrow", "frame");
        Assert.Equal("Cotovelo", Texto("nome_pista"));
        Assert.Equal("4", Texto("voltas"));
        Assert.Equal(0.01125f, Obj("preview").transform.localScale.x, 5);
    }

    [Fact]
    public void DadosPista_PistasDaoAVoltaEVoltasFicamEm1a8()
    {
        // From the first track, anterior wraps to the last one, Serpente.
        Run("scene menu_dados_pista", "click anterior", "frame");
        Assert.Equal("Serpente", Texto("nome_pista"));
        // UpArrow steps back to Cotovelo, then two proxima clicks pass Serpente and wrap to Oval.
        Run("key UpArrow", "frame", "click proxima", "frame", "click proxima", "frame");
        Assert.Equal("Oval", Texto("nome_pista"));
        // Laps stay between 1 and 8: plus at 8 keeps 8, and LeftArrow at 1 keeps 1.
        Principal.voltas = 8;
        Run("click voltas_mais", "frame");
        Assert.Equal("8", Texto("voltas"));
        Principal.voltas = 1;
        Run("key LeftArrow", "frame");
        Assert.Equal("1", Texto("voltas"));
    }

    [Fact]
    public void Controles_MostraPadraoEscolheEGravaNoOk()
    {
        Run("scene menu_opcoes-controles");
        // With nothing stored, tilt steering and button acceleration are shown as chosen.
        Assert.True(Visivel("virar_inclinacao"));
        Assert.True(Visivel("acelerar_botoes"));
        Engine.frameStep = 0.01f;
        Run("click virar_teclado", "click acelerar_automatico");
        Assert.False(Visivel("virar_inclinacao"));
        Assert.False(Visivel("acelerar_botoes"));
        // Return stores T for keyboard steering and A for automatic acceleration, and reopening
        // the scene must show both.
        Assert.Equal(new[] { "menu_carregando", "menu_principal" }, Run("key Return", "frame"));
        Assert.Equal("T", PlayerPrefs.GetString("virar"));
        Assert.Equal("A", PlayerPrefs.GetString("acelerar"));
        Run("scene menu_opcoes-controles");
        Assert.True(Visivel("virar_teclado"));
        Assert.True(Visivel("acelerar_automatico"));
    }

    [Fact]
    public void Controles_InclinacaoGravaEAbreOEixo()
    {
        PlayerPrefs.SetString("virar", "B");
        Run("scene menu_opcoes-controles");
        Assert.Equal(new[] { "menu_carregando", "menu_opcoes-controles-eixo" }, Run("click virar_inclinacao", "frame"));
        Assert.Equal("I", PlayerPrefs.GetString("virar"));
        Assert.Equal("menu_opcoes-controles-eixo", Run("scene menu_opcoes-controles", "click inclinacao", "frame").Last());
    }

    [Fact]
    public void Opcoes_ValorDesconhecidoMostraOPadrao()
    {
        // Values outside the known codes fall back to the defaults, and a stored level of 7 is
        // shown as dificil, like the unset case.
        PlayerPrefs.SetString("virar", "X");
        PlayerPrefs.SetString("acelerar", "X");
        PlayerPrefs.SetString("rotacao_eixo", "w");
        PlayerPrefs.SetInt("nivel", 7);
        Run("scene menu_opcoes-controles");
        Assert.True(Visivel("virar_inclinacao"));
        Assert.True(Visivel("acelerar_botoes"));
        Run("scene menu_opcoes-controles-eixo");
        Assert.True(Visivel("eixo_x"));
        Run("scene menu_opcoes-controles-dificuldade");
        Assert.True(Visivel("dificil"));
    }

    [Fact]
    public void Eixo_MostraMarcadoresSeguemAInclinacaoEGrava()
    {
        // By default axis x is marked and inverting is off; stored z and 1 switch both markers.
        Run("scene menu_opcoes-controles-eixo");
        Assert.True(Visivel("eixo_x"));
        Assert.False(Visivel("inverter"));
        PlayerPrefs.SetString("rotacao_eixo", "z");
        PlayerPrefs.SetInt("rotacao_inverter", 1);
        Run("scene menu_opcoes-controles-eixo");
        Assert.True(Visivel("eixo_z"));
        Assert.False(Visivel("eixo_x"));
        Assert.True(Visivel("inverter"));

        // A tilt of 0.5, -1, 0 places the x, y and z markers at 0.45, 1.8 and 0.9.
        Run("tilt 0.5 -1 0");
        Assert.Equal(0.45f, Obj("quadrado_x").transform.position.x, 4);
        Assert.Equal(1.8f, Obj("quadrado_y").transform.position.x, 4);
        Assert.Equal(0.9f, Obj("quadrado_z").transform.position.x, 4);

        Engine.frameStep = 0.04f;
        // Choosing y and toggling inverter off is stored on Return. The next frame returns to the
        // controls menu.
        Run("click eixo_y", "click inverter", "key Return");
        Assert.Equal("y", PlayerPrefs.GetString("rotacao_eixo"));
        Assert.Equal(0, PlayerPrefs.GetInt("rotacao_inverter"));
        Assert.Equal("menu_opcoes-controles", Run("frame").Last());
    }

    [Fact]
    public void Dificuldade_MostraEscolheEGrava()
    {
        Run("scene menu_opcoes-controles-dificuldade");
        Assert.True(Visivel("dificil"));
        // Stored level 6 shows facil, and choosing medio with ok stores 8 and returns to the main
        // menu.
        PlayerPrefs.SetInt("nivel", 6);
        Run("scene menu_opcoes-controles-dificuldade");
        Assert.True(Visivel("facil"));
        Assert.False(Visivel("dificil"));
        Engine.frameStep = 0.01f;
        Run("click medio", "click ok");
        Assert.Equal(8, PlayerPrefs.GetInt("nivel"));
        Assert.Equal("menu_principal", Run("frame").Last());
    }
}
