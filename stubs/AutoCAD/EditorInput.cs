// Stand-in for AutoCAD: Autodesk.AutoCAD.EditorInput (editor, prompts, selection sets and filters), written from
// DorveLia's callers. Prompts print their message and read the next input line from AcadStandIn.Host:
// a point is "x,y[,z]"; a number is a number (an empty line takes the default where the options allow it);
// a selection is handles (hex, separated by spaces or commas) or ALL; an entity is one handle; a keyword
// (or a unique start of one) is a keyword; "*Cancel*" or the end of input answers Cancel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AcadStandIn;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus s) { Status = s; }
        public PromptStatus Status { get; }
        public override string ToString() => "(" + Status + ")";
    }
    public sealed class PromptDoubleResult : PromptResult { internal PromptDoubleResult(PromptStatus s, double v) : base(s) { Value = v; } public double Value { get; } }
    public sealed class PromptPointResult : PromptResult { internal PromptPointResult(PromptStatus s, Point3d v) : base(s) { Value = v; } public Point3d Value { get; } }
    public sealed class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus s, ObjectId id) : base(s) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }
    public sealed class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus s, SelectionSet v) { Status = s; Value = v; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class Keyword { public string GlobalName, LocalName, DisplayName; public bool Visible = true, Enabled = true; }
    public sealed class KeywordCollection : IEnumerable
    {
        readonly List<Keyword> l = new List<Keyword>();
        public void Add(string globalName) => Add(globalName, globalName, globalName, true, true);
        public void Add(string globalName, string localName, string displayName, bool visible, bool enabled)
            => l.Add(new Keyword { GlobalName = globalName, LocalName = localName, DisplayName = displayName, Visible = visible, Enabled = enabled });
        public IEnumerator GetEnumerator() => l.GetEnumerator();
        /// <summary>
        /// The showNoDefault argument is ignored, so the string always lists every visible
        /// keyword's display name and never marks a default.
        /// </summary>
        public string GetDisplayString(bool showNoDefault)
            => l.Count == 0 ? "" : "[" + string.Join("/", l.Where(k => k.Visible).Select(k => k.DisplayName)) + "]";
        // The keyword that the input names: its whole local or global name, or a start of exactly one of them.
        internal Keyword Match(string s)
        {
            s = s.Trim(); if (s.Length == 0) return null;
            var k = l.FirstOrDefault(x => x.Enabled && (x.LocalName.Equals(s, StringComparison.OrdinalIgnoreCase) || x.GlobalName.Equals(s, StringComparison.OrdinalIgnoreCase)));
            if (k != null) return k;
            var m = l.Where(x => x.Enabled && x.LocalName.StartsWith(s, StringComparison.OrdinalIgnoreCase)).ToList();
            return m.Count == 1 ? m[0] : null;
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }
    public abstract class PromptEditorOptions : PromptOptions { protected PromptEditorOptions(string m) : base(m) { } }
    public class PromptCornerOptions : PromptEditorOptions
    {
        protected PromptCornerOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
    }
    public class PromptPointOptions : PromptCornerOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }
    public abstract class PromptNumericalOptions : PromptEditorOptions
    {
        protected PromptNumericalOptions(string m) : base(m) { }
        public bool AllowNone { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool UseDefaultValue { get; set; }
    }
    public sealed class PromptDistanceOptions : PromptNumericalOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
    }
    public sealed class PromptEntityOptions : PromptEditorOptions
    {
        readonly List<(Type t, bool exact)> allowed = new List<(Type, bool)>();
        string reject = "\nInvalid selection.";
        public PromptEntityOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public void AddAllowedClass(Type type, bool exactMatch) => allowed.Add((type, exactMatch));
        public void SetRejectMessage(string message) => reject = message;
        internal string RejectMessage => reject;
        internal bool Allows(DBObject o) => allowed.Count == 0 || allowed.Any(a => a.exact ? o.GetType() == a.t : a.t.IsInstanceOfType(o));
    }

    public sealed class SelectionTextInputEventArgs : EventArgs
    {
        internal SelectionTextInputEventArgs(string input) { Input = input; }
        public string Input { get; }
    }
    public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);

    public sealed class PromptSelectionOptions
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public string MessageForAdding { get; set; }
        public event SelectionTextInputEventHandler KeywordInput;
        internal void RaiseKeyword(SelectionTextInputEventArgs e) => KeywordInput?.Invoke(this, e);
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
        public override string ToString() => "SelectedObject " + ObjectId.Handle;
    }

    public abstract class SelectionSet : ICollection, IEnumerable<SelectedObject>
    {
        internal abstract List<SelectedObject> Items { get; }
        public int Count => Items.Count;
        public SelectedObject this[int index] => Items[index];
        public ObjectId[] GetObjectIds() => Items.Select(s => s.ObjectId).ToArray();
        public static SelectionSet FromObjectIds(ObjectId[] ids) => new Set(ids);
        public IEnumerator<SelectedObject> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
        public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        public object SyncRoot => this;
        public bool IsSynchronized => false;
        internal sealed class Set : SelectionSet
        {
            readonly List<SelectedObject> l;
            internal Set(IEnumerable<ObjectId> ids) { l = ids.Select(i => new SelectedObject(i)).ToList(); }
            internal override List<SelectedObject> Items => l;
        }
    }

    public sealed class SelectionFilter
    {
        readonly TypedValue[] v;
        public SelectionFilter(TypedValue[] value) { v = value ?? new TypedValue[0]; }
        // DXF codes 0 (type), 2 (block name), 8 (layer) with AutoCAD wildcards; -4 groups <and and>, <or or>.
        // Other codes are not checked.
        internal bool Matches(Entity e) { int i = 0; return Group(e, ref i, "AND", null); }
        bool Group(Entity e, ref int i, string op, string close)
        {
            var r = new List<bool>();
            while (i < v.Length)
            {
                var tv = v[i++];
                if (tv.TypeCode == -4)
                {
                    string s = (tv.Value as string ?? "").Trim().ToUpperInvariant();
                    if (s.StartsWith("<")) { r.Add(Group(e, ref i, s.Substring(1), s.Substring(1) + ">")); continue; }
                    if (s == close) break;
                    continue;
                }
                r.Add(Leaf(e, tv));
            }
            switch (op)
            {
                case "OR": return r.Any(b => b);
                default: return r.All(b => b);
            }
        }
        static bool Leaf(Entity e, TypedValue tv)
        {
            string val = Convert.ToString(tv.Value, CultureInfo.InvariantCulture) ?? "";
            switch (tv.TypeCode)
            {
                case 0: return Wild.Match(e.DxfName, val);
                case 2: return e is BlockReference br && !(e is Table) && Wild.Match(br.Name, val);
                case 8: return Wild.Match(e.Layer, val);
                default: return true;
            }
        }
    }

    // AutoCAD's wcmatch: , separates patterns; ~ at a pattern's start negates it; * ? # (digit) @ (letter)
    // . (not a letter or digit) [..] [~..] and ` (escape). Case-insensitive.
    public static class Wild
    {
        public static bool Match(string s, string pattern)
        {
            s = s ?? "";
            foreach (var p in Split(pattern ?? ""))
            {
                bool neg = p.StartsWith("~") && p.Length > 1; var q = neg ? p.Substring(1) : p;
                if (Regex.IsMatch(s, "^" + ToRegex(q) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline) != neg) return true;
            }
            return false;
        }
        static IEnumerable<string> Split(string p)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i] == '`' && i + 1 < p.Length) { sb.Append(p[i]).Append(p[++i]); continue; }
                if (p[i] == ',') { yield return sb.ToString(); sb.Clear(); continue; }
                sb.Append(p[i]);
            }
            yield return sb.ToString();
        }
        static string ToRegex(string p)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                switch (c)
                {
                    case '`': if (i + 1 < p.Length) sb.Append(Regex.Escape(p[++i].ToString())); break;
                    case '*': sb.Append(".*"); break;
                    case '?': sb.Append('.'); break;
                    case '#': sb.Append("[0-9]"); break;
                    case '@': sb.Append(@"\p{L}"); break;
                    case '.': sb.Append(@"[^\p{L}\p{N}]"); break;
                    case '[':
                        int j = p.IndexOf(']', i + 1);
                        if (j < 0) { sb.Append(@"\["); break; }
                        var body = p.Substring(i + 1, j - i - 1); bool n = body.StartsWith("~");
                        if (n) body = body.Substring(1);
                        sb.Append('[').Append(n ? "^" : "").Append(body.Replace(@"\", @"\\").Replace("[", @"\[")).Append(']');
                        i = j; break;
                    default: sb.Append(Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }
    }

    public sealed class Editor
    {
        // A block reference or text is met by a fence at its insertion point when the point lies this close to the fence.
        public static double FenceTolerance = 1e-3;
        readonly Document doc;
        internal Editor(Document doc) { this.doc = doc; }
        Database Db => doc.Database;
        public void WriteMessage(string message) { Host.Out.Write(message); Host.Out.Flush(); }
        public ViewTableRecord GetCurrentView() => Db.View.Copy();
        public void SetCurrentView(ViewTableRecord value) => Db.View = value.Copy();

        // Asks: prints the message, reads a line; null = Cancel.
        static string Ask(string message)
        {
            Host.Out.Write(message); Host.Out.Flush();
            var s = Host.ReadInputLine();
            if (s == null) { Host.Out.WriteLine("*Cancel*"); return null; }
            if (Host.EchoInput) Host.Out.WriteLine(s);
            return s.Trim() == "*Cancel*" ? null : s.Trim();
        }

        IEnumerable<Entity> Space(SelectionFilter f) => Db.ModelSpaceRecord.LiveEntities.Where(e => f == null || f.Matches(e));
        static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var l = ids.Distinct().ToList();
            return l.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet.Set(l));
        }

        public PromptSelectionResult GetSelection(SelectionFilter filter) => GetSelection(new PromptSelectionOptions(), filter);
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            while (true)
            {
                var s = Ask(options.MessageForAdding ?? "\nSelect objects: ");
                if (s == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
                var kw = options.Keywords.Match(s);
                if (kw != null && !IsHandleList(s))
                {
                    var e = new SelectionTextInputEventArgs(kw.GlobalName);
                    options.RaiseKeyword(e);
                    continue;
                }
                var ids = new List<ObjectId>();
                if (s.Equals("ALL", StringComparison.OrdinalIgnoreCase)) ids.AddRange(Space(filter).Select(x => x.ObjectId));
                else
                    foreach (var h in s.Split(new[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var ent = Find(h);
                        if (ent == null) { WriteMessage("\n" + h + ": not an object of this drawing.\n"); continue; }
                        if (filter == null || filter.Matches(ent)) ids.Add(ent.ObjectId);
                    }
                var r = Result(ids);
                WriteMessage((r.Value?.Count ?? 0) + " found\n");
                return r;
            }
        }
        bool IsHandleList(string s) => s.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).All(h => Find(h) != null);
        Entity Find(string hex)
        {
            if (!long.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long h)) return null;
            return Db.ByHandle.TryGetValue(h, out var o) && o is Entity e && !e.IsErased && e.OwnerId == Db.ModelSpaceRecord.ObjectId ? e : null;
        }

        /// <summary>
        /// Only live model-space entities are searched here, whereas AutoCAD's SelectAll also takes
        /// entities on paper-space layouts. When nothing matches, the status is Error and Value is
        /// null.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Result(Space(filter).Select(e => e.ObjectId));

        // Entities that the fence crosses, in the order the fence meets them.
        public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
        {
            // All model-space geometry is tested regardless of the current view, whereas AutoCAD's
            // fence selection finds only objects visible on screen.
            var f = fence.Cast<Point3d>().ToList();
            var hits = new List<(int seg, double t, int order, ObjectId id)>();
            int n = 0;
            foreach (var e in Space(filter))
            {
                n++;
                (int seg, double t)? best = null;
                void Take(int i, double t) { if (best == null || i < best.Value.seg || (i == best.Value.seg && t < best.Value.t)) best = (i, t); }
                for (int i = 0; i + 1 < f.Count; i++)
                {
                    if (e is BlockReference br) { var (d, t) = Geo.OnSeg(br.Position, f[i], f[i + 1]); if (d <= FenceTolerance) Take(i, t); }
                    else if (e is DBText tx) { var (d, t) = Geo.OnSeg(tx.IsDefaultAlignment ? tx.Position : tx.AlignmentPoint, f[i], f[i + 1]); if (d <= FenceTolerance) Take(i, t); }
                    else foreach (var o in e.Outline)
                            for (int j = 1; j < o.Length; j++)
                                if (Geo.SegSeg(f[i], f[i + 1], o[j - 1], o[j], out _, out double t, out _)) Take(i, t);
                }
                if (best != null) hits.Add((best.Value.seg, best.Value.t, n, e.ObjectId));
            }
            return Result(hits.OrderBy(h => h.seg).ThenBy(h => h.t).ThenBy(h => h.order).Select(h => h.id));
        }

        // Entities inside the window or crossing its edges (a block reference by its insertion point or its geometry).
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) => SelectCrossingWindow(pt1, pt2, filter, false);
        /// <summary>
        /// The forceSubEntitySelection argument is ignored. As with the fence, the window is tested
        /// against all model-space entities, not only those visible in the current view as in
        /// AutoCAD.
        /// </summary>
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter, bool forceSubEntitySelection)
        {
            double x0 = Math.Min(pt1.X, pt2.X), x1 = Math.Max(pt1.X, pt2.X), y0 = Math.Min(pt1.Y, pt2.Y), y1 = Math.Max(pt1.Y, pt2.Y);
            bool In(Point3d p) => p.X >= x0 && p.X <= x1 && p.Y >= y0 && p.Y <= y1;
            var box = new[] { new Point3d(x0, y0, 0), new Point3d(x1, y0, 0), new Point3d(x1, y1, 0), new Point3d(x0, y1, 0), new Point3d(x0, y0, 0) };
            bool Crosses(Point3d[] o)
            {
                if (o.Any(In)) return true;
                for (int j = 1; j < o.Length; j++) for (int k = 1; k < box.Length; k++) if (Geo.SegSeg(o[j - 1], o[j], box[k - 1], box[k], out _, out _, out _)) return true;
                return false;
            }
            return Result(Space(filter).Where(e =>
            {
                var marks = e.Marks.ToArray();
                if (marks.Any(In)) return true;
                if (marks.Length > 2 && Crosses(marks.Concat(new[] { marks[0] }).ToArray())) return true;
                return e.Outline.Any(Crosses);
            }).Select(e => e.ObjectId));
        }
        internal static bool TryPoint(string s, out Point3d p)
        {
            p = default;
            var a = s.Split(',');
            if (a.Length < 2 || a.Length > 3) return false;
            var d = new double[3];
            for (int i = 0; i < a.Length; i++) if (!double.TryParse(a[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d[i])) return false;
            p = new Point3d(d[0], d[1], d[2]); return true;
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                var s = Ask(options.Message);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel, default);
                if (s.Length == 0) { if (options.AllowNone) return new PromptPointResult(PromptStatus.None, default); continue; }
                var kw = options.Keywords.Match(s);
                // A keyword answer here does not record which keyword was chosen, and the same
                // holds in Number and GetEntity, whereas AutoCAD's result carries it in
                // StringResult.
                if (kw != null) return new PromptPointResult(PromptStatus.Keyword, default);
                if (TryPoint(s, out var p)) return new PromptPointResult(PromptStatus.OK, p);
                WriteMessage("\nInvalid point.\n");
            }
        }

        PromptDoubleResult Number(PromptNumericalOptions o, double def)
        {
            while (true)
            {
                var s = Ask(o.Message);
                if (s == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                if (s.Length == 0)
                {
                    if (o.UseDefaultValue) return new PromptDoubleResult(PromptStatus.OK, def);
                    if (o.AllowNone) return new PromptDoubleResult(PromptStatus.None, 0);
                    continue;
                }
                var kw = o.Keywords.Match(s);
                if (kw != null) return new PromptDoubleResult(PromptStatus.Keyword, 0);
                if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) { WriteMessage("\nRequires numeric distance.\n"); continue; }
                if (v == 0 && !o.AllowZero) { WriteMessage("\nValue must be nonzero.\n"); continue; }
                // Negative numbers are always refused. AutoCAD's PromptDistanceOptions can permit
                // them through AllowNegative, which this stub does not have.
                if (v < 0) { WriteMessage("\nValue must be positive.\n"); continue; }
                return new PromptDoubleResult(PromptStatus.OK, v);
            }
        }
        /// <summary>
        /// Only a typed number is accepted here, whereas AutoCAD's GetDistance also measures the
        /// distance between two picked points.
        /// </summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions options) => Number(options, options.DefaultValue);
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                var s = Ask(options.Message);
                if (s == null) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null);
                if (s.Length == 0) { if (options.AllowNone) return new PromptEntityResult(PromptStatus.None, ObjectId.Null); continue; }
                var kw = options.Keywords.Match(s);
                if (kw != null && Find(s) == null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null);
                var e = Find(s);
                if (e == null) { WriteMessage("\nMissed, try again.\n"); continue; }
                if (!options.Allows(e)) { WriteMessage(options.RejectMessage + "\n"); continue; }
                return new PromptEntityResult(PromptStatus.OK, e.ObjectId);
            }
        }

    }
}
