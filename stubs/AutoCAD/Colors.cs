// Stand-in for AutoCAD: Autodesk.AutoCAD.Colors, written from DorveLia's callers.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195,
        None = 200,
    }

    public sealed class Color
    {
        private Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(colorMethod, colorIndex);
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public override bool Equals(object obj) => obj is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex;
        public override int GetHashCode() => ((int)ColorMethod << 16) ^ ColorIndex;
        public override string ToString() => ColorIndex.ToString();
    }
}
