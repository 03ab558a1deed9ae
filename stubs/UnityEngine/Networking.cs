// Stands in for Unity's engine (see README.md): UNet's high-level API with no sockets. A session
// is a flag; starting one spawns the local player from playerPrefab, and Engine.Join and
// Engine.Sync play the part of a remote player and of SyncVar replication.
using System;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    public class CommandAttribute : Attribute { }

    public class ClientRpcAttribute : Attribute { }

    public class NetworkManager : MonoBehaviour
    {
        public string networkAddress = "localhost";
        public string offlineScene;
        public GameObject playerPrefab;
        public bool isNetworkActive { get; private set; }

        public void StartHost()
        {
            isNetworkActive = true;
            Spawn(true, true);
        }
        public void StartClient()
        {
            isNetworkActive = true;
            Spawn(true, false);
        }
        public void StopClient() { isNetworkActive = false; }
        public void StopHost() { isNetworkActive = false; }
        public void StopServer() { isNetworkActive = false; }

        internal GameObject Spawn(bool localPlayer, bool server)
        {
            GameObject player = playerPrefab.Clone();
            foreach (NetworkBehaviour behaviour in player.GetComponents<NetworkBehaviour>())
            {
                behaviour.isLocalPlayer = localPlayer;
                behaviour.isServer = server;
            }
            player.SetActive(true);
            return player;
        }
    }
}
