// Stand-in for Mesh Baker's MB3_MeshBaker. Combining meshes is a renderer's work and is not rebuilt:
// the baker keeps the objects added and deleted, turns off the source renderers when asked, and Apply
// marks the kept objects baked.
using System.Collections.Generic;
using UnityEngine;

public class MB3_MeshBaker : MonoBehaviour
{
    /// <summary>The objects whose meshes are in the combined mesh.</summary>
    public readonly List<GameObject> objectsInCombined = new List<GameObject>();

    /// <summary>True once Apply has run on the objects now kept.</summary>
    public bool baked;

    public bool AddDeleteGameObjects(GameObject[] gos, GameObject[] deleteGOs, bool disableRendererInSource)
    {
        foreach (var go in gos ?? new GameObject[0])
        {
            objectsInCombined.Add(go);
            if (disableRendererInSource)
            {
                foreach (var r in go.GetComponents<Renderer>())
                {
                    r.enabled = false;
                }
            }
        }
        foreach (var go in deleteGOs ?? new GameObject[0])
        {
            objectsInCombined.Remove(go);
        }
        baked = false;
        return true;
    }

    public void Apply(System.Action uv2GenerationMethod)
    {
        baked = true;
    }
}
