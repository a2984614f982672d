using XLua;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;


// Soldier is able to be batched after Synthesize,use this script go to MB3_MeshBaker's component
[LuaCallCSharp(XLua.GenFlag.No)]
public class FightMBSkinMesh : MonoBehaviour
{

    /// <summary>
    /// Static, so BakerSkinMesh uses the baker of the last instance that ran Awake. It is null
    /// until then.
    /// </summary>
    private static MB3_MeshBaker meshbaker = null;

    void Awake()
    {
        //Attention!!!!! Awake() only call if gameObject active.
        meshbaker = gameObject.GetComponent<MB3_MeshBaker>();
    }

    /// <summary>
    /// Soldier is able do be batched after Synthesize
    /// </summary>
    public static void BakerSkinMesh(GameObject go)
    {
        List<GameObject> tmpDeleteOjb = new List<GameObject>();
        SkinnedMeshRenderer[] meshRenderer = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < meshRenderer.Length; i++)
        {
            // Renderers are picked when their parent's name contains "soldier" in any case. Each
            // renderer must have a parent.
            if (meshRenderer[i].transform.parent.name.ToLower().Contains("soldier"))
            {
                tmpDeleteOjb.Add(meshRenderer[i].gameObject);
            }
        }
        GameObject[] tmpAddObj = tmpDeleteOjb.ToArray();

        // Adds the soldier meshes to the baker, and Apply then rebuilds the combined mesh.
        meshbaker.AddDeleteGameObjects(tmpAddObj, null, true);
        meshbaker.Apply(null);
    }
}
