// Stand-in for the Unity engine: assets and simple components (TextAsset, Texture, Texture2D,
// ImageConversion, Sprite, Font, AudioClip, AudioSource, Mesh, MeshFilter, Renderer,
// SpriteRenderer, MeshRenderer) and Resources.Load.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        internal TextAsset(byte[] bytes)
        {
            content = Encoding.UTF8.GetString(bytes);
            if (content.Length > 0 && content[0] == '\uFEFF')
            {
                content = content.Substring(1);
            }
        }

        public string text
        {
            get { return content; }
        }

        public override string ToString()
        {
            return content;
        }
    }

    public class Texture : Object
    {
        internal int pixelWidth;
        internal int pixelHeight;

        public virtual int width
        {
            get { return pixelWidth; }
            set { pixelWidth = value; }
        }

        public virtual int height
        {
            get { return pixelHeight; }
            set { pixelHeight = value; }
        }
    }

    public class Texture2D : Texture
    {
        // The PNG file the texture was loaded from, if any; EncodeToPNG gives it back.
        internal byte[] png;

        public Texture2D(int width, int height)
        {
            pixelWidth = width;
            pixelHeight = height;
        }
    }

    public static class ImageConversion
    {
        // Gives the loaded PNG back, or a real PNG of a blank (transparent) image of this size.
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            // Unity encodes the texture's current pixels. Here a texture loaded from a file gives
            // back exactly the bytes it was loaded from. Any other texture always comes out fully
            // transparent, because only the stored file and the size are read.
            if (tex.png != null)
            {
                return (byte[])tex.png.Clone();
            }
            return BlankPng(Math.Max(1, tex.width), Math.Max(1, tex.height));
        }

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            return LoadImage(tex, data, false);
        }

        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            int w;
            int h;
            // Only the first four signature bytes and the width and height fields of the IHDR
            // header are read. Pixels are never decoded and markNonReadable is ignored. JPEG data,
            // which Unity also accepts, returns false and leaves the texture unchanged.
            if (!ReadPngSize(data, out w, out h))
            {
                return false;
            }
            tex.pixelWidth = w;
            tex.pixelHeight = h;
            tex.png = data;
            return true;
        }

        internal static bool ReadPngSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream output = new MemoryStream();
            output.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(output, "IHDR", header);
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(output, "IDAT", compressed.ToArray());
            WriteChunk(output, "IEND", new byte[0]);
            return output.ToArray();
        }

        private static void WriteInt(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        private static void WriteChunk(Stream output, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteInt(length, 0, data.Length);
            output.Write(length, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            output.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(typeAndData));
            output.Write(crc, 0, 4);
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public class Sprite : Object
    {
        internal Sprite(Texture2D texture)
        {
            name = texture == null ? string.Empty : texture.name;
        }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
    }

    // Records what is played; no sound, no log.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Nothing in this class clears isPlaying, so it stays true from the first Play on. In
            // Unity it turns false when the clip ends.
            isPlaying = true;
        }
    }

    public class Mesh : Object
    {
        private Vector3[] meshVertices = new Vector3[0];
        private int[] meshTriangles = new int[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])meshVertices.Clone(); }
            set { meshVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        // As in Unity, indices are checked against the current vertex count.
        public int[] triangles
        {
            get { return (int[])meshTriangles.Clone(); }
            set
            {
                int[] indices = value ?? new int[0];
                if (indices.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int i in indices)
                {
                    if (i < 0 || i >= meshVertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                        return;
                    }
                }
                meshTriangles = (int[])indices.Clone();
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    // Files under Resources/ next to the program, by path without extension.
    public static class Resources
    {
        private static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };
        private static readonly string[] imageExtensions = { ".png" };
        private static readonly string[] audioExtensions = { ".mp3", ".ogg", ".wav", ".m4a" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string basePath = Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar));
            string name = Path.GetFileName(path);
            string file = FindFile(basePath, imageExtensions);
            if (file != null && (systemTypeInstance == typeof(Object) || typeof(Texture).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Sprite)))
            {
                Texture2D texture = new Texture2D(1, 1);
                texture.LoadImage(File.ReadAllBytes(file));
                texture.name = name;
                if (systemTypeInstance == typeof(Sprite))
                {
                    return new Sprite(texture);
                }
                return texture;
            }
            file = FindFile(basePath, textExtensions);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = name;
                return asset;
            }
            file = FindFile(basePath, audioExtensions);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(AudioClip)))
            {
                // The clip carries only its name, and none of the file's content is read. Unity's
                // loaded clip holds the sound data.
                AudioClip clip = new AudioClip();
                clip.name = name;
                return clip;
            }
            return null;
        }

        private static string FindFile(string basePath, string[] extensions)
        {
            foreach (string extension in extensions)
            {
                if (File.Exists(basePath + extension))
                {
                    return basePath + extension;
                }
            }
            return null;
        }
    }
}
