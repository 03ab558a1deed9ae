using UnityEngine;
using UnityEngine.Networking;

public class NetworkSair : MonoBehaviour
{
    void OnMouseDown()
    {
        // Stops the race through the host's player; Escape does the same.
        NetworkPlayer.getNetworkServerPlayer().PistaStop();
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
