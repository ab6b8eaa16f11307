/*
 * Loads sprite textures from Data/sprites on first request and caches them by Spr id, decoding PNG
 * directly and .qoi.gz files by decompressing and QOI-decoding them. Ids whose file is absent are
 * remembered, so later requests return null without touching the disk. Outlined variants are built
 * from the cached base texture and cached separately. Preload fills the same cache ahead of time
 * from a list of paths.
 */
using System.IO.Compression;
using Microsoft.Xna.Framework.Graphics;
using QoiSharp;

public static class SpriteLoader
{
    public static Dictionary<Spr, Texture2D> textures = new();
    public static Dictionary<Spr, Texture2D> texturesOutlined = new();
    public static HashSet<Spr> missingTextures = new();
    public static HashSet<Spr> missingTexturesWarn = new();

    public static Texture2D Get(Spr id, bool okIfMissing = false)
    {
        if (textures.TryGetValue(id, out var t))
            return t;

        // A known-missing id returns null at once; the file is not checked again.
        if (missingTextures.Contains(id))
            return null;

        var tt = LoadFileToTex(GetFullPath(SpriteMapping.mapping[id].pathWithExt));
        if (tt != null)
            return textures[id] = tt;

        // Add returns false for an id already recorded, so only the first miss can log. If that
        // first call passed okIfMissing, later calls never warn.
        if (missingTextures.Add(id))
        {
            if (!okIfMissing)
            {
                Log.Line($"Missing sprite: {id}");
                missingTexturesWarn.Add(id);
            }
        }
        return null;
    }

    static string GetFullPath(string path)
    {
        return "Data/sprites/" + path;
    }

    /// <summary>
    /// Returns null when the file is absent. The stream is disposed once decoding has finished.
    /// </summary>
    static Texture2D? LoadFileToTex(string path)
    {
        if (!System.IO.File.Exists(path))
            return null;
        using var fs = System.IO.File.OpenRead(path);
        return LoadPngOrQoiGz(path, fs);
    }

    private static Texture2D LoadPngOrQoiGz(string fullPath, Stream fs)
    {
        double t0 = Mutil.NowMs();
        // The format is chosen only by the .qoi.gz suffix; anything else goes to
        // Texture2D.FromStream.
        var t = fullPath.EndsWith(".qoi.gz") ? DecodeQoiGz(fs) : Texture2D.FromStream(MG.inst.GraphicsDevice, fs);
        double t1 = Mutil.NowMs();
        if (t1 - t0 > 10)
        {
            Log.Line($"Loaded large texture, {fullPath}, in {t1 - t0:n2}ms");
        }
        return t;
    }

    private static Texture2D DecodeQoiGz(Stream fs)
    {
        using var gz = new GZipStream(fs, CompressionMode.Decompress);

        //Decompress the stream and decode its contents as a QOI image

        using var ms = new MemoryStream();
        gz.CopyTo(ms);
        QoiSharp.QoiImage qoiTexture = QoiDecoder.Decode(ms.ToArray());

        //Create an empty 2D texture and set the data to put in the texture

        Texture2D monoTexture = new Texture2D(MG.inst.GraphicsDevice, qoiTexture.Width, qoiTexture.Height);
        monoTexture.SetData(qoiTexture.Data);
        return monoTexture;
    }

    public static Texture2D GetOutlined(Spr id, bool okIfMissing = false)
    {
        if (texturesOutlined.TryGetValue(id, out var t))
            return t;
        var tt = Get(id, okIfMissing);
        // A null base texture returns null without caching, so the outline is attempted again on
        // the next call.
        if (tt == null)
            return null;
        return texturesOutlined[id] = SpriteUtil.MakeOutline(tt);
    }

    public static void Preload(List<KeyValuePair<Spr, SpritePath>> filesToLoad)
    {
        double t0 = Mutil.NowMs();
        // preload serially to avoid fragmenting data across cpu cores (hopefully)
        foreach (var kvp in filesToLoad)
        {
            if (!textures.ContainsKey(kvp.Key))
            {
                // Missing files are neither added nor recorded in missingTextures, so Get will
                // look for them again later.
                var tt = LoadFileToTex(GetFullPath(kvp.Value.pathWithExt));
                if (tt != null)
                    textures.Add(kvp.Key, tt);
            }
        }
        // The pixel total counts every cached texture, not only those loaded by this call.
        Log.Line($"Preloaded {filesToLoad.Count} sprites, {textures.Values.Sum(v => v.Width * v.Height)} total pixels, in {Mutil.NowMs() - t0:n2}ms");
    }
}
