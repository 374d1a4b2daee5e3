// Stand-in for the engine (not the engine): textures, materials, renderers, animation and sound
// keep what is set on them so the host can read it back; nothing is drawn or played.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class RenderTexture : Texture { }

    public class Shader : Object { }

    public class Material : Object
    {
        public readonly Shader shader;
        public Color color = Color.white;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }
        public void SetTexture(string propertyName, Texture texture) => properties[propertyName] = texture;
        public void SetFloat(string propertyName, float value) => properties[propertyName] = value;
        public Texture GetTexture(string propertyName) => properties.TryGetValue(propertyName, out var v) ? v as Texture : null;
        public float GetFloat(string propertyName) => properties.TryGetValue(propertyName, out var v) && v is float f ? f : 0;
    }

    public static class Graphics
    {
        /// <summary>The last Blit, kept for the host.</summary>
        public static (Texture source, RenderTexture dest, Material mat) lastBlit;
        public static void Blit(Texture source, RenderTexture dest, Material mat) => lastBlit = (source, dest, mat);
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
        Material instance;
        // A copy of the shared material made on first use, that then stands as the shared one.
        public Material material
        {
            get
            {
                if (instance == null || sharedMaterial != instance)
                    sharedMaterial = instance = new Material(sharedMaterial);
                return instance;
            }
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        /// <summary>In screen pixels, y from the bottom.</summary>
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class AnimationState
    {
        public string name;
        public float weight, time, length = 1;
        public bool enabled;
        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        /// <summary>For the host: a clip of that name and length.</summary>
        public void AddClip(string clipName, float length) => states.Add(new AnimationState { name = clipName, length = length });
        public AnimationState this[string clipName] => states.Find(s => s.name == clipName);
        public int GetClipCount() => states.Count;
        // Poses are not computed; the states keep what was set.
        public void Sample() { }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, kept for the host.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}
