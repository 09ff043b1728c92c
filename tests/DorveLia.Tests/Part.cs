// DorveLia (001): the names its load job gives (tests/Shared/LoadTests.cs).
static class Part
{
    /// <summary>
    /// Records and names as the load job writes them; LoadTests compares against these texts.
    /// </summary>
    public const string FirstLayer = "LAYER d排管 7\n", LastLayer = "LAYER 绿化-line 41\n", Style = "STYLE SJFonts @宋体\n";
    public const string StyleName = "SJFonts", InfoBlock = "TDPIPEINFO", PathSymbol = "FontPath", PathTail = "\\\\shx";
    public const string AboutClose = "cancelButton";
}
