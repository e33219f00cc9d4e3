// Stand-in for the Unity engine's rendering side: an orthographic Camera (screen <-> world maths),
// Renderer/Material/Texture as plain data, Texture2D with a real PNG encoder, Resources, and a
// ParticleSystem that lives one second. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // Orthographic, size 5 (half the viewport height in world units), looking along its forward.
    public class Camera : Behaviour
    {
        internal float orthographicSize = 5f;

        public static Camera main => Engine.MainCamera();
        public static Camera mainCamera => Engine.MainCamera();
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        void Viewport(out float px, out float py, out float pw, out float ph, out float halfW, out float halfH)
        {
            Rect r = rect;
            px = r.x * Screen.width; py = r.y * Screen.height;
            pw = r.width * Screen.width; ph = r.height * Screen.height;
            halfH = orthographicSize;
            halfW = ph != 0f ? orthographicSize * pw / ph : 0f;
        }

        // The ray starts on the camera plane under the screen point (origin bottom left) and runs
        // along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unity's ray starts on the camera's near clip plane; this one starts on the plane
            // through the camera's own position.
            Viewport(out float px, out float py, out float pw, out float ph, out float halfW, out float halfH);
            float u = pw != 0f ? (position.x - px) / pw * 2f - 1f : 0f;
            float v = ph != 0f ? (position.y - py) / ph * 2f - 1f : 0f;
            Quaternion q = transform.rotation;
            Vector3 origin = Vector3.Add(transform.position,
                Vector3.Add(q * Vector3.right * (u * halfW), q * Vector3.Up * (v * halfH)));
            return new Ray(origin, q * Vector3.forward);
        }

        // Screen x, y of the point and its depth along the camera's forward in z.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Viewport(out float px, out float py, out float pw, out float ph, out float halfW, out float halfH);
            Quaternion q = transform.rotation;
            Vector3 d = position - transform.position;
            float lx = Vector3.Dot(d, q * Vector3.right), ly = Vector3.Dot(d, q * Vector3.Up), lz = Vector3.Dot(d, q * Vector3.forward);
            float u = halfW != 0f ? lx / halfW : 0f, v = halfH != 0f ? ly / halfH : 0f;
            return new Vector3(px + (u + 1f) * 0.5f * pw, py + (v + 1f) * 0.5f * ph, lz);
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain property: unlike Unity, reading it makes no per-renderer copy of a shared
        /// material, so one Material assigned to several renderers carries its changes to all of
        /// them.
        /// </summary>
        public Material material { get; set; } = new Material();
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Color color { get => Get("_Color"); set => colors["_Color"] = value; }
        public Texture mainTexture { get; set; }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        Color Get(string key) => colors.TryGetValue(key, out Color c) ? c : Color.white;
    }

    public class Texture : Object
    {
        internal Texture() { }
    }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class Texture2D : Texture
    {
        internal readonly int width, height;
        internal readonly bool hasAlpha;
        internal readonly byte[] pixels;   // RGBA, row 0 at the bottom, as Unity's textures

        /// <summary>
        /// format and mipmap are ignored: every texture made this way is RGB without alpha,
        /// whatever format is asked for, and has no mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, false) { }
        internal Texture2D(int width, int height) : this(width, height, true) { }

        Texture2D(int width, int height, bool alpha)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture size must not be negative.");
            this.width = width;
            this.height = height;
            hasAlpha = alpha;
            pixels = new byte[width * height * 4];
        }

        // Nothing is rendered, so the screen reads back black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = Math.Max(0, destY); y < Math.Min(height, destY + h); y++)
                for (int x = Math.Max(0, destX); x < Math.Min(width, destX + w); x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    pixels[i + 3] = 255;
                }
        }

        /// <summary>
        /// Empty: EncodeToPNG reads the pixels array directly, so nothing here stands in for
        /// Unity's upload of the pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            int channels = hasAlpha ? 4 : 3;
            byte[] raw = new byte[height * (1 + width * channels)];
            int o = 0;
            for (int row = height - 1; row >= 0; row--)   // PNG runs top to bottom
            {
                raw[o++] = 0;   // filter: none
                for (int x = 0; x < width; x++)
                {
                    int i = (row * width + x) * 4;
                    for (int c = 0; c < channels; c++) raw[o++] = pixels[i + c];
                }
            }
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width);
            BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;                          // bit depth
            ihdr[9] = (byte)(hasAlpha ? 6 : 2);   // colour type: RGBA or RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc32(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc32(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint[] crcTable;
        static uint Crc32(byte[] data, int start, int count, uint crc)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        // There are no asset files: every name loads as a blank texture of that name.
        public static Object Load(string path)
        {
            if (path == null) return null;
            if (loaded.TryGetValue(path, out Texture2D t) && t) return t;
            // Unlike Unity, which returns null when no resource has the path, a name never fails
            // to load here; a cached texture that was destroyed is replaced by a new one.
            t = new Texture2D(2, 2) { name = path };
            loaded[path] = t;
            return t;
        }

        internal static void ResetState() => loaded.Clear();
    }

    public class ParticleSystem : Component
    {
        internal float bornAt;
        public bool IsAlive() => Time.fixedTime - bornAt < 1f;
    }
}
