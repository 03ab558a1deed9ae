/*
 * Holds a static version label that other code can read without an instance.
 */
using UnityEngine;

public class _versao : MonoBehaviour
{
    public static string versao = "v5.8.1 u3d1.11.0";
}
