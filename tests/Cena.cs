using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and the game's starting statics, and drives the example's
/// scenes with the example's own commands.
/// </summary>
public abstract class Cena
{
    protected Cena()
    {
        Engine.Reset();
        Cenas.Registra();
        Principal.nPista = 0;
        Principal.voltas = 3;
        Principal.nomePrincipal = "";
        Principal.corPrincipal = new Color();
        ChangeMap.ordinal = 0;
        NetworkEventos.isServer = false;
        NetworkEventos.serverLocation = "localhost";
    }

    /// <summary>Runs the commands and returns the scene after each one.</summary>
    protected static List<string> Run(params string[] linhas)
    {
        var cenas = new List<string>();
        foreach (string linha in linhas)
        {
            Program.Executa(linha);
            cenas.Add(Engine.scene);
        }
        return cenas;
    }

    protected static GameObject Obj(string nome) { return GameObject.Find(nome); }
    protected static T Com<T>(string nome) where T : Component { return Obj(nome).GetComponent<T>(); }
    protected static bool Visivel(string nome) { return Com<Renderer>(nome).enabled; }
    protected static string Texto(string nome) { return Com<TextMesh>(nome).text; }
}
