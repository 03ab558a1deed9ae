using UnityEngine;

/// <summary>
/// A multiplayer menu button: it picks hosting or joining for NetworkStartScene, and the join
/// button also takes the host's address.
/// </summary>
public class NetworkEventos : MonoBehaviour
{
    public static bool isServer;
    public static string serverLocation = "localhost";
    public bool servidor;
    public string level;

    void OnMouseDown()
    {
        isServer = servidor;
        menu_goto_cene.go(level);
    }

    void OnGUI()
    {
        if (!servidor)
        {
            Rect position = new Rect(Screen.width / 2 - 150, Screen.height / 2 + 60, 300, 30);
            serverLocation = GUI.TextField(position, serverLocation, 64, GUI.skin.textField);
        }
    }
}
