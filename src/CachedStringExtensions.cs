/// <summary>
/// Adds an FF string extension that forwards the string and its argument b to DB.Format.
/// </summary>
public static class CachedStringExtensions
{
    public static string FF(this string a, string b)
    {
        return DB.Format(a, b);
    }
}
