// AddInDorveLia (002): the names its load job gives (tests/Shared/LoadTests.cs).
static class Part
{
    public const string FirstLayer = "LAYER HT-PIPEINFO 7\n", LastLayer = "LAYER HT-EXCAVATION 41\n", Style = "STYLE 通用 (宋体|SimSun)\n";
    public const string StyleName = "通用", InfoBlock = "配管情報", PathSymbol = "HIPF_PATH", PathTail = "\\\\";
    public const string AboutClose = "ButtonClose";
}
