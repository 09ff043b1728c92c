// Stand-in for AutoCAD: the Autodesk.AutoCAD.DatabaseServices entities DorveLia uses (polyline, line, circle, text,
// attributes, block references with dynamic properties, tables), written from DorveLia's callers. Curves are straight
// segments between vertices (bulges are kept but not drawn as arcs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcEx = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public int ColorIndex { get; set; } = 256;
        public Color Color
        {
            get => ColorIndex == 256 ? Color.FromColorIndex(ColorMethod.ByLayer, 256) : ColorIndex == 0 ? Color.FromColorIndex(ColorMethod.ByBlock, 0) : Color.FromColorIndex(ColorMethod.ByAci, (short)ColorIndex);
            set => ColorIndex = value.ColorMethod == ColorMethod.ByLayer ? 256 : value.ColorMethod == ColorMethod.ByBlock ? 0 : value.ColorIndex;
        }
        /// <summary>
        /// Only the layer and the colour are reset here (the layer to the database's current layer,
        /// or "0" when there is no database), whereas AutoCAD also applies the database's current
        /// linetype, lineweight and other defaults.
        /// </summary>
        public void SetDatabaseDefaults() { Layer = Database?.Clayer ?? "0"; ColorIndex = 256; }
        public virtual void TransformBy(Matrix3d transform) { }
        // The ActiveX object (only GetBoundingBox is offered, for Utls.ZoomToEntity's late-bound call).
        public object AcadObject => new AcadEntity(this);
        /// <summary>
        /// An entity with no geometry throws with status eInvalidInput here (the message names
        /// eInvalidExtents), whereas AutoCAD reports the status eInvalidExtents itself.
        /// </summary>
        public Extents3d GeometricExtents => Bounds ?? throw new AcEx(ErrorStatus.eInvalidInput, "eInvalidExtents");
        public override Extents3d? Bounds => Extents3d.Of(Outline.SelectMany(s => s).Concat(Marks));
        public string DxfName => DxfNameOf(GetType());
        internal static string DxfNameOf(Type t) =>
            t == typeof(Polyline) ? "LWPOLYLINE" : t == typeof(BlockReference) ? "INSERT" : t == typeof(Table) ? "ACAD_TABLE" :
            t == typeof(DBText) ? "TEXT" : t == typeof(AttributeDefinition) ? "ATTDEF" : t == typeof(AttributeReference) ? "ATTRIB" :
            t.Name.ToUpperInvariant();
        // Segment intersections (OnBothOperands; the stand-in does not extend).
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            foreach (var a in Outline) foreach (var b in entityPointer.Outline)
                    for (int i = 1; i < a.Length; i++) for (int j = 1; j < b.Length; j++)
                            if (Geo.SegSeg(a[i - 1], a[i], b[j - 1], b[j], out var pt, out _, out _) && !points.Cast<Point3d>().Any(q => q.DistanceTo(pt) < 1e-9))
                                points.Add(pt);
        }
        // Geometry that selection meets: point chains (segments) and marks (insertion points).
        internal virtual IEnumerable<Point3d[]> Outline => Enumerable.Empty<Point3d[]>();
        internal virtual IEnumerable<Point3d> Marks => Enumerable.Empty<Point3d>();
        internal static Point3d T(Point3d p, Matrix3d m) => p.TransformBy(m);
        // Angle of the X axis and the scale along it after a transform applied at point p.
        internal static (double ang, double scale) AxisAfter(Point3d p, double ang, Matrix3d m)
        {
            var v = T(p + new Vector3d(Math.Cos(ang), Math.Sin(ang), 0), m) - T(p, m);
            return (Math.Atan2(v.Y, v.X), v.Length);
        }
    }

    public sealed class AcadEntity
    {
        readonly Entity e;
        internal AcadEntity(Entity e) { this.e = e; }
        public string Handle => e.Handle.ToString();
        public void GetBoundingBox(ref object MinPoint, ref object MaxPoint)
        {
            var b = e.GeometricExtents;
            MinPoint = b.MinPoint.ToArray(); MaxPoint = b.MaxPoint.ToArray();
        }
    }

    // ---------- curves ----------
    public abstract class Curve : Entity
    {
        // Points closer than this to a curve are on it (GetDistAtPoint); a distance this far beyond the ends still counts.
        public static double OnCurveTolerance = 1e-6;
        internal abstract List<Point3d> Path { get; }
        internal override IEnumerable<Point3d[]> Outline { get { yield return Path.ToArray(); } }
        public virtual Point3d StartPoint { get => Path[0]; set { } }
        public virtual Point3d EndPoint { get => Path[Path.Count - 1]; set { } }
        public virtual bool Closed { get => false; set { } }
        public double GetLength() { var p = Path; double s = 0; for (int i = 1; i < p.Count; i++) s += p[i - 1].DistanceTo(p[i]); return s; }
        public Point3d GetPointAtDist(double dist)
        {
            var p = Path; double len = GetLength();
            if (p.Count == 0 || dist < -OnCurveTolerance || dist > len + OnCurveTolerance) throw new AcEx(ErrorStatus.eInvalidInput);
            for (int i = 1; i < p.Count; i++)
            {
                double l = p[i - 1].DistanceTo(p[i]);
                if (dist <= l || i == p.Count - 1) { double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, dist / l)); return Lerp(p[i - 1], p[i], t); }
                dist -= l;
            }
            return p[0];
        }
        public double GetDistAtPoint(Point3d point)
        {
            var (q, d, _) = Closest(point);
            if (q.DistanceTo(point) > OnCurveTolerance) throw new AcEx(ErrorStatus.eInvalidInput);
            return d;
        }
        /// <summary>
        /// The extend argument is ignored: the closest point is always on the drawn segments,
        /// whereas AutoCAD extends the curve when extend is true.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d point, bool extend) => Closest(point).pt;
        internal (Point3d pt, double dist, double par) Closest(Point3d x)
        {
            var p = Path; if (p.Count == 1) return (p[0], 0, 0);
            Point3d best = p[0]; double bd = double.MaxValue, bdist = 0, bpar = 0, run = 0;
            for (int i = 1; i < p.Count; i++)
            {
                var a = p[i - 1]; var v = p[i] - a; double l2 = v.DotProduct(v), l = Math.Sqrt(l2);
                double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, (x - a).DotProduct(v) / l2));
                var q = a + v * t; double d = q.DistanceTo(x);
                if (d < bd - 1e-12) { bd = d; best = q; bdist = run + l * t; bpar = i - 1 + t; }
                run += l;
            }
            return (best, bdist, bpar);
        }
        internal static Point3d Lerp(Point3d a, Point3d b, double t) => new Point3d(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
    }

    public class Polyline : Curve
    {
        internal struct Vtx { public Point2d P; public double Bulge, SW, EW; }
        internal List<Vtx> V = new List<Vtx>();
        bool closed;
        public Polyline() { }
        public override bool Closed { get => closed; set => closed = value; }
        public double Elevation { get; set; }
        public int NumberOfVertices => V.Count;
        public double Length => GetLength();
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            if (index < 0 || index > V.Count) throw new AcEx(ErrorStatus.eInvalidIndex);
            V.Insert(index, new Vtx { P = pt, Bulge = bulge, SW = startWidth, EW = endWidth });
        }
        public Point3d GetPoint3dAt(int index) { Check(index); return new Point3d(V[index].P.X, V[index].P.Y, Elevation); }
        public void SetPointAt(int index, Point2d pt) { Check(index); var v = V[index]; v.P = pt; V[index] = v; }
        void Check(int i) { if (i < 0 || i >= V.Count) throw new AcEx(ErrorStatus.eInvalidIndex); }
        internal override List<Point3d> Path
        {
            get
            {
                var l = V.Select(v => new Point3d(v.P.X, v.P.Y, Elevation)).ToList();
                if (closed && l.Count > 1) l.Add(l[0]);
                return l;
            }
        }
        public override Point3d StartPoint { get => V.Count == 0 ? Point3d.Origin : GetPoint3dAt(0); set { if (V.Count > 0) SetPointAt(0, new Point2d(value.X, value.Y)); } }
        public override Point3d EndPoint { get => V.Count == 0 ? Point3d.Origin : closed ? GetPoint3dAt(0) : GetPoint3dAt(V.Count - 1); set { if (V.Count > 0) SetPointAt(V.Count - 1, new Point2d(value.X, value.Y)); } }
        /// <summary>
        /// Only vertex X and Y are transformed: Elevation, bulges and widths stay as they were, so
        /// a move along Z or a mirror leaves them unchanged, unlike AutoCAD, which updates the
        /// elevation and flips bulge signs on a mirror.
        /// </summary>
        public override void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < V.Count; i++) { var v = V[i]; var p = T(new Point3d(v.P.X, v.P.Y, Elevation), m); v.P = new Point2d(p.X, p.Y); V[i] = v; }
        }
        protected override void CloneParts() => V = V.ToList();
    }

    public class Line : Curve
    {
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { StartPoint = pointer1; EndPoint = pointer2; }
        Point3d s, e;
        public override Point3d StartPoint { get => s; set => s = value; }
        public override Point3d EndPoint { get => e; set => e = value; }
        public double Length => s.DistanceTo(e);
        internal override List<Point3d> Path => new List<Point3d> { s, e };
        public override void TransformBy(Matrix3d m) { s = T(s, m); e = T(e, m); }
    }

    public class Circle : Curve
    {
        public Circle() { }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        // Drawn as a 72-gon for selection and intersections.
        internal override List<Point3d> Path => Enumerable.Range(0, 73).Select(i => Center + new Vector3d(Radius * Math.Cos(i * Math.PI / 36), Radius * Math.Sin(i * Math.PI / 36), 0)).ToList();
        public override Extents3d? Bounds => new Extents3d(Center - new Vector3d(Radius, Radius, 0), Center + new Vector3d(Radius, Radius, 0));
        public override void TransformBy(Matrix3d m) { var (_, sc) = AxisAfter(Center, 0, m); Center = T(Center, m); Radius *= sc; }
    }

    // ---------- text and attributes ----------
    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public string TextString { get; set; } = "";
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public ObjectId TextStyleId { get; set; }
        public string TextStyleName => (TextStyleId.Obj as TextStyleTableRecord)?.Name ?? "Standard";
        public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        /// <summary>
        /// The text box is estimated as 0.8 times Height per character (times WidthFactor), not
        /// measured from the font as AutoCAD's extents are.
        /// </summary>
        internal override IEnumerable<Point3d> Marks
        {
            get
            {
                var r = IsDefaultAlignment ? Position : AlignmentPoint;
                double w = Height * 0.8 * WidthFactor * (TextString ?? "").Length, h = Height;
                double dx = HorizontalMode == TextHorizontalMode.TextLeft ? 0 : HorizontalMode == TextHorizontalMode.TextRight ? -w : -w / 2;
                double dy = VerticalMode == TextVerticalMode.TextTop ? -h : VerticalMode == TextVerticalMode.TextVerticalMid ? -h / 2 : 0;
                double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
                foreach (var (x, y) in new[] { (dx, dy), (dx + w, dy), (dx + w, dy + h), (dx, dy + h) })
                    yield return new Point3d(r.X + x * c - y * s, r.Y + x * s + y * c, r.Z);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var (ang, sc) = AxisAfter(Position, Rotation, m);
            Position = T(Position, m); AlignmentPoint = T(AlignmentPoint, m); Rotation = ang < 0 ? ang + 2 * Math.PI : ang; Height *= sc;
        }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool LockPositionInBlock { get; set; }
    }

    public class AttributeReference : DBText
    {
        string tag = "";
        public string Tag { get => tag; set => tag = (value ?? "").ToUpperInvariant(); }
        public bool LockPositionInBlock { get; set; }
        public void SetAttributeFromBlock(AttributeDefinition attDef, Matrix3d blockTransform)
        {
            Tag = attDef.Tag; TextString = attDef.TextString; Height = attDef.Height; Rotation = attDef.Rotation;
            Position = attDef.Position; AlignmentPoint = attDef.AlignmentPoint; HorizontalMode = attDef.HorizontalMode;
            VerticalMode = attDef.VerticalMode; TextStyleId = attDef.TextStyleId; WidthFactor = attDef.WidthFactor;
            Layer = attDef.Layer; ColorIndex = attDef.ColorIndex; LockPositionInBlock = attDef.LockPositionInBlock;
            TransformBy(blockTransform);
        }
    }

    public class AttributeCollection : RXObject, IEnumerable
    {
        readonly BlockReference owner;
        internal List<AttributeReference> L = new List<AttributeReference>();
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        public int Count => L.Count(a => !a.IsErased);
        public ObjectId this[int index] => L.Where(a => !a.IsErased).ElementAt(index).ObjectId;
        public ObjectId AppendAttribute(AttributeReference attributeToAdd)
        {
            L.Add(attributeToAdd);
            if (owner.Database != null) { owner.Database.Register(attributeToAdd, () => L.Remove(attributeToAdd)); attributeToAdd.OwnerId = owner.ObjectId; }
            return attributeToAdd.ObjectId;
        }
        public IEnumerator GetEnumerator() => L.Where(a => !a.IsErased).Select(a => a.ObjectId).ToList().GetEnumerator();
    }

    // ---------- block references and dynamic properties ----------
    public class DynamicBlockReferenceProperty
    {
        object value;
        internal DynamicBlockReferenceProperty(string name, object v) { PropertyName = name; value = v; }
        public string PropertyName { get; }
        // A value set keeps the type of the definition's default (as AutoCAD keeps the property's type).
        public object Value
        {
            get => value;
            // Only the value's type is checked here; AutoCAD also rejects read-only properties and
            // values outside a property's allowed list.
            set
            {
                if (this.value == null || value == null || this.value is string) this.value = value?.ToString() ?? value;
                else try { this.value = Convert.ChangeType(value, this.value.GetType(), System.Globalization.CultureInfo.InvariantCulture); }
                    catch (System.Exception) { throw new AcEx(ErrorStatus.eInvalidInput); }
            }
        }
        public override string ToString() => PropertyName + "=" + value;
    }

    public class DynamicBlockReferencePropertyCollection : IEnumerable
    {
        internal readonly List<DynamicBlockReferenceProperty> L = new List<DynamicBlockReferenceProperty>();
        public int Count => L.Count;
        public DynamicBlockReferenceProperty this[int index] => L[index];
        public IEnumerator GetEnumerator() => L.GetEnumerator();
    }

    public class BlockReference : Entity
    {
        DynamicBlockReferencePropertyCollection dyn;
        protected BlockReference() { AttributeCollection = new AttributeCollection(this); }
        public BlockReference(Point3d position, ObjectId blockTableRecord) : this() { Position = position; BlockTableRecord = blockTableRecord; }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1, 1, 1);
        public ObjectId BlockTableRecord { get; set; }
        internal BlockTableRecord Def => BlockTableRecord.Obj as BlockTableRecord;
        // One definition per dynamic block in the stand-in (no anonymous copies): Name is the dynamic block's name.
        public virtual string Name => Def?.Name ?? "";
        public bool IsDynamicBlock => Def != null && Def.IsDynamicBlock;
        public ObjectId DynamicBlockTableRecord => BlockTableRecord;
        public AttributeCollection AttributeCollection { get; private set; }
        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection
        {
            get
            {
                dyn = dyn ?? new DynamicBlockReferencePropertyCollection();
                if (Def != null)
                    foreach (var kv in Def.DynamicPropertyDefaults)
                        if (!dyn.L.Any(p => p.PropertyName == kv.Key)) dyn.L.Add(new DynamicBlockReferenceProperty(kv.Key, kv.Value));
                return dyn;
            }
        }
        public Matrix3d BlockTransform
        {
            get
            {
                var o = Def?.Origin ?? Point3d.Origin; var s = ScaleFactors; double c = Math.Cos(Rotation), n = Math.Sin(Rotation);
                double a = s.X * c, b = -s.Y * n, d = s.X * n, e = s.Y * c;
                return new Matrix3d(new[] { a, b, 0, Position.X - (a * o.X + b * o.Y), d, e, 0, Position.Y - (d * o.X + e * o.Y), 0, 0, s.Z, Position.Z - s.Z * o.Z, 0, 0, 0, 1 });
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            var (ang, sc) = AxisAfter(Position, Rotation, m);
            Position = T(Position, m); Rotation = ang < 0 ? ang + 2 * Math.PI : ang;
            if (Math.Abs(sc - 1) > 1e-12) ScaleFactors = new Scale3d(ScaleFactors.X * sc, ScaleFactors.Y * sc, ScaleFactors.Z * sc);
            foreach (var a in AttributeCollection.L) a.TransformBy(m);
        }
        public override void Erase(bool erasing) { base.Erase(erasing); foreach (var a in AttributeCollection.L) a.IsErased = erasing; }
        internal override IEnumerable<DBObject> SubObjects => AttributeCollection.L;
        internal override IEnumerable<Point3d> Marks { get { yield return Position; } }
        internal override IEnumerable<Point3d[]> Outline
        {
            get
            {
                if (Def == null) yield break;
                var m = BlockTransform;
                foreach (var ent in Def.LiveEntities.Where(x => !(x is AttributeDefinition)))
                {
                    foreach (var o in ent.Outline) yield return o.Select(p => T(p, m)).ToArray();
                    var mk = ent.Marks.Select(p => T(p, m)).ToArray();
                    if (mk.Length > 1) yield return mk.Concat(new[] { mk[0] }).ToArray();
                }
            }
        }
        public override Extents3d? Bounds => Extents3d.Of(Outline.SelectMany(s => s).Concat(Marks).Concat(AttributeCollection.L.Where(a => !a.IsErased).SelectMany(a => a.Marks)));
        protected override void CloneParts()
        {
            var old = AttributeCollection; AttributeCollection = new AttributeCollection(this);
            foreach (var a in old.L) AttributeCollection.L.Add((AttributeReference)a.Clone());
            if (dyn != null) { var d = new DynamicBlockReferencePropertyCollection(); foreach (var p in dyn.L) d.L.Add(new DynamicBlockReferenceProperty(p.PropertyName, p.Value)); dyn = d; }
        }
    }

    // ---------- tables ----------
    public enum CellAlignment { TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9 }

    public class CellContent
    {
        public string TextString { get; set; } = "";
        public double TextHeight { get; set; }
        public string Formula { get; set; }
    }

    public sealed class CellContentsCollection : IEnumerable<CellContent>
    {
        internal readonly List<CellContent> L = new List<CellContent>();
        public CellContent Add() { var c = new CellContent(); L.Add(c); return c; }
        public CellContent this[int index] => L[index];
        public int Count => L.Count;
        public void Clear() => L.Clear();
        public IEnumerator<CellContent> GetEnumerator() => L.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => L.GetEnumerator();
    }

    internal class CellData { public CellContentsCollection Contents = new CellContentsCollection(); public CellAlignment? Alignment; public Color Color; }

    public class CellRange
    {
        internal readonly Table T; internal readonly int R0, C0, R1, C1;
        internal CellRange(Table t, int r0, int c0, int r1, int c1) { T = t; R0 = r0; C0 = c0; R1 = r1; C1 = c1; }
        public Cell this[int row, int column] => T.CellAt(row, column);
        int BottomRow => Math.Min(R1, T.Heights.Count - 1); int RightColumn => Math.Min(C1, T.Widths.Count - 1);
        IEnumerable<CellData> Data() { for (int r = R0; r <= BottomRow; r++) for (int c = C0; c <= RightColumn; c++) yield return T.Data[r][c]; }
        public CellAlignment? Alignment { get => Data().FirstOrDefault()?.Alignment; set { foreach (var d in Data()) d.Alignment = value; } }
        public Color ContentColor { get => Data().FirstOrDefault()?.Color; set { foreach (var d in Data()) d.Color = value; } }
    }

    public sealed class Cell : CellRange
    {
        internal Cell(Table t, int r, int c) : base(t, r, c, r, c) { }
        CellData D => T.Data[R0][C0];
        public CellContentsCollection Contents => D.Contents;
        public string TextString
        {
            get => string.Concat(D.Contents.L.Select(c => c.Formula ?? c.TextString));
            set { if (D.Contents.Count == 0) D.Contents.Add(); D.Contents[0].TextString = value ?? ""; D.Contents[0].Formula = null; }
        }
    }

    public sealed class Row : CellRange
    {
        internal Row(Table t, int r) : base(t, r, 0, r, int.MaxValue) { }
        public double Height { get => T.Heights[R0]; set => T.Heights[R0] = value; }
    }
    public sealed class Column : CellRange
    {
        internal Column(Table t, int c) : base(t, 0, c, int.MaxValue, c) { }
        public double Width { get => T.Widths[C0]; set => T.Widths[C0] = value; }
    }
    public sealed class RowsCollection : IEnumerable<Row>
    {
        readonly Table t; internal RowsCollection(Table t) { this.t = t; }
        public Row this[int index] => index >= 0 && index < t.Heights.Count ? new Row(t, index) : throw new AcEx(ErrorStatus.eInvalidIndex);
        public int Count => t.Heights.Count;
        public IEnumerator<Row> GetEnumerator() => Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public sealed class ColumnsCollection : IEnumerable<Column>
    {
        readonly Table t; internal ColumnsCollection(Table t) { this.t = t; }
        public Column this[int index] => index >= 0 && index < t.Widths.Count ? new Column(t, index) : throw new AcEx(ErrorStatus.eInvalidIndex);
        public int Count => t.Widths.Count;
        public IEnumerator<Column> GetEnumerator() => Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // A new table has one row and one column; Position is its top-left corner and rows run downwards.
    public class Table : BlockReference
    {
        internal List<double> Heights = new List<double> { 1 };
        internal List<double> Widths = new List<double> { 1 };
        internal List<List<CellData>> Data = new List<List<CellData>> { new List<CellData> { new CellData() } };
        public Table() { }
        /// <summary>
        /// A fixed name is returned here, whereas an AutoCAD table reports its own anonymous block
        /// name, which has a number after *T.
        /// </summary>
        public override string Name => "*T";
        public ObjectId TableStyle { get; set; }
        public CellRange Cells => new CellRange(this, 0, 0, int.MaxValue, int.MaxValue);
        public RowsCollection Rows => new RowsCollection(this);
        public ColumnsCollection Columns => new ColumnsCollection(this);
        public int NumRows => Heights.Count;
        public int NumColumns => Widths.Count;
        public double Height => Heights.Sum();
        public double Width => Widths.Sum();
        internal Cell CellAt(int r, int c) => r >= 0 && r < Heights.Count && c >= 0 && c < Widths.Count ? new Cell(this, r, c) : throw new AcEx(ErrorStatus.eInvalidIndex);
        public void InsertRows(int row, double height, int rows)
        {
            if (row < 0 || row > Heights.Count) throw new AcEx(ErrorStatus.eInvalidIndex);
            for (int i = 0; i < rows; i++) { Heights.Insert(row, height); Data.Insert(row, Widths.Select(_ => new CellData()).ToList()); }
        }
        public void InsertColumns(int col, double width, int columns)
        {
            if (col < 0 || col > Widths.Count) throw new AcEx(ErrorStatus.eInvalidIndex);
            for (int i = 0; i < columns; i++) { Widths.Insert(col, width); foreach (var r in Data) r.Insert(col, new CellData()); }
        }
        /// <summary>
        /// These range checks are left to List.RemoveRange, so a bad row or count throws
        /// ArgumentException here, not AutoCAD's exception.
        /// </summary>
        public void DeleteRows(int row, int rows) { Heights.RemoveRange(row, rows); Data.RemoveRange(row, rows); }
        public void DeleteColumns(int col, int columns) { Widths.RemoveRange(col, columns); foreach (var r in Data) r.RemoveRange(col, columns); }
        public void SetSize(int rows, int columns)
        {
            while (Heights.Count < rows) InsertRows(Heights.Count, Heights.LastOrDefault() is double h && h > 0 ? h : 1, 1);
            while (Widths.Count < columns) InsertColumns(Widths.Count, Widths.LastOrDefault() is double w && w > 0 ? w : 1, 1);
            if (Heights.Count > rows) DeleteRows(rows, Heights.Count - rows);
            if (Widths.Count > columns) DeleteColumns(columns, Widths.Count - columns);
        }
        /// <summary>
        /// The empty body leaves row heights exactly as set, whereas AutoCAD recomputes the layout
        /// and can make rows taller to fit their text.
        /// </summary>
        public void GenerateLayout() { }
        internal override IEnumerable<Point3d> Marks
        {
            get { var p = Position; yield return p; yield return new Point3d(p.X + Width, p.Y - Height, p.Z); }
        }
        internal override IEnumerable<Point3d[]> Outline
        {
            get { var p = Position; double w = Width, h = Height; yield return new[] { p, new Point3d(p.X + w, p.Y, p.Z), new Point3d(p.X + w, p.Y - h, p.Z), new Point3d(p.X, p.Y - h, p.Z), p }; }
        }
        public override Extents3d? Bounds => Extents3d.Of(Marks);
        /// <summary>
        /// Only Position is moved: the rotation and scale in the transform are dropped, whereas
        /// AutoCAD rotates and scales the table.
        /// </summary>
        public override void TransformBy(Matrix3d m) => Position = T(Position, m);
        protected override void CloneParts()
        {
            Heights = Heights.ToList(); Widths = Widths.ToList();
            Data = Data.Select(r => r.Select(d => { var n = new CellData { Alignment = d.Alignment, Color = d.Color }; foreach (var c in d.Contents) { var x = n.Contents.Add(); x.TextString = c.TextString; x.TextHeight = c.TextHeight; x.Formula = c.Formula; } return n; }).ToList()).ToList();
        }
    }

    // Segment geometry shared by curves and selection.
    internal static class Geo
    {
        public static bool SegSeg(Point3d a, Point3d b, Point3d c, Point3d d, out Point3d p, out double t, out double u)
        {
            p = default; t = u = 0;
            double rx = b.X - a.X, ry = b.Y - a.Y, sx = d.X - c.X, sy = d.Y - c.Y, den = rx * sy - ry * sx;
            double scale = Math.Max(1e-12, Math.Sqrt((rx * rx + ry * ry) * (sx * sx + sy * sy)));
            if (Math.Abs(den) <= 1e-12 * scale)
            {
                // Parallel: a degenerate segment (a point) meets the other if it lies on it.
                if (rx == 0 && ry == 0) { var (q, tt) = OnSeg(a, c, d); if (q < 1e-9) { p = a; u = tt; return true; } }
                else if (sx == 0 && sy == 0) { var (q, tt) = OnSeg(c, a, b); if (q < 1e-9) { p = c; t = tt; return true; } }
                return false;
            }
            t = ((c.X - a.X) * sy - (c.Y - a.Y) * sx) / den;
            u = ((c.X - a.X) * ry - (c.Y - a.Y) * rx) / den;
            const double e = 1e-9;
            if (t < -e || t > 1 + e || u < -e || u > 1 + e) return false;
            t = Math.Max(0, Math.Min(1, t)); u = Math.Max(0, Math.Min(1, u));
            p = new Point3d(a.X + rx * t, a.Y + ry * t, a.Z + (b.Z - a.Z) * t);
            return true;
        }
        // Distance of p from segment ab, and the parameter of its foot.
        public static (double dist, double t) OnSeg(Point3d p, Point3d a, Point3d b)
        {
            double vx = b.X - a.X, vy = b.Y - a.Y, l2 = vx * vx + vy * vy;
            double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * vx + (p.Y - a.Y) * vy) / l2));
            double qx = a.X + vx * t - p.X, qy = a.Y + vy * t - p.Y;
            return (Math.Sqrt(qx * qx + qy * qy), t);
        }
    }
}
