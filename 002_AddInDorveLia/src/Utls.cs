/*
 * Static helpers for an AutoCAD pipe and culvert planning add-in. They insert and label blocks,
 * read and write block attributes and dynamic-block properties, select centerlines and pipe
 * blocks, run hydraulic formulas, zoom the view and convert strings, angles and points. Most
 * drawing helpers take the active document, open their own transaction and commit it, so a call
 * made inside a caller's transaction runs as a nested one whose changes stand only if the outer
 * one commits. Many helpers catch exceptions, print them to the command line and return null or 0,
 * so callers must check results. The block helpers form a chain: AddBlkRef makes a reference with
 * blank attributes, UpdAtt fills them by upper-case tag, and GetAtt reads them back; ChkBlkData
 * and ShowCote drive that chain with settings from GlobalVar and Planning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Colors;
using System.IO;
using System.Reflection;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DorveLia
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance state; the only shared data are
    /// the public static fields below, which any caller can change at run time.
    /// </summary>
    public class Utls
    {
        // 桩号与高程属性的数字格式
        public static string DblFmt = "0.00";
        // 文字样式名及其字体(字体不存在时用后备字体)
        public static string tsName = "通用";
        /// <summary>
        /// fontName and fontNameMS name the same typeface, first by its Chinese name and then by
        /// its Latin-script name.
        /// </summary>
        public static string fontName = "宋体";
        public static string fontNameMS = "SimSun";

        #region 函数库
        /// <summary>
        /// 添加一个自定义块的引用
        /// </summary>
        /// <param name="InsPnt">插入点</param>
        /// <param name="blkName">块名</param>
        /// <param name="layName">层名</param>
        /// <param name="radian">旋转角度-弧度</param>
        /// <param name="SclFact">插入比例</param>
        /// <returns>返回插入块引用的对象ID</returns>
        public static BlockReference AddBlkRef(Point3d InsPnt, string BlkName, string LayName, double radian, double SclFact)
        {
            // Inserts a reference to an existing block definition into model space (not the
            // current space) and gives it one attribute for each attribute definition in that
            // block. Rotation is in radians and one scale factor is used for X, Y and Z. On any
            // failure the exception is printed and null is returned, and because Commit was not
            // reached, no partial insert is left behind.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    // The block-table indexer fails when BlkName is not defined in the drawing;
                    // the catch below then turns that into a null return.
                    BlockTableRecord btr_read = bt[BlkName].GetObject(OpenMode.ForRead) as BlockTableRecord;

                    BlockReference br = new BlockReference(InsPnt, btr_read.ObjectId);
                    // Defaults (layer, color, linetype from the current settings) are applied
                    // first so that the explicit layer, rotation and scale set next override them;
                    // LayName must already exist or the assignment throws and the method returns
                    // null.
                    br.SetDatabaseDefaults();
                    br.Layer = LayName;
                    br.Rotation = radian;
                    br.ScaleFactors = new Scale3d(SclFact, SclFact, SclFact);

                    btr.AppendEntity(br);
                    trans.AddNewlyCreatedDBObject(br, true);
                    // A new BlockReference carries no attributes of its own. Each
                    // AttributeDefinition in the definition is copied through BlockTransform, so
                    // each attribute's place follows the insertion point, rotation and scale set
                    // above. The text is blanked so that callers fill the values afterwards with
                    // UpdAtt.
                    foreach (ObjectId id in btr_read)
                    {
                        DBObject obj = id.GetObject(OpenMode.ForRead);
                        Autodesk.AutoCAD.DatabaseServices.AttributeDefinition acAtt = obj as Autodesk.AutoCAD.DatabaseServices.AttributeDefinition;
                        if (acAtt != null)
                        {
                            using (Autodesk.AutoCAD.DatabaseServices.AttributeReference acAttRef = new Autodesk.AutoCAD.DatabaseServices.AttributeReference())
                            {
                                acAttRef.SetAttributeFromBlock(acAtt, br.BlockTransform);
                                acAttRef.TextString = string.Empty;
                                br.AttributeCollection.AppendAttribute(acAttRef);
                                trans.AddNewlyCreatedDBObject(acAttRef, true);
                            }
                        }
                    }

                    // The returned reference is already database-resident; helpers such as UpdAtt
                    // and SetDynPropValue open it again in their own transactions.
                    trans.Commit();
                    return br;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(BlockReference);
            }
        }

        /// <summary>
        /// 创建管线信息块
        /// </summary>
        /// <returns></returns>
        public static BlockTableRecord CreateBlk_PipeInfo()
        {
            // Builds the block definition "配管情報" holding two attribute definitions, one for size
            // and grade above the origin and one for pipe levels below it. When a block of that
            // name already exists, the method prints a notice and returns null without changing
            // anything, so it is safe to call repeatedly only in the sense that the existing
            // definition is kept.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                // 块定义对象
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                    TextStyleTable tst = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;

                    // 块名宏
                    string BlkName = "配管情報";
                    // Returning inside the using block disposes the transaction without Commit, so
                    // nothing opened for write here is changed.
                    if (bt.Has(BlkName))
                    {
                        ed.WriteMessage("管线信息块已存在！");
                        return default(BlockTableRecord);
                    }
                    // 获得当前块表记录对象
                    BlockTableRecord curSpace = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    // 创建新的块表记录
                    Point3d newOrigin = new Point3d(0, 0, 0);
                    BlockTableRecord blkTableRcd = new BlockTableRecord();
                    bt.Add(blkTableRcd);
                    blkTableRcd.Name = BlkName;
                    blkTableRcd.Origin = newOrigin;
                    // Uniform scaling makes references of this block take equal X, Y and Z scale,
                    // matching the single factor AddBlkRef applies.
                    blkTableRcd.BlockScaling = BlockScaling.Uniform;
                    blkTableRcd.Units = UnitsValue.Undefined;
                    blkTableRcd.Explodable = true;
                    trans.AddNewlyCreatedDBObject(blkTableRcd, true);

                    // 管径&坡度：属性
                    // 插入点位置
                    Point3d pntAlign01 = new Point3d(0, +1, 0);
                    // The first attribute sits with its baseline at (0, +1) and the second hangs
                    // from its top at (0, -1). With text height 2 this leaves a 2-unit gap
                    // centered on the insertion point, so the two lines stack above and below the
                    // pipe line.
                    AttributeDefinition attDef01 = new AttributeDefinition();
                    attDef01.Tag = "IDPIPESIZE";
                    attDef01.Prompt = "PIPE & Grade";
                    attDef01.TextString = "D300, 5‰";
                    attDef01.LockPositionInBlock = true;
                    attDef01.TextStyleId = tst["Standard"];
                    attDef01.Height = 2;
                    attDef01.Position = pntAlign01;
                    // For any horizontal mode other than left, the text is placed by
                    // AlignmentPoint rather than Position, which is why both are set to the same
                    // point here and again below.
                    attDef01.HorizontalMode = TextHorizontalMode.TextCenter;
                    attDef01.VerticalMode = TextVerticalMode.TextBase;
                    attDef01.AlignmentPoint = pntAlign01;
                    // ByBlock color lets the size/grade text take the color of each inserted
                    // reference, while the level text below keeps fixed color index 51 whatever
                    // the reference color.
                    attDef01.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByBlock, 0);
                    blkTableRcd.AppendEntity(attDef01);
                    trans.AddNewlyCreatedDBObject(attDef01, true);

                    // 管こ&管低：属性
                    // 插入点位置
                    Point3d pntAlign02 = new Point3d(0, -1, 0);
                    AttributeDefinition attDef02 = new AttributeDefinition();
                    attDef02.Tag = "IDPIPELVL";
                    attDef02.Prompt = "PIPE Level";
                    attDef02.TextString = "6.35m, 5.89m";
                    attDef02.LockPositionInBlock = true;
                    attDef02.TextStyleId = tst["Standard"];
                    attDef02.Height = 2;
                    attDef02.Position = pntAlign02;
                    attDef02.HorizontalMode = TextHorizontalMode.TextCenter;
                    attDef02.VerticalMode = TextVerticalMode.TextTop;
                    attDef02.AlignmentPoint = pntAlign02;
                    attDef02.ColorIndex = 51;
                    blkTableRcd.AppendEntity(attDef02);
                    trans.AddNewlyCreatedDBObject(attDef02, true);

                    trans.Commit();
                    return blkTableRcd;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(BlockTableRecord);
            }
        }

        // 检测计划数据有无ERROR
        public static bool ChkBlkData(SelectionSet BlkRefSS)
        {
            // Checks every selected planning block, flags those whose data cannot be parsed, and,
            // for valid ones, writes the ditch bottom derived from their invert elevations.
            // Returns true when at least one block was flagged. Each flagged block gets a
            // "DorveLia_Warning" marker inserted at its position, which DelErrBlk later erases.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // bErrData gathers errors across all blocks, while bSingleErr and lstInvElev below
                // are reset for each block so one bad block does not taint the next.
                bool bErrData = false;
                foreach (SelectedObject seltObj in BlkRefSS)
                {
                    BlockReference BlkRef = trans.GetObject(seltObj.ObjectId, OpenMode.ForRead) as BlockReference;
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(BlkRef.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = BlkRef.AttributeCollection;

                    bool bSingleErr = false;
                    List<double> lstInvElev = new List<double>();
                    foreach (ObjectId objId in attCol)
                    {
                        DBObject obj = trans.GetObject(objId, OpenMode.ForRead);
                        AttributeReference arObj = obj as AttributeReference;
                        switch (arObj.Tag.ToUpper())
                        {
                            case "IDELEV":
                                // The number after a "%%" prefix must parse as an integer. For
                                // "%%150", IndexOf gives 0, Substring(1) gives "%150" and
                                // TrimStart leaves "150". Without "%%", IndexOf gives -1, so the
                                // whole text is used after stripping leading '%'.
                                if (!Int32.TryParse(arObj.TextString.Substring(arObj.TextString.IndexOf("%%") + 1).TrimStart('%'), out int HSum))
                                {
                                    bErrData = true;
                                    bSingleErr = true;
                                    break;
                                }
                                break;
                            // DITCHBOTTOM must already hold a parsable number even though a valid
                            // block has it overwritten below, so an empty value marks the block as
                            // an error.
                            case "DITCHBOTTOM":
                                if (!Double.TryParse(arObj.TextString, out double dHwBottom))
                                {
                                    bErrData = true;
                                    bSingleErr = true;
                                    break;
                                }
                                break;
                            case "WATERLEVEL":
                                if (!Double.TryParse(arObj.TextString, out double dHwLvl))
                                {
                                    bErrData = true;
                                    bSingleErr = true;
                                    break;
                                }
                                break;
                            // The four invert-elevation tags are optional one by one: text that
                            // does not parse is skipped rather than flagged, and only a block with
                            // none of them parsable is treated as an error below.
                            case "IDLEFT":
                                if (Double.TryParse(arObj.TextString, out double z0))
                                {
                                    lstInvElev.Add(Convert.ToDouble(arObj.TextString));
                                }
                                break;
                            case "IDMID":
                                if (Double.TryParse(arObj.TextString, out double z1))
                                {
                                    lstInvElev.Add(Convert.ToDouble(arObj.TextString));
                                }
                                break;
                            case "IDRIGHT":
                                if (Double.TryParse(arObj.TextString, out double z2))
                                {
                                    lstInvElev.Add(Convert.ToDouble(arObj.TextString));
                                }
                                break;
                            case "IDSIZE07":
                                if (Double.TryParse(arObj.TextString, out double z3))
                                {
                                    lstInvElev.Add(Convert.ToDouble(arObj.TextString));
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // A block is marked when any required field failed to parse or no elevation
                    // was found. If the warning block or layer is missing, AddBlkRef returns null
                    // and UpdAtt only prints the resulting exception, yet bErrData is still set.
                    if (bSingleErr || lstInvElev.Count == 0)
                    {
                        BlockReference brUpdt = AddBlkRef(BlkRef.Position, "DorveLia_Warning", "DorveLia_PlanLine",
                            DegreeToRadian(45), 1);
                        UpdAtt(brUpdt, new string[] { "IDREMARK" }, new string[] { "RedLine" });
                        bErrData = true;
                    }
                    else // 计划+计算出底线高差不用加
                    {
                        // Example: IDLEFT 5.20, IDMID 5.10, IDRIGHT blank and GlobalVar.ElevDif
                        // 0.30 give min 5.10 minus 0.30, so DITCHBOTTOM becomes 4.8, written with
                        // the default number format rather than DblFmt.
                        double dElevMin = lstInvElev.Min() - GlobalVar.ElevDif;
                        UpdAtt(BlkRef, new string[] { "DITCHBOTTOM" }, new string[] { dElevMin.ToString() });
                    }
                }
                // The inserts and attribute updates above ran in nested transactions, so they are
                // kept only because this outer transaction commits.
                trans.Commit();
                return bErrData;
            }
        }

        /// <summary>
        /// 检测图块库中是否存在图块
        /// </summary>
        /// <param name="Blknames">图块名称的数组</param>
        /// <returns></returns>
        public static bool ChkExstBlk(Array Blknames)
        {
            // Returns true when at least one of the given block names is missing from the block
            // table, and in that case shows one message box and one command-line message listing
            // every missing name. Each element of Blknames is cast to string, so a non-string
            // element throws.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable blkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                string strMsg = "缺少块: \n";
                bool bMissing = false;
                // The loop does not stop at the first missing name, so the message lists all of
                // them, one per line.
                foreach (string blkname in Blknames)
                {
                    if (!blkTbl.Has(blkname))
                    {
                        bMissing = true;
                        strMsg += blkname + "\n";
                    }
                }
                // An empty name list leaves bMissing false, so nothing is shown and false is
                // returned.
                if(bMissing)
                {
                    MessageBox.Show(strMsg, GlobalVar.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ed.WriteMessage("请检查AutoCAD系统支持文件的搜索路径，块文件存储在该路径中!\n" + strMsg);
                }
                return bMissing;
            }
        }

        /// <summary>
        /// 检测输入字符串是否符合模式
        /// </summary>
        /// <param name="s">输入的字符串</param>
        /// <param name="PattLst">模式列表</param>
        /// <returns></returns>
        public static bool ChkPattern(string s, string[] PattLst)
        {
            // True as soon as one pattern matches anywhere in s, ignoring case; the patterns are
            // regular expressions, so "②" matches any string that contains that character. An
            // empty pattern list gives false.
            bool bRst = false;// 符合模式的标志，不符合则标记为false
            foreach (string pattern in PattLst)
            {
                if (Regex.IsMatch(s, pattern, RegexOptions.IgnoreCase))
                {
                    bRst = true;
                    break;
                }
            }
            return bRst;
        }

        /// <summary>
        /// 创建一个文本对象
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="InsPnt">插入点</param>
        /// <param name="layer">图层名称</param>
        /// <param name="h">字高</param>
        /// <param name="colorId">颜色编号</param>
        /// <param name="agl">角度--弧度</param>
        /// <param name="Hmode">水平对齐方式:
        /// 	return [(0,"TextLeft"),(1,"TextCenter"),(2,"TextRight"),
        ///		(3,"TextAlign"),(4,"TextMid"),(5,"TextFit")]</param>
        /// <param name="Vmode">垂直对齐方式:
        /// 	return [(0,"TextBase"),(1,"TextBottom"),(2,"TextVerticalMid"),
        ///		(3,"TextTop")]</param>
        /// <returns></returns>
        public static DBText CreateText(string content, Point3d InsPnt, string layer, double h, short colorId, double agl,
            int Hmode, int Vmode)
        {
            // Adds single-line text to model space with the "Standard" style and returns it, or
            // prints the exception and returns null. Hmode and Vmode are keys into GlobalVar's
            // alignment tables, so a key not present there throws and ends in the null return.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    TextStyleTable tst = trans.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                    DBText text = new DBText();
                    text.SetDatabaseDefaults();
                    text.Position = InsPnt;
                    text.Height = h;
                    text.TextString = content;
                    text.Layer = layer;
                    text.ColorIndex = colorId;
                    text.Rotation = agl;
                    text.TextStyleId = tst["Standard"];
                    
                    // 自HWML字典中返回相应TEXT属性的枚举值
                    text.HorizontalMode = (TextHorizontalMode)GlobalVar.TxtHrzAlign[Hmode];
                    text.VerticalMode = (TextVerticalMode)GlobalVar.TxtVtcAlign[Vmode];
                    // For alignments other than left-baseline, the text is placed by
                    // AlignmentPoint and Position is recomputed from it, so InsPnt must be copied
                    // there for the anchor to land on the insertion point.
                    if (text.HorizontalMode != TextHorizontalMode.TextLeft) // 左下角是(0,0),如不是靠左，则需指定对齐点为插入点
                    {
                        text.AlignmentPoint = InsPnt;
                    }
                    if (text.VerticalMode != TextVerticalMode.TextBase) // 左下角是(0,0),如不是靠下，则需指定对齐点为插入点
                    {
                        text.AlignmentPoint = InsPnt;
                    }
                    btr.AppendEntity(text);
                    trans.AddNewlyCreatedDBObject(text, true);
                    trans.Commit();
                    return text;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(DBText);
            }
        }

        /// <summary>
        /// 向指定键下的NOD字典中添加Xrecord
        /// </summary>
        /// <param name="key">xrecord指定键值</param>
        /// <param name="data">添加的 Xrecord 数据</param>
        /// <returns></returns>
        public static DBDictionary AddXRecordToNOD(string key, ResultBuffer data)
        {
            // Stores data as an Xrecord under key in the drawing's named objects dictionary and
            // returns that dictionary, or null after printing an error.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    //打开有名字典
                    DBDictionary nod = trans.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                    Xrecord rec = new Xrecord();
                    rec.Data = data;
                    // SetAt replaces any entry already stored under the same key, so calling twice
                    // with one key keeps only the latest data.
                    nod.SetAt(key, rec);
                    trans.AddNewlyCreatedDBObject(rec, true);
                    trans.Commit();
                    return nod;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(DBDictionary);
            }
        }

        /// <summary>
        /// 向 AutoCAD 图形中指定的 DBObject 扩展字典添加键和 Xrecord 对象 
        /// </summary>
        /// <param name="key">指定键值</param>
        /// <param name="data">Xrecord 对象的数据</param>
        /// <param name="dbObj">添加数据的对象</param>
        /// <returns></returns>
        public static DBDictionary AddXRecordToObj(string key, ResultBuffer data, DBObject dbObj)
        {
            // Stores data as an Xrecord under key in dbObj's extension dictionary, creating that
            // dictionary on first use, and returns the dictionary or null on failure. dbObj must
            // be open in a transaction, since UpgradeOpen and CreateExtensionDictionary act on it
            // directly.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    ObjectId dicId = dbObj.ExtensionDictionary;
                    // An object without an extension dictionary reports ObjectId.Null; creating
                    // one needs write access, hence the upgrade first.
                    if (dicId == ObjectId.Null)
                    {
                        dbObj.UpgradeOpen();
                        dbObj.CreateExtensionDictionary();
                        dicId = dbObj.ExtensionDictionary;
                    }
                    //扩展字典为 DBObject 指定的词典
                    DBDictionary dic = (DBDictionary)trans.GetObject(dicId, OpenMode.ForWrite);
                    Xrecord rec = new Xrecord();
                    rec.Data = data;
                    // As with the named dictionary, an existing entry with the same key is
                    // replaced.
                    dic.SetAt(key, rec);
                    trans.AddNewlyCreatedDBObject(rec, true);
                    trans.Commit();
                    return dic;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(DBDictionary);
            }
        }

        /// <summary>
        /// 角度转弧度
        /// </summary>
        public static double DegreeToRadian(double angle)
        {
            // Example: 180 degrees gives π and 45 gives about 0.7854.
            return Math.PI * angle / 180.0;
        }
        /// <summary>
        /// 弧度转角度
        /// </summary>
        public static double RadianToDegree(double angle)
        {
            // Example: π/2 radians gives 90 degrees.
            return angle * (180.0 / Math.PI);
        }

        /// <summary>
        /// 计算管段处晕线的放置角度（返回值弧度）
        /// </summary>
        /// <param name="pnt">鼠标选取的点</param>
        /// <param name="lwp">选取的中心线</param>
        /// <returns></returns>
        public static double SpecifyAngle(Point3d pnt, Polyline lwp)
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Gives a placement angle in radians for a symbol on lwp at pnt, taken from the local
            // direction of the polyline 0.1 drawing units before and/or after pnt. pnt is expected
            // to lie on lwp, because its distance along the curve is used. Any exception gives 0.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {                
                double angle = 0;
                // Within 0.1 of the start there is no room to step backward, so the direction runs
                // from pnt to the point 0.1 further along.
                if ((pnt - lwp.StartPoint).Length < Tolerance.Global.EqualPoint + 0.1)
                {
                    // lwp上点的位置
                    Point3d pointOn = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) + 0.1);
                    // 规定方向
                    Point2d firstPoint = new Point2d(pnt.X, pnt.Y);
                    Point2d secondPoint = new Point2d(pointOn.X, pointOn.Y);
                    // The vector angle lies in [0°, 360°), so after adding 90 the value lies in
                    // [90°, 450°) before the folding below.
                    angle = RadianToDegree(firstPoint.GetVectorTo(secondPoint).Angle) + 90;
                }
                else if ((pnt - lwp.EndPoint).Length < Tolerance.Global.EqualPoint + 0.1)
                {
                    // lwp上点的位置
                    Point3d pointOn = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) - 0.1);
                    // 规定方向
                    Point2d firstPoint = new Point2d(pointOn.X, pointOn.Y);
                    // Within 0.1 of the end the direction runs from the point 0.1 back to pnt,
                    // since there is no room to step forward.
                    Point2d secondPoint = new Point2d(pnt.X, pnt.Y);
                    angle = RadianToDegree(firstPoint.GetVectorTo(secondPoint).Angle) + 90;
                }
                else if ((pnt - lwp.StartPoint).Length > Tolerance.Global.EqualPoint + 0.1)
                {
                    // lwp上点的位置
                    Point3d pointOnBefore = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) - 0.1);
                    // Away from both ends the chord across pnt, from 0.1 before to 0.1 after,
                    // gives the direction.
                    Point3d pointOnAfter = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) + 0.1);
                    // 规定方向
                    Point2d firstPoint = new Point2d(pointOnBefore.X, pointOnBefore.Y);
                    Point2d secondPoint = new Point2d(pointOnAfter.X, pointOnAfter.Y);
                    angle = RadianToDegree(firstPoint.GetVectorTo(secondPoint).Angle) + 90;
                }

                // Together with the next step this folds opposite directions onto one angle, so
                // the symbol never comes out upside down.
                if (angle > 360)
                {
                    angle -= 360.0;
                }
                // Traces: a direction of 0° gives 90 and returns 0; 180° gives 270, then 450, and
                // returns 360° (same as 0); 45° returns 45°; 225° gives 315, then 495, and returns
                // 405° (same as 45°).
                if (angle >= 180.0 && angle < 360.0)
                {
                    angle += 180.0;
                }

                // The 90 degrees added earlier is taken off again before converting back to
                // radians.
                return DegreeToRadian(angle-90);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 返回输入的检测点相对于管道块的方位：
        /// 1-左； 2-右； 3-上； 4-下
        /// </summary>
        /// <param name="BlkRef">管道块引用对象</param>
        /// <param name="ChkPnt">检测点</param>
        /// <returns></returns>
        public static int ChkBlkCase(BlockReference BlkRef, Point3d ChkPnt)
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Classifies where ChkPnt lies around the block in the block's own rotated frame: 1
            // left, 2 right, 3 above, 4 below, or 0 after an exception.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    Point3d pnt = BlkRef.Position;
                    double frmAngle = RadianToDegree(BlkRef.Rotation);
                    Point2d firstPoint = new Point2d(pnt.X, pnt.Y);
                    Point2d secondPoint = new Point2d(ChkPnt.X, ChkPnt.Y);
                    // The bearing to ChkPnt minus the block rotation, rounded to two decimals.
                    // Both terms lie in [0, 360), so the difference lies in (-360, 360), and
                    // adding 360 to negatives brings it into [0, 360).
                    double dAngle = (Math.Round((RadianToDegree(firstPoint.GetVectorTo(secondPoint).Angle) - frmAngle), 2));
                    if (dAngle < 0)
                        dAngle = dAngle + 360.0;
                    // 返回结果数据
                    int iCase = 0;
                    // Example: block rotation 30° and the point at bearing 100° give 70°, which
                    // falls in the 45–135 sector, so the result is 3 (above). The 45°, 135°, 225°
                    // and 315° boundaries go to right, left, left and right.
                    if (dAngle >= 0 && dAngle <= 45 || dAngle >= 315 && dAngle <= 360)
                        iCase = 2;
                    else if (dAngle > 45 && dAngle < 135)
                        iCase = 3;
                    else if (dAngle >= 135 && dAngle <= 225)
                        iCase = 1;
                    else if (dAngle > 225 && dAngle < 315)
                        iCase = 4;
                    
                    trans.Commit();
                    return iCase;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// 查找指定浮点数数组是否存在指定浮点数的元素
        /// </summary>
        /// <param name="arr">浮点数数组</param>
        /// <param name="value">出现的浮点数</param>
        /// <returns></returns>
        public static int IndexOfArr(double[] arr, double value)
        {
            // Exact equality on doubles: searching for 0.3 does not find 0.1 + 0.2 because the two
            // differ in the last bits. Returns the first index or -1.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 查找指定整数数组是否存在指定整数的元素
        /// </summary>
        /// <param name="arr">整数数组</param>
        /// <param name="value">出现的整数</param>
        /// <returns></returns>
        public static int IndexOfArr(int[] arr, int value)
        {
            // Returns the index of the first equal element, or -1 when absent or when the array is
            // empty.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 查找指定字符串数组是否存在指定字符串的元素
        /// </summary>
        /// <param name="arr">字符串数组</param>
        /// <param name="value">出现的字符串</param>
        /// <returns></returns>
        public static int IndexOfArr(string[] arr, string value)
        {
            // String == compares ordinally and case-sensitively, so "abc" does not match "ABC".
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 将输入的BlockRef集合按方位件设计编号排序
        /// </summary>
        /// <param name="BlkRefSS">管道图块选择集</param>
        /// <returns></returns>
        public static List<BlockReference> SortIdPipeSS(SelectionSet BlkRefSS)
        {
            // Returns the selected long-pipe blocks ordered by their IDPIPEHEAD text in descending
            // order. Only dynamic blocks whose definition is "DorveLia_Pipe_Long" or
            // "DorveLia_Pipe_Long2" are kept, and each such block must carry an IDPIPEHEAD
            // attribute, since element [0] of GetAtt's result is read.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                List<string> lstIDPIPEhead3 = new List<string>();
                List<BlockReference> lstTemp = new List<BlockReference>();
                List<BlockReference> lstReturnBlkRef = new List<BlockReference>();
                foreach (SelectedObject seltObj in BlkRefSS)
                {
                    BlockReference BlkRef = trans.GetObject(seltObj.ObjectId, OpenMode.ForRead) as BlockReference;

                    string BlkName = string.Empty;
                    // A non-dynamic block leaves BlkName empty, so it is dropped by the name test
                    // below.
                    if (BlkRef.IsDynamicBlock)
                    {
                        BlockTableRecord btr = (BlockTableRecord)trans.GetObject(BlkRef.DynamicBlockTableRecord, OpenMode.ForRead);
                        BlkName = btr.Name;
                    }
                    if (BlkName == "DorveLia_Pipe_Long" || BlkName == "DorveLia_Pipe_Long2")
                    {
                        lstIDPIPEhead3.Add(GetAtt(BlkRef, new string[] { "IDPIPEHEAD" })[0]);
                        lstTemp.Add(BlkRef);
                    }
                }
                // Sorting then reversing gives descending string order, not numeric order: "A1",
                // "A10", "A2" become "A2", "A10", "A1".
                lstIDPIPEhead3.Sort();
                lstIDPIPEhead3.Reverse();
                foreach (string head3 in lstIDPIPEhead3)
                {
                    // Each head takes the first remaining block with that text and removes it, so
                    // blocks sharing one IDPIPEHEAD each appear once.
                    foreach (BlockReference brf in lstTemp)
                    {
                        if (head3 == GetAtt(brf, new string[] { "IDPIPEHEAD" })[0])
                        {
                            // Removing from lstTemp during its own foreach is allowed only because
                            // the loop breaks right away; continuing would make the enumerator
                            // throw.
                            lstTemp.Remove(brf);
                            lstReturnBlkRef.Add(brf);
                            break;
                        }
                    }
                }
                trans.Commit();
                return lstReturnBlkRef;
            }
        }

        /// <summary>
        /// 根据管材和坡降，计算水利坡降和流量
        /// </summary>
        /// <param name="PipeType">管材</param>
        /// <param name="i">坡比</param>
        /// <param name="ratio">涵实际水力半径比</param>
        /// <param name="cofM">综合糙率</param>
        /// <returns>列表，0-流速(m/s)，1-流量(L/s)</returns>
        public static List<double> CalcHyd(string PipeType, double i, double ratio, double cofM)
        {
            // 圆管计算(PipeType以IDxxx命名)
            if (ChkPattern(PipeType, new string[] { "②", GlobalVar.RePatt_Round }))
            {
                // Given a section name, slope i, a depth-to-size ratio and Manning roughness cofM,
                // returns [velocity m/s, flow L/s] by Manning's formula, or null when the name
                // matches neither shape. For round sections the text after the first character
                // must be an integer diameter in millimetres, so "②300" gives 300 and other text
                // throws FormatException.
                int D = int.Parse(PipeType.Substring(1));
                // The wetted central angle is q = 2·acos((r − h)/r): ratio 0.5 gives acos(0) and q
                // = π (half full), ratio 1 gives q = 2π (full). A ratio above 1 or below 0 puts
                // the cosine outside [−1, 1] and yields NaN.
                double h = D * ratio;// 充满度(单位mm)
                double r = D / 2.0;// 圆管半径(单位mm)
                // 余弦定理求解圆心角θ，需注意角度的值必须大于0小于π(180°)所以需要判断余弦值
                double q = 2 * Math.Acos((r - h) / r);
                // 过水断面积S [(1/2)R2*(θ弧度-sinθ弧度)]
                double A = Math.Pow(r / 1000, 2) * (q - Math.Sin(q)) / 2;
                // 湿周长C
                double C = r / 1000 * q;

                // 水力半径R
                double R = A / C;
                // 谢才系数C
                double myC = 1 / cofM * Math.Pow(R, (double)1 / 6);
                // 计算流速v(单位m/s)
                double v = myC * Math.Sqrt(R * Math.Abs(i));
                // 计算流量Q(单位L/s)
                double Q = A * v * 1000;

                // Example D = 300, ratio 0.5, cofM 0.013, i = 0.005: A = 0.0353 m², C = 0.471 m, R
                // = 0.075 m, Chezy ≈ 49.95, v ≈ 0.967 m/s, Q ≈ 34.2 L/s. A negative slope gives
                // the same result because its absolute value is used.
                List<double> lstReturn = new List<double>();
                lstReturn.Add(v);
                lstReturn.Add(Q);
                return lstReturn;
            }

            // 矩形计算(PipeType以Box命名)
            else if (ChkPattern(PipeType, new string[] { GlobalVar.RePatt_Rectangle }))
            {
                // 截取"BoxH1200xB1200"中的数值
                int index = PipeType.ToUpper().IndexOf('X');
                // Height is read from the characters between the first character and the 'X'
                // (found case-insensitively), in millimetres converted to metres. For
                // "H1200xB800", index 5 gives "1200", so H = 1.2.
                double H = double.Parse(PipeType.Substring(1, index - 1)) * 0.001;
                // Width is the text two characters past the 'X' to the end, scaled by ratio:
                // "H1200xB800" gives "800", so 0.8 × ratio metres. Area is H·B and the wetted
                // perimeter is H + 2B.
                double B = double.Parse(PipeType.Substring(index + 2, PipeType.Length - index - 2)) * 0.001 * ratio;
                // 过水断面积S
                double A = H * B;
                // 湿周长L
                double C = H + B * 2;
                // 水力半径R
                double R = A / C;
                // 谢才系数C
                double myC = 1 / cofM * Math.Pow(R, (double)1 / 6);
                // 计算流速v(单位m/s)
                double v = myC * Math.Sqrt(R * Math.Abs(i));
                // 计算流量Q(单位L/s)
                double Q = A * v * 1000;

                List<double> lstReturn = new List<double>();
                lstReturn.Add(v);
                lstReturn.Add(Q);
                return lstReturn;
            }
            else
            {
                // A name matching neither pattern gives null rather than an empty list, so callers
                // must check before indexing.
                return null;
            }
        }
        /// <summary>
        /// 根据管材和坡降，计算水利坡降和流量
        /// </summary>
        /// <param name="PipeType">管材</param>
        /// <param name="ratio">充满度比</param>
        /// <param name="cofM">综合糙率</param>
        /// <returns>列表，0-坡降，1-流量(L/s)</returns>
        public static List<double> CalcHyd(string PipeType,double ratio, double cofM)
        {
            // 圆管计算(PipeType以IDxxx命名)
            if (ChkPattern(PipeType, new string[] { "②", GlobalVar.RePatt_Round }))
            {
                // Variant without a slope: picks a design velocity from the diameter band, then
                // solves Manning's formula for the slope, i = v² / (C²·R). Returns [slope, flow
                // L/s]. Only round sections produce a result; every other name returns null.
                int D = int.Parse(PipeType.Substring(1));
                // 按管径取设计流速(单位m/s)
                double v = 0;
                // Band edges: 299 → 0.7, 300 and 400 → 0.8, 401–599 → 0.9, 600–899 → 1.0, 900–1299
                // → 1.15, 1300–1500 → 1.2, above 1500 → 1.3 m/s.
                if (D < 300)
                {
                    v = 0.7;
                }
                else if (D >= 300 && D <= 400)
                {
                    v = 0.8;
                }
                else if (D > 400 && D < 600)
                {
                    v = 0.9;
                }
                else if (D >= 600 && D < 900)
                {
                    v = 1.0;
                }
                else if (D >= 900 && D < 1300)
                {
                    v = 1.15;
                }
                else if (D >= 1300 && D <= 1500)
                {
                    v = 1.2;
                }
                else if (D > 1500)
                {
                    v = 1.3;
                }

                double depth = D * ratio;// 充满度(单位mm)
                double r = D / 2.0;// 圆管半径(单位mm)
                // 余弦定理求解圆心角θ，需注意角度的值必须大于0小于π(180°)所以需要判断余弦值
                double q = 2 * Math.Acos((r - depth) / r);
                // 过水断面积S [(1/2)R2*(θ弧度-sinθ弧度)]
                double A = Math.Pow(r / 1000, 2) * (q - Math.Sin(q)) / 2;
                // 湿周长C
                double C = r / 1000 * q;

                // 水力半径R
                double R = A / C;
                // 谢才系数C
                double myC = 1 / cofM * Math.Pow(R, (double)1 / 6);
                // 计算坡降i
                double i = Math.Pow(v, 2) / (Math.Pow(myC, 2) * R);
                // 计算流量Q(单位L/s)
                double Q = A * v * 1000;

                // Example D = 300, ratio 0.5, cofM 0.013: v = 0.8, R = 0.075, Chezy ≈ 49.95, slope
                // ≈ 0.64 / 187.1 ≈ 0.00342, Q ≈ 28.3 L/s.
                List<double> lstReturn = new List<double>();
                lstReturn.Add(i);
                lstReturn.Add(Q);
                return lstReturn;
            }

            // 矩形计算(PipeType以Box命名)
            else if (ChkPattern(PipeType, new string[] { "Box" }))
            {
                // Box sections are recognised but not computed, so they also return null.
                return null;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 找到中心线处的最小高程和最大管径（采用参照）
        /// </summary>
        /// <param name="BlkRef">管道图块</param>
        /// <param name="exCase">本方位编号可不必进行检测</param>
        /// <returns></returns>
        public static List<double?> FindMinCoteMaxSize(BlockReference BlkRef, int exCase)
        {
            // Returns a two-item list: [0] the lowest parsable IDLVL0n value and [1] the largest
            // ②-prefixed IDMIDSIZE0n size, each null when none qualify. n runs over 1–4 minus
            // exCase.
            List<double?> resLst = new List<double?>();
            List<int> CaseLst = new List<int>();
            CaseLst.Add(1);
            CaseLst.Add(2);
            CaseLst.Add(3);
            CaseLst.Add(4);
            // An exCase outside 1–4 removes nothing, so all four directions are checked.
            CaseLst.Remove(exCase);

            List<string> listAtts = new List<string>();
            for (int i = 0; i < CaseLst.Count; i++)
            {
                // Tags are built as "IDLVL01" to "IDLVL04"; GetAtt compares them against
                // upper-cased attribute tags, so they must stay upper case.
                listAtts.Add("IDLVL0" + CaseLst[i]);
            }
            List<string> strArrLevel = GetAtt(BlkRef, listAtts.ToArray());
            List<double> dLstLevel = new List<double>();
            foreach (string str in strArrLevel)
            {
                if (Double.TryParse(str, out double dLvl))
                {
                    // Example with exCase 2: IDLVL01 "5.20", IDLVL03 "abc", IDLVL04 "4.80" keep
                    // 5.20 and 4.80, and the sort makes 4.80 the result.
                    dLstLevel.Add(Double.Parse(str));
                }
            }
            if (dLstLevel.Count > 0)
            {
                // 尺寸正确的情况下，数组长度是3
                dLstLevel.Sort();
                resLst.Add(dLstLevel[0]);
            }
            else
            {
                resLst.Add(null);
            }
            // 查找最大的尺寸
            List<string> listAttl = new List<string>();
            for (int i = 0; i < CaseLst.Count; i++)
            {
                listAttl.Add("IDMIDSIZE0" + CaseLst[i]);
            }
            List<string> strArrMidSize = GetAtt(BlkRef, listAttl.ToArray());
            List<double> dLstMidSize = new List<double>();
            foreach (string str in strArrMidSize)
            {
                // Only sizes carrying the ② mark count; "②450" becomes 450 via the text after the
                // first character, while a Box name or empty text is skipped.
                if (ChkPattern(str, new string[] { "②" }))// 筛选出管材的字段(IDxxx)
                {
                    dLstMidSize.Add(Double.Parse(str.Substring(1)));// 转换
                }
            }
            if (dLstMidSize.Count > 0)
            {
                // 尺寸正确的情况下，数组长度是3
               dLstMidSize.Sort();
                // After the ascending sort the last element is the largest, so "②300" and "②450"
                // give 450.
                resLst.Add(dLstMidSize[dLstMidSize.Count - 1]);
            }
            else
            {
                resLst.Add(null);
            }
            return resLst;
        }

        /// <summary>
        /// 得到指定块在内的属性值
        /// </summary>
        /// <param name="BlkRef">块引用对象</param>
        /// <param name="Tags">属性字符列表</param>
        /// <returns></returns>
        public static List<string> GetAtt(BlockReference BlkRef, string[] Tags)
        {
            // Returns the text of each attribute of BlkRef whose upper-cased tag appears in Tags.
            // The order follows the block's attribute order, not the order of Tags, and a tag
            // absent from the block simply adds nothing, so callers that index the result depend
            // on both. Returns null after printing an error.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(BlkRef.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = BlkRef.AttributeCollection;
                    List<string> vals = new List<string>();
                    foreach (ObjectId objId in attCol)
                    {
                        DBObject obj = trans.GetObject(objId, OpenMode.ForRead);
                        AttributeReference arObj = obj as AttributeReference;
                        string tg = arObj.Tag.ToUpper();
                        // Array.IndexOf compares exactly, so Tags must be given in upper case to
                        // match.
                        int index = Array.IndexOf(Tags, tg);
                        if (index >= 0)
                        {
                            vals.Add(arObj.TextString);
                        }
                    }
                    trans.Commit();
                    return vals;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(List<string>);
            }
        }

        /// <summary>
        /// 得到指定块在内的属性值，返回乘objectID/IDxxx(ID)，以便重定位
        /// </summary>
        /// <param name="BlkRef">块引用对象</param>
        /// <param name="Tags">属性字符列表</param>
        /// <returns></returns>
        public static List<string> GetAttId(BlockReference BlkRef, string[] Tags)
        {
            // Same selection rule as GetAtt, but for each matching attribute it returns
            // "objectID/<id>/IDLVL01", where <id> is the attribute's ObjectId text without
            // parentheses. The IDLVL01 suffix is fixed whatever the matched tag.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(BlkRef.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = BlkRef.AttributeCollection;
                    List<string> vals = new List<string>();
                    foreach (ObjectId objId in attCol)
                    {
                        DBObject obj = trans.GetObject(objId, OpenMode.ForRead);
                        AttributeReference arObj = obj as AttributeReference;
                        string tg = arObj.Tag.ToUpper();
                        int index = Array.IndexOf(Tags, tg);
                        if (index >= 0)
                        {
                            // ObjectId.ToString gives a value wrapped in parentheses, which the
                            // Trim removes.
                            String temp = objId.ToString();
                            temp = temp.Trim(new char[] { '(', ')' });
                            vals.Add("objectID/" + temp + "/IDLVL01");
                        }
                    }
                    trans.Commit();
                    return vals;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(List<string>);
            }
        }

        /// <summary>
        /// 选取已有的中心线
        /// </summary>
        public static Polyline PickCenterLine()
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Prompts until the user picks a lightweight polyline or presses Esc (which returns
            // null), zooms to it, moves it to GlobalVar.CenterLayer and returns it. The layer
            // change is committed, so picking a line permanently moves it to the centerline layer.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                // 提示选取LWPL=
                PromptEntityOptions peo = new PromptEntityOptions(GlobalVar.AskUser4PickLwp);
                //指定被选对象非法时的出错提示字符串
                peo.SetRejectMessage(GlobalVar.AskUserReElect);
                //如果存在多重线（triple）等其它对象，则排斥，只允许二维复合多段线
                peo.AddAllowedClass(typeof(Polyline), false);

                // Statuses other than OK and Cancel, such as an empty pick, just repeat the
                // prompt.
                PromptEntityResult per = ed.GetEntity(peo);
                // 如果用户没有选择对象，则循环进行选择操作除非按 Esc 键
                while (per.Status != PromptStatus.OK)
                {
                    // 如果已经按了 Esc 键
                    if (per.Status == PromptStatus.Cancel)
                    {
                        return null;
                    }
                    per = ed.GetEntity(peo);
                }

                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // 确保是选择了对象，而不是发生了某些其它操作
                    if (per.Status != PromptStatus.OK)
                    {
                        return null;
                    }
                    // 缩放到选取的中心线
                    ZoomToEntity(per);
                    // 打开对象
                    Polyline lwp = (Polyline)trans.GetObject(per.ObjectId, OpenMode.ForWrite);
                    // 改变中心线所在图层为HiTd_CenterLine
                    lwp.Layer = GlobalVar.CenterLayer;

                    trans.Commit();
                    // The returned polyline was opened in this transaction, so its properties can
                    // still be read by callers such as SpecifyAngle and GetInputData.
                    return lwp;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return default(Polyline);
            }
        }

        /// <summary>
        /// 怎么计算某极坐标点
        /// </summary>
        /// <param name="pPt">原点</param>
        /// <param name="dAng">偏角--弧度</param>
        /// <param name="dDist">长度</param>
        /// <returns></returns>
        public static Point2d PolarPoints(Point2d pPt, double dAng, double dDist)
        {
            // Point at distance dDist and angle dAng (radians) from pPt; example: (0,0), π/2, 5
            // gives (0, 5) up to rounding.
            return new Point2d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng));
        }
        /// <summary>
        /// 3DTo2D算某点
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public static Point2d Pnt3dToPnt2d(Point3d pnt)
        {
            // Drops Z; the point is projected straight onto the XY plane.
            return new Point2d(pnt.X, pnt.Y);
        }

        /// <summary>
        /// 怎么计算某极坐标点
        /// </summary>
        /// <param name="pPt">原点</param>
        /// <param name="dAng">偏角--弧度</param>
        /// <param name="dDist">长度</param>
        /// <returns></returns>
        public static Point3d PolarPoints(Point3d pPt, double dAng, double dDist)
        {
            // Same as the 2D overload but keeps pPt's Z, so the result stays in the plane parallel
            // to XY through pPt.
            return new Point3d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng), pPt.Z);
        }

        /// <summary>
        /// 本方位图块输入数据在, 及将图块移到新的位置
        /// </summary>
        /// <param name="lwp">管涵中心线</param>
        /// <param name="BlkName">欲检测图块名称</param>
        /// <returns></returns>
        public static SelectionSet GetInputData(Polyline lwp, string BlkName)
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Finds every reference of BlkName crossed by a fence through lwp's vertices and snaps
            // each one onto the nearest point of lwp. Returns the selection set, or null when
            // nothing is found or an error occurs. The fence joins vertices with straight
            // segments, so blocks on an arc segment of lwp may be missed.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // 1.构建包含lwp中心线顶点形同的点集
                    Point3dCollection pnt3dCol = new Point3dCollection();
                    // 循环lwp顶点
                    int len = lwp.NumberOfVertices;
                    // The fence follows the vertex order of the polyline; for a closed polyline
                    // the last-to-first segment is not added.
                    for (int i = 0; i < len; i++)
                    {
                        // 定义临时 Point3d变量存储当前顶点坐标值
                        Point3d point3d = lwp.GetPoint3dAt(i);
                        // 以中心线的点集作为边界点集
                        pnt3dCol.Add(point3d);
                    }
                    // 2.构建用于SelectFence过滤条件的TypedValue数组
                    TypedValue[] acTypValAr = new TypedValue[4];
                    // The <AND ... AND> group requires both an INSERT entity and the given block
                    // name.
                    acTypValAr.SetValue(new TypedValue((int)DxfCode.Operator, "<AND"), 0);
                    acTypValAr.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 1);
                    acTypValAr.SetValue(new TypedValue((int)DxfCode.BlockName, BlkName), 2);
                    acTypValAr.SetValue(new TypedValue((int)DxfCode.Operator, "AND>"), 3);
                    SelectionFilter selFilter = new SelectionFilter(acTypValAr);

                    // SelectFence is a graphical selection, so it only finds entities currently
                    // shown on screen.
                    PromptSelectionResult psr = ed.SelectFence(pnt3dCol, selFilter);
                    if (psr.Status != PromptStatus.OK)
                        return null;
                    // 选择到图块列表
                    SelectionSet ss = psr.Value;
                    // 进行移动图块的操作
                    foreach (SelectedObject seltObj in ss)
                    {
                        BlockReference BlkRef = trans.GetObject(seltObj.ObjectId, OpenMode.ForRead) as BlockReference;
                        Point3d BlkPos = BlkRef.Position;
                        // With extend false the closest point is taken on the polyline itself,
                        // never on its extension past the ends.
                        Point3d nearest = lwp.GetClosestPointTo(BlkPos, false);
                        if ((nearest - BlkPos).Length > Tolerance.Global.EqualPoint) // 容差=1.0e-6
                        {
                            BlkRef.UpgradeOpen();
                            Vector3d vec = BlkPos.GetVectorTo(nearest);
                            // The displacement moves the whole block, attributes included, by the
                            // exact offset; blocks already within tolerance are left untouched.
                            BlkRef.TransformBy(Matrix3d.Displacement(vec));
                            BlkRef.DowngradeOpen();
                        }
                    }
                    trans.Commit();
                    // The moves are committed before the set is returned, so the ids in ss refer
                    // to the blocks at their new positions.
                    return ss;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// 选择所有管网中心线
        /// </summary>
        /// <returns></returns>
        public static SelectionSet SelCenterLines()
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Asks the user to select lightweight polylines on GlobalVar.CenterLayer; other
            // objects in the pick are filtered out. Keeps asking until a selection succeeds and
            // returns null on Esc.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            TypedValue[] acTypVal = new TypedValue[4];
            acTypVal.SetValue(new TypedValue((int)DxfCode.Operator, "<AND"), 0);
            acTypVal.SetValue(new TypedValue((int)DxfCode.Start, "LWPOLYLINE"), 1);
            acTypVal.SetValue(new TypedValue((int)DxfCode.LayerName, GlobalVar.CenterLayer), 2);
            acTypVal.SetValue(new TypedValue((int)DxfCode.Operator, "AND>"), 3);
            SelectionFilter selFilter = new SelectionFilter(acTypVal);
            // An empty or fully filtered pick returns a non-OK, non-Cancel status and so prompts
            // again.
            PromptSelectionResult psr = ed.GetSelection(selFilter);
            // 如果没有用户输入提供，一直循环直到选择比例试样的管涵中心线
            while (psr.Status != PromptStatus.OK)
            {
                // 如果用户按下Esc键
                if (psr.Status == PromptStatus.Cancel)
                {
                    return null;
                }
                psr = ed.GetSelection(selFilter);
            }
            return psr.Value;
        }

        /// <summary>
        /// 根据管材名转换为图层颜色的名称
        /// </summary>
        /// <param name="PipeType">管材名(IDXXX)</param>
        /// <returns>图层颜色的值</returns>
        public static short SpecPtypeColorId(string PipeType)
        {
            // 管材直径对应的颜色编号，未列出的管材为ByLayer(256)
            short PipeColid = 256;
            // Matching is exact and case-sensitive: "②300" gives 40, while "②900", an unlisted
            // diameter, or "Box…" keeps 256.
            switch (PipeType)
            {
                case "②200":
                    PipeColid = 22;
                    break;
                case "②250":
                    PipeColid = 30;
                    break;
                case "②300":
                    PipeColid = 40;
                    break;
                case "②350":
                    PipeColid = 50;
                    break;
                case "②400":
                    PipeColid = 60;
                    break;
                case "②450":
                    PipeColid = 70;
                    break;
                case "②500":
                    PipeColid = 80;
                    break;
                case "②600":
                    PipeColid = 90;
                    break;
                case "②700":
                    PipeColid = 100;
                    break;
                case "②800":
                    PipeColid = 110;
                    break;
                case "②1000":
                    PipeColid = 130;
                    break;
                case "②1200":
                    PipeColid = 150;
                    break;
                case "②1350":
                    PipeColid = 170;
                    break;

                default:
                    break;
            }
            return PipeColid;
        }

        /// <summary>
        /// 获取动态块中自定义特性的当前值
        /// </summary>
        /// <param name="DynBlkRef">动态块引用</param>
        /// <param name="PropName">动态块自定义特性的名称</param>
        /// <returns></returns>
        public static string GetDynPropValue(BlockReference DynBlkRef, string PropName)
        {
            // Returns the current value of the named property as text, taking the first property
            // with that exact name. Returns null when the reference is not dynamic, has no such
            // property, or throws.
            try
            {
                string propText = null;
                if (DynBlkRef.IsDynamicBlock)// 判断是否为动态块
                {
                    // 获取动态块特性集的集合
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)// 遍历
                    {
                        // 找到指定特性，获取动态块属性
                        if (prop.PropertyName == PropName)
                        {
                            // Value is an object whose type depends on the property, so ToString
                            // gives e.g. "12.5" for a distance or a list item's text.
                            propText = prop.Value.ToString();
                            break;
                        }
                    }
                    return propText;
                }
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static string GetEffectiveName(BlockReference br)
        {
            // A dynamic block's reference can point to an anonymous copy of its definition, so the
            // name is read from DynamicBlockTableRecord; ordinary blocks use br.Name directly.
            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                String name;
                if (br.IsDynamicBlock)
                {
                    BlockTableRecord btr =
                       (BlockTableRecord)tr.GetObject(br.DynamicBlockTableRecord, OpenMode.ForRead);
                    name = btr.Name;
                }
                else
                {
                    name = br.Name;
                }
                tr.Commit();
                return name;
            }
        }

        /// <summary>
        /// 选择归档的dwg文件
        /// </summary>
        /// <param name="initialDirectory"></param>
        /// <returns></returns>
        public static string SelectDWGFile(string initialDirectory)
        {
            // Shows a file dialog limited to .dwg files and returns the chosen full path, or null
            // when the user cancels.
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = "AutoCAD图形文件(*.dwg)|*.dwg";
                fileDialog.InitialDirectory = initialDirectory;
                fileDialog.Title = "选择集成文件";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return fileDialog.FileName;
            }
        }

        /// <summary>
        /// 在模型空间中添加一个圆
        /// </summary>
        public static void AddCircle()
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Adds one fixed circle, centered at (2, 3, 0) with radius 4.25, to model space;
            // errors are only printed.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    Circle circle = new Circle();
                    circle.SetDatabaseDefaults();
                    circle.Center = new Point3d(2, 3, 0);
                    circle.Radius = 4.25;
                    btr.AppendEntity(circle);
                    trans.AddNewlyCreatedDBObject(circle, true);
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }

        /// <summary>
        /// 创建注册应用程序表记录
        /// </summary>
        /// <param name="regAppName">要添加的注册应用程序名称</param>
        public static void AddRegAppTableRecord(string regAppName)
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Adds regAppName to the registered-application table unless it is already there.
            // AutoCAD requires an application name to be registered before XData tagged with it
            // can be attached, and the Has check prevents a duplicate-name exception.
            Editor ed = doc.Editor;
            Database db = doc.Database;
            Transaction trans = doc.TransactionManager.StartTransaction();

            using (trans)
            {
                //打开注册应用程序表
                RegAppTable regTable = (RegAppTable)trans.GetObject(
                    db.RegAppTableId, OpenMode.ForRead, false);
                //如果注册应用程序表中，没有找到指定的注册应用程序名
                if (!regTable.Has(regAppName))
                {
                    //打开注册应用程序表进行写操作
                    regTable.UpgradeOpen();
                    //创建一个新的注册应用程序表记录
                    RegAppTableRecord regRecord = new RegAppTableRecord();
                    //设置新的注册应用程序表记录的名称
                    regRecord.Name = regAppName;
                    //向注册应用程序表中添加新的注册应用程序表记录
                    regTable.Add(regRecord);
                    // The table is upgraded to write only when a record has to be added, so a
                    // repeat call just reads and commits.
                    trans.AddNewlyCreatedDBObject(regRecord, true);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 删除数据文件的错误块，ID层
        /// </summary>
        public static void DelErrBlk()
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Erases every "DorveLia_Warning" reference in the drawing, which are the markers
            // ChkBlkData inserts for bad data.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    // 以块名定义选择集
                    TypedValue[] acTypVal = new TypedValue[4];
                    acTypVal.SetValue(new TypedValue((int)DxfCode.Operator, "<AND"), 0);
                    acTypVal.SetValue(new TypedValue((int)DxfCode.Start, "INSERT"), 1);
                    acTypVal.SetValue(new TypedValue((int)DxfCode.BlockName, "DorveLia_Warning"), 2);
                    acTypVal.SetValue(new TypedValue((int)DxfCode.Operator, "AND>"), 3);
                    SelectionFilter selFilter = new SelectionFilter(acTypVal);
                    PromptSelectionResult psr = doc.Editor.SelectAll(selFilter);
                    // SelectAll reports a non-OK status when nothing matches, so with no markers
                    // present the method returns without committing anything.
                    if (psr.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    SelectionSet ss = psr.Value;
                    if (ss != null)
                    {
                        foreach (SelectedObject seltObj in ss)
                        {
                            BlockReference BlkRef = trans.GetObject(seltObj.ObjectId, OpenMode.ForWrite) as BlockReference;
                            BlkRef.Erase();
                        }
                    }
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }

        }

        /// <summary>
        /// 画一条夹有箭头的多段线，箭头指向pnt2
        /// </summary>
        /// <param name="pnt0">第一点--起点</param>
        /// <param name="pnt1">第二点--箭头与线段相交的点</param>
        /// <param name="pnt2">指向的点--箭头部分</param>
        /// <param name="w">段宽（箭头的宽度）</param>
        public static void DrawArrow(Point2d pnt0, Point2d pnt1, Point2d pnt2, double w)
        {
            // 获得当前文档和数据库
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            // Draws a three-vertex polyline in the current space: a zero-width line from pnt0 to
            // pnt1, then a segment that narrows from width w at pnt1 to 0 at pnt2, forming the
            // arrowhead. Any exception is swallowed silently.
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    Polyline lwp = new Polyline();
                    lwp.AddVertexAt(0, pnt0, 0, 0, 0);
                    // Start width w and end width 0 on the second segment make the taper; the
                    // first segment keeps width 0.
                    lwp.AddVertexAt(1, pnt1, 0, w, 0);
                    lwp.AddVertexAt(2, pnt2, 0, 0, 0);
                    btr.AppendEntity(lwp);
                    trans.AddNewlyCreatedDBObject(lwp, true);
                    trans.Commit();
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        // 镜像实体
        public static void MirrorEntity(ObjectId id, Line3d line, bool erase)
        {
            // 获得当前文档和数据库
            Document doc =
                Application.DocumentManager.MdiActiveDocument;
            // Copies the entity mirrored about line into model space and, when erase is true,
            // erases the source. The copy goes to model space whatever space the source was in.
            Database db = doc.Database;
            // 将选择的实体对象镜像
            Matrix3d mirrorBetweenPts = Matrix3d.Mirroring(line);
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Entity ent = trans.GetObject(id, OpenMode.ForRead) as Entity;  //获取id对象指针
                // Clone gives an in-memory copy that is not yet in the database, so it must be
                // appended and registered with the transaction before Commit.
                Entity entNew = ent.Clone() as Entity;  // 克隆
                entNew.TransformBy(mirrorBetweenPts);  // 镜像
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                btr.AppendEntity(entNew);
                trans.AddNewlyCreatedDBObject(entNew, true);
                // The original stays unchanged unless erase is set, which turns the copy into a
                // mirror-move.
                if (erase)
                {
                    ent.UpgradeOpen();
                    ent.Erase();
                }
                trans.Commit();
            }
        }
        
        // 填充表格的单元格文本
        public static void SetCellText(Table tb, Int32 row, Int32 col, string value, double txtH)
        {
            // Centers the cell and writes value as plain text at height txtH into the cell's first
            // content entry.
            Cell cell = tb.Cells[row, col];
            cell.Alignment = CellAlignment.MiddleCenter;
            // Add ensures a content entry exists; if the cell already had one, index 0 still
            // refers to the original, which is then overwritten.
            cell.Contents.Add();
            cell.Contents[0].TextHeight = txtH;
            cell.Contents[0].TextString = value;
        }

        // 为表格的单元格填充公式
        public static void SetCellFormula(Table tb, Int32 row, Int32 col, string value, double txtH)
        {
            // Same as SetCellText but stores value as a table formula, so its text must be a
            // formula the table accepts.
            Cell cell = tb.Cells[row, col];
            cell.Alignment = CellAlignment.MiddleCenter;
            cell.Contents.Add();
            cell.Contents[0].TextHeight = txtH;
            cell.Contents[0].Formula = value;
        }

        /// <summary>
        /// 设置动态块中自定义特性的值，浮点数型
        /// </summary>
        /// <param name="DynBlkRef">动态块引用</param>
        /// <param name="PropName">动态块自定义特性的名称</param>
        /// <param name="val">数值</param>
        public static void SetDynPropValue(BlockReference DynBlkRef, string PropName, Double val)
        {
            // Sets every dynamic property named PropName on DynBlkRef to val. A non-dynamic
            // reference is ignored, and failures, such as a value the property rejects, are
            // swallowed.
            try
            {
                if (DynBlkRef.IsDynamicBlock)// 判断是否为动态块
                {
                    // UpgradeOpen needs the reference to be open in an active transaction, as the
                    // ones returned by AddBlkRef are during ShowCote.
                    DynBlkRef.UpgradeOpen();
                    // 获取动态块特性集的集合
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)// 遍历
                    {
                        string strName = prop.PropertyName;
                        // 找到指定特性，获取动态块属性
                        if (prop.PropertyName == PropName)
                        {
                            // There is no break, so if several properties share the name, all
                            // receive the value.
                            prop.Value = val;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// 设置动态块中自定义特性的值，整数型
        /// </summary>
        /// <param name="DynBlkRef">动态块引用</param>
        /// <param name="PropName">动态块自定义特性的名称</param>
        /// <param name="val">数值</param>
        public static void SetDynPropValue(BlockReference DynBlkRef, string PropName, Int16 val)
        {
            // Int16 overload of the method above, for properties that take whole-number values;
            // the same rules on non-dynamic references, repeated names and swallowed errors apply.
            try
            {
                if (DynBlkRef.IsDynamicBlock)// 判断是否为动态块
                {
                    DynBlkRef.UpgradeOpen();
                    // 获取动态块特性集的集合
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)// 遍历
                    {
                        // 找到指定特性，获取动态块属性
                        if (prop.PropertyName == PropName)
                        {
                            prop.Value = val;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// 显示数据块内特定属性信息，插入标注块
        /// </summary>
        public static void ShowCote(BlockReference BlkRef)
        {
            // 获得当前文档和数据库
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            // Inserts level annotation blocks around a pipe block from its IDSIZE02/04/05/06/07
            // attributes. IDSIZE02 is the span, IDSIZE04/05 the left and right levels, and
            // IDSIZE06/07 the upper and lower levels. Equal values give one annotation at the
            // block position; differing values give one on each side. Errors are printed, and the
            // inserts and updates run as nested transactions under this one.
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockReference brBlk = BlkRef;
                    // The indexes below assume all five attributes exist and come back in this
                    // order, since GetAtt follows the block's attribute order; a shorter list
                    // throws and ends in the catch.
                    List<string> attString = GetAtt(brBlk, new string[] { "IDSIZE02", "IDSIZE04", "IDSIZE05", "IDSIZE06", "IDSIZE07" });
                    // 块角度
                    double frmAngle = BlkRef.Rotation;
                    // 用于返回的集合
                    List<BlockReference> blkList = new List<BlockReference>();
                    List<string> cotList = new List<string>();
                    // Nothing is annotated unless the span parses. The span prints with three
                    // decimals and the levels with two, so 12.5 becomes "12.500".
                    if(Double.TryParse(attString[0], out double dSpan))
                    {
                        string strSpan = dSpan.ToString("0.000");
                        // The values are compared as text, so "5.2" and "5.20" count as different
                        // and get two annotations; two unparsable equal values take this branch
                        // but insert nothing.
                        if (attString[1] == attString[2])
                        {
                            if (Double.TryParse(attString[1], out double outtag_2))
                            {
                                BlockReference BlkRefCote_1 = AddBlkRef(brBlk.Position, GlobalVar.VertCote,
                                    GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_1, new string[] { "COTESPAN", "COTEVALUE" },
                                    new string[] { strSpan, outtag_2.ToString("0.00") });
                                SetDynPropValue(BlkRefCote_1, "TailLength", Planning.TailLength);
                            }
                        }
                        else
                        {
                            if (Double.TryParse(attString[1], out double outtag_3))
                            {
                                // The left annotation sits ScaleFactors.X back along the block's
                                // rotation. Example: position (100, 50), rotation 0 and X scale 2
                                // give (98, 50); the right one below goes to (102, 50).
                                Point3d ptCoteAxisL = PolarPoints(BlkRef.Position, frmAngle + System.Math.PI, BlkRef.ScaleFactors.X);
                                BlockReference BlkRefCote_1 = AddBlkRef(ptCoteAxisL, GlobalVar.VertCote,
                                    GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_1, new string[] { "COTESPAN", "COTEVALUE" },
                                    new string[] { strSpan, outtag_3.ToString("0.00") });
                                SetDynPropValue(BlkRefCote_1, "TailLength", Planning.TailLength);
                            }
                            if (Double.TryParse(attString[2], out double intag_3))
                            {
                                // The right side uses the inverted annotation block, mirroring the
                                // left side's VertCote.
                                Point3d ptCoteAxisR = PolarPoints(BlkRef.Position, frmAngle, BlkRef.ScaleFactors.X);
                                BlockReference BlkRefCote_2 = AddBlkRef(ptCoteAxisR, GlobalVar.VertCoteInv,
                                    GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_2, new string[] { "COTESPAN", "COTEVALUE" },
                                    new string[] { strSpan, intag_3.ToString("0.00") });
                                SetDynPropValue(BlkRefCote_2, "TailLength", Planning.TailLength);
                            }
                        }
                        // The same text comparison applies to the upper and lower levels, offset
                        // by ScaleFactors.Y perpendicular to the rotation.
                        if (attString[3] == attString[4])
                        {
                            if (Double.TryParse(attString[3], out double outtag_2))
                            {
                                BlockReference BlkRefCote_1 = AddBlkRef(brBlk.Position, GlobalVar.VertCoteInv,
                              GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_1, new string[] { "COTESPAN", "COTEVALUE" },
                                   new string[] { strSpan, outtag_2.ToString("0.00") });
                                SetDynPropValue(BlkRefCote_1, "TailLength", Planning.TailLength);
                            }
                        }
                        else
                        {
                            if (Double.TryParse(attString[3], out double outtag_3))
                            {
                                // frmAngle + π/2 places the upper annotation ScaleFactors.Y to the
                                // left of the pipe's direction, i.e. above it when the rotation is
                                // 0.
                                Point3d ptCoteAxisL = PolarPoints(BlkRef.Position, frmAngle + System.Math.PI / 2, BlkRef.ScaleFactors.Y);
                                BlockReference BlkRefCote_1 = AddBlkRef(ptCoteAxisL, GlobalVar.VertCoteInv,
                                    GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_1, new string[] { "COTESPAN", "COTEVALUE" },
                                    new string[] { strSpan, outtag_3.ToString("0.00") });
                                // The leader is set from TailLength at 60°: TailLength 10 gives
                                // Rdius 5 and Height about 8.66.
                                SetDynPropValue(BlkRefCote_1, "Rdius", Planning.TailLength * System.Math.Cos(DegreeToRadian(60)));
                                SetDynPropValue(BlkRefCote_1, "Height", Planning.TailLength * System.Math.Sin(DegreeToRadian(60)));
                            }
                            if (Double.TryParse(attString[4], out double intag_3))
                            {
                                Point3d ptCoteAxisR =
                                    PolarPoints(BlkRef.Position, frmAngle + System.Math.PI * 1.5, BlkRef.ScaleFactors.Y);
                                BlockReference BlkRefCote_2 = AddBlkRef(ptCoteAxisR, GlobalVar.VertCote,
                                    GlobalVar.AnnoLayer, frmAngle, Planning.CoteBlkScl);
                                UpdAtt(BlkRefCote_2, new string[] { "COTESPAN", "COTEVALUE" },
                                    new string[] { strSpan, intag_3.ToString("0.00") });
                                // The lower annotation takes the negated values, −5 and about
                                // −8.66 for TailLength 10, so its leader points the opposite way.
                                SetDynPropValue(BlkRefCote_2, "Rdius", -Planning.TailLength * System.Math.Cos(DegreeToRadian(60)));
                                SetDynPropValue(BlkRefCote_2, "Height", -Planning.TailLength * System.Math.Sin(DegreeToRadian(60)));
                            }
                        }
                    }
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(ex.ToString());
            }
        }

        /// <summary>
        /// 更新数据块内特定属性信息
        /// <param name="BlkRef">块引用对象</param>
        /// <param name="Tags">以Dxf标记为键的属性字典值</param>
        /// <param name="Values">以Value标记为键的属性字典值</param>
        /// </summary>
        public static void UpdAtt(BlockReference BlkRef, string[] Tags, string[] Values)
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Writes Values[k] into each attribute whose upper-cased tag equals Tags[k]; Tags and
            // Values are parallel arrays, and Tags must be upper case. Attributes not named are
            // untouched; errors are printed and nothing is committed.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(BlkRef.BlockTableRecord, OpenMode.ForWrite);
                    AttributeCollection attCol = BlkRef.AttributeCollection;
                    foreach (ObjectId objId in attCol)
                    {
                        DBObject obj = trans.GetObject(objId, OpenMode.ForRead);
                        AttributeReference arObj = obj as AttributeReference;
                        string tg = arObj.Tag.ToUpper();
                        // If the block holds two attributes with the same tag, both get the same
                        // value.
                        int index = Array.IndexOf(Tags, tg);
                        if (index >= 0)
                        {
                            string strPams = Values[index];
                            // A null entry in Values leaves that attribute as it is, so one array
                            // can update only some tags.
                            if (strPams != null)
                            {
                                // Only the attribute is opened for write, and only for the
                                // assignment.
                                arObj.UpgradeOpen();
                                arObj.TextString = strPams;
                                arObj.DowngradeOpen();
                            }
                        }
                    }
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }

        // 获取图档视图，并缩放
        public static void Zoom(Point3d pMin, Point3d pMax, Point3d pCenter = new Point3d(), double dFactor = 1)
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Sets the current view to show the box pMin–pMax, or, when pCenter is not the origin,
            // keeps the current view size centered on pCenter. dFactor scales the final width and
            // height, and with pCenter set, dFactor 0 also converts pCenter into view coordinates.
            // Both corners at the origin mean "zoom to extents".
            Database db = doc.Database;
            int curVal = Convert.ToInt32(
                   Application.GetSystemVariable("TILEMODE"));
            // The extents fallback uses model extents when db.TileMode is true; otherwise it uses
            // paper extents only when the TILEMODE variable reads 1, and model extents again in
            // all other cases.
            if (db.TileMode)
            {
                if (pMin.Equals(new Point3d()))
                {
                    if (pMax.Equals(new Point3d()))
                    {
                        pMin = db.Extmin;
                        pMax = db.Extmax;
                    }
                }
            }
            else
            {
                if (curVal == 1)
                {
                    if (pMin.Equals(new Point3d()))
                    {
                        if (pMax.Equals(new Point3d()))
                        {
                            pMin = db.Pextmin;
                            pMax = db.Pextmax;
                        }
                    }
                }
                else
                {
                    if (pMin.Equals(new Point3d()))
                    {
                        if (pMax.Equals(new Point3d()))
                        {
                            pMin = db.Extmin;
                            pMax = db.Extmax;
                        }
                    }
                }
            }
            // 获取编辑器所在数据库
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                using (ViewTableRecord view = doc.Editor.GetCurrentView())
                {
                    //得到当前文档各提取点的UCS变换矩阵
                    Matrix3d matUcs = Matrix3d.PlaneToWorld(view.ViewDirection);
                    // Composes view-to-world from the view direction, target and twist; it is
                    // inverted below so world coordinates can be expressed in the view's own 2D
                    // frame.
                    matUcs = Matrix3d.Displacement(view.Target - Point3d.Origin) * matUcs;
                    matUcs = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matUcs;
                    // 计算视区
                    if (pCenter.DistanceTo(Point3d.Origin) != 0.0)
                    {
                        // With a center given, the window is the current view size around pCenter,
                        // and the corner arguments are ignored.
                        pMin = new Point3d(pCenter.X - view.Width / 2, pCenter.Y - view.Height / 2, 0.0);
                        pMax = new Point3d((view.Width / 2) + pCenter.X, view.Height / 2 + pCenter.Y, 0.0);
                    }
                    // 创建一个Line以获取范围
                    using (Autodesk.AutoCAD.DatabaseServices.Line ln = new Autodesk.AutoCAD.DatabaseServices.Line(pMin,
                                                                                                                   pMax))
                    {
                        // A temporary Line between the two corners gives Extents3d with proper
                        // min/max, so the corners may be passed in any order.
                        Extents3d ext = new Extents3d(ln.Bounds.Value.MinPoint,
                                                      ln.Bounds.Value.MaxPoint);
                        // 计算视图的宽高比
                        double dViewRatio = (view.Width / view.Height);
                        // Transforming the extents into view coordinates lets their X/Y spans be
                        // compared directly with the view's width and height.
                        matUcs = matUcs.Inverse();
                        ext.TransformBy(matUcs);
                        double dWidth, dHeight;
                        Point2d newCenter;
                        if (pCenter.DistanceTo(Point3d.Origin) != 0.0)
                        {
                            dWidth = view.Width;
                            dHeight = view.Height;
                            // With dFactor 0 the center is mapped into view coordinates, while the
                            // size stays as the current view.
                            if (dFactor == 0)
                            {
                                pCenter = pCenter.TransformBy(matUcs);
                            }
                            newCenter = new Point2d(pCenter.X, pCenter.Y);
                        }
                        else
                        {
                            // Without a center, the window is the box's width and height and its
                            // midpoint.
                            dWidth = ext.MaxPoint.X - ext.MinPoint.X;
                            dHeight = ext.MaxPoint.Y - ext.MinPoint.Y;
                            newCenter = new Point2d((ext.MaxPoint.X + ext.MinPoint.X) * 0.5,
                                                    (ext.MaxPoint.Y + ext.MinPoint.Y) * 0.5);
                        }
                        // Keeps the view's aspect ratio for wide boxes. Example: ratio 2 and a 100
                        // × 20 box give 100 > 40, so the height becomes 50. A tall 40 × 60 box
                        // keeps its height 60.
                        if (dWidth > (dHeight * dViewRatio)) dHeight = dWidth / dViewRatio;
                        if (dFactor != 0.0)
                        {
                            // dFactor 1 fits exactly and 1.1 leaves a 10% margin.
                            view.Height = dHeight * dFactor;
                            view.Width = dWidth * dFactor;
                        }
                        view.CenterPoint = newCenter;
                    }
                    doc.Editor.SetCurrentView(view);
                }
                trans.Commit();
            }
        }

        public static void ZoomToEntity(PromptEntityResult per)
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Zooms to one entity's bounding box, taken through the COM object's GetBoundingBox
            // method, and prints any error.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    Entity ent = (Entity)trans.GetObject(per.ObjectId, OpenMode.ForRead);
                    object acadObj = ent.AcadObject;
                    Object[] extent2Points = new Object[2];
                    // GetBoundingBox returns its two corners through by-reference arguments, so
                    // VariantWrapper and the ParameterModifier flags make late binding pass both
                    // slots by reference and fill them with coordinate arrays.
                    extent2Points[0] = new VariantWrapper(0);
                    extent2Points[1] = new VariantWrapper(0);
                    // GetBoundingBox
                    acadObj.GetType().InvokeMember("GetBoundingBox",
                               BindingFlags.InvokeMethod, null, acadObj, extent2Points,
                               new ParameterModifier[] { new ParameterModifier(2) { [0] = true, [1] = true } },
                               null, null);
                    // Each corner comes back as an X, Y, Z double array, which the Point3d
                    // constructor takes directly.
                    Point3d spt = new Point3d((double[])extent2Points[0]);
                    Point3d ept = new Point3d((double[])extent2Points[1]);
                    Zoom(spt, ept, new Point3d(), 1);
                    trans.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage(ex.ToString());
                }
            }
        }

        public static void ZoomToGrpLwp(SelectionSet acSSet)
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Zooms to the box around every vertex of the selected polylines; arc bulges between
            // vertices are not included.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    List<double> lstx = new List<double>();
                    List<double> lsty = new List<double>();
                    foreach (SelectedObject so in acSSet)
                    {
                        Polyline lwp = trans.GetObject(so.ObjectId, OpenMode.ForRead) as Polyline;
                        int len = lwp.NumberOfVertices;
                        for (int i = 0; i < len; i++)
                        {
                            Point3d point3d = lwp.GetPoint3dAt(i);
                            lstx.Add(point3d.X);
                            lsty.Add(point3d.Y);
                        }
                    }
                    // An empty selection makes Min throw, and the catch prints it instead of
                    // zooming.
                    Point3d spt = new Point3d(lstx.Min(), lsty.Min(), 0.0);
                    Point3d ept = new Point3d(lstx.Max(), lsty.Max(), 0.0);
                    Zoom(spt, ept, new Point3d(), 1);
                    trans.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage(ex.ToString());
                }
            }
        }

        public static void ZoomToGrpPipe(SelectionSet acSSet)
        {
            // 获得当前文档和数据库
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Zooms to the span of the selected long-pipe dynamic blocks: each one adds its
            // insertion point and the point TailLength along its rotation. Other blocks, and
            // non-dynamic ones, add nothing.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    List<double> lstx = new List<double>();
                    List<double> lsty = new List<double>();
                    foreach (SelectedObject so in acSSet)
                    {
                        BlockReference brFlow = trans.GetObject(so.ObjectId, OpenMode.ForRead) as BlockReference;
                        string BlkName = GetEffectiveName(brFlow);
                        if (BlkName == "DorveLia_Pipe_Long" || BlkName == "DorveLia_Pipe_Long2" ||
                            BlkName == GlobalVar.LongPipe || BlkName == GlobalVar.LongPipe1)
                        {
                            if (brFlow.IsDynamicBlock)
                            {
                                Point3d pntIns = brFlow.Position;
                                double angIns = brFlow.Rotation;
                                // Example: insertion (0, 0), rotation 0 and TailLength "30" give
                                // (30, 0). A block without TailLength makes GetDynPropValue return
                                // null, Parse throws, and the whole zoom ends in the catch.
                                Point3d pntIns_x = PolarPoints(pntIns, angIns, Double.Parse(GetDynPropValue(brFlow, "TailLength")));
                                lstx.Add(pntIns.X);
                                lstx.Add(pntIns_x.X);
                                lsty.Add(pntIns.Y);
                                lsty.Add(pntIns_x.Y);
                            }
                        }
                    }
                    // If no qualifying block was found, the lists are empty, Min throws and only
                    // the message is printed.
                    Point3d spt = new Point3d(lstx.Min(), lsty.Min(), 0.0);
                    Point3d ept = new Point3d(lstx.Max(), lsty.Max(), 0.0);
                    Zoom(spt, ept, new Point3d(), 1);
                    trans.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage(ex.ToString());
                }
            }
        }

        /// <summary>
        /// 获取网址并读取文本文件
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static String ReadTextOnline(string url)
        {
            // Downloads the whole response at url as text. Any failure returns the literal
            // "Error", which a caller cannot tell apart from a page whose text is exactly that.
            try
            {
                // 获取HTML代码
                WebClient myWebClient = new WebClient();
                Stream myStream = myWebClient.OpenRead(url);
                StreamReader sr = new StreamReader(myStream);
                String results = sr.ReadToEnd();
                sr.Close();
                myWebClient.Dispose();
                return results;
            }
            catch
            {
                // Catching everything here also covers a malformed URL, not only network errors.
                return "Error";
            }
        }

        #region String2Number
        /// <summary>
        /// 转换后的字符串以小写点.作为小数点间隔符（美国数学形式）；
        /// 去除非数值的其它字符，如单位m和上下标
        /// </summary>
        /// <param name="inputStr"></param>
        public static String Str2Num(string inputStr)
        {
            // Turns text such as "EL=3.50m" into a plain number string such as "3.50". Only digits
            // and '.' survive, so a minus sign is dropped: "-2.5" becomes "2.5".
            string str = inputStr;
            // The character class keeps only digit characters and the ASCII '.'; every other
            // character, including letters, units and signs, is removed.
            str = Regex.Replace(str, @"[^\d\.\d]", string.Empty); //去掉除数值和小数点的所有内容
            int dotPos = str.IndexOf('．');
            if (dotPos > -1)
            {
                string strBeforeDot = str.Substring(0, dotPos + 1);
                string strAfterDot = str.Substring(dotPos + 1);
                dotPos = strAfterDot.IndexOf('．');
                if (dotPos > -1) //去掉超出的点
                {
                    strAfterDot = strAfterDot.Replace("．", string.Empty);
                    str = strBeforeDot + strAfterDot;
                }
                if (str.Substring(str.Length - 1) == "．")
                {
                    str = str + '0';
                }
            }

            // Keeps the first '.' and deletes the rest: "12.3.4" becomes "12.34".
            dotPos = str.IndexOf('.');
            if (dotPos > -1)
            {
                //去掉超出的点
                str = str.Substring(0, dotPos + 1) + str.Substring(dotPos + 1).Replace(".", string.Empty);
            }
            // Empty input gives "0" and a lone "." gives ".0", while a trailing dot as in "5." is
            // kept.
            if (str == string.Empty)
            {
                str = "0";
            }
            else if (str.Length == 1 && str == ".")
            {
                str = str + '0';
            }
            return str;
        }
        #endregion

        #region About
        /// <summary>
        /// Registers the command hShowInfo in the "Planning" group as modal, so it cannot run while
        /// another command is active.
        /// </summary>
        [CommandMethod("Planning", "hShowInfo", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public static void ShowInfoBox()
        {
            AboutForm frmAbout = new AboutForm();
            Application.ShowModalDialog(frmAbout);
        }
        #endregion

        #region AutoLisp
        /// <summary>
        /// 返回包含模式名称符号定义的 ResultBuffer 链接列表。 ResultBuffer 链接列表中的项数由字符串参数确定
        /// </summary>
        /// <param name="args">它由名称后面跟下标运算符组成，它们使用父数据结构中名称允许的Lisp 符号规则</param>
        /// <returns></returns>
        internal static ResultBuffer GetLispSym(string args)
        {
            // Reads a LISP symbol's value as a ResultBuffer, or returns null when the native call
            // does not report success or returns no data.
            IntPtr result = IntPtr.Zero;
            if (acedGetSym(args, out result) == (int)PromptStatus.OK)
            {
                if (result != IntPtr.Zero)
                {
                    // Passing true makes the ResultBuffer own the native list, so disposing it
                    // frees the unmanaged memory.
                    return ResultBuffer.Create(result, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Unicode marshalling passes args as a wide string, Cdecl matches the exported function,
        /// and SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
        /// </summary>
        [SuppressUnmanagedCodeSecurity, DllImport("AcCore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int acedPutSym(string args, IntPtr result);

        /// <summary>
        /// The result pointer refers to native memory that GetLispSym wraps right away; it must not
        /// be freed separately once wrapped with ownership.
        /// </summary>
        [SuppressUnmanagedCodeSecurity, DllImport("AcCore.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int acedGetSym(string args, out IntPtr result);
        #endregion
        #endregion
    }
}
