/*
 * Static wrappers around Physics.Raycast for Lua callers; the masked overload gets its own name,
 * RaycastMask, so each variant is called distinctly.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class PhysicsExtend
{
    public PhysicsExtend()
    {
    }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        return Physics.Raycast(ray, out hitInfo);
    }

    public static bool RaycastMask(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        return Physics.Raycast(ray, out hitInfo, maxDistance,layerMask);
    }
}
