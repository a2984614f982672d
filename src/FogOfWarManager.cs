/*
 * Decides which world tiles are revealed and drives a FogOfWar layer to draw them. setfogData
 * merges server bitfields keyed by string into a dictionary. refresh scans a 15 by 15 tile window.
 * For each tile whose server bit is set but whose local bit is still clear, it marks the tile and
 * asks the layer to clear it, flagging each of the four neighbours open or closed. resetFogOfWar
 * clears the local bits and re-centres and refills the layer; it must run before refresh so the
 * layer's buffer exists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Text;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class FogOfWarManager : MonoBehaviour
{
    const int WORLD_TILE_Z_NUM = 15;                // 瓦片地图纵向数量
    const int WORLD_TILE_X_NUM = 15;                // 瓦片地图横向数量
    const int WORLD_TERRAIN_SIZE = 128;             // 地形大小（128*128）        
    const int WORLD_TERRAIN_HALF_SIZE = 64;         // 地形坐标大小（64*64）
    const int WORLD_WIDTH = 960;               // 世界地图大小
    const int WORLD_HEIGHT = 960;               // 世界地图大小
    const int TILE_SIZE = 2;                    // 瓦片大小

    private FogOfWar m_fogOfWar;
    Transform[] m_terrainTransArray;  // 地形Transform集合

    /// <summary>
    /// Tile offsets matched by index to m_roundKeyArray: left is x-1, right x+1, top z+1 and bottom
    /// z-1.
    /// </summary>
    int[,] m_roundIndexArray;

    Dictionary<string, long> m_fogDataMap; // 地图迷雾数据（基于服务器数据）
    /// <summary>
    /// Indexed [area, row]. Bit n of a row marks column n as already drawn, so refresh does not
    /// redraw that tile.
    /// </summary>
    long[,] m_fogOpenDataArray;            // 已开启迷雾打开数据 1=开启；0=关闭 
    LinkedList<string[]> m_roundOpenArray;
    string[] m_roundKeyArray;

    void OnEnable()
    {
        m_fogDataMap = new Dictionary<string, long>();
        m_fogOpenDataArray = new long[4, WORLD_TERRAIN_HALF_SIZE]; // 4个区域 128*128 = 16384 象素格子
        m_roundIndexArray = new int[,] { { -1, 0 }, { 1, 0 }, { 0, 1 }, { 0, -1 } };
        m_roundOpenArray = new LinkedList<string[]>();
        m_roundKeyArray = new string[]{ "left", "right", "top", "bottom" };

        if (m_fogOfWar == null)
        {
            // Needs a child named FogOfWarLayer. Children terrain_1 to terrain_4 fill slots 0 to
            // 3, and resetFogOfWar reads all four slots, so each of them must exist.
            m_fogOfWar = transform.Find("FogOfWarLayer").gameObject.AddComponent<FogOfWar>();
        }

        m_terrainTransArray = new Transform[4];
        Transform tf;
        StringBuilder strBuilder = new StringBuilder();
        for(int i = 1; i <= 4; i++){
            strBuilder.Length = 0;
            strBuilder.Append("terrain_").Append(i);
            tf = transform.Find(strBuilder.ToString());
            m_terrainTransArray[i - 1] = tf;
        }
        m_fogOfWar.setTerrainTransArray(m_terrainTransArray);
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        m_fogDataMap.Clear();
        m_fogOfWar = null;
    }

    public void setfogData(string str)
    {
        MistData mistData = JsonUtility.FromJson<MistData>(str);

        // 开始解压迷雾数据，然后处理为数据集
        List<MistDataEntry> mistDataEntryList = mistData.data;
        // Later entries with the same key overwrite earlier ones, both within one call and across
        // calls.
        foreach (MistDataEntry item in mistDataEntryList)
        {
            if (m_fogDataMap.ContainsKey(item.k))
            {
                m_fogDataMap[item.k] = item.v;
            }
            else
            {
                m_fogDataMap.Add(item.k, item.v);
            }
        }
    }

    public void refresh(int screenTx, int screenTz){
        int screenHalfSize = 7;
        int bufferScreenWidth = screenHalfSize;
        int bufferScreenHeight = screenHalfSize;
        // 当前屏幕坐标
        // 开始矩阵迭代，获取周边区域格子
        int tx, tz, aeraCode, aeraIndex;
        byte cellX, cellZ;
        long cellV;
        for (int tempZ = -bufferScreenHeight; tempZ <= bufferScreenHeight; ++tempZ)
        {
            for (int tempX = -bufferScreenWidth; tempX <= bufferScreenWidth; ++tempX)
            {
                tx = screenTx + tempX;
                tz = screenTz + tempZ;

                if (tx < 0 || tz < 0 || tx > WORLD_WIDTH - 1 || tz > WORLD_HEIGHT - 1)
                {
                    continue;
                }

                // Example: tile (130, 70) sits at 2 and 70 within its 128 block, giving area 3
                // (index 2), column 2 and row 6. Because both steps use modulo, tiles 128 apart
                // share an area and a bit.
                aeraCode = getAeraCode(tx, tz);
                aeraIndex = aeraCode - 1;

                cellX = Convert.ToByte(tx % WORLD_TERRAIN_HALF_SIZE);
                cellZ = Convert.ToByte(tz % WORLD_TERRAIN_HALF_SIZE);

                cellV = m_fogOpenDataArray[aeraIndex, cellZ];

                if (Util.getIntegerBit(cellV, cellX) == 1)
                {
                    continue;
                }

                if (getIsOpenFog(tx, tz))
                {
                    m_fogOpenDataArray[aeraIndex, cellZ] = Util.setIntegerBit(cellV, cellX, true);
                    // Open neighbours go to the front of the list and closed ones to the back. The
                    // layer therefore paints closed edges last, and their 170 alpha wins at shared
                    // corners.
                    m_roundOpenArray.Clear();
                    for (int i = 0; i < 4; i++)
                    {
                        if (getIsOpenFog(tx + m_roundIndexArray[i, 0], tz + m_roundIndexArray[i, 1]))
                        {
                            m_roundOpenArray.AddFirst(new string[] { m_roundKeyArray[i], "1" });
                        }
                        else
                        {
                            m_roundOpenArray.AddLast(new string[] { m_roundKeyArray[i], "0" });
                        }
                    }

                    setAlpha(aeraIndex, tx, tz, m_roundOpenArray, 0);
                }
            }
        }

        // One upload per refresh, after all tiles are painted.
        m_fogOfWar.applyTexture();
    }

    bool getIsOpenFog(int tx, int tz)
    {
        // Each server value covers 64 consecutive values of tx * 10000 + tz. For example, tile (3,
        // 5) gives 30005, key 468 and bit 53. The division is already integer, so Floor leaves it
        // unchanged, and missing keys read as closed.
        int single = tx * 10000 + tz;
        int fogOfWarValueKey = (int)Mathf.Floor(single / WORLD_TERRAIN_HALF_SIZE);
        if (m_fogDataMap.ContainsKey(fogOfWarValueKey.ToString()))
        {
            long fogOfWarValue = m_fogDataMap[fogOfWarValueKey.ToString()];
            int bit = single % WORLD_TERRAIN_HALF_SIZE;
            ulong bitValue = WorldUtil.R_Shift(fogOfWarValue, bit);
            return (bitValue == 1);
        }
        return false;
    }

    void setAlpha(int index, float tx, float tz, LinkedList<string[]> roundOpenArray, int value){
        // Tiles are 2 units wide with z growing negative, so tile (10, 4) centres at x 21, z -9.
        // The offset from the layer's position is what setFogOfWarAlpha expects.
        float baseW = TILE_SIZE * tx + 1;
        float baseH = -TILE_SIZE * tz - 1;
        float xAxisDist = baseW - m_fogOfWar.transform.position.x;    // 横轴距离(主角当前位置与terrain之间的距离)
        float zAxisDist = baseH - m_fogOfWar.transform.position.z;    // 纵轴距离(主角当前位置与terrain之间的距离)

        m_fogOfWar.setFogOfWarAlpha(xAxisDist, zAxisDist, roundOpenArray, value);
    } 

    Vector3 getXzByTxz(int tx, int tz){
        return new Vector3(tx * TILE_SIZE, 0, -tz * TILE_SIZE);
    }

    // 获取世界地图格子所在地图的区域的编码
    int getAeraCode(int tx, int tz)
    {
        // Returns 1 for the low-x, low-z 64-tile quadrant of a 128-tile block, 2 for high x, 3 for
        // high z and 4 for both.
        float tempX = tx % WORLD_TERRAIN_SIZE;
        float tempZ = tz % WORLD_TERRAIN_SIZE;

        int xIndex = 0;
        if (tempX >= WORLD_TERRAIN_HALF_SIZE)
        {
            xIndex = 1;
        }

        int zIndex = 0;
        if (tempZ >= WORLD_TERRAIN_HALF_SIZE)
        {
            zIndex = 1;
        }

        tempZ = 0;
        for (; tempZ < 2; ++tempZ)
        {
            tempX = 0;
            for (; tempX < 2; ++tempX)
            {
                if (xIndex == tempX && zIndex == tempZ)
                {
                    return Convert.ToInt32(tempZ * 2 + tempX + 1);
                }
            }
        }
        return -1;
    }

    // 重置地图迷雾区域
    public void resetFogOfWar(string areaCodeStr)
    {
        // 重置地图迷雾 =============================================================
        DateTime time = DateTime.Now;

        string[] areaCodeArray = areaCodeStr.Split(',');
        int upperBound;

        // 重置已开启迷雾区域的数据
        for (int j = 0; j < 4; j++)
        {
            for (int c = 0; c < WORLD_TERRAIN_HALF_SIZE; ++c)
            {
                if (m_fogOpenDataArray[j, c] != 0)
                {
                    m_fogOpenDataArray[j, c] = 0;
                }
            }
        }

        float maxW = 0;
        float maxH = 0;
        upperBound = 4;
        // Places the layer at the largest x and the largest z among the four terrains, each taken
        // independently.
        for(int i = 0; i < upperBound; ++i){
            Transform tr = m_terrainTransArray[i];
            if(i == 0){
                maxW = tr.position.x;
                maxH = tr.position.z;
            }else{
                if(tr.position.x > maxW){
                    maxW = tr.position.x;
                }

                if(tr.position.z > maxH){
                    maxH = tr.position.z;
                }
            }
        }

        // 给遮罩纹理一个主角的初始值！
        m_fogOfWar.transform.position = new Vector3(maxW, 0, maxH);
        m_fogOfWar.resetFogOfWar(areaCodeArray);

        // Logs the elapsed reset time in milliseconds.
        double ms = (DateTime.Now - time).TotalMilliseconds;
        Debug.Log("重置时间：" + ms + " ms");
    }
}
