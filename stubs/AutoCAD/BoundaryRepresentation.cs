// Stand-in for AutoCAD: Autodesk.AutoCAD.BoundaryRepresentation; DorveLia only imports the namespace.
namespace Autodesk.AutoCAD.BoundaryRepresentation
{
    internal static class Placeholder { }
}
