// Stand-in for the Unity engine (not rebuilt here): maths types, textures with their pixels, PNG in
// and out, meshes, and plain holders for what only a renderer would use (Camera, Canvas).
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels in rows from the bottom up, as Unity keeps them.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        /// <summary>
        /// The format and mip chain arguments are ignored here, and every texture keeps Color32
        /// pixels with alpha. Unity stores an RGB24 texture with no alpha channel and builds
        /// mipmaps when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, pixels.Length); }

        /// <summary>There is no renderer to read from: the pixels stay as they are.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>Unity uploads the pixels to the graphics card here; there is none.</summary>
        public void Apply()
        {
        }

        internal static Texture2D FromPng(byte[] png)
        {
            var image = ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            var texture = new Texture2D(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    texture.pixels[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return texture;
        }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D texture)
        {
            var pixels = texture.GetPixels32();
            var data = new byte[pixels.Length * 4];
            for (int y = 0; y < texture.height; y++)
                for (int x = 0; x < texture.width; x++)
                {
                    var c = pixels[y * texture.width + x];
                    int i = ((texture.height - 1 - y) * texture.width + x) * 4;
                    data[i] = c.r;
                    data[i + 1] = c.g;
                    data[i + 2] = c.b;
                    data[i + 3] = c.a;
                }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, texture.width, texture.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture { width = width, height = height };
        }

        /// <summary>Unity returns the texture to its pool; nothing is pooled here.</summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        /// <summary>
        /// The rect and pivot are ignored, so the sprite always stands for the whole texture.
        /// Unity's sprite covers only the given rect, with its pivot at the given point.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        /// <summary>
        /// Gives the first Camera found on any active object, with no tag check. Unity gives the
        /// first enabled camera tagged MainCamera, or null if there is none.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>There is no renderer: nothing is drawn.</summary>
        public void Render()
        {
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        int[] indexArray = new int[0];
        public Rendering.IndexFormat indexFormat = Rendering.IndexFormat.UInt16;
        public Vector3[] normals = new Vector3[0];

        /// <summary>A 16-bit index format holds at most 65535 vertices: more are refused with an error.</summary>
        public Vector3[] vertices
        {
            get { return vertexArray; }
            set { if (indexFormat == Rendering.IndexFormat.UInt16 && value.Length > 65535) Debug.LogError("Mesh.vertices is too large"); else vertexArray = value; }
        }

        /// <summary>Indices past the vertex count are refused with an error.</summary>
        public int[] triangles
        {
            get { return indexArray; }
            set { if (Array.Exists(value, i => i >= vertexArray.Length)) Debug.LogError("Mesh.triangles is out of bounds"); else indexArray = value; }
        }

        public int vertexCount { get { return vertices.Length; } }

        /// <summary>Each vertex normal is the normalised sum of the normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            var sums = new Vector3[vertices.Length];
            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                Vector3 a = vertices[triangles[t]], b = vertices[triangles[t + 1]], c = vertices[triangles[t + 2]];
                float ux = b.x - a.x, uy = b.y - a.y, uz = b.z - a.z, vx = c.x - a.x, vy = c.y - a.y, vz = c.z - a.z;
                var n = new Vector3(uy * vz - uz * vy, uz * vx - ux * vz, ux * vy - uy * vx);
                for (int k = 0; k < 3; k++)
                {
                    var s = sums[triangles[t + k]];
                    sums[triangles[t + k]] = new Vector3(s.x + n.x, s.y + n.y, s.z + n.z);
                }
            }
            for (int i = 0; i < sums.Length; i++)
            {
                float length = (float)Math.Sqrt(sums[i].x * sums[i].x + sums[i].y * sums[i].y + sums[i].z * sums[i].z);
                if (length > 0) sums[i] = new Vector3(sums[i].x / length, sums[i].y / length, sums[i].z / length);
            }
            normals = sums;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat { UInt16, UInt32 }
}
