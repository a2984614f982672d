using System.IO;

public static class FileUtil
{
    /// <summary>
    /// Deletes the folder with all it holds; a folder that is not there is left alone.
    /// </summary>
    public static void DeleteDir(string path)
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }
}
