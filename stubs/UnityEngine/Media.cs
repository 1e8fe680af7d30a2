// Stand-in for Unity's camera, renderer, textures, audio and immediate-mode GUI: nothing is
// rendered or played; the GUI records what it draws and its buttons take the host's clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // At first a 60 degree perspective at the screen's aspect, near 0.3 and far 1000.
        public Matrix4x4 projectionMatrix = Perspective(60 * Mathf.Deg2Rad, (float)Screen.width / Screen.height, 0.3f, 1000);

        public static Camera main => StandIn.scene.Where(go => go.activeInHierarchy && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        // From its transform, looking down -z.
        public Matrix4x4 worldToCameraMatrix {
            get {
                N.Matrix4x4 world = N.Matrix4x4.Transpose(N.Matrix4x4.CreateFromQuaternion(transform.rotation.Num()));
                world.M14 = transform.position.x;
                world.M24 = transform.position.y;
                world.M34 = transform.position.z;
                N.Matrix4x4.Invert(world, out N.Matrix4x4 view);
                return new Matrix4x4 { m = N.Matrix4x4.CreateScale(1, 1, -1) * view };
            }
        }

        static Matrix4x4 Perspective(float fov, float aspect, float near, float far)
        {
            float f = 1 / MathF.Tan(fov / 2);
            return new Matrix4x4 { m = new N.Matrix4x4(f / aspect, 0, 0, 0, 0, f, 0, 0, 0, 0, (far + near) / (near - far), 2 * far * near / (near - far), 0, 0, -1, 0) };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Neither this nor PlayClipAtPoint plays anything or adds an object to the scene. Unity's
        /// PlayClipAtPoint makes a temporary GameObject for the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
        public Font font;
        public string name;
        /// <summary>
        /// Makes a new empty style that carries only the name, unlike Unity, which looks the name
        /// up in the current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
    }

    public class GUISkin : Object
    {
    }

    public class GUIText : Behaviour
    {
        public string text;
        // Each GUIText has a material of its own.
        public Material material = new Material();

        internal override Component Copy()
        {
            GUIText c = (GUIText)base.Copy();
            c.material = new Material { color = material.color };
            return c;
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color;
    }

    // A button returns true in the pass that holds a click inside its rect; the first such button
    // uses the click up.
    public static class GUI
    {
        public static GUISkin skin;
        public static void DrawTexture(Rect position, Texture image) => StandIn.drawn.Add(image ? image.name : "none");
        /// <summary>
        /// The text and every part of the style but its normal background are ignored, where Unity
        /// draws them.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) => StandIn.Button(position, style.normal.background);
        public static bool Button(Rect position, Texture image) => StandIn.Button(position, image);
    }
}
