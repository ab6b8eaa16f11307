/// <summary>
/// Opens the file at path as a text reader; the caller must dispose it.
/// </summary>
public static class DataLoader
{
    public static StreamReader LoadStream(string path)
    {
        return System.IO.File.OpenText(path);
    }
}
