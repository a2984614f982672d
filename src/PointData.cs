/*
 * Serializable data for one wave area: its center, its facing as Euler angles, and its rotation.
 * CenterX and CenterZ are stored apart from CenterPoint and are not derived from it, so whoever
 * writes the data sets both.
 */
using UnityEngine;

[System.Serializable]
public class PointData
{
    [SerializeField]
    private float _x;

    [SerializeField]
    private float _z;
    
    [SerializeField]
    public Vector3 Direction = Vector3.zero;

    [SerializeField]
    public Quaternion Quater = Quaternion.identity;

    [SerializeField]
    public Vector3 CenterPoint = Vector3.zero;


    public float RotY
    {
        // RotY is the y component of Direction, which is the yaw.
        get { return Direction.y; }
        set { Direction.y = value; }
    }

    public float CenterX
    {
        get { return _x; }
        set { _x = value; }
    }

    public float CenterZ
    {
        get { return _z; }
        set { _z = value; }
    }
}
