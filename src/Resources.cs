using App.Export;

/// <summary>
/// Hidden strings under their older name; forwards to StringTable.
/// </summary>
public static class Resources
{
    public static string sj(int key)
    {
        return StringTable.Get(key);
    }

    public static string GetString(int key)
    {
        return StringTable.Get(key);
    }
}
