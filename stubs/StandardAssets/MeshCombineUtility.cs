// Stand-in for Unity's standard asset MeshCombineUtility: one mesh from several mesh instances.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>Each instance's vertices moved by its matrix, with the triangles of its submesh.</summary>
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        foreach (MeshInstance instance in combines.Where(c => c.mesh))
        {
            int offset = vertices.Count;
            vertices.AddRange(instance.mesh.vertices.Select(v => instance.transform.MultiplyPoint(v)));
            triangles.AddRange(instance.mesh.GetTriangles(instance.subMeshIndex).Select(i => i + offset));
        }
        return new Mesh { name = "Combined Mesh", vertices = vertices.ToArray(), triangles = triangles.ToArray() };
    }
}
