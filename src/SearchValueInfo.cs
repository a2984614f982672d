/// <summary>
/// Pairs an object value and its key with a LuaValueInfo description.
/// </summary>
public class SearchValueInfo
{
    public object value;
    public string key;
    public LuaValueInfo luaValueInfo;
    public SearchValueInfo() { }
}
