using UnityEngine;
using UnityEngine.Networking;

public class NetworkSair : MonoBehaviour
{
    void OnMouseDown()
    {
        // Stops the race through the host's player; Escape does the same. A client has no host
        // player, so on a client nothing happens.
        NetworkPlayer.getNetworkServerPlayer()?.PistaStop();
    }
    // Update is called once per frame
    void Update()
    {
        if (Util.KeyPressed(KeyCode.Escape))
        {
            OnMouseDown();
        }
    }
}
