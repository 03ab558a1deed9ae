using UnityEngine;

/// <summary>
/// Small helpers the scripts share: keys, layers and single Euler or position components.
/// </summary>
public static class Util
{
    /// <summary>
    /// True on every frame the key is held, so per-frame motion and release toggles both work.
    /// </summary>
    public static bool KeyPressed(KeyCode key)
    {
        return Input.GetKey(key);
    }

    public static void SetLayerRecursively(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform filho in obj.transform)
        {
            SetLayerRecursively(filho.gameObject, layer);
        }
    }

    public static void setEulerAngleY(Transform t, float y)
    {
        Vector3 angulos = t.eulerAngles;
        angulos.y = y;
        t.eulerAngles = angulos;
    }

    public static void setPositionX(Transform t, float x)
    {
        Vector3 posicao = t.position;
        posicao.x = x;
        t.position = posicao;
    }
}
