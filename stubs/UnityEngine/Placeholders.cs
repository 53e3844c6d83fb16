// Stand-in for the Unity engine (not the engine): cameras, audio, animation, rendering and UI are
// placeholders that only hold their state; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;

        /// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.SceneObjects())
                {
                    Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f, volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// This starts true and changes only through Stop, unlike Unity's read-only isPlaying,
        /// which tells whether a clip is actually playing.
        /// </summary>
        public bool isPlaying = true;
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }
    public class GUILayer : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Shader : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetFloat(string name, float value) { properties[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// The same array is handed out on each read, while Unity's materials getter gives
        /// instanced copies of the renderer's materials.
        /// </summary>
        public Material[] materials = new Material[0];
    }

    public class SpriteRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public int emitted;
        public void Emit() { emitted++; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only the namespace is imported by the scripts; scenes load through Application.</summary>
    public static class SceneManager { }
}
