// Stand-in for AutoCAD: the drawing file (AutoCAD's DWG replaced by a plain text file), written for DorveLia's stand-in.
//
// The drawing file (UTF-8 text, one record a line):
//   Fields are separated by spaces or tabs. A field with spaces, quotes or nothing in it is written in double quotes,
//   with \" \\ \n \t inside. Lines starting with # are comments; indentation is free.
//   Points are x,y or x,y,z. Angles are in degrees (as in DXF). Handles are hex; "-" lets the loader choose one.
//   Any entity line may end with key=value fields (unquoted): color=N (ACI, 256 = ByLayer), and for TEXT
//   style=NAME, align=H,V (TextHorizontalMode, TextVerticalMode numbers), apt=x,y[,z] (alignment point).
//
//   LAYER  name color                       layer with its ACI colour
//   STYLE  name font                        text style
//   VIEW   cx,cy width height               the current view
//   SETQ   name "lisp value"                a LISP symbol of the session (the value as LISP prints it)
//   BLOCK  name [x,y,z]                     a block definition (base point); the lines up to ENDBLOCK belong to it:
//     ATTDEF tag default [prompt [x,y,z [height]]]   attribute definitions, in order
//     PROP   name type default              dynamic property (type double|short|int|string): a dynamic block
//     LINE/PLINE/CIRCLE/TEXT/INSERT ...     its geometry
//   ENDBLOCK
//   INSERT handle block layer x,y[,z] [rotation [scale | sx,sy,sz]]   block reference, followed by:
//     ATT  tag value                        attribute values (a reference gets all its definition's attributes with
//                                           their defaults; ATT sets one by tag, or adds one the definition lacks)
//     DYN  name value                       dynamic property values (others keep the definition's default)
//   PLINE  handle layer x,y x,y ... [closed]            lightweight polyline (a vertex may be x,y,bulge,startW,endW)
//   LINE   handle layer x,y[,z] x,y[,z]
//   CIRCLE handle layer x,y[,z] radius
//   TEXT   handle layer x,y[,z] height rotation text
//   TABLE  handle layer x,y[,z]                         table (x,y = top-left corner), followed by:
//     ROWS h1 h2 ...                        row heights (their number is the number of rows)
//     COLS w1 w2 ...                        column widths
//     CELL row col text [height [color [formula]]]      cell contents (color "-" = none)
//
// Example:
//   LAYER 0ZB_pipeline 3
//   STYLE 通用 simsun.ttf
//   BLOCK 窨井 0,0
//     ATTDEF NUM HC-1 "Số hiệu"
//     ATTDEF 道路横坡 0
//     PROP 管长 double 0
//   ENDBLOCK
//   INSERT 2A 窨井 0ZB_pipeline 10,20 45 1
//     ATT NUM HC-7
//     ATT 道路横坡 "1.5 %"
//     DYN 管长 25
//   PLINE 2B 0ZB_pipeline 0,0 100,0 100,50
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public static class DrawingFile
    {
        static readonly CultureInfo IC = CultureInfo.InvariantCulture;
        static readonly string[] EntityKinds = { "INSERT", "PLINE", "LINE", "CIRCLE", "TEXT", "TABLE" };

        public static Database Load(string path) => Read(File.ReadAllLines(path, Encoding.UTF8), path);
        public static void Save(Database db, string path) => File.WriteAllText(path, Write(db), new UTF8Encoding(false));

        // ---------- reading ----------
        struct Tok { public string S; public bool Q; public override string ToString() => S; }
        static List<Tok> Split(string line, int no)
        {
            var l = new List<Tok>(); int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                if (line[i] == '"')
                {
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= line.Length) throw Err(no, "unclosed quote");
                        char c = line[i++];
                        if (c == '"') break;
                        if (c == '\\' && i < line.Length) { c = line[i++]; sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c); } else sb.Append(c);
                    }
                    l.Add(new Tok { S = sb.ToString(), Q = true });
                }
                else { int j = i; while (j < line.Length && !char.IsWhiteSpace(line[j])) j++; l.Add(new Tok { S = line.Substring(i, j - i) }); i = j; }
            }
            return l;
        }
        static FormatException Err(int no, string msg) => new FormatException("drawing line " + no + ": " + msg);
        static double Num(string s, int no) => double.TryParse(s, NumberStyles.Float, IC, out var d) ? d : throw Err(no, "not a number: " + s);
        static Point3d Pt(string s, int no)
        {
            var a = s.Split(',');
            if (a.Length < 2 || a.Length > 3) throw Err(no, "not a point: " + s);
            return new Point3d(Num(a[0], no), Num(a[1], no), a.Length > 2 ? Num(a[2], no) : 0);
        }
        static long Hnd(string s, int no) => s == "-" ? 0 : long.TryParse(s, NumberStyles.HexNumber, IC, out var h) && h > 0 ? h : throw Err(no, "not a handle: " + s);
        static double Rad(double deg) => deg * Math.PI / 180;

        public static Database Read(IEnumerable<string> lines, string name = null)
        {
            var rows = lines.Select((l, i) => (no: i + 1, t: Split(l, i + 1))).Where(r => r.t.Count > 0 && !r.t[0].S.StartsWith("#")).ToList();
            var reserved = rows.Where(r => EntityKinds.Contains(r.t[0].S.ToUpperInvariant()) && r.t.Count > 1 && r.t[1].S != "-").Select(r => Hnd(r.t[1].S, r.no));
            var db = new Database(reserved.ToList());
            BlockTableRecord space = db.ModelSpaceRecord, block = null;
            BlockReference lastRef = null; Table lastTable = null; bool view = false;
            foreach (var (no, all) in rows)
            {
                // key=value fields (unquoted) at the end of an entity line
                var keys = all.Skip(1).Where(t => !t.Q && t.S.Contains("=") && new[] { "color", "style", "align", "apt" }.Contains(t.S.Split('=')[0].ToLowerInvariant()))
                              .ToDictionary(t => t.S.Split('=')[0].ToLowerInvariant(), t => t.S.Substring(t.S.IndexOf('=') + 1));
                var t = all.Where(x => x.Q || !x.S.Contains("=") || !keys.ContainsKey(x.S.Split('=')[0].ToLowerInvariant())).Select(x => x.S).ToList();
                string kind = t[0].ToUpperInvariant();
                void Need(int n) { if (t.Count < n) throw Err(no, kind + " needs " + (n - 1) + " fields"); }
                string Opt(int i) => i < t.Count ? t[i] : null;
                Entity ent = null; long h = 0;
                switch (kind)
                {
                    case "LAYER":
                        Need(3);
                        var lr = db.LayerTable.Has(t[1]) ? (LayerTableRecord)db.LayerTable[t[1]].Obj : null;
                        if (lr == null) db.LayerTable.Add(lr = new LayerTableRecord { Name = t[1] });
                        lr.Color = Color.FromColorIndex(ColorMethod.ByAci, (short)Num(t[2], no)); break;
                    case "STYLE":
                        Need(3);
                        var sr = db.TextStyleTable.Has(t[1]) ? (TextStyleTableRecord)db.TextStyleTable[t[1]].Obj : null;
                        if (sr == null) db.TextStyleTable.Add(sr = new TextStyleTableRecord { Name = t[1] });
                        sr.Font = new FontDescriptor(t[2], false, false, 0, 0); sr.FileName = t[2]; break;
                    case "SETQ":
                        Need(3); AcadStandIn.Host.Lisp("(setq " + t[1] + " " + t[2] + ")"); break;
                    case "VIEW":
                        Need(4); var c = Pt(t[1], no);
                        db.View = new ViewTableRecord { CenterPoint = new Point2d(c.X, c.Y), Width = Num(t[2], no), Height = Num(t[3], no) }; view = true; break;
                    case "BLOCK":
                        Need(2);
                        if (block != null) throw Err(no, "BLOCK inside BLOCK");
                        if (db.BlockTable.Has(t[1])) throw Err(no, "block defined twice: " + t[1]);
                        db.BlockTable.Add(block = new BlockTableRecord { Name = t[1], Origin = Opt(2) != null ? Pt(t[2], no) : Point3d.Origin });
                        space = block; break;
                    case "ENDBLOCK":
                        if (block == null) throw Err(no, "ENDBLOCK without BLOCK");
                        block = null; space = db.ModelSpaceRecord; break;
                    case "ATTDEF":
                        Need(3); if (block == null) throw Err(no, "ATTDEF outside BLOCK");
                        var ad = new AttributeDefinition { Tag = t[1], TextString = t[2], Prompt = Opt(3) ?? t[1], Position = Opt(4) != null ? Pt(t[4], no) : Point3d.Origin, Height = Opt(5) != null ? Num(t[5], no) : 2.5 };
                        ad.AlignmentPoint = ad.Position; ent = ad; break;
                    case "PROP":
                        Need(4); if (block == null) throw Err(no, "PROP outside BLOCK");
                        object dv;
                        switch (t[2].ToLowerInvariant())
                        {
                            case "double": dv = Num(t[3], no); break;
                            case "short": dv = (short)Num(t[3], no); break;
                            case "int": dv = (int)Num(t[3], no); break;
                            case "string": dv = t[3]; break;
                            default: throw Err(no, "property type is double, short, int or string");
                        }
                        block.DynamicPropertyDefaults.Add(new KeyValuePair<string, object>(t[1], dv)); break;
                    case "INSERT":
                        Need(5); h = Hnd(t[1], no);
                        if (!db.BlockTable.Has(t[2])) throw Err(no, "unknown block " + t[2]);
                        var br = new BlockReference(Pt(t[4], no), db.BlockTable[t[2]]) { Layer = t[3], Rotation = Opt(5) != null ? Rad(Num(t[5], no)) : 0 };
                        if (Opt(6) != null) { var s = t[6].Split(','); br.ScaleFactors = s.Length == 3 ? new Scale3d(Num(s[0], no), Num(s[1], no), Num(s[2], no)) : new Scale3d(Num(t[6], no)); }
                        ent = lastRef = br; break;
                    case "ATT":
                        Need(3); if (lastRef == null) throw Err(no, "ATT without INSERT");
                        var at = lastRef.AttributeCollection.L.FirstOrDefault(a => a.IsNewObject && a.Tag.Equals(t[1], StringComparison.OrdinalIgnoreCase));
                        if (at != null) { at.TextString = t[2]; at.IsNewObject = false; } else AddAtt(lastRef, t[1], t[2]);
                        break;
                    case "DYN":
                        Need(3); if (lastRef == null) throw Err(no, "DYN without INSERT");
                        var p = lastRef.DynamicBlockReferencePropertyCollection.L.FirstOrDefault(x => x.PropertyName == t[1]) ?? throw Err(no, "block " + lastRef.Name + " has no property " + t[1]);
                        p.Value = p.Value is string ? (object)t[2] : Num(t[2], no); break;
                    case "PLINE":
                        Need(3); h = Hnd(t[1], no);
                        var pl = new Polyline { Layer = t[2] };
                        foreach (var v in t.Skip(3))
                        {
                            if (v.Equals("closed", StringComparison.OrdinalIgnoreCase)) { pl.Closed = true; continue; }
                            var a = v.Split(',');
                            if (a.Length != 2 && a.Length != 5) throw Err(no, "not a vertex: " + v);
                            pl.AddVertexAt(pl.NumberOfVertices, new Point2d(Num(a[0], no), Num(a[1], no)), a.Length == 5 ? Num(a[2], no) : 0, a.Length == 5 ? Num(a[3], no) : 0, a.Length == 5 ? Num(a[4], no) : 0);
                        }
                        ent = pl; break;
                    case "LINE": Need(5); h = Hnd(t[1], no); ent = new Line(Pt(t[3], no), Pt(t[4], no)) { Layer = t[2] }; break;
                    case "CIRCLE": Need(5); h = Hnd(t[1], no); ent = new Circle { Layer = t[2], Center = Pt(t[3], no), Radius = Num(t[4], no) }; break;
                    case "TEXT":
                        Need(7); h = Hnd(t[1], no);
                        var tx = new DBText { Layer = t[2], Position = Pt(t[3], no), Height = Num(t[4], no), Rotation = Rad(Num(t[5], no)), TextString = t[6] };
                        tx.AlignmentPoint = keys.TryGetValue("apt", out var ap) ? Pt(ap, no) : tx.Position;
                        if (keys.TryGetValue("align", out var al)) { var a = al.Split(','); tx.HorizontalMode = (TextHorizontalMode)(int)Num(a[0], no); tx.VerticalMode = a.Length > 1 ? (TextVerticalMode)(int)Num(a[1], no) : 0; }
                        if (keys.TryGetValue("style", out var st)) tx.TextStyleId = db.TextStyleTable.Has(st) ? db.TextStyleTable[st] : throw Err(no, "unknown text style " + st);
                        ent = tx; break;
                    case "TABLE":
                        Need(4); h = Hnd(t[1], no);
                        ent = lastTable = new Table { Layer = t[2], Position = Pt(t[3], no), TableStyle = db.Tablestyle }; break;
                    case "ROWS":
                    case "COLS":
                        if (lastTable == null) throw Err(no, kind + " without TABLE");
                        var sizes = t.Skip(1).Select(x => Num(x, no)).ToList();
                        if (sizes.Count == 0) throw Err(no, kind + " needs sizes");
                        if (kind == "ROWS") { lastTable.SetSize(sizes.Count, lastTable.NumColumns); for (int i = 0; i < sizes.Count; i++) lastTable.Heights[i] = sizes[i]; }
                        else { lastTable.SetSize(lastTable.NumRows, sizes.Count); for (int i = 0; i < sizes.Count; i++) lastTable.Widths[i] = sizes[i]; }
                        break;
                    case "CELL":
                        Need(4); if (lastTable == null) throw Err(no, "CELL without TABLE");
                        var cell = lastTable.Cells[(int)Num(t[1], no), (int)Num(t[2], no)];
                        var ct = cell.Contents.Count > 0 ? cell.Contents[0] : cell.Contents.Add();
                        ct.TextString = t[3];
                        if (Opt(4) != null) ct.TextHeight = Num(t[4], no);
                        if (Opt(5) != null && t[5] != "-") cell.ContentColor = Color.FromColorIndex(ColorMethod.ByAci, (short)Num(t[5], no));
                        if (Opt(6) != null) ct.Formula = t[6];
                        cell.Alignment = CellAlignment.MiddleCenter; break;
                    default: throw Err(no, "unknown record " + t[0]);
                }
                if (ent != null)
                {
                    if (keys.TryGetValue("color", out var col)) ent.ColorIndex = (int)Num(col, no);
                    if (kind != "ATTDEF" && kind != "INSERT") lastRef = null;
                    if (kind != "TABLE") lastTable = null;
                    space.Entities.Add(ent); ent.OwnerId = space.ObjectId;
                    db.Register(ent, null, block == null ? h : 0);
                    if (ent is BlockReference b && !(ent is Table))
                        foreach (var d in b.Def.LiveEntities.OfType<AttributeDefinition>())
                        { var ar = AddAtt(b, d.Tag, d.TextString); ar.IsNewObject = true; }
                }
            }
            if (block != null) throw new FormatException("drawing: BLOCK " + block.Name + " has no ENDBLOCK");
            foreach (var o in db.ByHandle.Values) o.IsNewObject = false;
            if (!view && db.ModelSpaceRecord.LiveEntities.Any()) ZoomExtents(db);
            return db;
        }
        static AttributeReference AddAtt(BlockReference br, string tag, string value)
        {
            var ar = new AttributeReference();
            var def = br.Def.LiveEntities.OfType<AttributeDefinition>().FirstOrDefault(d => d.Tag.Equals(tag, StringComparison.OrdinalIgnoreCase));
            if (def != null) ar.SetAttributeFromBlock(def, br.BlockTransform);
            else { ar.Tag = tag; ar.Position = br.Position; ar.AlignmentPoint = br.Position; ar.Layer = br.Layer; }
            ar.TextString = value;
            br.AttributeCollection.AppendAttribute(ar);
            return ar;
        }
        static void ZoomExtents(Database db)
        {
            Point3d a = db.Extmin, b = db.Extmax;
            double w = Math.Max(b.X - a.X, 1) * 1.1, hh = Math.Max(b.Y - a.Y, 1) * 1.1;
            db.View = new ViewTableRecord { CenterPoint = new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2), Width = Math.Max(w, hh * 1.6), Height = Math.Max(hh, w / 1.6) };
        }

        // ---------- writing ----------
        static string Q(string s)
        {
            s = s ?? "";
            if (s.Length > 0 && !s.Any(c => char.IsWhiteSpace(c) || c == '"' || c == '\\') && !s.StartsWith("#") && !s.Contains("=")) return s;
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "") + "\"";
        }
        static string N(double d) => d.ToString("R", IC);
        static string Deg(double rad) => (rad * 180 / Math.PI).ToString("G15", IC);
        static string P(Point3d p) => N(p.X) + "," + N(p.Y) + (p.Z != 0 ? "," + N(p.Z) : "");
        static string Col(Entity e) => e.ColorIndex != 256 ? " color=" + e.ColorIndex : "";

        public static string Write(Database db)
        {
            var w = new StringBuilder("# Drawing for the AutoCAD stand-in (stubs/AutoCAD/DrawingFile.cs describes the format)\n");
            foreach (var r in db.LayerTable.Records.Where(x => !x.IsErased).Cast<LayerTableRecord>())
                w.Append("LAYER ").Append(Q(r.Name)).Append(' ').Append(r.Color?.ColorIndex ?? 7).Append('\n');
            foreach (var r in db.TextStyleTable.Records.Where(x => !x.IsErased).Cast<TextStyleTableRecord>())
                w.Append("STYLE ").Append(Q(r.Name)).Append(' ').Append(Q(r.Font.TypeFace ?? r.FileName)).Append('\n');
            var v = db.View;
            w.Append("VIEW ").Append(N(v.CenterPoint.X)).Append(',').Append(N(v.CenterPoint.Y)).Append(' ').Append(N(v.Width)).Append(' ').Append(N(v.Height)).Append('\n');
            foreach (var b in db.BlockTable.Records.Where(x => !x.IsErased).Cast<BlockTableRecord>().Where(x => !x.IsLayout))
            {
                w.Append("BLOCK ").Append(Q(b.Name)).Append(' ').Append(P(b.Origin)).Append('\n');
                foreach (var kv in b.DynamicPropertyDefaults)
                    w.Append("  PROP ").Append(Q(kv.Key)).Append(' ').Append(kv.Value is double ? "double" : kv.Value is short ? "short" : kv.Value is int ? "int" : "string").Append(' ').Append(Q(Convert.ToString(kv.Value, IC))).Append('\n');
                foreach (var e in b.LiveEntities) WriteEntity(w, e, "  ", false);
                w.Append("ENDBLOCK\n");
            }
            foreach (var e in db.ModelSpaceRecord.LiveEntities) WriteEntity(w, e, "", true);
            foreach (var kv in AcadStandIn.Host.LispSymbols())
                w.Append("SETQ ").Append(Q(kv.Key)).Append(' ').Append(Q(AcadStandIn.Host.Format(kv.Value))).Append('\n');
            return w.ToString();
        }
        static void WriteEntity(StringBuilder w, Entity e, string ind, bool handles)
        {
            string h = handles ? e.Handle.ToString() : "-";
            switch (e)
            {
                case AttributeDefinition ad:
                    w.Append(ind).Append("ATTDEF ").Append(Q(ad.Tag)).Append(' ').Append(Q(ad.TextString)).Append(' ').Append(Q(ad.Prompt)).Append(' ').Append(P(ad.Position)).Append(' ').Append(N(ad.Height)).Append('\n'); break;
                case Table tb:
                    w.Append(ind).Append("TABLE ").Append(h).Append(' ').Append(Q(tb.Layer)).Append(' ').Append(P(tb.Position)).Append(Col(tb)).Append('\n');
                    w.Append(ind).Append("  ROWS ").Append(string.Join(" ", tb.Heights.Select(N))).Append('\n');
                    w.Append(ind).Append("  COLS ").Append(string.Join(" ", tb.Widths.Select(N))).Append('\n');
                    for (int r = 0; r < tb.NumRows; r++)
                        for (int c = 0; c < tb.NumColumns; c++)
                        {
                            var d = tb.Data[r][c]; var ct = d.Contents.L.FirstOrDefault();
                            if (ct == null && d.Color == null) continue;
                            w.Append(ind).Append("  CELL ").Append(r).Append(' ').Append(c).Append(' ').Append(Q(ct?.TextString)).Append(' ').Append(N(ct?.TextHeight ?? 0)).Append(' ')
                             .Append(d.Color != null ? d.Color.ColorIndex.ToString(IC) : "-").Append(ct?.Formula != null ? " " + Q(ct.Formula) : "").Append('\n');
                        }
                    break;
                case BlockReference br:
                    var s = br.ScaleFactors;
                    w.Append(ind).Append("INSERT ").Append(h).Append(' ').Append(Q(br.Name)).Append(' ').Append(Q(br.Layer)).Append(' ').Append(P(br.Position)).Append(' ').Append(Deg(br.Rotation)).Append(' ')
                     .Append(s.X == s.Y && s.Y == s.Z ? N(s.X) : N(s.X) + "," + N(s.Y) + "," + N(s.Z)).Append(Col(br)).Append('\n');
                    foreach (var a in br.AttributeCollection.L.Where(x => !x.IsErased)) w.Append(ind).Append("  ATT ").Append(Q(a.Tag)).Append(' ').Append(Q(a.TextString)).Append('\n');
                    if (br.IsDynamicBlock)
                        foreach (var p in br.DynamicBlockReferencePropertyCollection.L) w.Append(ind).Append("  DYN ").Append(Q(p.PropertyName)).Append(' ').Append(Q(Convert.ToString(p.Value, IC))).Append('\n');
                    break;
                case Polyline pl:
                    w.Append(ind).Append("PLINE ").Append(h).Append(' ').Append(Q(pl.Layer));
                    foreach (var x in pl.V) w.Append(' ').Append(N(x.P.X)).Append(',').Append(N(x.P.Y)).Append(x.Bulge != 0 || x.SW != 0 || x.EW != 0 ? "," + N(x.Bulge) + "," + N(x.SW) + "," + N(x.EW) : "");
                    w.Append(pl.Closed ? " closed" : "").Append(Col(pl)).Append('\n'); break;
                case Line ln: w.Append(ind).Append("LINE ").Append(h).Append(' ').Append(Q(ln.Layer)).Append(' ').Append(P(ln.StartPoint)).Append(' ').Append(P(ln.EndPoint)).Append(Col(ln)).Append('\n'); break;
                case Circle ci: w.Append(ind).Append("CIRCLE ").Append(h).Append(' ').Append(Q(ci.Layer)).Append(' ').Append(P(ci.Center)).Append(' ').Append(N(ci.Radius)).Append(Col(ci)).Append('\n'); break;
                case DBText tx when !(tx is AttributeReference):
                    w.Append(ind).Append("TEXT ").Append(h).Append(' ').Append(Q(tx.Layer)).Append(' ').Append(P(tx.Position)).Append(' ').Append(N(tx.Height)).Append(' ').Append(Deg(tx.Rotation)).Append(' ').Append(Q(tx.TextString)).Append(Col(tx));
                    if (!tx.TextStyleId.IsNull && Q(tx.TextStyleName) == tx.TextStyleName) w.Append(" style=").Append(tx.TextStyleName);
                    if (!tx.IsDefaultAlignment) w.Append(" align=").Append((int)tx.HorizontalMode).Append(',').Append((int)tx.VerticalMode);
                    if (tx.AlignmentPoint != tx.Position) w.Append(" apt=").Append(P(tx.AlignmentPoint));
                    w.Append('\n'); break;
                default: w.Append("# (not saved: ").Append(e.GetType().Name).Append(' ').Append(e.Handle).Append(")\n"); break;
            }
        }
    }
}
