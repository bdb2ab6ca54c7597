public static class ShareFunctions
{
    /// <summary>
    /// The folder of the share pictures, ending in "/".
    /// </summary>
    public static string GetImageFolder()
    {
        return "Share/";
    }
}
