// Test helper: a drawing file loaded the way the host loads one, from a part's example drawing (found from the test's
// folder up to the repository root) or from text the test writes.
using System;
using System.IO;
using AcadStandIn;

public static class ExampleDrawing
{
    public static string Text(string relPath)
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "DorveLia.sln"))) dir = Path.GetDirectoryName(dir);
        return File.ReadAllText(Path.Combine(dir, relPath));
    }
    // Writes the drawing to a temp file and opens it in a fresh host session; returns the file's path.
    public static string Open(string drawing)
    {
        // GetTempFileName creates the file. It is not deleted here.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, drawing);
        Host.Reset(path);
        return path;
    }
    /// <summary>
    /// The extra text goes after the drawing's text, so it adds records to the drawing.
    /// </summary>
    public static string Load(string relPath, string extra = "") => Open(Text(relPath) + extra);
}
