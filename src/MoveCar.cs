using UnityEngine;

/// <summary>
/// One per car: who drives it, its race position and the next point of the track it heads for.
/// </summary>
public class MoveCar : MonoBehaviour
{
    public bool isPrincipal;
    public bool isBot;
    public int posicao;
    public int pontoProx;

    void Update()
    {
        // The next point is reached within half a tile; after the last one the path starts over.
        if (Vector3.Distance(transform.position, Pista.caminhoPista[pontoProx]) < Pista.tamanhoPeca / 2)
        {
            pontoProx++;
            if (pontoProx > Pista.uboundCaminhoPista)
                pontoProx = 0;
        }
    }

    public void stopImediately()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
    }
}
