using UnityEngine;

/// <summary>
/// The host's lobby buttons: each calls the host player's method that its name picks.
/// </summary>
public class NetworkBotao : MonoBehaviour
{
    void OnMouseDown()
    {
        NetworkPlayer player = NetworkPlayer.getNetworkServerPlayer();
        switch (gameObject.name)
        {
            case "menu_anterior":
                player.PistaAnterior();
                break;
            case "menu_proxima":
                player.PistaProxima();
                break;
            case "menu_voltas_menos":
                player.PistaVoltasMenos();
                break;
            case "menu_voltas_mais":
                player.PistaVoltasMais();
                break;
            case "menu_ok":
                player.PistaOk();
                break;
        }
    }
}
