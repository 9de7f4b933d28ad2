/*
 * On Start, gathers every MeshFilter on this object and its children whose renderer is enabled and
 * whose shared mesh is set, and files one mesh instance per material slot into a Hashtable keyed
 * by shared material. Each gathered renderer is then disabled. Every material group is merged with
 * MeshCombineUtility.Combine. When only one material exists, the result goes onto this object's
 * own MeshFilter and MeshRenderer; otherwise one child "Combined mesh" object is created per
 * material. generateTriangleStrips is passed straight to Combine.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    // This script combines childs into one single mesh.

    // It is mostly useful to combine meshes for static objects, in order to reduce
    // draw calls.

    // All children with a MeshFilter component are combined, grouped by material.

    public bool generateTriangleStrips = true;

    void Start()
    {
        // GetComponentsInChildren also returns this object's own MeshFilter, so a mesh on this
        // object is merged in too.
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        var hash = new Hashtable();

        for (int i = 0; i < filters.Length; i++)
        {
            var filter = (MeshFilter)filters[i];
            var curRenderer = filters[i].renderer;
            var instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = filter.sharedMesh;
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                // Maps the child's vertices into this object's local space, so the merged mesh
                // lines up when placed on this object or on a child with an identity local
                // transform.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;

                Material[] materials = curRenderer.sharedMaterials;
                for (int m = 0; m < materials.Length; m++)
                {
                    // Clamps the submesh for renderers with more materials than submeshes: 3
                    // materials on a 2-submesh mesh use submeshes 0, 1, 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
                    // The Hashtable indexer gives null for a material not seen yet, which starts a
                    // new list.
                    ArrayList objects = hash[materials[m]] as ArrayList;
                    if (objects == null)
                    {
                        objects = new ArrayList();
                        objects.Add(instance);
                        hash.Add(materials[m], objects);
                    }
                    else
                    {
                        objects.Add(instance);

                    }
                }


                curRenderer.enabled = false;
            }
        }

        foreach (DictionaryEntry de in hash)
        {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            // We have a maximum of one material, so just attach the mesh to our own game object
            if (hash.Count == 1)
            {
                // Make sure we have a mesh filter & renderer
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));


                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");


                var meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
                meshFilter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            }
            else
            {

                GameObject go = new GameObject("Combined mesh");

                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));

                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }
}
