/*
 * Holds the center and facing of three wave areas and answers static queries about them for
 * movement code, keyed by 1-based wave numbers. Every static method reads the instance stored in
 * Awake, so one must be awake before any of them is called. OnDrawGizmos fills the area data from
 * children named 1, 2 and 3. The queries convert world points into an area's frame, decide whether
 * the move to a wave is straight, and sample a curved path between waves.
 */
using XLua;
using System.Collections.Generic;
using UnityEngine;

[LuaCallCSharp(XLua.GenFlag.No)]
public class FightScenePoint : MonoBehaviour
{
    private static FightScenePoint _Inst = null;

    /// <summary>
    /// 有三个波即三个点，这个数组记录其坐标与朝向角度
    /// </summary>
    [SerializeField]
    PointData[] AllData = new PointData[3];

    [Header("我方英雄移动到第二波所需时间")]
    public float Time_1_2 = 2;

    [Header("我方英雄移动到第三波所需时间")]
    public float Time_2_3 = 4;

    void Awake()
    {
        _Inst = this;
    }

    public static bool GetCurPointVec(int Num, ref float x, ref float z)
    {
        // Wave numbers are 1-based; an out-of-range number returns true and leaves x and z
        // untouched.
        Num -= 1;

        if (Num < 0 || Num >= _Inst.AllData.Length)
            return true;

        var Data = _Inst.AllData[Num];
        x = Data.CenterX;
        z = Data.CenterZ;

        // The result is also true when the center lies within 0.1 of the origin.
        return Data.CenterPoint.magnitude < 0.1f;
    }

    public static bool GetCurQua(int Num, ref float x, ref float y, ref float z, ref float w)
    {
        Num -= 1;

        if (Num < 0 || Num >= _Inst.AllData.Length)
            return true;

        var Data = _Inst.AllData[Num];

        x = Data.Quater.x;
        y = Data.Quater.y;
        z = Data.Quater.z;
        w = Data.Quater.w;

        // Quaternion.Equals compares components exactly, so only an exact identity returns true.
        return Data.Quater.Equals(Quaternion.identity);
    }

    /// <summary>
    /// 获取当波区域X距离
    /// </summary>
    /// <param name="Num"></param>
    /// <param name="CurVec"></param>
    /// <param name="TargetVec"></param>
    /// <returns></returns>
    public static float GetFightXdis(int Num, Vector3 CurVec, Vector3 TargetVec)
    {
        Num -= 1;

        if (Num < 0 || Num >= _Inst.AllData.Length)
        {
            Debug.LogError("Error");
            return 0;
        }

        var Data = _Inst.AllData[Num];

        Vector3 newCurVec = WorldToFightPoint(CurVec, Data.CenterPoint, Data.Quater);
        Vector3 newTargetVec = WorldToFightPoint(TargetVec, Data.CenterPoint, Data.Quater);

        // For example, center (10,0,0) with identity rotation, current (12,0,5) and target
        // (9,0,-1) give local x values of 2 and -1, so the result is 3.
        return Mathf.Abs(newCurVec.x - newTargetVec.x);
    }

    /// <summary>
    ///  世界坐标转战斗区域坐标
    /// </summary>
    /// <param name="worldPoint"></param>
    /// <param name="CenterPoint"></param>
    /// <param name="qua"></param>
    /// <returns></returns>
    private static Vector3 WorldToFightPoint(Vector3 worldPoint, Vector3 CenterPoint, Quaternion qua)
    {
        // The point is first taken relative to the center and then the area's rotation is undone,
        // so x runs along the area's own x axis.
        return Quaternion.Inverse(qua) * (worldPoint - CenterPoint);
    }

    /// <summary>
    /// 获取当波区域角度
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    public static float GetCurPointAngleY(int Num)
    {
        Num -= 1;

        if (Num < 0 || Num >= _Inst.AllData.Length)
        {
            Debug.LogError("Error");
            return 0;
        }

        var Data = _Inst.AllData[Num];

        return Data.RotY;
    }

    /// <summary>
    /// 获取当波区域四元数
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    public static Quaternion GetCurQuaternion(int Num)
    {
        Num -= 1;

        if (Num < 0 || Num >= _Inst.AllData.Length)
        {
            Debug.LogError("Error");
            return Quaternion.identity;
        }

        var Data = _Inst.AllData[Num];

        return Data.Quater;
    }

    /// <summary>
    /// 我方英雄移动到下一波耗费时间
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    public static float GetMoveNeedTime(int Num)
    {
        // Wave 1 and any unknown number use 2 seconds.
        if (Num == 1)
            return 2;
        else if (Num == 2)
            return _Inst.Time_1_2;
        else if (Num == 3)
            return _Inst.Time_2_3;

        return 2;
    }

