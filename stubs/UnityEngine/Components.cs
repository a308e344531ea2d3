// Unity engine stand-in (not Unity): plain components and assets; they hold data and nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main =>
            Scene.objects.Where(o => o.inScene && o.activeInHierarchy && o.tag == "MainCamera")
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>A perspective ray from the camera through a screen pixel.</summary>
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = Screen.width / (float)Screen.height;
            var local = new Vector3((pixel.x / Screen.width * 2 - 1) * h * aspect, (pixel.y / Screen.height * 2 - 1) * h, 1);
            // This ray starts at the camera's position, where Unity starts it on the near clipping
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        [NonSerialized] public int plays;
        [NonSerialized] public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip, float)>();
        public void Play() => plays++;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add((clip, volumeScale));
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public LightShadows shadows;
    }

    public class Animator : Behaviour
    {
        public float playbackTime;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] public int plays;
        public void Play() => plays++;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        [NonSerialized] public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public void SetTexture(string property, Texture texture) => properties[property] = texture;
        public void SetColor(string property, Color color) => properties[property] = color;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Cloth : Component
    {
        public bool enabled = true;
        public Vector3 externalAcceleration;
        public Vector3 randomAcceleration;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class Canvas : Behaviour { }
}
