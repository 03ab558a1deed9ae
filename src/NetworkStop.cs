/*
 * Clicking this object finds the NetworkManager by name and shuts networking down, calling
 * StopClient, StopHost and StopServer in that order.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkStop : MonoBehaviour
{
    void OnMouseDown()
    {
        stopNetwork();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void stopNetwork()
    {
        GameObject netManagerObj = GameObject.Find("NetworkManager");
        NetworkManager netManager = netManagerObj.GetComponent<NetworkManager>();
        netManager.StopClient();
        netManager.StopHost();
        netManager.StopServer();
    }
}
