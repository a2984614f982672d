/// <summary>
/// Carries a Lua value's name, type name, string form and isValue flag.
/// </summary>
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class LuaValueInfo
{
    public string name;
    public string valueType;
    public string valueStr;
    public bool isValue = false;

    public LuaValueInfo()
    {

    }
}
