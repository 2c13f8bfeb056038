// Stand-in for the Unity engine (UnityEngine): textures with real pixels, sprites, materials,
// renderers, camera, animator and audio, as far as the scripts use them. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point }
    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public FilterMode filterMode;
    }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }

        /// <summary>Row 0 is the bottom row; a coordinate outside the texture wraps round.</summary>
        int At(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
        public Color GetPixel(int x, int y) => pixels[At(x, y)];
        public void SetPixel(int x, int y, Color color) => pixels[At(x, y)] = color;
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
        /// <summary>The pixels are already live: there is no GPU copy to upload.</summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values;

        public Material(Shader shader)
        {
            name = shader.name;
            values = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            name = source.name;
            values = new Dictionary<string, object>(source.values);
        }

        public void SetTexture(string property, Texture texture) => values[property] = texture;
        public Texture GetTexture(string property) => values.TryGetValue(property, out var v) ? (Texture)v : null;
        public void SetColor(string property, Color color) => values[property] = color;
        public void SetFloat(string property, float value) => values[property] = value;
        public Color color { get => values.TryGetValue("_Color", out var v) ? (Color)v : Color.white; set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class MeshRenderer : Component
    {
        Material shared = new Material(Shader.Find("Standard"));
        bool own;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }

        /// <summary>The first read gives the renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!own) { shared = new Material(shared); own = true; }
                return shared;
            }
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Animator : Component
    {
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public float volume = 1;
        /// <summary>A one-shot does not count as playing, so nothing here ever plays.</summary>
        public bool isPlaying => false;
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) => Debug.Log($"sound {clip?.name} (volume {volume})");
    }

    public class TextAsset : Object
    {
        public string text;
    }
}
