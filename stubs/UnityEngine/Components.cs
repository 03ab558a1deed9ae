// Stands in for Unity's engine (see README.md): the components the game's scripts use, as plain
// data; nothing is drawn or simulated.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return Engine.Active().Where(o => o.tag == "MainCamera").SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); } }
        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
        /// <summary>The ray keeps the screen point, by which Physics.Raycast knows the pointer.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>color and the "_Color" property are one value.</summary>
    public class Material : Object
    {
        public Shader shader;
        public Color color;
        public Material(Shader shader) { this.shader = shader; color = new Color(1, 1, 1); }
        public Color GetColor(string propertyName) { return color; }
        public void SetColor(string propertyName, Color value) { color = value; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float mass, radius, wheelDampingRate, suspensionDistance, forceAppPointDistance;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public Vector3 velocity, angularVelocity;
    }

    public class AudioListener : Behaviour { }

    public class Collision { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
