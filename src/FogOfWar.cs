/*
 * Keeps a square alpha mask texture on this object's mesh material that hides map tiles until they
 * are opened. On enable it takes a material instance and creates the texture. resetFogOfWar must
 * then run to allocate the CPU-side colour buffer and fill it opaque, because the painting methods
 * index that buffer. setFogOfWarAlpha takes a point relative to this object, clears a block of
 * texels around it and shades its edges from a list of neighbour states. Changes reach the GPU
 * only when applyTexture is called, and updateFogOfWarData hands the layer's position and scale to
 * the shader.
 */
using System.Collections.Generic;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class FogOfWar : MonoBehaviour
{
    public int fogOfWarTextureSize = 512;     // 迷雾纹理大小
    Material m_fogMat;
    Texture2D m_fogOfWarTexture;
    /// <summary>
    /// CPU copy of every texel in row-major order, index = row * width + column. It is kept in step
    /// with the texture so the current alpha of a texel can be read back.
    /// </summary>
    Color32[] m_fogOfWarColorBuffer;

    Transform[] m_terrainTransArray = null;

    void OnEnable()
    {
        // Reading .material gives this renderer its own material instance, which is why OnDestroy
        // destroys it.
        m_fogMat = GetComponent<MeshRenderer>().material;
        updateFogOfWarTexture();
    }

    void OnDisable()
    {
        // OnEnable creates a new texture, so after re-enabling, resetFogOfWar has to run again to
        // fill it.
        if (m_fogOfWarTexture != null)
        {
            Destroy(m_fogOfWarTexture);
            m_fogOfWarTexture = null;
        }
    }

    void OnDestroy()
    {
        if (m_fogMat != null)
        {
            Destroy(m_fogMat);
            m_fogMat = null;
        }
    }

    // 更新迷雾纹理数据
    void updateFogOfWarTexture()
    {
        // 生成纹理
        int texSize = getScaledSize(fogOfWarTextureSize, 1);
        m_fogOfWarTexture = new Texture2D(
                texSize, texSize, TextureFormat.ARGB32, false);
        m_fogOfWarTexture.filterMode = FilterMode.Bilinear;
        m_fogOfWarTexture.wrapMode = TextureWrapMode.Clamp;

        // 设置Shader
        m_fogMat.SetTexture("_MainTex", m_fogOfWarTexture);
    }

    // 把尺寸调整为4的倍数
    int getScaledSize(int size, float factor)
    {
        // Example: 513 with factor 1 becomes 128 after dividing by 4 and returns 512. An input of
        // 3 becomes 0, is clamped to 1 and returns 4, so the result is never below 4.
        size = (int) (size / factor);
        size /= 4;
        if (size < 1)
        {
            size = 1;
        }
        return size * 4;
    }

    // 更新迷雾数据参数
    public void updateFogOfWarData()
    {
        if (m_fogMat != null)
        {
            // 设置shader参数
            Vector3 mPos = transform.position;
            // The y scale is sent as the z extent, the same axis setFogOfWarAlpha divides z
            // offsets by.
            m_fogMat.SetVector("_FogOfWarData", new Vector4(
                    mPos.x
                    , mPos.z 
                    , transform.localScale.x
                    , transform.localScale.y
                    ));
        }
    }
        
    public void setTerrainTransArray(Transform[] terrainTransArray)
    {
        m_terrainTransArray = terrainTransArray;
    }

    public void setFogOfWarAlpha(float tx, float tz, LinkedList<string[]> roundOpenArray, float fogNewAlpha)
    {
        if(m_fogOfWarTexture == null){
            return;
        }

        // Turns the offset into a 0..1 texture coordinate with the layer centred on its position.
        // For example, scale 256 and offset 64 give 0.75, which is column 384 on a 512 texture.
        // Points off the layer are ignored.
        tx = (tx/transform.localScale.x) + 0.5f;
        if(tx < 0f || tx >= 1f){
            return;
        }

        tz = (tz/transform.localScale.y) + 0.5f;
        if (tz < 0f || tz >= 1f)
        {
            return;
        }

        float newWidth = 1;
        int m_fogOfWarTexture_width = m_fogOfWarTexture.width;
        int m_fogOfWarTexture_height = m_fogOfWarTexture.height;

        int cx = (int)(tx * m_fogOfWarTexture_width);
        int cy = (int)(tz * m_fogOfWarTexture_height);
        // 贴图上的index
        int index = cy * m_fogOfWarTexture_width + cx;

        byte targetAlphaValue = (byte)(fogNewAlpha * 255);
        // 计算新的alpha值
        Color32 oldColor = m_fogOfWarColorBuffer[index];

        // When the centre texel already has the target alpha, nothing is redrawn and the neighbour
        // list is left unconsumed.
        if (targetAlphaValue != oldColor.a)
        {
            float size = newWidth/transform.localScale.y;
            // Texels per world unit, used as the half-width of the opened block. A 512 texture on
            // a layer scaled 256 gives newV = 2, so the interior cleared below is 3 by 3 texels.
            int newV = Mathf.FloorToInt(m_fogOfWarTexture_height * size);  // 新宽度的整数属性

            int maxR = m_fogOfWarTexture_height - 1;
            int maxC = m_fogOfWarTexture_width - 1;

            int r, cs, minC, maxCb;

            int left = cx - newV;
            int right = cx + newV;
            int bottom = cy - newV;
            int top = cy + newV;

            // 设置中间部分
            for (r = bottom + 1; r <= top - 1; ++r)
            {
                if (r >= 0 && r <= maxR)
                {
                    for (cs = left + 1; cs <= right - 1; ++cs)
                    {
                        if (cs >= 0 && cs <= maxC)
                        {
                            setTexturePixel(cs, r, 0);
                        }
                    }
                }
            }
                
            string[] roundOpen = null;
            // Consumes the caller's list front to back and leaves it empty. Each entry is a side
            // name plus "1" for an open neighbour (alpha 0) or anything else for a closed one
            // (alpha 170). Edge lines include the corners, so a later entry overwrites corners an
            // earlier one set.
            while (roundOpenArray.Count > 0)
            {
                roundOpen = roundOpenArray.First.Value;
                if (roundOpen[0] == "left" || roundOpen[0] == "right")
                {
                    int col = roundOpen[0] == "left" ? left : right;
                    minC = bottom;
                    maxCb = top;

                    for (r = minC; r <= maxCb; ++r)
                    {
                        cs = col;
                        if (r >= 0 && r <= maxR && cs >= 0 && cs <= maxC)
                        {
                            byte alphaValue;
                            if (roundOpen[1] == "1")
                            {
                                alphaValue = 0;
                            }
                            else
                            {
                                alphaValue = 170;
                            }
                            setTexturePixel(cs, r, alphaValue);
                        }
                    }
                }
                else if (roundOpen[0] == "bottom" || roundOpen[0] == "top")
                {
                    // A "bottom" entry paints the top row (cy + newV), and a "top" entry paints
                    // the bottom row.
                    int row = roundOpen[0] == "bottom" ? top : bottom;
                    minC = left;
                    maxCb = right;

                    for (cs = minC; cs <= maxCb; ++cs)
                    {
                        r = row;
                        if (r >= 0 && r <= maxR && cs >= 0 && cs <= maxC)
                        {
                            byte alphaValue = 255;
                            if (roundOpen[1] == "1")
                            {
                                alphaValue = 0;
                            }
                            else
                            {
                                alphaValue = 170;
                            }

                            setTexturePixel(cs, r, alphaValue);
                        }
                    }
                }

                roundOpenArray.RemoveFirst();
            }
        }
    }

    /// <summary>
    /// Changes only alpha and keeps the buffered RGB, writing both the buffer and the texture. Row
    /// and column must already lie inside the texture.
    /// </summary>
    void setTexturePixel(int c, int r, byte alphaValue)
    {
        int index = r * m_fogOfWarTexture.width + c;
        Color32 tempColor = m_fogOfWarColorBuffer[index];
        // 只设置alpha为GPU需要的值
        tempColor.a = alphaValue;
        // 把改动的颜色数据保存到缓存数组中
        m_fogOfWarColorBuffer[index] = tempColor;		
        // 设置像素为新的颜色
        m_fogOfWarTexture.SetPixel(c, r, tempColor);
    }

    public void applyTexture()
    {
        // Uploads pending SetPixel changes without regenerating mipmaps; the texture was created
        // without any.
        m_fogOfWarTexture.Apply(false);
    }

    // 重置地图迷雾区域
    public void resetFogOfWar(string[] areaCodeArray = null)
    {
        if (m_fogOfWarTexture == null)
        {
            return;
        }

        int textureHeight = m_fogOfWarTexture.height;
        int textureWidth = m_fogOfWarTexture.width;
        int totalSize = textureHeight * textureWidth;
        if (m_fogOfWarColorBuffer == null || m_fogOfWarColorBuffer.Length != totalSize)
        {
            m_fogOfWarColorBuffer = new Color32[totalSize];	// 空间换时间存储数组
        }

        Color32 opaqueColor = new Color32(255, 255, 255, 255);
        for (int i = 0; i < totalSize; i++)
        {
            m_fogOfWarColorBuffer[i] = opaqueColor;	
        }
        m_fogOfWarTexture.SetPixels32(m_fogOfWarColorBuffer);
        m_fogOfWarTexture.Apply(false);
        updateFogOfWarData();
    }

    /// <summary>
    /// Classifies a terrain by its side of this layer: 1 when lower in both x and z, 2 when higher
    /// in x only, 3 when higher in z only, 4 when higher in both. Equal coordinates count as
    /// higher.
    /// </summary>
    private byte getRealIndex(Transform terrainTrans)
    {
        byte realIndex;
        Vector3 myPos = transform.position;
        if (terrainTrans.transform.position.x < myPos.x)
        {
            if (terrainTrans.transform.position.z < myPos.z)
            {
                realIndex = 1;
            }
            else
            {
                realIndex = 3;
            }
        }
        else
        {
            if (terrainTrans.transform.position.z < myPos.z)
            {
                realIndex = 2;
            }
            else
            {
                realIndex = 4;
            }
        }

        return realIndex;
    }
}
