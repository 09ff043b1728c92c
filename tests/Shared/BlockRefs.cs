// Test helper: the block references of the host's drawing, by name or by name and position, and their attributes' text.
using System.Linq;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

public static class BlockRefs
{
    public static BlockReference[] Blocks(string name) =>
        Host.Database.ModelSpaceEntities.OfType<BlockReference>().Where(b => b.Name == name).ToArray();
    public static BlockReference At(string name, double x, double y) =>
        Blocks(name).Single(b => b.Position.DistanceTo(new Point3d(x, y, 0)) < 1e-6);
    public static string Att(BlockReference b, string tag) =>
        b.AttributeCollection.Cast<ObjectId>().Select(i => (AttributeReference)i.GetObject(OpenMode.ForRead)).Single(a => a.Tag == tag).TextString;
    public static string Att(Database db, string handle, string tag) => Att((BlockReference)db.GetObjectIdByHandle(handle).GetObject(OpenMode.ForRead), tag);
}
