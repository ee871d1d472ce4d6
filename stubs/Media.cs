// Plain stand-in for the Unity engine's drawing, animation, sound and UI components (not Unity): nothing is
// drawn or heard; each keeps the values the scripts set so that they can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object { }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Copies nothing, unlike Unity, which reads the screen's pixels into the texture, so
        /// EncodeToPNG below always yields a black image.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A real PNG file of a blank (black) image of this size.</summary>
        public byte[] EncodeToPNG()
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[height * (width * 3 + 1)]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new List<byte>(BigEndian((uint)width));
            header.AddRange(BigEndian((uint)height));
            header.AddRange(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new List<byte>(Encoding.ASCII.GetBytes(type));
            body.AddRange(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((uint)data.Length));
            s.Write(body.ToArray());
            s.Write(BigEndian(~crc));
        }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;

        internal Material Clone()
        {
            var m = (Material)Copy();
            m.colors = new Dictionary<string, Color>(colors);
            return m;
        }
    }

    /// <summary>Each renderer, a copied one too, has its own material.</summary>
    public class Renderer : Component
    {
        public Material material = new Material();
        internal override void Cloned() => material = material.Clone();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
        public void Rewind() { }
    }

    /// <summary>
    /// Keeps its parameters. A state with a clip (set by the scene) sends the clip's end event by name to its
    /// object once the clip's length has run while the animator is enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        string playing;
        float playTime;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// Stops the clip timer instead of playing the state with that hash as Unity does, so no
        /// end event follows.
        /// </summary>
        public void Play(int stateNameHash) => playing = null;

        public void Play(string stateName)
        {
            playing = stateName;
            playTime = 0;
        }

        void Update()
        {
            if (playing == null || !clips.TryGetValue(playing, out var clip)) return;
            playTime += Time.deltaTime;
            if (playTime < clip.length) return;
            playing = null;
            gameObject.SendMessage(clip.endEvent);
        }

        internal override void Cloned() => parameters = new Dictionary<string, object>(parameters);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true for good here; Unity clears it when a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true returned, unlike Unity, which returns false for a
        /// parameter the mixer does not expose; GetFloat then gives false until a value is set.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic { }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>Kept between 0 and 1.</summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }
}
