/*
 * Restores baked lightmaps saved on a prefab. Awake rebuilds the scene's lightmap array from the
 * serialized color and direction textures, then sets each stored renderer's lightmap index and
 * scale/offset. Because of ExecuteInEditMode, this also runs when the object loads in the editor.
 * Each run replaces LightmapSettings.lightmaps as a whole, so the last instance to wake decides
 * the scene's lightmaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
[ExecuteInEditMode]
public class PrefabLightmapData : MonoBehaviour
{
    /// <summary>
    /// One entry per renderer: which entry of the rebuilt lightmap array it uses, plus its atlas
    /// scale and offset.
    /// </summary>
    [Serializable]
    struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [Serializable]
    struct Texture2D_Remap
    {
        public int originalLightmapIndex;
        public Texture2D originalLightmap;
        public Texture2D lightmap0;
        public Texture2D lightmap1;
    }
    static List<Texture2D_Remap> sceneLightmaps = new List<Texture2D_Remap>();

    [SerializeField]
    RendererInfo[] m_RendererInfo;
    [SerializeField]
    Texture2D[] m_Lightmaps;
    [SerializeField]
    Texture2D[] m_Lightmaps2;

    private const string LIGHTMAP_RESOURCE_PATH = "Assets/Resources/Lightmap/BattleScene/mapsTex/";

    void Awake()
    {
        ApplyLightmaps(m_RendererInfo, m_Lightmaps, m_Lightmaps2);
    }

    /// <summary>
    /// Nothing changes when there is no renderer info. lightmaps2 is read in the same loop as
    /// lightmaps, so it needs at least as many entries. Entry i takes its color texture from the
    /// first array and its direction texture from the second.
    /// </summary>
    static void ApplyLightmaps(RendererInfo[] rendererInfo, Texture2D[] lightmaps, Texture2D[] lightmaps2)
    {
        int current_Lightmap_Size = 0;

        if (rendererInfo == null || rendererInfo.Length == 0)
        {
            return;
        }

        // store current lightmaps into loadedLightmaps
        current_Lightmap_Size = lightmaps.Length   ;

        int[] arrayOffsetIndex;
        LightmapData[] loadedLightmaps = new LightmapData[current_Lightmap_Size];
        // The index table maps each entry to itself (0, 1, 2, ...), so a renderer saved with index
        // 2 gets index 2 in the new array.
        arrayOffsetIndex = new int[current_Lightmap_Size];
        for (int i = 0; i < current_Lightmap_Size; i++)
        {
            LightmapData temp = new LightmapData();
            temp.lightmapColor = lightmaps[i];
            temp.lightmapDir = lightmaps2[i];

            loadedLightmaps[i] = temp;
            arrayOffsetIndex[i] = i;
        }

        // Ok, now that we have the remap index array, we can dump it into the renderers
        ApplyRendererInfo(rendererInfo, arrayOffsetIndex);

        // And assign the lightmaps
        LightmapSettings.lightmaps = loadedLightmaps;
    }

    /// <summary>
    /// Every renderer's saved lightmapIndex must fall inside the rebuilt array, because it is used
    /// to index arrayOffsetIndex.
    /// </summary>
    static void ApplyRendererInfo(RendererInfo[] infos, int[] arrayOffsetIndex)
    {
        for (int i = 0; i < infos.Length; i++)
        {
            var info = infos[i];
            info.renderer.lightmapIndex = arrayOffsetIndex[info.lightmapIndex];
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }
}