    public static bool GetisLineMove(int NextNum)
    {
        NextNum -= 1;

        // The check also needs the previous wave, so NextNum must be 2 or more; an out-of-range
        // number counts as a straight move.
        if (NextNum < 1 || NextNum >= _Inst.AllData.Length)
            return true;

        var Data1 = _Inst.AllData[NextNum];
        var Data2 = _Inst.AllData[NextNum - 1];

        // The move is straight only if the two centers' z values are within 0.3 of each other and
        // their rotations match exactly.
        if(Mathf.Abs(Data1.CenterPoint.z - Data2.CenterPoint.z) < 0.3f && Data1.Quater.Equals(Data2.Quater))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 移动至每波预留位置
    /// </summary>
    /// <param name="NextNum"></param>
    /// <returns></returns>
    public static List<Vector3> GetMoveToNextPointlist(int NextNum, Vector3 CurVec, Vector3 TargetVec)
    {
        float t = 0;

        if (GetisLineMove(NextNum))
        {
            List<Vector3> vecTemp = new List<Vector3>();
            vecTemp.Add(TargetVec);
            return vecTemp;
        }

        Vector3 bezierPoint = Vector3.zero;
        // These indices are in range, because a false from GetisLineMove means NextNum lies
        // between 2 and the array length.
        var dataFir = _Inst.AllData[NextNum - 2];
        var dataSec = _Inst.AllData[NextNum - 1];

        // The control point sets the curve's corner. If the next center is below z -3, the control
        // point is at the target's x and the current z. If the previous center is below z -3, it
        // is the reverse. Otherwise it is the midpoint of the two centers.
        if (dataSec.CenterPoint.z < -3)
        {
            bezierPoint.x = TargetVec.x;
            bezierPoint.z = CurVec.z;
        }
        else if (dataFir.CenterPoint.z < -3)
        {
            bezierPoint.x = CurVec.x;
            bezierPoint.z = TargetVec.z;
        }
        else
        {
            bezierPoint.x = (dataFir.CenterPoint.x + dataSec.CenterPoint.x) / 2;
            bezierPoint.z = (dataFir.CenterPoint.z + dataSec.CenterPoint.z) / 2;
        }
        
        List<Vector3> vec2List = new List<Vector3>();
        // Samples t = 1, 0.75, 0.5 and 0.25, so the target comes first and the point nearest the
        // current position comes last; t = 0 is left out. At t = 0.5 each point is 0.25 current +
        // 0.5 control + 0.25 target, and every point has y 0.
        for (int i = 4; i > 0; --i)
        {
            t = i * 0.25f;

            Vector3 v2 = Vector3.zero;

            v2.x = (1 - t) * (1 - t) * CurVec.x + 2 * t * (1 - t) * bezierPoint.x + t * t * TargetVec.x;
            v2.z = (1 - t) * (1 - t) * CurVec.z + 2 * t * (1 - t) * bezierPoint.z + t * t * TargetVec.z;

            vec2List.Add(v2);
        }

        return vec2List;
    }

    void OnDrawGizmos()
    {
        if (this.enabled == false)
            return;

        // 保持父节点的居中性
        transform.position = Vector3.zero;

        // Only children named 1 to 3 are read; if a child is missing, its entry keeps its previous
        // values.
        for(int i = 0; i < 3; ++i)
        {
            //标记1,2,3三个坐标点
            var childTrans = transform.Find((i+1).ToString());
            if(childTrans)
            {
                // Unity strips objects tagged EditorOnly from builds.
                childTrans.tag = "EditorOnly";

                var vec = childTrans.position;
                vec.y = 0;
                childTrans.position = vec;

                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere(vec, 0.3F);

                AllData[i].CenterX = vec.x;
                AllData[i].CenterZ = vec.z;
                AllData[i].CenterPoint = vec;

                var eu = childTrans.localEulerAngles;
                eu.x = 0;
                eu.z = 0;
                childTrans.localEulerAngles = eu;
                // Only yaw is kept, so Direction and Quater describe a flat facing.
                AllData[i].Direction = childTrans.localEulerAngles;
                AllData[i].Quater = childTrans.rotation;

                // The marker line points along the child's local negative x axis.
                var dir = childTrans.rotation * Quaternion.Euler(new Vector3(0, -90, 0)) * Vector3.forward;
                Gizmos.DrawLine(vec + dir * 0.2f, vec + dir * 2);
                Gizmos.DrawWireSphere(vec + dir * 2, 0.1F);
            }
        }
    }
}
