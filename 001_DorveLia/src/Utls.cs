/*
 * Helpers for an AutoCAD plug-in that lays out and annotates pipelines. They insert blocks and
 * text into the active drawing, read and write block attributes, dynamic block properties and
 * Xrecords, run hydraulic formulas for round and rectangular sections, and zoom the view. Most
 * methods fetch MdiActiveDocument themselves and open their own transaction. ChkBlkData and
 * ShowCote call AddBlkRef, UpdAtt and SetDynPropValue inside an outer transaction, so those calls
 * run as nested transactions. Data moves through attribute tags and names: PickCenterLine puts the
 * chosen polyline on layer "0ZB_pipeline", which SelCenterLines filters on, and GetInputData snaps
 * labelled blocks onto that line. ChkBlkData checks ELE and START values and drops "CrtL" markers,
 * which DelErrBlk later erases. Failures are mostly written to the command line and returned as
 * null, 0 or no change, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

namespace DorveLia
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class Utls
    {
        #region API声明
        /// <summary>
        /// 从lisp环境向自定义对象环境中传递数据的函数
        /// </summary>
        /// <param name="args">要传递的数据</param>
        /// <param name="result">待接收数据的指针</param>
        /// <returns>成功为RTNORM,失败为RSERR</returns>
        [DllImport("acad.exe", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "acedPutSym")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int acedPutSym(string args, IntPtr result);
        //从自定义对象环境环境中向lisp环境传递数据
        [DllImport("acad.exe", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "acedGetSym")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int acedGetSym(string args, out IntPtr result);
        /// <summary>
        /// 获取lisp变量的值
        /// </summary>
        /// <param name="symName">变量名</param>
        /// <returns></returns>
        internal static ResultBuffer GetLispSym(string symName)
        {
            // acedGetSym hands back a native result-buffer chain through the out pointer. A zero
            // pointer, or a status other than the value shared by PromptStatus.OK and RTNORM,
            // yields null. Callers therefore treat null as "unset or unreadable symbol".
            IntPtr ptr = IntPtr.Zero;
            if (acedGetSym(symName, out ptr) == (int)PromptStatus.OK && ptr != IntPtr.Zero) //RTNORM
            {
                // Passing autoDelete true makes the managed ResultBuffer own the native chain and
                // release it when disposed. The caller should dispose the result and must not free
                // the pointer separately.
                return ResultBuffer.Create(ptr, true);
            }
            return null;
        }
        #endregion
        #region 块
        /// <summary>
        /// 插入块参照[下有设置属性值函数]
        /// </summary>
        /// <param name="InsPnt">插入点</param>
        /// <param name="BlkName">块名</param>
        /// <param name="layName">插入图层</param>
        /// <param name="radian">角度</param>
        /// <param name="SclFact">比例</param>
        public static BlockReference AddBlkRef(Point3d InsPnt, string BlkName, string LayName, double radian, double SclFact)
        {
            // The reference is put into model space whatever space is current. Any failure, such
            // as a block name absent from the block table, is written to the command line and
            // becomes null, so callers like ChkBlkData and ShowCote can receive null.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = ts.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord model = ts.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord; //模型空间
                    // The BlockTable indexer throws for a missing name instead of returning null,
                    // which sends control to the catch. ChkExstBlk can be run beforehand to report
                    // missing names in one dialog.
                    BlockTableRecord blockdef = ts.GetObject(bt[BlkName], OpenMode.ForRead) as BlockTableRecord;

                    BlockReference br = new BlockReference(InsPnt, blockdef.ObjectId);
                    // SetDatabaseDefaults runs before the explicit settings, so the layer,
                    // rotation and scale assigned next override the defaults rather than being
                    // overwritten by them.
                    br.SetDatabaseDefaults();
                    br.Layer = LayName;
                    br.Rotation = radian; //角度,弧度
                    // One factor is used for all three axes, e.g. SclFact 2 gives Scale3d(2,2,2).
                    // This matches definitions such as the one CreateBlk_PipeInfo builds with
                    // uniform block scaling.
                    br.ScaleFactors = new Scale3d(SclFact, SclFact, SclFact);

                    // The reference is appended and registered first, so it is already in the
                    // database when its attribute references are appended to its
                    // AttributeCollection below.
                    model.AppendEntity(br);
                    ts.AddNewlyCreatedDBObject(br, true);

                    //判断属性
                    foreach (ObjectId id in blockdef) //每个ObjectId，属性定义（AttributeDefinition）  
                    {
                        // GetObject on the id uses the database's top transaction. Every entity of
                        // the definition is read, and the cast below lets lines, arcs and other
                        // non-attribute entities fall through.
                        DBObject obj = id.GetObject(OpenMode.ForRead);
                        //准备属性      
                        AttributeDefinition ad = obj as AttributeDefinition;
                        // Only attribute definitions produce attribute references. A block without
                        // any gets a bare reference with an empty AttributeCollection.
                        if (ad != null)
                        {
                            AttributeReference ar = new AttributeReference();
                            //属性当成文字//  
                            ar.SetAttributeFromBlock(ad, br.BlockTransform);
                            // Each attribute starts empty instead of with the definition's default
                            // text. Tags such as MARK or COTE1 must then be filled in with UpdAtt,
                            // as ChkBlkData and ShowCote do right after inserting.
                            ar.TextString = string.Empty;

                            br.AttributeCollection.AppendAttribute(ar);
                            // Each new attribute reference is registered with the transaction so
                            // that it is committed or rolled back together with its owning
                            // reference.
                            ts.AddNewlyCreatedDBObject(ar, true);
                            ar.Dispose();
                        }
                    }

                    // After the commit the returned reference is no longer open in this
                    // transaction. UpdAtt and GetAtt reopen its attributes by object id in their
                    // own transactions.
                    ts.Commit();
                    return br;
                }
            }
            catch (System.Exception ex)
            {
                // The full exception text goes to the command line, and null tells the caller that
                // nothing usable was inserted.
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 创建管线信息块
        /// </summary>
        /// <returns></returns>
        public static BlockTableRecord CreateBlk_PipeInfo()
        {
            // Null is returned both when "TDPIPEINFO" already exists and when anything throws, for
            // example when the text style "SJFonts" is absent. A null result alone does not tell
            // the caller which case happened.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    // The block table is opened for write because a new block table record is
                    // added to it below.
                    BlockTable bt = ts.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable; //模块表
                    TextStyleTable txtST = ts.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable; //文字样式表
                    BlockTableRecord model = ts.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord; //模型空间

                    string blockName = "TDPIPEINFO";
                    // An existing definition is never redefined or updated. The method only
                    // reports the existing block and leaves it as it is.
                    if (bt.Has(blockName))
                    {
                        ed.WriteMessage("块已经存在\n");
                        return null;
                    }
                    else
                    {
                        Point3d pnt = new Point3d(0, 0, 0);

                        BlockTableRecord blockDef = new BlockTableRecord();
                        bt.Add(blockDef);
                        blockDef.Name = blockName;
                        blockDef.Origin = pnt;
                        // Uniform scaling forces references of this block to use one factor on all
                        // axes, which agrees with AddBlkRef passing the same factor for X, Y and
                        // Z.
                        blockDef.BlockScaling = BlockScaling.Uniform; //任意X，Y，Z轴进行缩放，由方位影响             
                        blockDef.Units = UnitsValue.Undefined; //无单位制
                        blockDef.Explodable = true; //允许炸开
                        ts.AddNewlyCreatedDBObject(blockDef, true);

                        #region 属性1
                        // FLOW is anchored one unit above the origin on its baseline, and VALUE
                        // one unit below, hanging from its top line. At text height 2 the two
                        // lines stack above and below the insertion point with a 2-unit gap
                        // between them.
                        Point3d pntTop = new Point3d(0, 1, 0);
                        AttributeDefinition ad1 = new AttributeDefinition();
                        ad1.Tag = "flow".ToUpper(); //名称
                        ad1.Prompt = "DK2+500,左侧"; //提示
                        ad1.TextString = "DK2+500,左侧"; //内容默认值
                        ad1.LockPositionInBlock = true; //禁止在块编辑器对定义点位置进行调整
                        // The TextStyleTable indexer throws when "SJFonts" is missing, so the
                        // whole creation falls into the catch and nothing is committed.
                        ad1.TextStyleId = txtST["SJFonts"]; //文字样式
                        ad1.Height = 2; //文字高度
                        ad1.Position = pntTop; //定义文本的起点，即下一步所调用Add函数的第一个参数point。
                        // With centred horizontal justification AutoCAD places the text by
                        // AlignmentPoint rather than Position, so both are given the same point to
                        // keep the anchor where intended.
                        ad1.HorizontalMode = TextHorizontalMode.TextCenter; //文本的水平方向取值，.Center，左对齐，居中也设置定义点和对齐点
                        ad1.VerticalMode = TextVerticalMode.TextBase; //垂直方位取值为TextBase,即其align_pnt数据以text_origin为基点，一定要设置，否则文本出现在的基点上。
                        ad1.AlignmentPoint = pntTop; //td.Position与td.AlignmentPoint为同一点。
                        // Colour index 0 with ColorMethod.ByBlock makes FLOW take the colour of
                        // each reference, while VALUE gets the fixed index 51 below.
                        ad1.Color = Color.FromColorIndex(ColorMethod.ByBlock, 0);

                        blockDef.AppendEntity(ad1);
                        ts.AddNewlyCreatedDBObject(ad1, true);
                        #endregion

                        #region 属性2
                        Point3d pntBottom = new Point3d(0, -1, 0);
                        AttributeDefinition ad2 = new AttributeDefinition();
                        // Tags are stored upper-case, matching GetAtt, UpdAtt and ChkBlkData,
                        // which compare ar.Tag.ToUpper() against upper-case names.
                        ad2.Tag = "Value".ToUpper();
                        ad2.Prompt = "30,1:50,0.005";
                        ad2.TextString = "30,1:50,0.005";
                        ad2.LockPositionInBlock = true;
                        ad2.TextStyleId = txtST["SJFonts"];
                        ad2.Height = 2;
                        ad2.Position = pntBottom;
                        ad2.HorizontalMode = TextHorizontalMode.TextCenter;
                        // TextTop makes VALUE hang downward from its point, the mirror of FLOW
                        // sitting on its baseline above the origin.
                        ad2.VerticalMode = TextVerticalMode.TextTop;
                        ad2.AlignmentPoint = pntBottom;
                        ad2.ColorIndex = 51;

                        blockDef.AppendEntity(ad2);
                        ts.AddNewlyCreatedDBObject(ad2, true);
                        #endregion

                        // The new definition is committed before it is returned, so callers should
                        // use its ObjectId or Name and reopen it in a transaction before changing
                        // it.
                        ts.Commit();
                        //返回块定义
                        return blockDef;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 检查块数据内容(多选)
        /// </summary>
        /// <param name="BlkRef"></param>
        /// <param name="PipeMinEle"></param>
        public static bool ChkBlkData(SelectionSet BlkRefSS)
        {
            // For each selected reference, required attributes are validated and optional
            // elevations are gathered. A failing reference gets a "CrtL" marker block. A passing
            // one has ELE1D rewritten to the lowest optional elevation minus GlobalVar.ElevDif.
            // The result is true if any marker was placed.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                // The flag starts false and only turns true when at least one reference fails, so
                // an empty selection returns false.
                bool NeedUpdate = false; //判断标写是否需要更新的标记

                foreach (SelectedObject SO in BlkRefSS)
                {
                    // Every selected object has to be a block reference: the cast result is
                    // dereferenced at once, and this method has no catch around it.
                    BlockReference br = ts.GetObject(SO.ObjectId, OpenMode.ForRead) as BlockReference;
                    BlockTableRecord BlkTblRcd = (BlockTableRecord)ts.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = br.AttributeCollection;
                    // HaveErr and lstMinCote are reset for each reference, so one block's failure
                    // or elevations never carry over to the next.
                    bool HaveErr = false;
                    List<double> lstMinCote = new List<double>();

                    foreach (ObjectId id in attCol)
                    {
                        DBObject obj = ts.GetObject(id, OpenMode.ForRead);
                        AttributeReference ar = obj as AttributeReference;
                        switch (ar.Tag.ToUpper())
                        {
                            case "START":
                                // Only the text after the first '+' must parse as an integer. For
                                // "K2+500" that is "500". Without a '+', IndexOf gives -1 and
                                // Substring(0) tests the whole string, so "1200" also passes.
                                if (!int.TryParse(ar.TextString.Substring(ar.TextString.IndexOf("+") + 1), out int StartMil)) //处理桩号中出现的字符串
                                {
                                    HaveErr = true;
                                }
                                break;
                            case "ELE1":
                                // ELE1 is required: text that does not parse as a double,
                                // including an empty string, marks the reference as failed.
                                if (!double.TryParse(ar.TextString, out double ele1)) //查看刚才标注的文字数值是否为浮点数.
                                {
                                    HaveErr = true;
                                }
                                break;
                            case "ELE1D":
                                // ELE1D is required to parse too, even though it is overwritten
                                // below whenever the reference passes.
                                if (!double.TryParse(ar.TextString, out double ele1d))
                                {
                                    HaveErr = true;
                                }
                                break;
                            case "ELE2":
                                // The four optional tags add a value only when their text parses.
                                // Empty or invalid text is skipped without marking an error.
                                if (double.TryParse(ar.TextString, out double ele2)) //ele2可以为空
                                {
                                    lstMinCote.Add(Convert.ToDouble(ar.TextString));
                                }
                                break;
                            case "ELE2D":
                                if (double.TryParse(ar.TextString, out double ele2d))
                                {
                                    lstMinCote.Add(Convert.ToDouble(ar.TextString));
                                }
                                break;
                            case "ELE3":
                                if (double.TryParse(ar.TextString, out double ele3))
                                {
                                    lstMinCote.Add(Convert.ToDouble(ar.TextString));
                                }
                                break;
                            case "ELE4":
                                if (double.TryParse(ar.TextString, out double ele4))
                                {
                                    lstMinCote.Add(Convert.ToDouble(ar.TextString));
                                }
                                break;
                        }
                    }

                    // A required tag that is missing from the reference never sets HaveErr, since
                    // the switch only sees tags that exist. Failure needs bad text in a present
                    // tag, or none of ELE2, ELE2D, ELE3 and ELE4 parsing.
                    if (HaveErr || lstMinCote.Count == 0)
                    {
                        // The marker is placed at the checked block's position, turned 45°, on
                        // layer "0ZI_Text" at scale 1. DelErrBlk later finds it by the name "CrtL"
                        // and erases it.
                        BlockReference br1 = Utls.AddBlkRef(br.Position, "CrtL", "0ZI_Text", Utls.DegreeToRadian(45), 1);
                        // If AddBlkRef returned null, for example because "CrtL" is not defined,
                        // UpdAtt's own catch reports the resulting exception, and NeedUpdate is
                        // still set.
                        Utls.UpdAtt(br1, new string[] { "MARK" }, new string[] { "检查标注数据" });
                        NeedUpdate = true;
                    }
                    else
                    {
                        // Example: ELE2 "12.30" and ELE3 "11.85" give a minimum of 11.85. ElevDif
                        // is subtracted, and the result is written as text with the default double
                        // formatting of the current culture.
                        double mineleDif = lstMinCote.Min() - GlobalVar.ElevDif;
                        Utls.UpdAtt(br, new string[] { "ELE1D" }, new string[] { mineleDif.ToString() });
                    }
                }

                // The markers and attribute edits made through nested transactions by AddBlkRef
                // and UpdAtt only become permanent when this outer transaction commits.
                ts.Commit();
                return NeedUpdate;
            }
        }
        /// <summary>
        /// 判断本地是否存在指定块（数组）
        /// </summary>
        /// <param name="Blknames"></param>
        /// <returns></returns>
        public static bool ChkExstBlk(Array Blknames)
        {
            // The result is true when at least one name is missing, so callers continue only on
            // false. Every name is checked before reporting, so the message lists all missing
            // blocks at once.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)ts.GetObject(db.BlockTableId, OpenMode.ForRead);

                string strBlkName = "本地不存在下列块：\n";
                bool missingBlk = false;
                // Each array element is cast to string by the foreach, so the array must hold
                // strings only.
                foreach (string BlkName in Blknames)
                {
                    if (!bt.Has(BlkName)) //找到弹出窗口.
                    {
                        missingBlk = true;
                        strBlkName = strBlkName + BlkName + "\n";
                    }
                }
                if (missingBlk)
                {
                    // One dialog lists every missing name, and the same list is also written to
                    // the command line after the dialog closes.
                    System.Windows.Forms.MessageBox.Show(strBlkName, "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    ed.WriteMessage("命令结束，请重新生成！\n" + strBlkName);
                }
                return missingBlk;
            }
        }
        #endregion
        #region 文本
        /// <summary>
        /// 正则表达式，与某字符串匹配
        /// </summary>
        /// <param name="s"></param>
        /// <param name="PattLst"></param>
        /// <returns></returns>
        #region 已测
        public static bool ChkPattern(string s, string[] PattLst)
        {
            // Each pattern is tried in array order with case-insensitive regex matching, and the
            // loop stops at the first match. An empty pattern array returns false.
            bool matched = false;
            foreach (string Patt in PattLst)
            {
                if (Regex.IsMatch(s, Patt, RegexOptions.IgnoreCase))
                {
                    matched = true;
                    break;
                }
            }
            return matched;
        }
        #endregion
        /// <summary>
        /// 创建单行文字
        /// </summary>
        /// <param name="content">内容</param>
        /// <param name="InsPnt">插入点</param>
        /// <param name="layer">图层</param>
        /// <param name="h">字高</param>
        /// <param name="colorId">颜色</param>
        /// <param name="agl">角度,弧度</param>
        /// <param name="Hmode">水平对齐方式索引</param>
        /// <param name="Vmode">垂直对齐方式索引</param>
        /// <returns></returns>
        public static DBText CreateText(string content, Point3d InsPnt, string layer, double h, short colorId, double agl, int Hmode, int Vmode)
        {
            // Model-space single-line text in style "SJFonts" is created. Hmode and Vmode are
            // indexes into GlobalVar.TxtHrzAlign and GlobalVar.TxtVtcAlign, whose entries are cast
            // to the justification enums. An index outside those arrays throws and ends in the
            // catch with a null result.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = ts.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable; //模块表
                    BlockTableRecord model = ts.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord; //模型空间
                    TextStyleTable txtST = ts.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable; //文字样式表

                    DBText txt = new DBText();
                    // Database defaults are applied first, so every property set afterwards
                    // overrides them.
                    txt.SetDatabaseDefaults();
                    txt.Position = InsPnt;
                    txt.Height = h;
                    txt.TextString = content;
                    txt.Layer = layer;
                    // colorId is an AutoCAD colour index. SpecPtypeColorId returns 256 for unknown
                    // types, which is the ByLayer index.
                    txt.ColorIndex = colorId;
                    txt.Rotation = agl;
                    txt.TextStyleId = txtST["SJFonts"];
                    txt.HorizontalMode = (TextHorizontalMode)GlobalVar.TxtHrzAlign[Hmode];
                    txt.VerticalMode = (TextVerticalMode)GlobalVar.TxtVtcAlign[Vmode];
                    //非左对齐时需设置对齐点
                    if (txt.HorizontalMode != TextHorizontalMode.TextLeft)
                    {
                        // Any justification other than left with baseline is placed by
                        // AlignmentPoint, so it gets the insertion point as well. Left-baseline
                        // text is placed by Position alone. Both branches write the same point, so
                        // one match is enough.
                        txt.AlignmentPoint = InsPnt;
                    }
                    if (txt.VerticalMode != TextVerticalMode.TextBase)
                    {
                        txt.AlignmentPoint = InsPnt;
                    }

                    model.AppendEntity(txt);
                    ts.AddNewlyCreatedDBObject(txt, true);
                    // The text is committed before being returned, so the caller gets a closed
                    // object and must reopen it through a transaction to change it.
                    ts.Commit();
                    return txt;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        #endregion
        #region AutoCAD要素(图元)操作

        #region 已测
        /// <summary>
        /// 创建实体对象参照（默认*Model_Space）在模型空间画一个圆
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="ed"></param>
        public static void AddCircle()
        {
            // A circle with a fixed centre of (2,3,0) and radius 4.25 is drawn into model space
            // without any input. Errors only reach the command line.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = ts.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable; //模块表
                    BlockTableRecord ms = ts.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord; //模型空间
                    //创建圆对象
                    Circle circle = new Circle();
                    circle.SetDatabaseDefaults();
                    circle.Center = new Point3d(2, 3, 0);
                    circle.Radius = 4.25; //加之前创建的空间中 
                    ms.AppendEntity(circle);
                    ts.AddNewlyCreatedDBObject(circle, true);
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }//结束
        #endregion
        #region 已测
        /// <summary>
        /// app注册符（自定义信息链接）
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="regAppName"></param>
        /// <returns></returns>
        public static void AddRegAppTableRecord(string regAppName)
        {
            // An application name has to exist in the RegApp table before XData can be attached
            // under it. Calling this again for a name already present changes nothing. There is no
            // catch here, so exceptions reach the caller.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                RegAppTable regTable;
                regTable = (RegAppTable)trans.GetObject(db.RegAppTableId, OpenMode.ForRead);
                if (!regTable.Has(regAppName))
                {
                    // The table is upgraded to write only when a record is really added, so
                    // repeated calls keep it read-only.
                    regTable.UpgradeOpen();
                    RegAppTableRecord regApp = new RegAppTableRecord();
                    regApp.Name = regAppName;
                    regTable.Add(regApp);
                    trans.AddNewlyCreatedDBObject(regApp, true);
                }
                // The commit also runs when nothing was added, which just closes the read-only
                // table.
                trans.Commit();
            }
        }
        #endregion

        /// <summary>
        /// 删除数据检查标记块
        /// </summary>
        #region 已测
        public static void DelErrBlk()
        {
            // Every "CrtL" reference in the drawing is erased. These are the markers ChkBlkData
            // inserts for references that failed the attribute check, so running this before a new
            // check clears old markers.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    // The filter keeps block references whose stored block name is "CrtL"; other
                    // entity types and other block names are never selected.
                    TypedValue[] tvs = { new TypedValue((int)DxfCode.Operator, "<and"), new TypedValue((int)DxfCode.Start, "INSERT"), new TypedValue((int)DxfCode.BlockName, "CrtL"), new TypedValue((int)DxfCode.Operator, "and>") };
                    SelectionFilter sf = new SelectionFilter(tvs);
                    PromptSelectionResult psr = doc.Editor.SelectAll(sf);
                    // When no marker exists, SelectAll does not report OK. The method then returns
                    // without committing, and disposing the transaction changes nothing.
                    if (psr.Status != PromptStatus.OK)
                    {
                        return;
                    }

                    SelectionSet ss = psr.Value;
                    if (ss != null)
                    {
                        foreach (SelectedObject blkRef in ss)
                        {
                            // Each marker must be opened for write before Erase can mark it as
                            // erased.
                            BlockReference br = ts.GetObject(blkRef.ObjectId, OpenMode.ForWrite) as BlockReference;
                            br.Erase();
                        }
                    }
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }
        #endregion

        #region 未测
        /// <summary>
        /// 绘制箭头
        /// </summary>
        /// <param name="pnt0"></param>
        /// <param name="pnt1"></param>
        /// <param name="pnt2"></param>
        /// <param name="w"></param>
        public static void DrawArrow(Point2d pnt0, Point2d pnt1, Point2d pnt2, double w)
        {
            // A three-vertex polyline is drawn into the current space, not forced into model
            // space.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            try
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                    Polyline lineTri = new Polyline();
                    lineTri.AddVertexAt(0, pnt0, 0, 0.0, 0.0);
                    // Vertex widths apply to the segment that starts at that vertex. The pnt1→pnt2
                    // segment tapers from width w down to 0, forming a triangular head that points
                    // at pnt2. The pnt0→pnt1 segment has zero width. For example, w = 2 gives a
                    // head 2 units wide at pnt1.
                    lineTri.AddVertexAt(1, pnt1, 0, w, 0.0);
                    lineTri.AddVertexAt(2, pnt2, 0, 0.0, 0.0);

                    btr.AppendEntity(lineTri);
                    trans.AddNewlyCreatedDBObject(lineTri, true);
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                doc.Editor.WriteMessage(ex.ToString());
            }
        }
        #endregion
        #region 已测
        /// <summary>
        /// 要素对称镜像    
        /// </summary>
        /// <param name="db"></param>
        /// <param name="tr"></param>
        /// <param name="id">关键字</param>
        /// <param name="line">参考线</param>
        /// <param name="erase">是否删除源对象</param>
        public static void MirrorEntity(ObjectId id, Line3d line, bool erase)
        {
            // A reflected copy of the entity is made and added to model space, and the original is
            // erased when asked. No catch is present, so an exception leaves the transaction
            // uncommitted and the drawing unchanged.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // The mirror matrix is built once from the line before any object is opened.
            Matrix3d matMir = Matrix3d.Mirroring(line);
            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                Entity ent = ts.GetObject(id, OpenMode.ForRead) as Entity;
                // Clone returns a copy that is not yet in the database, so it is transformed,
                // appended and registered. The source stays open for read and is upgraded only
                // when it must be erased.
                Entity Mirent = ent.Clone() as Entity;
                Mirent.TransformBy(matMir);
                BlockTable bt = (BlockTable)ts.GetObject(db.BlockTableId, OpenMode.ForRead);
                // The copy always goes into model space, even if the source entity lives in a
                // paper-space layout.
                BlockTableRecord btr = (BlockTableRecord)ts.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                btr.AppendEntity(Mirent);
                ts.AddNewlyCreatedDBObject(Mirent, true);
                if (erase)
                {
                    ent.UpgradeOpen();
                    ent.Erase();
                }

                ts.Commit();
            }
        }
        #endregion
        #endregion
        #region 表格
        /// <summary>
        /// 表格设置值
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        /// <param name="txtH"></param>
        #region 已测
        public static void SetCellText(Table tb, int row, int col, string value, double txtH)
        {
            // The table must already be open for write by the caller. The cell gets middle-centre
            // alignment, then content entry 0 gets the text height and text. A row or column
            // outside the table throws to the caller.
            Cell c1 = tb.Cells[row, col];
            c1.Alignment = CellAlignment.MiddleCenter;
            c1.Contents.Add();
            c1.Contents[0].TextHeight = txtH;
            c1.Contents[0].TextString = value;
        }
        #endregion
        /// <summary>
        /// 表格设置公式
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        /// <param name="txtH"></param>
        #region 已测
        public static void SetCellFormula(Table tb, int row, int col, string value, double txtH)
        {
            // The same steps as SetCellText, but the string is stored as a formula in content
            // entry 0 rather than as plain text, so AutoCAD evaluates it.
            Cell c1 = tb.Cells[row, col];
            c1.Alignment = CellAlignment.MiddleCenter;
            c1.Contents.Add();
            c1.Contents[0].TextHeight = txtH;
            c1.Contents[0].Formula = value;
        }
        #endregion
        #endregion
        #region 块导出

        #endregion
        #region 数学、转换计算

        /// <summary>
        /// 角度转弧度
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static double DegreeToRadian(double angle)
        {
            // Example: 45 gives π/4, about 0.785398.
            return Math.PI * angle / 180.0;
        }
        /// <summary>
        /// 弧度转角度
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static double RadianToDegree(double angle)
        {
            // Example: π gives 180, and π/2 gives 90.
            return angle * (180.0 / Math.PI);
        }
        /// <summary>
        /// 极坐标求点(二维)
        /// </summary>
        /// <param name="pPt">基点</param>
        /// <param name="dAng">角度,弧度</param>
        /// <param name="dDist">距离</param>
        /// <returns></returns>
        public static Point2d PolarPoints(Point2d pPt, double dAng, double dDist)
        {
            // Example: base (1,1), angle π/2 and distance 3 give (1,4), apart from floating
            // rounding in the cosine.
            return new Point2d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng));
        }
        /// <summary>
        /// 三维点转二维点
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public static Point2d Pnt3dToPnt2d(Point3d pnt)
        {
            // Z is dropped, so two points that differ only in height map to the same 2D point.
            return new Point2d(pnt.X, pnt.Y);
        }
        /// <summary>
        /// 极坐标求点(三维,保留Z值)
        /// </summary>
        /// <param name="pPt">基点</param>
        /// <param name="dAng">角度,弧度</param>
        /// <param name="dDist">距离</param>
        /// <returns></returns>
        public static Point3d PolarPoints(Point3d pPt, double dAng, double dDist)
        {
            // The base point's Z is carried over unchanged. ShowCote and ZoomToGrpPipe use this
            // form to offset points along a block's rotation.
            return new Point3d(pPt.X + dDist * Math.Cos(dAng), pPt.Y + dDist * Math.Sin(dAng), pPt.Z);
        }

        /// <summary>
        /// 指定质心标注角度值
        /// </summary>
        /// <param name="pnt"></param>
        /// <param name="cp"></param>
        /// <param name="lwp"></param>
        /// <returns></returns>
        public static double SpecifyAngle(Point3d pnt, Polyline lwp)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                // ang gets the direction of a short chord along the curve at pnt, in degrees, plus
                // 90. The chord ends are found by moving 0.1 drawing units along the curve's
                // length from pnt.
                double ang = 0;
                //处理角度标注
                if ((pnt - lwp.StartPoint).Length < Tolerance.Global.EqualPoint + 0.1) //起点
                {
                    // Within 0.1 plus the point tolerance of the start, no length exists behind
                    // pnt, so the chord runs forward from pnt to the point 0.1 further along.
                    Point3d pntHelp = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) + 0.1);
                    Point2d pnt1 = new Point2d(pnt.X, pnt.Y);
                    Point2d pnt2 = new Point2d(pntHelp.X, pntHelp.Y);
                    ang = Utls.RadianToDegree(pnt1.GetVectorTo(pnt2).Angle) + 90;
                }
                else if ((pnt - lwp.EndPoint).Length < Tolerance.Global.EqualPoint + 0.1) //终点
                {
                    // Near the end, the chord runs from 0.1 back along the curve up to pnt,
                    // because no length exists beyond it.
                    Point3d pntHelp = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) - 0.1);
                    Point2d pnt1 = new Point2d(pntHelp.X, pntHelp.Y);
                    Point2d pnt2 = new Point2d(pnt.X, pnt.Y);
                    ang = Utls.RadianToDegree(pnt1.GetVectorTo(pnt2).Angle) + 90;
                }
                else if ((pnt - lwp.StartPoint).Length > Tolerance.Global.EqualPoint + 0.1) //中间点
                {
                    // Away from both ends, the chord is centred on pnt, from 0.1 before it to 0.1
                    // after it.
                    Point3d pntHelpA = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) - 0.1);
                    Point3d pntHelpB = lwp.GetPointAtDist(lwp.GetDistAtPoint(pnt) + 0.1);
                    Point2d pnt1 = new Point2d(pntHelpA.X, pntHelpA.Y);
                    Point2d pnt2 = new Point2d(pntHelpB.X, pntHelpB.Y);
                    ang = Utls.RadianToDegree(pnt1.GetVectorTo(pnt2).Angle) + 90;
                }
                // Vector2d.Angle is in [0, 2π), so ang starts in [90, 450). This step folds [360,
                // 450) back to [0, 90), while 360 itself is left as it is.
                if (ang > 360)
                {
                    ang -= 360;
                }
                // Angles in [180, 360) are pushed by 180 into [360, 540). Together with the step
                // above, after subtracting 90 every result is equivalent to a direction between
                // -90° and 90°.
                if (ang >= 180 && ang < 360)
                {
                    ang += 180;
                }

                // Example: a chord at 0° gives 90, then 0 radians. A chord at 120° gives 210, then
                // 390, then 300° (the same as -60°). A chord at 300° gives 390, then 30, then
                // -60°. Opposite chord directions thus give the same rotation.
                return Utls.DegreeToRadian(ang - 90);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                // Any exception from the curve queries is written out and 0 radians is returned,
                // which cannot be told apart from a horizontal result.
                return 0;
            }
        }
        /// <summary>
        /// 断面块旋转角度判断指定点位置
        /// </summary>
        /// <param name="BlkRef"></param>
        /// <param name="ChkPnt"></param>
        /// <returns></returns>
        public static int ChkBlkCase(BlockReference BlkRef, Point3d ChkPnt)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    #region 处理旋转角度值
                    Point3d basePnt = BlkRef.Position;
                    double rotAngle = RadianToDegree(BlkRef.Rotation);
                    Point2d pnt1 = new Point2d(basePnt.X, basePnt.Y);
                    Point2d pnt2 = new Point2d(ChkPnt.X, ChkPnt.Y);
                    // angDif is the direction from the block's insertion point to ChkPnt, minus
                    // the block rotation, in degrees rounded to two decimals. This measures the
                    // point's direction in the block's own frame.
                    double angDif = Math.Round(RadianToDegree(pnt1.GetVectorTo(pnt2).Angle) - rotAngle, 2);
                    if (angDif < 0)
                    {
                        // A negative difference is shifted by 360 so the later range tests work on
                        // 0 to 360.
                        angDif += 360;
                    }
                    // The mask stays 0 only if angDif lands outside every range below. The catch
                    // also returns 0 when an exception occurs.
                    int mask = 0;
                    if ((angDif >= 0 && angDif <= 45) || (angDif >= 315 && angDif <= 360)) //chkPnt在块参照的右侧
                    {
                        // Four quadrants are centred on the block's axes. Example: rotation 30°
                        // and a point at 100° give 70, so mask 3. Boundaries resolve as follows:
                        // 45 and 315 give 2, and 135 and 225 give 1.
                        mask = 2;
                    }
                    else if (angDif > 45 && angDif < 135)
                    {
                        mask = 3;
                    }
                    else if (angDif >= 135 && angDif <= 225)
                    {
                        mask = 1;
                    }
                    else if (angDif > 225 && angDif < 315)
                    {
                        mask = 4;
                    }
                    #endregion
                    ts.Commit();
                    return mask;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return 0;
            }
        }
        /// <summary>
        /// 获取数组中某值对应的索引值
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        #region 已测
        public static int IndexOfArr(double[] arr, double value)
        {
            // Values are compared with exact ==, so a computed 0.1+0.2 does not find 0.3. The
            // first matching index is returned, or -1 when there is none or the array is empty.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// 获取数组中某值对应的索引值
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int IndexOfArr(int[] arr, int value)
        {
            // The first index whose element equals value is returned, or -1 if none matches.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// 获取数组中某值对应的索引值
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int IndexOfArr(string[] arr, string value)
        {
            // String == is ordinal and case-sensitive, so "D300" does not match "d300". A null
            // value matches the first null element.
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                    return i;
            }
            return -1;
        }
        #endregion
        #endregion
        #region 排序

        /// <summary>
        /// 管号筛选并排序
        /// </summary>
        /// <param name="BlkRefSS"></param>
        /// <returns></returns>
        public static List<BlockReference> SortIdPipeSS(SelectionSet BlkRefSS)
        {
            // Only dynamic references whose dynamic block name is "CrtE" or "CrtS" are kept. They
            // are returned ordered by their NUM attribute text, descending.
            using (Transaction ts = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                List<string> lstNum = new List<string>();
                List<BlockReference> lstBlkRef = new List<BlockReference>();

                List<BlockReference> lstSorted = new List<BlockReference>();

                foreach (SelectedObject SO in BlkRefSS)
                {
                    BlockReference br = ts.GetObject(SO.ObjectId, OpenMode.ForRead) as BlockReference;
                    string effName = string.Empty;
                    // effName is filled only for dynamic blocks, so a non-dynamic reference keeps
                    // an empty name and is skipped even if its block is called "CrtE".
                    if (br.IsDynamicBlock)
                    {
                        BlockTableRecord dBlkTblRcd = (BlockTableRecord)ts.GetObject(br.DynamicBlockTableRecord, OpenMode.ForRead); //动态块
                        effName = dBlkTblRcd.Name; //复合型
                    }

                    if (effName == "CrtE" || effName == "CrtS") //标注块
                    {
                        // NUM has to exist on each kept block, since element 0 of the GetAtt
                        // result is read directly.
                        lstNum.Add(Utls.GetAtt(br, new string[] { "NUM" })[0]);
                        lstBlkRef.Add(br);
                    }
                }

                // NUM values are sorted as strings, not numbers. Example: "10", "9", "2" sort to
                // "10", "2", "9", and reversing gives "9", "2", "10".
                lstNum.Sort();
                lstNum.Reverse(); //“降序”排列

                foreach (string str in lstNum) //遍历集合            
                {
                    foreach (BlockReference blkRef in lstBlkRef) //遍历集合            
                    {
                        // Each number takes the first remaining block whose NUM matches, so blocks
                        // that share a NUM each appear once in the result.
                        if (str == Utls.GetAtt(blkRef, new string[] { "NUM" })[0])
                        {
                            // Removing the block keeps a duplicate number from picking the same
                            // block twice. The break right after is needed because the list is
                            // changed inside its own foreach.
                            lstBlkRef.Remove(blkRef);
                            lstSorted.Add(blkRef);
                            break;
                        }
                    }
                }

                ts.Commit();
                // The result has as many entries as there were matching blocks, ordered as the
                // reversed string sort of their NUM values.
                return lstSorted;
            }
        }
        #endregion
        #region 水力计算值
        /// <summary>
        /// 实时根据不同水深比计算断面流量[已测]
        /// </summary>
        /// <param name="s">管类型</param>
        /// <param name="i">坡度</param>
        /// <param name="ratio">水深比</param>
        /// <param name="cofM">管道粗糙系数</param>
        /// <returns></returns>
        public static List<double> CalcHyd(string PipeType, double i, double ratio, double cofM)
        {
            // For a round type, the number after the first character is read as the diameter in
            // millimetres. Velocity and flow at the given fill ratio, slope i and roughness cofM
            // are returned as [V, Q]. Rectangular types are handled below, and any other type
            // gives null.
            if (ChkPattern(PipeType, new string[] { GlobalVar.RePatt_Round }))
            {
                //计算相关参数
                int dia = int.Parse(PipeType.Substring(1));
                // h is the water depth in millimetres. The ratio must lie between 0 and 1 so that
                // (r - h)/r stays within [-1, 1] for Acos.
                double h = dia * ratio; //在当前ZuiGaoShu比例下水深
                double r = dia / 2.0;
                // alfa is the central angle, in radians, of the wetted arc. Example: D300 at ratio
                // 0.5 has h = r = 150, Acos(0) = π/2, so alfa = π. Ratio 1 gives alfa = 2π, the
                // full circle.
                double alfa = 2 * Math.Acos((r - h) / r); //管段中心角正负180
                // Circular segment area r²(α − sin α)/2, with r converted from mm to m. The D300
                // half-full case gives 0.15² × π / 2 ≈ 0.03534 m².
                double armPow2 = Math.Pow(r / 1000, 2) * (alfa - Math.Sin(alfa)) / 2; //过水面积(静止水层面以下部分管内横截面面积)
                // The wetted perimeter is the arc length r·α in metres. For D300 half-full it is
                // 0.15π ≈ 0.4712 m.
                double HydPrmtr = r / 1000 * alfa; //过流断面的湿周P,过流断面上流体与固体壁面接触的周长
                // The hydraulic radius is area divided by wetted perimeter. For D300 half-full it
                // is 0.03534 / 0.4712 = 0.075 m, that is D/4.
                double HydRadi = armPow2 / HydPrmtr; //水力半径R,过流断面面积与湿周之比

                // Manning's formula V = (1/n)·R^(2/3)·i^(1/2), written as R^(1/6)·√(R·i). The
                // absolute value of i lets a negative slope give the same velocity.
                double Vcrt = 1 / cofM * Math.Pow(HydRadi, (double)1 / 6) * Math.Sqrt(HydRadi * Math.Abs(i));
                // Area in m² times velocity gives m³/s, and the factor 1000 turns that into litres
                // per second.
                double Qcrt = armPow2 * Vcrt * 1000;

                List<double> modelVal = new List<double>();
                modelVal.Add(Vcrt);
                modelVal.Add(Qcrt);
                return modelVal;
            }
            if (ChkPattern(PipeType, new string[] { GlobalVar.RePatt_Rectangle }))
            {
                // The width is the text between the first character and the X, and the height
                // starts two characters after the X. The single character right after the X is
                // skipped. Both values are read as millimetres and multiplied by 0.001 to give
                // metres.
                int maskIndex = PipeType.ToUpper().IndexOf('X');
                double bottomW = double.Parse(PipeType.Substring(1, maskIndex - 1)) * 0.001; //X前 m
                double waterHeight = double.Parse(PipeType.Substring(maskIndex + 2, PipeType.Length - maskIndex - 2)) * 0.001 * ratio; //X后 m

                // Flow area width × water depth. Example: a 2 m wide, 1.5 m high section at ratio
                // 0.5 has a depth of 0.75 m and an area of 1.5 m².
                double armPow2 = bottomW * waterHeight;
                // The wetted perimeter counts the bottom and both walls but not the free surface.
                // In the example it is 2 + 2×0.75 = 3.5 m, so R ≈ 0.4286 m.
                double HydPrmtr = bottomW + waterHeight * 2;
                double HydRadi = armPow2 / HydPrmtr;

                double Vcrt = 1 / cofM * Math.Pow(HydRadi, (double)1 / 6) * Math.Sqrt(HydRadi * Math.Abs(i));
                double Qcrt = armPow2 * Vcrt * 1000;

                List<double> modelVal = new List<double>();
                modelVal.Add(Vcrt);
                modelVal.Add(Qcrt);
                return modelVal;
            }
            // Null when the type matches neither pattern, so callers must check before indexing
            // the list.
            return null;
        }
        /// <summary>
        /// 实时根据断面尺寸计算断面指标（SnAndRect）[已测]
        /// </summary>
        /// <returns></returns>
        public static List<double> CalcHyd(string PipeType, double ratio, double cofM)
        {
            // For a round section, [slope, flow] is returned for the fill ratio, roughness and a
            // kF value picked from the diameter. Rectangular and unmatched types return null.
            if (ChkPattern(PipeType, new string[] { GlobalVar.RePatt_Round }))
            {
                //计算相关参数
                int dia = int.Parse(PipeType.Substring(1));
                double kF = 0; //管道复糙系数
                // Diameter bands: below 300 gives 0.7, 300 to 400 gives 0.8, 401 to 599 gives 0.9,
                // 600 to 899 gives 1.0, 900 to 1299 gives 1.15, 1300 to 1500 gives 1.2, and above
                // 1500 gives 1.3. Because dia is an integer, every diameter falls in exactly one
                // band.
                if (dia < 300)
                {
                    kF = 0.7;
                }
                else if (dia >= 300 && dia <= 400)
                {
                    kF = 0.8;
                }
                else if (dia > 400 && dia < 600)
                {
                    kF = 0.9;
                }
                else if (dia >= 600 && dia < 900)
                {
                    kF = 1.0;
                }
                else if (dia >= 900 && dia < 1300)
                {
                    kF = 1.15;
                }
                else if (dia >= 1300 && dia <= 1500)
                {
                    kF = 1.2;
                }
                else if (dia > 1500)
                {
                    kF = 1.3;
                }

                // The section geometry is the same as in the four-argument CalcHyd: depth, central
                // angle, area, wetted perimeter and hydraulic radius in metres.
                double h = dia * ratio; //在当前ZuiGaoShu比例下水深
                double r = dia / 2.0;
                double alfa = 2 * Math.Acos((r - h) / r); //管段中心角正负180
                double armPow2 = Math.Pow(r / 1000, 2) * (alfa - Math.Sin(alfa)) / 2; //过水面积(静止水层面以下部分管内横截面面积)
                double HydPrmtr = r / 1000 * alfa; //过流断面的湿周P,过流断面上流体与固体壁面接触的周长
                double HydRadi = armPow2 / HydPrmtr; //水力半径R,过流断面面积与湿周之比

                // coti_1 is the Chézy coefficient C = (1/n)·R^(1/6), obtained from Manning's
                // roughness.
                double coti_1 = 1 / cofM * Math.Pow(HydRadi, (double)1 / 6);
                // This inverts V = C·√(R·i) with kF standing in the velocity position, giving i =
                // kF² / (C²·R).
                double i_1 = Math.Pow(kF, 2) / (Math.Pow(coti_1, 2) * HydRadi);
                // Flow is the area times kF, multiplied by 1000, with the same units as in the
                // other overload.
                double Q_1 = armPow2 * kF * 1000;

                List<double> modelVal = new List<double>();
                modelVal.Add(i_1);
                modelVal.Add(Q_1);
                return modelVal;
            }
            if (ChkPattern(PipeType, new string[] { GlobalVar.RePatt_Rectangle }))
            {
                // Rectangular sections are recognised but return null, the same result as an
                // unknown type.
                return null;
            }

            return null;
        }
        #endregion
        #region 标注互操作
        /// <summary>
        /// 查找管线最小管底标高与当前所示管号中最大断面尺寸的最小值
        /// SnAndRectHw;DiaAndRectBhw
        /// </summary>
        /// <param name="BlkRef"></param>
        /// <returns></returns>
        public static List<double?> FindMinCoteMaxSize(BlockReference BlkRef, int exCase)
        {
            // The first result entry is the lowest parsable ELE value, and the second is the
            // largest round SIZE diameter. Both are taken over the tag numbers 1 to 4 minus
            // exCase, and either entry is null when nothing qualifies. The list always has two
            // entries.
            List<double?> lstMinCoteMaxSize = new List<double?>();

            #region 查找最小管底
            List<int> lstGetEleAttInt = new List<int> { 1, 2, 3, 4 };
            // Example: exCase 2 reads ELE1, ELE3, ELE4 and SIZE1, SIZE3, SIZE4. A value outside 1
            // to 4 removes nothing, so all four are read.
            lstGetEleAttInt.Remove(exCase);

            List<string> getEleAttStr = new List<string>();
            for (int i = 0; i < lstGetEleAttInt.Count; i++)
            {
                getEleAttStr.Add("ELE" + lstGetEleAttInt[i]);
            }

            // GetAtt returns values in the block's attribute order, not in tag order. That does
            // not matter here because only the minimum and maximum are used.
            List<string> eles = Utls.GetAtt(BlkRef, getEleAttStr.ToArray());
            List<double> d_eles = new List<double>();
            foreach (string ele in eles)
            {
                double rslt;
                // Empty or non-numeric elevation texts are skipped, so one valid value is enough
                // to produce a minimum.
                if (double.TryParse(ele, out rslt))
                {
                    d_eles.Add(double.Parse(ele));
                }
            }

            if (d_eles.Count > 0)
            {
                d_eles.Sort();
                // After an ascending sort, index 0 is the lowest elevation.
                lstMinCoteMaxSize.Add((double?)d_eles[0]);
            }
            else
            {
                lstMinCoteMaxSize.Add(null);
            }
            #endregion
            #region 查找最大断面尺寸
            List<string> getSizeAttStr = new List<string>();
            for (int i = 0; i < lstGetEleAttInt.Count; i++)
            {
                getSizeAttStr.Add("SIZE" + lstGetEleAttInt[i]);
            }
            List<string> sizs = Utls.GetAtt(BlkRef, getSizeAttStr.ToArray());
            List<double> d_sizs = new List<double>();
            foreach (string siz in sizs) //只判断圆形最大设计壳体尺寸
            {
                if (Utls.ChkPattern(siz, new string[] { GlobalVar.RePatt_Round }))
                {
                    // Only sizes matching the round pattern count. The first character is dropped
                    // and the rest is parsed as the diameter, so other section types never affect
                    // the maximum.
                    d_sizs.Add(double.Parse(siz.Substring(1)));
                }
            }
            if (d_sizs.Count > 0)
            {
                d_sizs.Sort();
                // After an ascending sort, the last element is the largest diameter.
                lstMinCoteMaxSize.Add((double?)d_sizs[d_sizs.Count - 1]);
            }
            else
            {
                lstMinCoteMaxSize.Add(null);
            }
            #endregion

            return lstMinCoteMaxSize;
        }
        /// <summary>
        /// 根据数据块标注管底标高
        /// </summary>
        /// <param name="BlkRef"></param>
        public static void ShowCote(BlockReference BlkRef)
        {
            // Elevation label blocks are inserted around a data block from its ELE attributes.
            // Nothing is drawn unless the first value parses. Each label gets COTE1 from that
            // first value and COTE2 from its own value.
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    // GetAtt returns values in the block's attribute order. Indexes 0 to 4
                    // therefore mean ELE1, ELE2, ELE2D, ELE3 and ELE4 only when the block defines
                    // them in that order. A shorter list throws and ends in the catch.
                    List<string> eles = Utls.GetAtt(BlkRef, new string[] { "ELE1", "ELE2", "ELE2D", "ELE3", "ELE4" });
                    double rot = BlkRef.Rotation;
                    double rslt;
                    if (double.TryParse(eles[0], out rslt))
                    {
                        // Parsing and reformatting with "G" normalises the text, e.g. "12.50"
                        // becomes "12.5".
                        string groundEle = double.Parse(eles[0]).ToString("G");
                        // The comparison is on raw text, so "12.5" and "12.50" count as different
                        // and produce two labels.
                        if (eles[1] == eles[2]) //两侧标高相同,只标一处
                        {
                            if (double.TryParse(eles[1], out rslt))
                            {
                                // A single CoteBlkA label sits on the data block's position with
                                // the block's rotation, and its TL property is set to
                                // Planning.TailLength.
                                BlockReference cote = Utls.AddBlkRef(BlkRef.Position, "CoteBlkA", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[1]).ToString("G") });
                                Utls.SetDynPropValue(cote, "TL", Planning.TailLength);
                            }
                        }
                        else
                        {
                            if (double.TryParse(eles[1], out rslt))
                            {
                                // The two values differ, so each gets its own label. The first is
                                // offset backwards along the rotation (rot + π) by the block's X
                                // scale, and the second is offset forwards by the same distance.
                                Point3d pnt = Utls.PolarPoints(BlkRef.Position, rot + Math.PI, BlkRef.ScaleFactors.X);
                                BlockReference cote = Utls.AddBlkRef(pnt, "CoteBlkA", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[1]).ToString("G") });
                                Utls.SetDynPropValue(cote, "TL", Planning.TailLength);
                            }
                            if (double.TryParse(eles[2], out rslt))
                            {
                                Point3d pnt = Utls.PolarPoints(BlkRef.Position, rot, BlkRef.ScaleFactors.X);
                                BlockReference cote = Utls.AddBlkRef(pnt, "CoteBlkB", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[2]).ToString("G") });
                                Utls.SetDynPropValue(cote, "TL", Planning.TailLength);
                            }
                        }
                        // The same pairing is applied to the third and fourth values, but on the
                        // perpendicular axis of the data block.
                        if (eles[3] == eles[4])
                        {
                            if (double.TryParse(eles[3], out rslt))
                            {
                                BlockReference cote = Utls.AddBlkRef(BlkRef.Position, "CoteBlkB", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[3]).ToString("G") });
                                Utls.SetDynPropValue(cote, "TL", Planning.TailLength);
                            }
                        }
                        else
                        {
                            if (double.TryParse(eles[3], out rslt))
                            {
                                // The third value's label goes to one side (rot + 90°) by the
                                // block's Y scale. Its COTE_X and COTE_Y place a point at 60° and
                                // TailLength away. Example: TailLength 10 gives 5 and about 8.66.
                                Point3d pnt = Utls.PolarPoints(BlkRef.Position, rot + Math.PI / 2, BlkRef.ScaleFactors.Y);
                                BlockReference cote = Utls.AddBlkRef(pnt, "CoteBlkB", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[3]).ToString("G") });
                                Utls.SetDynPropValue(cote, "COTE_X", Planning.TailLength * Math.Cos(Utls.DegreeToRadian(60)));
                                Utls.SetDynPropValue(cote, "COTE_Y", Planning.TailLength * Math.Sin(Utls.DegreeToRadian(60)));
                            }
                            if (double.TryParse(eles[4], out rslt))
                            {
                                // The fourth value's label goes to the opposite side (rot + 270°)
                                // with both offsets negated, so the 60° point is mirrored through
                                // the label's origin.
                                Point3d pnt = Utls.PolarPoints(BlkRef.Position, rot + Math.PI * 1.5, BlkRef.ScaleFactors.Y);
                                BlockReference cote = Utls.AddBlkRef(pnt, "CoteBlkA", "CoteLayer", rot, Planning.CoteBlkScl);
                                Utls.UpdAtt(cote, new string[] { "COTE1", "COTE2" }, new string[] { groundEle, double.Parse(eles[4]).ToString("G") });
                                Utls.SetDynPropValue(cote, "COTE_X", -Planning.TailLength * Math.Cos(Utls.DegreeToRadian(60)));
                                Utls.SetDynPropValue(cote, "COTE_Y", -Planning.TailLength * Math.Sin(Utls.DegreeToRadian(60)));
                            }
                        }
                    }
                    // The label insertions and attribute edits made in nested transactions by the
                    // helpers become permanent only when this outer transaction commits.
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(ex.ToString());
            }
        }
        #endregion
        #region Att/ExtDic操作
        /// <summary>
        /// 获取块的指定标签属性
        /// </summary>
        /// <param name="PipeNoBlockReference"></param>
        /// <returns></returns>
        public static List<string> GetAtt(BlockReference BlkRef, string[] Tags)
        {
            // Attribute texts whose upper-cased tag appears in Tags are collected, in the order
            // the attributes occur on the reference. Tags must therefore be given in upper case,
            // and a tag the block lacks is simply left out, so the list can be shorter than Tags.
            // Errors return null.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord blkTblRcd = (BlockTableRecord)ts.GetObject(BlkRef.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = BlkRef.AttributeCollection;

                    List<string> vals = new List<string>();
                    foreach (ObjectId id in attCol)
                    {
                        DBObject obj = ts.GetObject(id, OpenMode.ForRead);
                        AttributeReference ar = obj as AttributeReference;
                        // Array.IndexOf is an exact, case-sensitive match against the already
                        // upper-cased attribute tag.
                        int index = Array.IndexOf(Tags, ar.Tag.ToUpper());
                        if (index >= 0)
                        {
                            vals.Add(ar.TextString);
                        }
                    }
                    ts.Commit();
                    return vals;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 获取块的指定标签属性并对应objID
        /// </summary>
        /// <param name="blockRef"></param>
        /// <returns></returns>
        public static List<string> GetAttId(BlockReference BlkRef, string[] Tags)
        {
            // For each matching tag, an entry "ID=<number>,Text=" is built instead of the
            // attribute's text. The number is the ObjectId's text without its surrounding
            // parentheses. Entries follow the attribute order, and errors return null.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord blkTblRcd = (BlockTableRecord)ts.GetObject(BlkRef.BlockTableRecord, OpenMode.ForRead);
                    AttributeCollection attCol = BlkRef.AttributeCollection;

                    List<string> vals = new List<string>();
                    foreach (ObjectId id in attCol)
                    {
                        DBObject obj = ts.GetObject(id, OpenMode.ForRead);
                        AttributeReference ar = obj as AttributeReference;
                        int index = Array.IndexOf(Tags, ar.Tag.ToUpper());
                        if (index >= 0)
                        {
                            // ObjectId.ToString wraps the id in parentheses, and Trim strips them
                            // from both ends.
                            string objId = id.ToString().Trim('(', ')');
                            vals.Add("ID=" + objId + ",Text=");
                        }
                    }
                    ts.Commit();
                    return vals;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 更新块的指定标签属性值
        /// </summary>
        /// <param name="BlkRef"></param>
        /// <param name="Tags">标签</param>
        /// <param name="Values">值,为null时不修改</param>
        public static void UpdAtt(BlockReference BlkRef, string[] Tags, string[] Values)
        {
            // Tags and Values are parallel arrays. For each attribute whose upper-cased tag is
            // found in Tags, the value at the same index is written. A null value leaves that
            // attribute unchanged, and tags the block lacks are ignored.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord blkTblRcd = (BlockTableRecord)ts.GetObject(BlkRef.BlockTableRecord, OpenMode.ForWrite);
                    AttributeCollection attCol = BlkRef.AttributeCollection;

                    foreach (ObjectId id in attCol)
                    {
                        DBObject obj = ts.GetObject(id, OpenMode.ForRead);
                        AttributeReference ar = obj as AttributeReference;
                        int index = Array.IndexOf(Tags, ar.Tag.ToUpper());
                        if (index >= 0)
                        {
                            // Example: Tags {"COTE1","COTE2"} with Values {"12.5", null} writes
                            // only COTE1. A Values array shorter than Tags throws at this index
                            // and is reported by the catch.
                            string val = Values[index];
                            if (val != null)
                            {
                                // Each attribute is opened for read and upgraded only when it
                                // actually changes, then downgraded again. Unchanged attributes
                                // are never opened for write.
                                ar.UpgradeOpen();
                                ar.TextString = val;
                                ar.DowngradeOpen();
                            }
                        }
                    }
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }
        /// <summary>
        /// 向命名对象字典添加扩展记录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DBDictionary AddXRecordToNOD(string key, ResultBuffer data)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    // The named objects dictionary is opened for write because an entry is added
                    // to it.
                    DBDictionary nod = ts.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary;
                    Xrecord xrec = new Xrecord();
                    xrec.Data = data;
                    // SetAt stores the Xrecord under the key, replacing any entry that already has
                    // that key. The new Xrecord must then be registered with the transaction.
                    nod.SetAt(key, xrec);
                    ts.AddNewlyCreatedDBObject(xrec, true);
                    ts.Commit();
                    // The returned dictionary has been committed and must be reopened before
                    // further edits.
                    return nod;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 向对象的扩展字典添加扩展记录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="dbObj"></param>
        /// <returns></returns>
        public static DBDictionary AddXRecordToObj(string key, ResultBuffer data, DBObject dbObj)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    // The extension dictionary is created on first use. When one already exists,
                    // it is reused and only gets a new or replaced entry under the key.
                    ObjectId extId = dbObj.ExtensionDictionary;
                    if (extId == ObjectId.Null)
                    {
                        // Creating the extension dictionary changes dbObj, so the caller must pass
                        // an object that is open (at least for read) so that UpgradeOpen can
                        // succeed.
                        dbObj.UpgradeOpen();
                        dbObj.CreateExtensionDictionary();
                        extId = dbObj.ExtensionDictionary;
                    }
                    DBDictionary extDic = (DBDictionary)ts.GetObject(extId, OpenMode.ForWrite);
                    Xrecord xrec = new Xrecord();
                    xrec.Data = data;
                    // SetAt replaces an existing entry with the same key, so repeated calls with
                    // one key keep only the latest Xrecord.
                    extDic.SetAt(key, xrec);
                    ts.AddNewlyCreatedDBObject(xrec, true);
                    ts.Commit();
                    return extDic;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        #endregion
        #region 选取、选择

        /// <summary>
        /// 选择中线
        /// </summary>
        /// <param name="mappMdChg"></param>
        /// <param name="ed"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        #region 已测
        public static Polyline PickCenterLine()
        {
            // The user is asked for a lightweight polyline, the view is zoomed to it, and it is
            // moved to layer "0ZB_pipeline", the layer SelCenterLines filters on. Cancelling
            // returns null, and so does any exception, such as the layer being absent.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                PromptEntityOptions peo = new PromptEntityOptions("请选择综合管线中线:");
                peo.SetRejectMessage("必须是多段线!");
                // Only Polyline picks are accepted. Other entities show the reject message and the
                // prompt repeats.
                peo.AddAllowedClass(typeof(Polyline), false);

                PromptEntityResult per = ed.GetEntity(peo);
                // Statuses other than OK and Cancel, such as an empty pick, start the prompt
                // again, so only Cancel leaves the loop without a result.
                while (per.Status != PromptStatus.OK)
                {
                    if (per.Status == PromptStatus.Cancel)
                    {
                        return null;
                    }
                    per = ed.GetEntity(peo);
                }
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    if (per.Status == PromptStatus.OK)
                    {
                        // ZoomToEntity runs before the polyline is opened here and uses its own
                        // transaction.
                        ZoomToEntity(per);
                        Polyline lwp = ts.GetObject(per.ObjectId, OpenMode.ForWrite) as Polyline;
                        // The polyline is opened for write only to change its layer. This is the
                        // only modification made to it.
                        lwp.Layer = "0ZB_pipeline";
                        ts.Commit();
                        return lwp;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 获取测绘数据
        /// </summary>
        /// <param name="mappMdChg"></param>
        /// <param name="ed"></param>
        /// <param name="db"></param>
        /// <returns></returns>
        public static SelectionSet GetInputData(Polyline lwp, string BlkName)
        {
            // Block references named BlkName that touch a fence through the polyline's vertices
            // are selected, and each is moved onto the nearest point of the polyline. The moved
            // selection set is returned, or null when nothing is found or an error occurs.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    Point3dCollection ptCol = new Point3dCollection();
                    int nVer = lwp.NumberOfVertices;
                    // Only vertices go into the fence, so an arc segment is fenced by its straight
                    // chord and blocks near the arc's bulge can be missed.
                    for (int i = 0; i < nVer; i++)
                    {
                        Point3d pnt = lwp.GetPoint3dAt(i);
                        ptCol.Add(pnt);
                    }
                    TypedValue[] filList = new TypedValue[4] {
                    new TypedValue((int)DxfCode.Operator, "<and"),
                    new TypedValue((int)DxfCode.Start, "INSERT"),
                    new TypedValue((int)DxfCode.BlockName, BlkName),
                    new TypedValue((int)DxfCode.Operator, "and>")
                      };
                    SelectionFilter filter = new SelectionFilter(filList);
                    // SelectFence picks objects crossed by the open fence line, filtered to block
                    // references with the given block name.
                    PromptSelectionResult psr = doc.Editor.SelectFence(ptCol, filter);
                    // When nothing crosses the fence, the status is not OK and null is returned
                    // without committing.
                    if (psr.Status != PromptStatus.OK)
                    {
                        return null;
                    }

                    SelectionSet selSet = psr.Value;

                    foreach (SelectedObject SO in selSet) //***如果标注在管道中线附近***
                    {
                        BlockReference br = ts.GetObject(SO.ObjectId, OpenMode.ForRead) as BlockReference;

                        Point3d inPnt = br.Position;
                        // Example: a reference at (5,2) next to a polyline along the X axis has
                        // its nearest point at (5,0), so it is moved by (0,-2).
                        Point3d outPnt = lwp.GetClosestPointTo(inPnt, false); //返回线上离当前点最近的点
                        // References already within the point tolerance of the line are not opened
                        // for write or moved.
                        if ((outPnt - inPnt).Length > Tolerance.Global.EqualPoint)
                        {
                            br.UpgradeOpen();
                            Vector3d moveVec = inPnt.GetVectorTo(outPnt);
                            br.TransformBy(Matrix3d.Displacement(moveVec));
                            br.DowngradeOpen();
                        }
                    }
                    ts.Commit();
                    return selSet;
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// 选择中心线
        /// </summary>
        /// <returns></returns>
        #region 已测
        public static SelectionSet SelCenterLines()
        {
            // The user is asked for a selection filtered to lightweight polylines on layer
            // "0ZB_pipeline", which PickCenterLine assigns. Prompting repeats until a valid
            // selection is made, and only Cancel returns null.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            TypedValue[] lstSelFltr = new TypedValue[] { new TypedValue((int)DxfCode.Operator, "<and"), new TypedValue((int)DxfCode.Start, "LWPOLYLINE"), new TypedValue((int)DxfCode.LayerName, "0ZB_pipeline"), new TypedValue((int)DxfCode.Operator, "and>") };
            SelectionFilter filter = new SelectionFilter(lstSelFltr);
            PromptSelectionResult acPSRes = ed.GetSelection(filter);
            while (acPSRes.Status != PromptStatus.OK)
            {
                if (acPSRes.Status == PromptStatus.Cancel)
                {
                    return null;
                }
                acPSRes = ed.GetSelection(filter);
            }
            return acPSRes.Value;
        }
        #endregion
        #endregion
        #region 值转换
        /// <summary>
        ///数据标注内容修改
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static short SpecPtypeColorId(string PipeType)
        {
            // Each listed diameter type maps to a fixed colour index by exact, case-sensitive
            // string match. Anything else, e.g. "d300" or "D250", keeps 256, the ByLayer index.
            short colorId = 256;
            switch (PipeType)
            {
                case "D100":
                    colorId = 22;
                    break;
                case "D200":
                    colorId = 30;
                    break;
                case "D300":
                    colorId = 40;
                    break;
                case "D400":
                    colorId = 50;
                    break;
                case "D500":
                    colorId = 60;
                    break;
                case "D600":
                    colorId = 70;
                    break;
                case "D700":
                    colorId = 80;
                    break;
                case "D800":
                    colorId = 90;
                    break;
                case "D900":
                    colorId = 100;
                    break;
                case "D1000":
                    colorId = 110;
                    break;
                case "D1200":
                    colorId = 130;
                    break;
                case "D1500":
                    colorId = 150;
                    break;
                case "D1800":
                    colorId = 170;
                    break;
                default:
                    break;
            }
            return colorId;
        }

        #endregion
        #region 属性互操作
        /// <summary>
        /// 获取动态块的属性值
        /// </summary>
        /// <param name="DynBlkRef"></param>
        /// <param name="PropName"></param>
        public static string GetDynPropValue(BlockReference DynBlkRef, string PropName)
        {
            // The value of the first dynamic property with exactly this name is returned as text.
            // The result is null for a non-dynamic reference, when no property matches, or on any
            // exception.
            try
            {
                string propVal = null;
                if (DynBlkRef.IsDynamicBlock)
                {
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)
                    {
                        if (prop.PropertyName == PropName)
                        {
                            // prop.Value is boxed, and its own ToString decides the text, so a
                            // double property produces the culture's default number format.
                            propVal = prop.Value.ToString(); ;
                            break;
                        }
                    }
                    return propVal;
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 设置动态块的属性值(double)
        /// </summary>
        /// <param name="DynBlkRef"></param>
        /// <param name="PropName"></param>
        /// <param name="val"></param>
        public static void SetDynPropValue(BlockReference DynBlkRef, string PropName, double val)
        {
            // Every dynamic property with this exact name gets the value, since the loop does not
            // stop at the first match. A non-dynamic reference is left unchanged, and failures are
            // written to the command line instead of thrown.
            try
            {
                if (DynBlkRef.IsDynamicBlock)
                {
                    DynBlkRef.UpgradeOpen();
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)
                    {
                        if (prop.PropertyName == PropName)
                        {
                            // This overload boxes a double into Value; the short overload below
                            // boxes a short, and the overload called decides the boxed type.
                            prop.Value = val;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(ex.ToString());
            }
        }
        /// <summary>
        /// 设置动态块的属性值(short)
        /// </summary>
        /// <param name="DynBlkRef"></param>
        /// <param name="PropName"></param>
        /// <param name="val"></param>
        public static void SetDynPropValue(BlockReference DynBlkRef, string PropName, short val)
        {
            // The same as the double overload, but a short is boxed into the property value.
            try
            {
                if (DynBlkRef.IsDynamicBlock)
                {
                    DynBlkRef.UpgradeOpen();
                    DynamicBlockReferencePropertyCollection pc = DynBlkRef.DynamicBlockReferencePropertyCollection;
                    foreach (DynamicBlockReferenceProperty prop in pc)
                    {
                        if (prop.PropertyName == PropName)
                        {
                            prop.Value = val;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(ex.ToString());
            }
        }
        /// <summary>
        /// 获取动态块名称
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static string GetEffectiveName(BlockReference br)
        {
            // Dynamic references are often stored under anonymous block names. For them the name
            // of the dynamic definition is returned, and for other references the reference's own
            // block name.
            using (var trans = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                string nm;
                if (br.IsDynamicBlock)
                {
                    /*Dynamic block*/
                    BlockTableRecord dBlk = (BlockTableRecord)trans.GetObject(br.DynamicBlockTableRecord, OpenMode.ForRead);
                    nm = dBlk.Name;
                }
                else
                {
                    /*Anonymous or regular block*/
                    nm = br.Name;
                }
                trans.Commit();
                return nm;
            }
        }
        #endregion
        #region 获取对话框
        /// <summary>
        /// 打开DWG文件对话框，获取文件路径
        /// </summary>
        /// <param name="initialDirectory"></param>
        /// <returns></returns>
        public static string SelectDWGFile(string initialDirectory)
        {
            // A path is returned only when the user confirms the dialog. Cancel gives null, so
            // callers must check before opening.
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = "AutoCAD Drawing (*.DWG)|*.DWG",
                InitialDirectory = initialDirectory,
                Title = "打开示例设计院管线模板文件"
            };

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            return dlg.FileName;
        }
        #endregion
        #region 视图缩放
        /// <summary>
        /// 缩放至管线地物块
        /// </summary>
        /// <param name="doc"></param>
        public static void ZoomToGrpLwp(SelectionSet acSSet)
        {
            // The X and Y of every vertex of the selected polylines are collected, and the view is
            // zoomed to their bounding box. Despite their names, the two lists hold all
            // coordinates, not just minima.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    List<double> lstMinX = new List<double>();
                    List<double> lstMinY = new List<double>();

                    foreach (SelectedObject SO in acSSet)
                    {
                        Polyline lwp = ts.GetObject(SO.ObjectId, OpenMode.ForRead) as Polyline;
                        int Count = lwp.NumberOfVertices;
                        for (int i = 0; i < Count; i++)
                        {
                            Point3d pnt = lwp.GetPoint3dAt(i);
                            lstMinX.Add(pnt.X);
                            lstMinY.Add(pnt.Y);
                        }
                    }
                    // An empty selection leaves the lists empty, and Min then throws. The catch
                    // reports that, and the view is unchanged.
                    Point3d pntMin = new Point3d(lstMinX.Min(), lstMinY.Min(), 0);
                    Point3d pntMax = new Point3d(lstMinX.Max(), lstMinY.Max(), 0);
                    Utls.Zoom(pntMin, pntMax, new Point3d(), 1);
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }
        /// <summary>
        /// 缩放至管道要素
        /// </summary>
        /// <param name="acSSet">选择集</param>
        public static void ZoomToGrpPipe(SelectionSet acSSet)
        {
            // For dynamic "CrtE", "CrtS", "RtdE" and "RtdS" references, the view is zoomed to the
            // box around each insertion point and the end point its TL length reaches along its
            // rotation. Other blocks are ignored.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    List<double> lstMinX = new List<double>();
                    List<double> lstMinY = new List<double>();

                    foreach (SelectedObject SO in acSSet)
                    {
                        BlockReference br = ts.GetObject(SO.ObjectId, OpenMode.ForRead) as BlockReference;
                        string effName = GetEffectiveName(br);
                        if (effName == "CrtE" || effName == "CrtS" || effName == "RtdE" || effName == "RtdS")
                        {
                            if (br.IsDynamicBlock)
                            {
                                Point3d pnt = br.Position;
                                double rad = br.Rotation;
                                // TL has to be present and numeric. Example: position (0,0),
                                // rotation 0 and TL 20 add the points (0,0) and (20,0) to the box.
                                double len = double.Parse(GetDynPropValue(br, "TL"));
                                Point3d pntEnd = Utls.PolarPoints(pnt, rad, len);
                                lstMinX.Add(pnt.X);
                                lstMinX.Add(pntEnd.X);
                                lstMinY.Add(pnt.Y);
                                lstMinY.Add(pntEnd.Y);
                            }
                        }
                    }

                    Point3d pntMin = new Point3d(lstMinX.Min(), lstMinY.Min(), 0);
                    Point3d pntMax = new Point3d(lstMinX.Max(), lstMinY.Max(), 0);
                    Utls.Zoom(pntMin, pntMax, new Point3d(), 1);
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }
        /// <summary>
        /// 缩放至要素
        /// </summary>
        /// <param name="per"></param>
        #region 已测
        public static void ZoomToEntity(PromptEntityResult per)
        {
            // The entity's COM object is asked for its bounding box by late-bound reflection, and
            // the view is zoomed to the box's two corners.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    Entity e = ts.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;
                    object o = e.AcadObject;
                    const string ZOOM_TO_ENTITY_METHOD_NAME = "GetBoundingBox"; //获取最小和最大的点
                    // GetBoundingBox returns both corners through by-reference arguments. The
                    // ParameterModifier marks both as by-reference, so after the call the two
                    // slots hold double arrays instead of the placeholders.
                    object[] parameters = new object[] { new VariantWrapper(0), new VariantWrapper(0) };
                    ParameterModifier pm = new ParameterModifier(2);
                    pm[0] = pm[1] = true;
                    ParameterModifier[] pmArr = new ParameterModifier[] { pm };
                    o.GetType().InvokeMember(ZOOM_TO_ENTITY_METHOD_NAME, System.Reflection.BindingFlags.InvokeMethod, null, o, parameters, pmArr, null, null); //skip GetClass() from o
                    // Each returned array holds X, Y and Z, which the Point3d constructor takes
                    // directly.
                    Point3d min_pt = new Point3d((double[])parameters[0]);
                    Point3d max_pt = new Point3d((double[])parameters[1]);
                    Utls.Zoom(min_pt, max_pt, new Point3d(), 1);
                    ts.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }
        #endregion
        /// <summary>
        /// 视图缩放至两点范围
        /// </summary>
        /// <param name="pMin"></param>
        /// <param name="pMax"></param>
        /// <param name="pCenter"></param>
        /// <param name="dFactor"></param>
        public static void Zoom(Point3d pMin, Point3d pMax, Point3d pCenter = new Point3d(), double dFactor = 1)
        {
            // The view is zoomed to a window given by two corners or by a centre point. Both
            // corners at the origin mean "not given", and then the drawing extents are used. A
            // pCenter exactly at the origin counts as "no centre", and a dFactor of 0 keeps the
            // view size and only moves the centre.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            //处理情况略微复杂：大部分情况下用户务必不携带任何参数给方法。
            int tilemode = System.Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("TILEMODE")); //当前空间类型
            // In model space, with db.TileMode true, the model extents are used. Otherwise the
            // TILEMODE system variable picks paper extents when it is 1 and model extents when it
            // is not.
            if (db.TileMode)
            {
                if (pMin.Equals(new Point3d()))
                {
                    if (pMax.Equals(new Point3d()))
                    {
                        pMin = db.Extmin; //用户坐标系空间右下角点
                        pMax = db.Extmax; //用户坐标系空间左上角点
                    }
                }
            }
            else
            {
                if (tilemode == 1)
                {
                    if (pMin.Equals(new Point3d()))
                    {
                        if (pMax.Equals(new Point3d()))
                        {
                            pMin = db.Pextmin; //图纸空间右下角点
                            pMax = db.Pextmax; //图纸空间左上角点
                        }
                    }
                }
                else
                {
                    if (pMin.Equals(new Point3d()))
                    {
                        if (pMax.Equals(new Point3d()))
                        {
                            pMin = db.Extmin; //用户坐标系空间右下角点
                            pMax = db.Extmax; //用户坐标系空间左上角点
                        }
                    }
                }
            }

            // The transaction is started only to bracket the view change, and is committed after
            // SetCurrentView.
            Transaction acTrans = db.TransactionManager.StartTransaction();

            using (acTrans)
            {
                // GetCurrentView returns a new ViewTableRecord, which the using block disposes
                // after it has been applied.
                ViewTableRecord view = doc.Editor.GetCurrentView(); //**#获取当前视图
                using (view)
                {
                    Extents3d exts;
                    //创建一个矩阵：当前UCS至DCS
                    Matrix3d matWCS2DCS;
                    // The product built in these three steps maps view (DCS) coordinates to WCS:
                    // plane to world, moved to the target, turned by the view twist. It is
                    // inverted further down before use.
                    matWCS2DCS = Matrix3d.PlaneToWorld(view.ViewDirection); //从视图方向向量Z到WCS变换的矩阵.
                    matWCS2DCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWCS2DCS; //移至目标点【点击生成的坐标与target有间距 2014-09-29】
                    matWCS2DCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWCS2DCS; //从Z方向向量反旋转视角度数，绕目标点
                    if (pCenter.DistanceTo(Point3d.Origin) != 0)
                    {
                        // With a centre given, the window becomes a box of the current view's
                        // width and height around that centre, overriding pMin and pMax.
                        pMin = new Point3d(pCenter.X - (view.Width / 2), pCenter.Y - (view.Height / 2), 0);
                        pMax = new Point3d((view.Width / 2) + pCenter.X, (view.Height / 2) + pCenter.Y, 0);
                    }
                    using (Line ln = new Line(pMin, pMax))
                    {
                        // A temporary line between the two corners is used only for its Bounds,
                        // which yields a properly ordered minimum and maximum even if the corners
                        // were passed in swapped.
                        exts = new Extents3d((Point3d)ln.Bounds?.MinPoint, (Point3d)ln.Bounds?.MaxPoint); //获取省略号范围对象(VIEW)
                    }
                    //投影基准窗口宽度与高度之比
                    double baseScale = view.Width / view.Height; //视图框宽高比

                    //获取UCS坐标点
                    matWCS2DCS = matWCS2DCS.Inverse(); //求DCS至WCS的变换矩阵,即视图坐标至用户坐标

                    // After the inversion, the matrix maps WCS to DCS, so the extents are now
                    // measured in view coordinates, where width and height are taken.
                    exts.TransformBy(matWCS2DCS); //将利用ucs矩阵获取的范围对象沿z轴负方向变换为视图坐标系

                    double width;
                    double height;
                    Point2d newCenter;
                    //只要伴随提供任意一个参数
                    if (pCenter.DistanceTo(Point3d.Origin) != 0) //有基点
                    {
                        // With a centre, the current view size is kept as the base size.
                        width = view.Width;
                        height = view.Height;
                        if (dFactor == 0)//不为0是动态拾取放大缩小的
                        {
                            // The centre is converted into view coordinates only when dFactor is
                            // 0. With a nonzero factor it is used as given.
                            pCenter = pCenter.TransformBy(matWCS2DCS); //视图坐标至用户坐标
                        }
                        newCenter = new Point2d(pCenter.X, pCenter.Y);
                    }
                    else //无基点
                    {
                        // Without a centre, the new size and centre come from the transformed
                        // extents. Example: extents from (0,0) to (300,100) give width 300, height
                        // 100 and centre (150,50).
                        width = exts.MaxPoint.X - exts.MinPoint.X;
                        height = exts.MaxPoint.Y - exts.MinPoint.Y;
                        newCenter = new Point2d(((exts.MaxPoint.X + exts.MinPoint.X) * 0.5), (exts.MaxPoint.Y + exts.MinPoint.Y) * 0.5);
                    }

                    if (width > (height * baseScale))
                    {
                        // A window wider than the view's aspect ratio gets its height enlarged to
                        // match, so the whole width fits. Example: a 400×200 view (ratio 2) and a
                        // 300×100 window make the height 150.
                        height = width / baseScale;
                    }
                    //**只要伴随提供任意一个参数
                    if (dFactor != 0)
                    {
                        // dFactor scales the window. 1 fits it exactly and larger values show more
                        // around it. With 0 the view keeps its size.
                        view.Height = height * dFactor;
                        view.Width = width * dFactor;
                    }
                    // The centre is applied in every case, even when the size is left unchanged.
                    view.CenterPoint = newCenter;
                    //最后将修改好的视图应用起来.
                    doc.Editor.SetCurrentView(view);
                }
                acTrans.Commit();
            }
        }
        #endregion
        #region 网络
        /// <summary>
        /// 读取远程数据
        /// </summary>
        /// <param name="url"></param>
        #region 已测
        public static string ReadTextOnline(string url)
        {
            // The whole text at the URL is read and returned.
            try
            {
                using (WebClient wc = new WebClient())
                using (Stream sm = wc.OpenRead(url))
                using (StreamReader sr = new StreamReader(sm))
                {
                    return sr.ReadToEnd();
                }
            }
            catch
            {
                // Any failure returns this fixed message instead of null or an exception, so a
                // caller can only detect failure by comparing against this string.
                return "网站失效!";
            }
        }
        #endregion
        #endregion
        #region 其他
        /// <summary>
        /// 字符串值在转换值时，将原本字符串找到不就的字符转至相应的ascii
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        #region 已测
        public static string Str2Num(string inputStr)
        {
            //将输入字符串的非0~9与小数点的字符替换为空
            string tempStr = inputStr;
            // Every character other than a digit, '.' or '-' is removed first. For example,
            // "a1.2.3" becomes "1.2.3".
            tempStr = Regex.Replace(tempStr, @"[^0-9\.\-]", string.Empty);
            //判断值中是否存在小数点重复,并且将第二个小数点所在位置替换为空
            int maskIndex = tempStr.IndexOf("."); // 从1起保留正号
            if (maskIndex > -1)
            {
                // The text is split after the first dot, and any further dots in the rest are
                // removed. "1.2.3" becomes "1." plus "23", giving "1.23".
                string tempFrist = tempStr.Substring(0, maskIndex + 1);
                string tempSecond = tempStr.Substring(maskIndex + 1);

                maskIndex = tempSecond.IndexOf(".");
                if (maskIndex > -1)
                {
                    tempSecond = tempSecond.Replace(".", string.Empty);

                    tempStr = tempFrist + tempSecond;
                }
                // A trailing dot gets a zero appended, so "7." becomes "7.0" and "." becomes ".0".
                if (tempStr.Substring(tempStr.Length - 1) == ".")
                {
                    tempStr += "0";
                }
            }

            //判断值中是否存在负号重复,并且将多余负号替换为空
            maskIndex = tempStr.IndexOf("-"); // 从1起保留正号
            if (maskIndex > -1)
            {
                // A minus sign in first position is kept and any later minus signs are removed, so
                // "-5-3" becomes "-53".
                if (maskIndex == 0)
                {
                    string tempFrist = tempStr.Substring(0, maskIndex + 1);
                    string tempSecond = tempStr.Substring(maskIndex + 1);

                    maskIndex = tempSecond.IndexOf("-");
                    if (maskIndex > -1)
                    {
                        tempSecond = tempSecond.Replace("-", string.Empty);
                        tempStr = tempFrist + tempSecond;
                    }
                }
                else
                {
                    // When the first minus is not in front, every minus sign is removed, so "5-3"
                    // becomes "53".
                    tempStr = tempStr.Replace("-", string.Empty);
                }
            }

            // Input with no digits left becomes "0", and a lone "-" becomes "-0", so the result
            // always holds at least one digit.
            if (tempStr == string.Empty)
            {
                tempStr = "0";
            }
            else if (tempStr.Length == 1 && tempStr == "-")
            {
                tempStr += "0";
            }
            return tempStr;
        }
        #endregion
        #region 信息框
        /// <summary>
        /// Registers the modal command "hShowInfo" in command group "Planning". Running it shows
        /// AboutForm as a modal dialog through AutoCAD's ShowModalDialog.
        /// </summary>
        [CommandMethod("Planning", "hShowInfo", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public static void ShowInfoBox()
        {
            AboutForm abtfrm = new AboutForm();
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(abtfrm);
        }
        #endregion
        #endregion
    }
}
