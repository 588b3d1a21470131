// Stand-in for Unity's rendering and particle types: there is no renderer; these keep the values set on them.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
        public int renderQueue = -1;
        /// <summary>
        /// These three setters ignore their values, while Unity stores them on the material for its
        /// shader.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
        public void SetTextureScale(string propertyName, Vector2 scale) { }
        public void SetVector(string propertyName, Vector4 vector) { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { } // nothing is rendered to read

        // The texture holds no pixels: a black opaque PNG of its size.
        public byte[] EncodeToPNG()
        {
            int w = System.Math.Max(width, 1), h = System.Math.Max(height, 1);
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++) z.Write(new byte[w * 3 + 1], 0, w * 3 + 1);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w,
                (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            Int(s, (uint)data.Length);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            Int(s, ~Animator.Crc(Animator.Crc(0xFFFFFFFF, t), data));
        }

        static void Int(Stream s, uint v) { s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
    }

    public sealed class Font : Object
    {
        // A dynamic font always has its glyph material and texture; the placeholder's are blank.
        public Material material = new Material { mainTexture = new Texture2D() };
        /// <summary>
        /// Adds nothing here, while in Unity this puts the given characters' glyphs into the font
        /// texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        public Material material
        {
            // Unity's getter gives a per-renderer copy of the shared material, but here it is the
            // shared one, created empty when null.
            get { return sharedMaterial ?? (sharedMaterial = new Material()); }
        }
        // A placeholder mesh one unit across, scaled with the object.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        /// <summary>
        /// These do nothing here, while Unity emits and simulates particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Clear() { }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class ParticleEmitter : Component
    {
        public void Emit() { }
        public void Emit(int count) { }
        public void Simulate(float deltaTime) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
