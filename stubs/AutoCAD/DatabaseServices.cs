// Stand-in for AutoCAD: Autodesk.AutoCAD.DatabaseServices core (database, ids, handles, transactions, symbol tables,
// dictionaries, result buffers), written from DorveLia's callers. The database lives in memory; DrawingFile.cs reads
// and writes it as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using AcEx = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
    public enum DxfCode
    {
        Operator = -4, Start = 0, Text = 1, BlockName = 2, Handle = 5, LayerName = 8,
        ExtendedDataAsciiString = 1000,
    }
    public enum LispDataType
    {
        None = 5000, Double = 5001, Point2d = 5002, Int16 = 5003, Angle = 5004, Text = 5005, ObjectId = 5006,
        SelectionSet = 5007, Orientation = 5008, Point3d = 5009, Int32 = 5010, Void = 5014, ListBegin = 5016,
        ListEnd = 5017, DottedPair = 5018, Nil = 5019, T_atom = 5021,
    }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum BlockScaling { Any = 0, Uniform = 1 }
    public enum UnitsValue { Undefined = 0, Inches = 1, Feet = 2, Millimeters = 4, Meters = 6 }
    public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
        public static bool operator ==(Handle a, Handle b) => a.Value == b.Value;
        public static bool operator !=(Handle a, Handle b) => a.Value != b.Value;
        public override bool Equals(object o) => o is Handle h && h.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public static Handle Parse(string hex) => new Handle(long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
    }

    // An ObjectId wraps the in-memory object itself.
    public struct ObjectId
    {
        internal readonly DBObject Obj;
        internal ObjectId(DBObject o) { Obj = o; }
        public static ObjectId Null => new ObjectId();
        public bool IsNull => Obj == null;
        public bool IsErased => Obj != null && Obj.IsErased;
        public Handle Handle => Obj?.Handle ?? new Handle(0);
        public Database Database => Obj?.Database;
        public long OldIdPtr => Obj?.SerialNo ?? 0;
        /// <summary>
        /// The open mode is ignored here, and so are open and close states: the same in-memory
        /// object comes back for ForRead and ForWrite, and changing an object got ForRead succeeds,
        /// where AutoCAD throws eNotOpenForWrite. Transaction.GetObject passes through to this
        /// call, so the same holds there.
        /// </summary>
        public DBObject GetObject(OpenMode mode) => GetObject(mode, false);
        public DBObject GetObject(OpenMode mode, bool openErased)
        {
            if (Obj == null) throw new AcEx(ErrorStatus.eNullObjectId);
            if (Obj.IsErased && !openErased) throw new AcEx(ErrorStatus.eWasErased);
            return Obj;
        }
        public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.Obj, b.Obj);
        public static bool operator !=(ObjectId a, ObjectId b) => !ReferenceEquals(a.Obj, b.Obj);
        public override bool Equals(object o) => o is ObjectId id && id == this;
        public override int GetHashCode() => Obj == null ? 0 : Obj.SerialNo.GetHashCode();
        public override string ToString() => "(" + OldIdPtr + ")";
    }

    public sealed class ObjectIdCollection : DisposableWrapper, IList, IEnumerable<ObjectId>
    {
        readonly List<ObjectId> l = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { l.AddRange(ids); }
        public int Count => l.Count;
        public ObjectId this[int i] { get => l[i]; set => l[i] = value; }
        public int Add(ObjectId id) { l.Add(id); return l.Count - 1; }
        public void Remove(ObjectId id) => l.Remove(id);
        public void RemoveAt(int i) => l.RemoveAt(i);
        public bool Contains(ObjectId id) => l.Contains(id);
        public int IndexOf(ObjectId id) => l.IndexOf(id);
        public void Clear() => l.Clear();
        public IEnumerator<ObjectId> GetEnumerator() => l.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => l.GetEnumerator();
        object IList.this[int i] { get => l[i]; set => l[i] = (ObjectId)value; }
        int IList.Add(object v) => Add((ObjectId)v);
        bool IList.Contains(object v) => v is ObjectId id && Contains(id);
        int IList.IndexOf(object v) => v is ObjectId id ? IndexOf(id) : -1;
        void IList.Insert(int i, object v) => l.Insert(i, (ObjectId)v);
        void IList.Remove(object v) { if (v is ObjectId id) Remove(id); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        void ICollection.CopyTo(Array a, int i) => ((ICollection)l).CopyTo(a, i);
        object ICollection.SyncRoot => this;
        bool ICollection.IsSynchronized => false;
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode) : this(typeCode, null) { }
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    // UnmanagedObject hands out a small number that names the buffer in a static table; Create(ptr, ..) copies it back.
    // That number is what the native LISP symbol table (native/acedsym.c) stores.
    public sealed class ResultBuffer : DisposableWrapper, IEnumerable
    {
        static readonly Dictionary<long, ResultBuffer> handedOut = new Dictionary<long, ResultBuffer>();
        static long nextPtr = 0x10000;
        readonly List<TypedValue> l = new List<TypedValue>();
        long ptr;
        public ResultBuffer() { }
        public ResultBuffer(params TypedValue[] values) { l.AddRange(values); }
        public void Add(TypedValue v) => l.Add(v);
        public TypedValue[] AsArray() => l.ToArray();
        public IEnumerator GetEnumerator() => l.GetEnumerator();
        public override IntPtr UnmanagedObject
        {
            get
            {
                lock (handedOut) { if (ptr == 0) { ptr = nextPtr += 16; handedOut[ptr] = this; } }
                return new IntPtr(ptr);
            }
        }
        public static ResultBuffer Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            ResultBuffer rb;
            lock (handedOut)
                if (!handedOut.TryGetValue(unmanagedPointer.ToInt64(), out rb)) throw new AcEx(ErrorStatus.eInvalidInput, "Not a ResultBuffer pointer");
            return new ResultBuffer(rb.AsArray());
        }
        public override string ToString() => "(" + string.Join(",", l.Select(v => v.ToString())) + ")";
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddPoint(Point3d p)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z));
        }
        public void AddExtents(Extents3d e) { AddPoint(e.MinPoint); AddPoint(e.MaxPoint); }
        public void TransformBy(Matrix3d m)
        {
            Point3d a = MinPoint, b = MaxPoint; bool first = true;
            for (int i = 0; i < 8; i++)
            {
                var p = new Point3d((i & 1) == 0 ? a.X : b.X, (i & 2) == 0 ? a.Y : b.Y, (i & 4) == 0 ? a.Z : b.Z).TransformBy(m);
                if (first) { MinPoint = MaxPoint = p; first = false; } else AddPoint(p);
            }
        }
        internal static Extents3d? Of(IEnumerable<Point3d> pts)
        {
            Extents3d? e = null;
            foreach (var p in pts) { if (e == null) e = new Extents3d(p, p); else { var x = e.Value; x.AddPoint(p); e = x; } }
            return e;
        }
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }

    public abstract class DBObject : Drawable
    {
        static long serials = 2130000000;
        internal long Serial = System.Threading.Interlocked.Increment(ref serials);
        internal long HandleValue;
        internal long SerialNo => Serial;
        internal ObjectId ExtDict;
        public Database Database { get; internal set; }
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        public Handle Handle => new Handle(HandleValue);
        public ObjectId OwnerId { get; internal set; }
        public bool IsErased { get; internal set; }
        public bool IsNewObject { get; internal set; }
        /// <summary>
        /// Both bodies are empty because this stub tracks no open mode, whereas AutoCAD switches
        /// the object between read and write access.
        /// </summary>
        public void UpgradeOpen() { }
        public void DowngradeOpen() { }
        public void Erase() => Erase(true);
        public virtual void Erase(bool erasing)
        {
            if (Database == null) throw new AcEx(ErrorStatus.eNotApplicable, "eNoDatabase");
            IsErased = erasing;
        }
        public ObjectId ExtensionDictionary => ExtDict;
        public void CreateExtensionDictionary()
        {
            if (!ExtDict.IsNull) return;
            if (Database == null) throw new AcEx(ErrorStatus.eNotApplicable, "eNoDatabase");
            var d = new DBDictionary { OwnerId = ObjectId };
            Database.Register(d);
            ExtDict = d.ObjectId;
        }
        public override object Clone()
        {
            var c = (DBObject)MemberwiseClone();
            c.Serial = System.Threading.Interlocked.Increment(ref serials);
            c.HandleValue = 0; c.Database = null; c.OwnerId = ObjectId.Null; c.IsErased = false; c.ExtDict = ObjectId.Null;
            c.CloneParts();
            return c;
        }
        protected virtual void CloneParts() { }
        // Objects that this one owns and that join the database with it (attributes of a block reference).
        internal virtual IEnumerable<DBObject> SubObjects => Enumerable.Empty<DBObject>();
        public override string ToString() => GetType().Name + " " + Handle;
    }

    public class TableStyle : DBObject { public string Name { get; set; } = "Standard"; }

    public class DBDictionary : DBObject, IEnumerable<KeyValuePair<string, ObjectId>>
    {
        readonly Dictionary<string, ObjectId> d = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public ObjectId SetAt(string key, DBObject obj)
        {
            if (Database == null) throw new AcEx(ErrorStatus.eNotApplicable, "eNoDatabase");
            if (obj.Database == null) Database.Register(obj);
            obj.OwnerId = ObjectId;
            return d[key] = obj.ObjectId;
        }
        public bool Contains(string key) => d.TryGetValue(key, out var id) && !id.IsErased;
        public ObjectId GetAt(string key) => Contains(key) ? d[key] : throw new AcEx(ErrorStatus.eKeyNotFound);
        public void Remove(string key) => d.Remove(key);
        public int Count => d.Count;
        public IEnumerator<KeyValuePair<string, ObjectId>> GetEnumerator() => d.Where(kv => !kv.Value.IsErased).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Xrecord : DBObject { public ResultBuffer Data { get; set; } }

    // ---------- symbol tables ----------
    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; } = "";
    }
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal readonly List<SymbolTableRecord> Records = new List<SymbolTableRecord>();
        SymbolTableRecord Find(string name) => Records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        public bool Has(string key) => Find(key) != null;
        public bool Has(ObjectId id) => !id.IsNull && Records.Contains(id.Obj as SymbolTableRecord) && !id.IsErased;
        public ObjectId this[string key] => Find(key)?.ObjectId ?? throw new AcEx(ErrorStatus.eKeyNotFound, "eKeyNotFound: " + key);
        public ObjectId Add(SymbolTableRecord value)
        {
            if (Database == null) throw new AcEx(ErrorStatus.eNotApplicable, "eNoDatabase");
            if (!string.IsNullOrEmpty(value.Name) && Has(value.Name)) throw new AcEx(ErrorStatus.eDuplicateKey, "eDuplicateRecordName: " + value.Name);
            Records.Add(value);
            value.OwnerId = ObjectId;
            Database.Register(value, () => Records.Remove(value));
            return value.ObjectId;
        }
        public IEnumerator GetEnumerator() => Records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
    }
    public sealed class BlockTable : SymbolTable { }
    public sealed class LayerTable : SymbolTable { }
    public sealed class TextStyleTable : SymbolTable { }
    public sealed class RegAppTable : SymbolTable { }
    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
    }
    public sealed class TextStyleTableRecord : SymbolTableRecord
    {
        public FontDescriptor Font { get; set; }
        public string FileName { get; set; } = "";
    }
    public sealed class RegAppTableRecord : SymbolTableRecord { }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpaceName = "*Model_Space", PaperSpaceName = "*Paper_Space";
        public static string ModelSpace => ModelSpaceName;
        internal readonly List<Entity> Entities = new List<Entity>();
        // The stand-in's dynamic block: its properties with their defaults (the value's type is the property's type).
        public readonly List<KeyValuePair<string, object>> DynamicPropertyDefaults = new List<KeyValuePair<string, object>>();
        public Point3d Origin { get; set; }
        public BlockScaling BlockScaling { get; set; }
        public UnitsValue Units { get; set; }
        public bool Explodable { get; set; } = true;
        public bool IsLayout => Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);
        public bool IsDynamicBlock => DynamicPropertyDefaults.Count > 0;
        public ObjectId AppendEntity(Entity entity)
        {
            if (Database == null) throw new AcEx(ErrorStatus.eNotApplicable, "eNoDatabase");
            if (entity.Database != null) throw new AcEx(ErrorStatus.eNotApplicable, "eAlreadyInDb");
            Entities.Add(entity);
            entity.OwnerId = ObjectId;
            Database.Register(entity, () => Entities.Remove(entity));
            return entity.ObjectId;
        }
        public IEnumerator GetEnumerator() => Entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        public IEnumerable<Entity> LiveEntities => Entities.Where(e => !e.IsErased);
    }

    public abstract class AbstractViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 100;
        public double Width { get; set; } = 160;
        public Point3d Target { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewTwist { get; set; }
    }
    public sealed class ViewTableRecord : AbstractViewTableRecord
    {
        internal ViewTableRecord Copy() => new ViewTableRecord { CenterPoint = CenterPoint, Height = Height, Width = Width, Target = Target, ViewDirection = ViewDirection, ViewTwist = ViewTwist };
    }

    // ---------- transactions ----------
    public class TransactionManager : RXObject
    {
        internal readonly Database Db;
        internal TransactionManager(Database db) { Db = db; }
        public Transaction StartTransaction() { var t = new Transaction(Db); Db.Open.Add(t); return t; }
    }

    // Commit keeps what was done. A transaction disposed without Commit removes the objects that were added to the
    // database while it was open (changes to existing objects stay, as the stand-in keeps no undo).
    public class Transaction : RXObject
    {
        readonly Database db;
        internal readonly List<Action> Undo = new List<Action>();
        bool done;
        internal Transaction(Database db) { this.db = db; }
        public TransactionManager TransactionManager => db.TransactionManager;
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => id.GetObject(mode, openErased);
        /// <summary>
        /// Here the call only sets IsNewObject. Removing the object when the transaction aborts
        /// comes from the undo step that Database.Register records, not from this call, so an
        /// object added to the database with no transaction open stays after an abort.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) => obj.IsNewObject = add;
        public void Commit()
        {
            if (done) throw new AcEx(ErrorStatus.eInvalidOpenState, "eNoActiveTransactions");
            done = true;
            int i = db.Open.IndexOf(this);
            if (i > 0) db.Open[i - 1].Undo.AddRange(Undo);
            Undo.Clear();
            db.Open.Remove(this);
        }
        public void Abort()
        {
            if (done) return;
            done = true;
            for (int i = Undo.Count - 1; i >= 0; i--) Undo[i]();
            Undo.Clear();
            db.Open.Remove(this);
        }
        protected override void Dispose(bool disposing) => Abort();
    }

    // ---------- the database ----------
    public sealed class Database : DisposableWrapper
    {
        internal readonly Dictionary<long, DBObject> ByHandle = new Dictionary<long, DBObject>();
        internal readonly HashSet<long> Reserved = new HashSet<long>();
        internal readonly List<Transaction> Open = new List<Transaction>();
        long seed = 1;
        public BlockTable BlockTable { get; }
        public LayerTable LayerTable { get; }
        public TextStyleTable TextStyleTable { get; }
        public RegAppTable RegAppTable { get; }
        public DBDictionary NamedObjects { get; }
        public BlockTableRecord ModelSpaceRecord { get; }
        public BlockTableRecord PaperSpaceRecord { get; }
        public TransactionManager TransactionManager { get; }
        internal ViewTableRecord View = new ViewTableRecord();

        public Database() : this(null) { }
        internal Database(IEnumerable<long> reservedHandles)
        {
            if (reservedHandles != null) Reserved.UnionWith(reservedHandles);
            TransactionManager = new TransactionManager(this);
            BlockTable = Own(new BlockTable()); LayerTable = Own(new LayerTable());
            TextStyleTable = Own(new TextStyleTable()); RegAppTable = Own(new RegAppTable());
            NamedObjects = Own(new DBDictionary());
            NamedObjects.SetAt("ACAD_TABLESTYLE", new DBDictionary());
            ((DBDictionary)NamedObjects.GetAt("ACAD_TABLESTYLE").Obj).SetAt("Standard", new TableStyle());
            LayerTable.Add(new LayerTableRecord { Name = "0" });
            TextStyleTable.Add(new TextStyleTableRecord { Name = "Standard", FileName = "txt" });
            RegAppTable.Add(new RegAppTableRecord { Name = "ACAD" });
            BlockTable.Add(ModelSpaceRecord = new BlockTableRecord { Name = BlockTableRecord.ModelSpaceName });
            BlockTable.Add(PaperSpaceRecord = new BlockTableRecord { Name = BlockTableRecord.PaperSpaceName });
        }
        T Own<T>(T o) where T : DBObject { Register(o); return o; }

        internal void Register(DBObject o, Action undo = null, long handle = 0)
        {
            if (o.Database != null) return;
            if (handle == 0) { while (ByHandle.ContainsKey(seed) || Reserved.Contains(seed)) seed++; handle = seed++; }
            else if (ByHandle.ContainsKey(handle)) throw new AcEx(ErrorStatus.eDuplicateKey, "Handle in use: " + handle.ToString("X"));
            o.HandleValue = handle; o.Database = this;
            ByHandle[handle] = o;
            var t = Open.LastOrDefault();
            if (t != null) t.Undo.Add(() => { ByHandle.Remove(o.HandleValue); o.Database = null; undo?.Invoke(); });
            foreach (var s in o.SubObjects) { s.OwnerId = o.ObjectId; Register(s); }
        }
        // Give an object the handle that the drawing file names (used by the loader).
        internal void Rehandle(DBObject o, long handle)
        {
            if (handle == 0 || o.HandleValue == handle) return;
            if (ByHandle.ContainsKey(handle)) throw new AcEx(ErrorStatus.eDuplicateKey, "Handle in use: " + handle.ToString("X"));
            ByHandle.Remove(o.HandleValue); o.HandleValue = handle; ByHandle[handle] = o;
        }

        public ObjectId BlockTableId => BlockTable.ObjectId;
        public ObjectId LayerTableId => LayerTable.ObjectId;
        public ObjectId TextStyleTableId => TextStyleTable.ObjectId;
        public ObjectId RegAppTableId => RegAppTable.ObjectId;
        public ObjectId NamedObjectsDictionaryId => NamedObjects.ObjectId;
        /// <summary>
        /// This always gives model space, whereas AutoCAD gives paper space while a layout is
        /// current.
        /// </summary>
        public ObjectId CurrentSpaceId => ModelSpaceRecord.ObjectId;
        public ObjectId Tablestyle => ((DBDictionary)NamedObjects.GetAt("ACAD_TABLESTYLE").Obj).GetAt("Standard");
        /// <summary>
        /// The value is fixed at true, whereas in AutoCAD it reflects the TILEMODE system variable.
        /// </summary>
        public bool TileMode => true;
        public string Clayer { get; set; } = "0";

        /// <summary>
        /// The createIfNotFound and xRefId arguments are ignored, and a handle with no object
        /// always throws here, whereas AutoCAD can make an id for an unknown handle when
        /// createIfNotFound is true.
        /// </summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int xRefId)
        {
            if (ByHandle.TryGetValue(objHandle.Value, out var o)) return o.ObjectId;
            throw new AcEx(ErrorStatus.eInvalidInput, "eUnknownHandle: " + objHandle);
        }

        static readonly Point3d Huge = new Point3d(1e20, 1e20, 1e20), NegHuge = new Point3d(-1e20, -1e20, -1e20);
        static Extents3d? SpaceExtents(BlockTableRecord space)
        {
            Extents3d? e = null;
            foreach (var ent in space.LiveEntities)
            {
                var b = ent.Bounds; if (b == null) continue;
                if (e == null) e = b; else { var x = e.Value; x.AddExtents(b.Value); e = x; }
            }
            return e;
        }
        public Point3d Extmin => SpaceExtents(ModelSpaceRecord)?.MinPoint ?? Huge;
        public Point3d Extmax => SpaceExtents(ModelSpaceRecord)?.MaxPoint ?? NegHuge;
        public Point3d Pextmin => SpaceExtents(PaperSpaceRecord)?.MinPoint ?? Huge;
        public Point3d Pextmax => SpaceExtents(PaperSpaceRecord)?.MaxPoint ?? NegHuge;

        // For the host and tests: load / save the stand-in's text drawing (DrawingFile.cs).
        public static Database Load(string path) => DrawingFile.Load(path);
        public void Save(string path) => DrawingFile.Save(this, path);
        public ObjectId GetObjectIdByHandle(string hex) => GetObjectId(false, Handle.Parse(hex), 0);
        public IEnumerable<Entity> ModelSpaceEntities => ModelSpaceRecord.LiveEntities;
    }
}
