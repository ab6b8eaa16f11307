/// <summary>
/// Uses reflection over Spr's static fields of type Spr to map each id to its SpritePath, then
/// reverses that map by extensionless path. A field without the attribute, or two identical paths,
/// throws during static initialization.
/// </summary>
public static class SpriteMapping
{
    public static Dictionary<Spr, SpritePath> mapping = typeof(Spr)
        .GetFields()
        .Where(f => f.FieldType == typeof(Spr))
        .ToDictionary(f => (Spr)f.GetValue(null)!, f => (SpritePath)f.GetCustomAttributes(typeof(SpritePath), false)[0]);

    public static Dictionary<string, Spr> strToId = mapping.ToDictionary(kv => kv.Value.path, kv => kv.Key);
}

[AttributeUsage(AttributeTargets.Field)]
public class SpritePath : Attribute
{
    public string pathWithExt;
    public string path;
    public SpritePath(string pathWithExt)
    {
        this.pathWithExt = pathWithExt;
        // Keeps only the text before the first dot, so "a/b.png" becomes "a/b"; a dot inside a
        // folder name would cut the path short.
        this.path = pathWithExt.Split(".")[0];
    }
}
