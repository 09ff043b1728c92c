// Stand-in for AutoCAD: Autodesk.AutoCAD.GraphicsInterface, written from DorveLia's callers.
namespace Autodesk.AutoCAD.GraphicsInterface
{
    public struct FontDescriptor
    {
        public FontDescriptor(string typeface, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeface; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily;
        }
        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public int CharacterSet { get; }
        public int PitchAndFamily { get; }
    }

    public abstract class Drawable : Autodesk.AutoCAD.Runtime.RXObject
    {
        public virtual Autodesk.AutoCAD.DatabaseServices.Extents3d? Bounds => null;
    }
}
