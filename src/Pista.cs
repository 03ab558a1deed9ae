using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The three tracks. Each is a grid with one character a 100 x 100 tile, row 0 to the north (+z)
/// and column 0 to the west: '-' and '|' are straights; 'F', '7', 'L' and 'J' are corners joining
/// east-south, west-south, north-east and north-west; '.' is empty ground; '>', '<', '^' or 'v' is
/// the start/finish tile, a straight driven the way it points.
/// </summary>
public static class Pista
{
    public const float tamanhoPeca = 100;
    public static int rows;
    public static int cols;
    public static float iniDir;
    public static Vector3[] Posicao;
    public static Vector3[] caminhoPista;
    public static int uboundCaminhoPista;

    static readonly string[] nomes = { "Oval", "Cotovelo", "Serpente" };
    static readonly string[][] grades = {
        new[] {
            "F----7",
            "|....|",
            "|....|",
            "L->--J" },
        new[] {
            "F--7....",
            "|..|....",
            "|..L---7",
            "|......|",
            "L---<--J" },
        new[] {
            "F-7.F-7",
            "|.|.|.|",
            "|.L-J.|",
            "|.....|",
            "L-->--J" },
    };

    // Directions N, E, S and W, in the order of their angle about Y (0, 90, 180, 270).
    const string lados = "NESW";
    const string largadas = "^>v<";
    static readonly Dictionary<char, string> ligacoes = new Dictionary<char, string> {
        { '-', "EW" }, { '|', "NS" }, { 'F', "ES" }, { '7', "WS" }, { 'L', "NE" }, { 'J', "NW" },
    };

    public static string[] getNomesPistas()
    {
        return nomes;
    }

    static Vector3 centro(int linha, int coluna)
    {
        return new Vector3(coluna * tamanhoPeca, 0, -linha * tamanhoPeca);
    }

    static Vector3 direcao(int lado)
    {
        return new Vector3(lado == 1 ? 1 : lado == 3 ? -1 : 0, 0, lado == 0 ? 1 : lado == 2 ? -1 : 0);
    }

    static string nomePeca(char c)
    {
        if (c == '.')
            return "grama";
        if (largadas.IndexOf(c) >= 0)
            return "largada";
        return c == '-' || c == '|' ? "reta" : "curva";
    }

    /// <summary>
    /// Creates the track's tiles under pai, and sets its size, start direction, start slots and
    /// path.
    /// </summary>
    public static void carregaPista(GameObject pai, string nome)
    {
        string[] grade = grades[System.Array.IndexOf(nomes, nome)];
        rows = grade.Length;
        cols = grade[0].Length;
        int linhaLargada = 0, colunaLargada = 0;
        GameObject largada = null;
        for (int linha = 0; linha < rows; linha++)
        {
            for (int coluna = 0; coluna < cols; coluna++)
            {
                GameObject peca = new GameObject(nomePeca(grade[linha][coluna]));
                peca.tag = "peca-pista";
                peca.transform.SetParent(pai.transform, false);
                peca.transform.localPosition = centro(linha, coluna);
                if (peca.name == "largada")
                {
                    largada = peca;
                    linhaLargada = linha;
                    colunaLargada = coluna;
                }
            }
        }

        int lado = largadas.IndexOf(grade[linhaLargada][colunaLargada]);
        iniDir = lado * 90;
        Vector3 frente = direcao(lado);
        Vector3 direita = new Vector3(frente.z, 0, -frente.x);
        // The line crosses the middle of the start tile: 'antes' lies just before it, 'depois'
        // just after.
        criaGatilho(largada, "antes", frente * -5);
        criaGatilho(largada, "depois", frente * 5);

        // Ten slots behind the line, two abreast; Posicao[0] is not used.
        Vector3 linhaChegada = centro(linhaLargada, colunaLargada);
        Posicao = new Vector3[11];
        for (int i = 1; i <= 10; i++)
        {
            float lateral = (i % 2 == 1) ? -10 : 10;
            Posicao[i] = linhaChegada - frente * (15 + 8 * ((i - 1) / 2)) + direita * lateral;
        }

        // The path follows the tiles in driving order, from the start tile round to it again.
        List<Vector3> caminho = new List<Vector3>();
        int l = linhaLargada, c = colunaLargada;
        do
        {
            caminho.Add(centro(l, c));
            l -= (int)direcao(lado).z;
            c += (int)direcao(lado).x;
            string ligacao;
            if (ligacoes.TryGetValue(grade[l][c], out ligacao))
            {
                char entrada = lados[(lado + 2) % 4];
                lado = lados.IndexOf(ligacao[0] == entrada ? ligacao[1] : ligacao[0]);
            }
        } while (l != linhaLargada || c != colunaLargada);
        caminhoPista = caminho.ToArray();
        uboundCaminhoPista = caminhoPista.Length - 1;
    }

    static void criaGatilho(GameObject largada, string nome, Vector3 posicao)
    {
        GameObject gatilho = new GameObject(nome);
        gatilho.transform.SetParent(largada.transform, false);
        gatilho.transform.localPosition = posicao;
        gatilho.AddComponent<BoxCollider>().isTrigger = true;
    }
}
