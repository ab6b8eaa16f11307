/*
 * Keeps a list of named State slots that Save writes and LoadOrNew reads through Storage under one
 * fixed JSON file name.
 */
using System.Collections.Generic;

public class NamedState
{
    public string name;
    public State state;
}

public class DebugSaves
{
    public List<NamedState> slots = new List<NamedState>();
    private const string fileName = "DebugSaves.json";
    public void Save() => Storage.Save(this, fileName);
    public static DebugSaves LoadOrNew() => Storage.LoadOrNew<DebugSaves>(fileName, true);
}
