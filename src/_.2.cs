/*
 * Converts Unity meshes to and from a compact binary form that holds only vertex positions and
 * triangle indices. Each mesh is written as an 8-byte header of two Int32 counts, then three
 * floats per vertex, then one Int32 per index, and the meshes are concatenated with nothing
 * between them. Reading walks the bytes in that same order until fewer than a header's worth
 * remain, building new meshes with normals recalculated. A private variant writes the meshes of
 * filters with their vertices moved into world space.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

static class 噄
{
    /// <summary>
    /// Two Int32 counts. ReadMeshes stops once fewer bytes than this are left, so any trailing
    /// bytes shorter than a header are ignored.
    /// </summary>
    const int HeaderSize = 8;

    internal static byte[] 刏(IEnumerable<Mesh> meshes)
    {
        // Null input yields null rather than an empty array, while an empty sequence yields a
        // zero-length array.
        if(meshes == null) return null;
        return 匇(meshes);
    }

    internal static IList<Mesh> 匆(byte[] data) {
        List<Mesh> list = new List<Mesh>();
        list.AddRange(ReadMeshes(data));
        return list;
    }

    internal static byte[] 匇(IEnumerable<Mesh> meshes)
    {
        byte[] result = null;

        using (var stream = new MemoryStream())
        using (var writer = new BinaryWriter(stream))
        {
            foreach (var mesh in meshes)
                WriteMesh(writer, mesh);

            // The writer leaves the position at the end, so rewinding lets Read copy the whole
            // buffer from the start.
            stream.Position = 0;
            result = new byte[stream.Length];
            stream.Read(result, 0, result.Length);
        }

        return result;
    }

    static byte[] SerializeFilters(IEnumerable<MeshFilter> filters)
    {
        byte[] result = null;

        using (var stream = new MemoryStream())
        using (var writer = new BinaryWriter(stream))
        {
            foreach (var filter in filters)
                WriteMesh(writer, filter.sharedMesh, filter.transform);

            stream.Position = 0;
            result = new byte[stream.Length];
            stream.Read(result, 0, result.Length);
        }

        return result;
    }

    static IEnumerable<Mesh> ReadMeshes(byte[] data)
    {
        var meshes = new List<Mesh>();

        using (var stream = new MemoryStream(data))
        using (var reader = new BinaryReader(stream))
        {
            while(reader.BaseStream.Length - reader.BaseStream.Position >= HeaderSize)
                meshes.Add(ReadMesh(reader));
        }

        return meshes;
    }

    static void WriteMesh(BinaryWriter writer, Mesh mesh, Transform transform=null)
    {
        // The second count is the index count, three per triangle, not the triangle count. For
        // example, a quad with 4 vertices and 6 indices takes 8 + 4*12 + 6*4 = 80 bytes.
        WriteHeader(writer, mesh.vertexCount, mesh.triangles.Length);
        WriteVertices(writer, mesh.vertices, transform);
        WriteTriangles(writer, mesh.triangles);
    }

    static Mesh ReadMesh(BinaryReader reader)
    {
        int vertexCount = 0, triangleCount = 0;
        ReadHeader(reader, out vertexCount, out triangleCount);

        Vector3[] vertices = ReadVertices(reader, vertexCount);
        int[] triangles = ReadTriangles(reader, triangleCount);

        var mesh = new Mesh();
        // 16-bit indices reach only 65535 vertices, so a larger mesh needs 32-bit ones.
        if (vertexCount > 65535)
            mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        // The format carries no normals, so they are rebuilt from the triangles. UVs and other
        // attributes are not kept at all.
        mesh.RecalculateNormals();

        return mesh;
    }

    static void WriteHeader(BinaryWriter writer, int vertexCount, int triangleCount)
    {
        writer.Write(vertexCount);
        writer.Write(triangleCount);
    }

    static void ReadHeader(BinaryReader reader, out int vertexCount, out int triangleCount)
    {
        vertexCount = reader.ReadInt32();
        triangleCount = reader.ReadInt32();
    }

    static void WriteVertices(BinaryWriter writer, Vector3[] vertices, Transform transform = null)
    {
        if (transform != null)
        {
            for(int i=0,count=vertices.Length;i<count;++i)
            {
                // TransformPoint applies position, rotation and scale, so the written values are
                // world coordinates.
                Vector3 point = transform.TransformPoint(vertices[i]);
                writer.Write(point.x);
                writer.Write(point.y);
                writer.Write(point.z);
            }
        }
        else
        {
            foreach(var vertex in vertices)
            {
                writer.Write(vertex.x);
                writer.Write(vertex.y);
                writer.Write(vertex.z);
            }
        }
    }

    static Vector3[] ReadVertices(BinaryReader reader, int count)
    {
        Vector3[] vertices = new Vector3[count];
        for(int i=0;i<vertices.Length;++i)
            vertices[i] = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        return vertices;
    }

    static void WriteTriangles(BinaryWriter writer, int[] triangles)
    {
        foreach(var index in triangles)
            writer.Write(index);
    }

    static int[] ReadTriangles(BinaryReader reader, int count)
    {
        int[] triangles = new int[count];
        for(int i=0;i<triangles.Length;++i)
            triangles[i] = reader.ReadInt32();
        return triangles;
    }
}
