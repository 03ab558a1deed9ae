/*
 * Drives the scenes from text. Main registers the builders, loads splash and then hands each input
 * line to Executa until input ends. Most commands set Engine's input state and then run one or
 * more Engine.Frame calls, so their effects appear in the scripts' messages during those frames;
 * show and prefs only print. An exception from any command, such as a missing argument or an
 * object that is not active, becomes one error line and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Plays the host's part that Unity would: starts in "splash", reads one command a line, runs it
/// and prints what a player would see.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Cenas.Registra();
        // Loading runs the builder but no frame. Start runs on the first frame a later command
        // causes, so a show given straight away sees scripts that have not started.
        Engine.Load("splash");
        for (string linha; (linha = Console.ReadLine()) != null;)
            Executa(linha);
    }

    /// <summary>Runs one command; a line it can't read gets a one-line error.</summary>
    public static void Executa(string linha)
    {
        // Runs of spaces count as one, so "frame  5" reads as frame 5; a blank line does nothing.
        string[] p = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0)
            return;
        try
        {
            switch (p[0])
            {
                case "scene":
                    Engine.Load(p[1]);
                    // This frame lets Start run in the new scene. After an unknown name, only
                    // Engine.Load's error is printed and the old scene gets the frame.
                    Frames(1);
                    break;
                case "frame":
                    Frames(p.Length > 1 ? int.Parse(p[1]) : 1);
                    break;
                case "key":
                    // IsDefined with a string accepts only an exact, case-sensitive member name,
                    // so Enum.Parse never receives a number or a lower-case name.
                    if (!Enum.IsDefined(typeof(KeyCode), p[1]))
                        throw new FormatException("no key '" + p[1] + "'");
                    KeyCode key = Enum.Parse<KeyCode>(p[1]);
                    // The key stays held for the given number of frames, 1 by default ("key Space
                    // 10" holds it for 10). It is then removed even if it was already held.
                    Engine.keys.Add(key);
                    Frames(p.Length > 2 ? int.Parse(p[2]) : 1);
                    Engine.keys.Remove(key);
                    break;
                case "click":
                    // Pressing and releasing before the frame makes that single frame send
                    // OnMouseDown, OnMouseOver and OnMouseUp, after which Frame clears held. The
                    // target is kept, so later frames keep sending it OnMouseOver.
                    Engine.Press(Obj(p[1]), Uv(p));
                    Engine.Release();
                    Frames(1);
                    break;
                case "drag":
                    // A drag presses only when the button is up, so a chain of drags sends
                    // OnMouseDown once and keeps the button held until a click releases it.
                    Engine.Drag(Obj(p[1]), Uv(p));
                    Frames(1);
                    break;
                case "touch":
                    // A touch lasts one frame: Frame clears its target at the end.
                    Engine.Touch(Obj(p[1]), Uv(p));
                    Frames(1);
                    break;
                case "type":
                    // Substring(5) drops "type ", so the rest keeps its inner spaces: "type Ana
                    // Maria" sets "Ana Maria". A bare "type" is too short and prints an error.
                    Engine.typed = linha.TrimStart().Substring(5);
                    Frames(1);
                    break;
                case "tilt":
                    // Tilt persists, so one tilt command holds for every later frame.
                    Engine.tilt = Vetor(p, 1);
                    Frames(1);
                    break;
                case "mouse":
                    // The mouse axes last one frame; Frame sets both back to 0.
                    Engine.mouseX = F(p[1]);
                    Engine.mouseY = F(p[2]);
                    Frames(1);
                    break;
                case "move":
                    Obj(p[1]).transform.position = Vetor(p, 2);
                    Frames(1);
                    break;
                case "trigger":
                    if (p[1] != "enter" && p[1] != "exit")
                        throw new FormatException("trigger takes enter or exit");
                    // The trigger is queued and delivered to both objects during the next frame,
                    // after FixedUpdate and before Update.
                    Engine.Trigger(p[1] == "enter", Obj(p[2]), Obj(p[3]));
                    Frames(1);
                    break;
                case "join":
                    // Only corrida_rede makes an object named NetworkManager, so join works only
                    // there. The name and colour arrive as raw strings through Engine.Sync.
                    GameObject jogador = Engine.Join(Obj("NetworkManager").GetComponent<NetworkManager>());
                    Engine.Sync(jogador, "playerName", p[1]);
                    Engine.Sync(jogador, "playerColor", p[2]);
                    Frames(1);
                    break;
                case "show":
                    // Runs no frame, so the labels shown are those of the last frame that ran.
                    Mostra();
                    break;
                case "prefs":
                    // Sorting by key keeps the output independent of the dictionary's order.
                    foreach (var pref in Engine.prefs.OrderBy(x => x.Key))
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                default:
                    throw new FormatException("unknown command '" + p[0] + "'");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame();
    }

    static GameObject Obj(string nome)
    {
        // A null result becomes an ArgumentException, which Executa prints as "error: no active
        // object ...".
        return GameObject.Find(nome) ?? throw new ArgumentException("no active object '" + nome + "'");
    }

    static float F(string s)
    {
        // The invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Vector2 Uv(string[] p)
    {
        // Both coordinates or neither: "click ok 0.2 0.8" gives (0.2, 0.8), while "click ok" or
        // "click ok 0.2" hits the middle, (0.5, 0.5).
        return p.Length > 3 ? new Vector2(F(p[2]), F(p[3])) : new Vector2(0.5f, 0.5f);
    }

    static Vector3 Vetor(string[] p, int i)
    {
        // Reads three words starting at index i; if fewer are given, Executa prints an index
        // error.
        return new Vector3(F(p[i]), F(p[i + 1]), F(p[i + 2]));
    }

    /// <summary>The screen: each active object with its position and what shows of it (a material
    /// by name and colour), then the GUI labels and text fields of the last frame.</summary>
    static void Mostra()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject obj in Engine.Active())
        {
            string linha = Engine.Path(obj) + " " + obj.transform.position;
            TextMesh texto = obj.GetComponent<TextMesh>();
            if (texto != null)
                linha += " \"" + texto.text + "\"";
            Renderer renderer = obj.GetComponent<Renderer>();
            if (renderer != null)
                linha += !renderer.enabled ? " hidden" : renderer.material == null ? " shown" : " shown " + renderer.material.name + " #" + ColorUtility.ToHtmlStringRGB(renderer.material.color);
            Camera camera = obj.GetComponent<Camera>();
            if (camera != null)
                linha += camera.enabled ? " camera on" : " camera off";
            Console.WriteLine(linha);
        }
        foreach (string label in Engine.labels)
            Console.WriteLine("label " + label);
    }
}
