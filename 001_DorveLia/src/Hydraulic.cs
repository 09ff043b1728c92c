/*
 * Provides LISP-callable commands for sewer and storm pipe hydraulic work inside AutoCAD. Several
 * of them open a settings dialog and then return this class's static fields to LISP in a
 * ResultBuffer, so whatever values those fields hold when the dialog closes are what LISP
 * receives. AnlSglPipe finds or inserts the manhole blocks at both ends of one pipe block before
 * it opens the single-pipe dialog. HydStat builds an elevation table and a pipe-size summary table
 * from a selection of pipe blocks. To find a pipe end, the code zooms so the pipe is on screen,
 * then runs a tiny crossing-window selection around each end. Every entry point except
 * InitPara4StormAnl first requires the first LISP argument to be the string "lspstr".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Utl = DorveLia.Utls;
namespace DorveLia
{
    public partial class Hydraulic
    {
        /// <summary>
        /// Static so that the pipe found by AnlSglPipe, and the manholes at its start (MhBlkRef0)
        /// and end (MhBlkRef1), stay available after the call. Each AnlSglPipe run overwrites them,
        /// but only on the paths that reach the assignment.
        /// </summary>
        public static BlockReference PipeBlkRef;
        public static BlockReference MhBlkRef0;
        public static BlockReference MhBlkRef1;
        //页面参数
        //最小覆土深度m
        public static double MinH = 0.6;
        //最大覆土深度m
        public static double MaxH = 6;
        //最大流速m/s
        public static double MaxV = 4;
        //曼宁系数
        public static double ManningCoef = 0.013;
        /// <summary>
        /// Returned to LISP as an Int16 by CallMulSewersAnlForm and RainMulAnlForm, together with
        /// MinSize, SwitchSize and the flags below.
        /// </summary>
        public static int HydAnlMethod = 1;
        /// <summary>
        /// Set once, when the type is initialised, from the first entry of fSetupSForm.SizeLst, so
        /// that list must be non-empty by then.
        /// </summary>
        public static int MinSize = fSetupSForm.SizeLst[0];
        public static int SwitchSize = 2500;
        //相邻管道最大充满度差值系数
        public static double DifProp = 1.05;
        /// <summary>
        /// The three booleans reach LISP as 0 or 1 through Convert.ToInt16. isCanceled is reset to
        /// false before each multi-pipe dialog opens.
        /// </summary>
        public static bool UpdDsgCote = false;
        public static bool ColorPipes = true;
        public static bool isCanceled = false;
        /// <summary>
        /// Holds the pipe length as text. The value "0" serves as the marker for "no length found",
        /// so a real length of 0 also counts as missing.
        /// </summary>
        public static string SewerPipeLength = "0";
        /// <summary>
        /// Multiplier for every table row height, column width and text height in HydStat. With 2,
        /// a title row is 10 units high and body text is 2 units high.
        /// </summary>
        static double scale = 2;
        public static Weather WeatherPara = new Weather(11650, 0.58, 32, 0.95, 2);
        //最大流速m/s
        static public double MaxVstorm = 7.0;
        /// <summary>
        /// Storm-analysis parameters that nothing in this class reads. They are kept as statics
        /// alongside WeatherPara.
        /// </summary>
        static public double paraC = 0.75;
        //重现期年
        static public double StormT1 = 10;
        //降雨历时min
        static public double StormT2 = 1.25;
        /// <summary>
        /// Returns the nested list ((MinH MaxH MaxV ManningCoef) (pipe slope maxFill)...) after the
        /// sewer setup dialog closes. There is one inner list for each size whose BoolArr flag is
        /// set. For example, with only entries 0 and 2 enabled, the result holds the parameter list
        /// followed by the lists for PipeArr[0] and PipeArr[2].
        /// </summary>
        [LispFunction("InitPara4SewerAnl")]
        public static ResultBuffer InitPara4SewerAnl(ResultBuffer rbArgs)
        {
            // LISP must pass "lspstr" as the first argument. Any other first value, or no buffer
            // at all, makes the function return nil to LISP.
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return null;
            }
            fSetupSForm f = new fSetupSForm();
            AcadApp.ShowModalDialog(f);
            ResultBuffer rbReturn = new ResultBuffer();
            // The first ListBegin opens the outer list. The second opens the inner list of the
            // four scalar limits, which is closed below before the pipe entries are added.
            rbReturn.Add(new TypedValue((int)LispDataType.ListBegin));
            rbReturn.Add(new TypedValue((int)LispDataType.ListBegin));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, MinH));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, MaxH));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, MaxV));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, ManningCoef));
            rbReturn.Add(new TypedValue((int)LispDataType.ListEnd));
            // BoolArr, PipeArr, SlopeArr and MaxFillArr are indexed together, so they must be at
            // least as long as BoolArr.
            for (int i = 0; i < fSetupSForm.BoolArr.Length; i++)
            {
                if (fSetupSForm.BoolArr[i])
                {
                    rbReturn.Add(new TypedValue((int)LispDataType.ListBegin));
                    rbReturn.Add(new TypedValue((int)LispDataType.Text, fSetupSForm.PipeArr[i]));
                    rbReturn.Add(new TypedValue((int)LispDataType.Double, fSetupSForm.SlopeArr[i]));
                    rbReturn.Add(new TypedValue((int)LispDataType.Double, fSetupSForm.MaxFillArr[i]));
                    rbReturn.Add(new TypedValue((int)LispDataType.ListEnd));
                }
            }
            rbReturn.Add(new TypedValue((int)LispDataType.ListEnd));
            return rbReturn;
        }
        /// <summary>
        /// Shows the multi-pipe sewer dialog and returns a flat list of seven values: six Int16
        /// values (method, minimum size, switch size, then the three flags) followed by DifProp as
        /// a double.
        /// </summary>
        [LispFunction("CallMulAnlForm")]
        public static ResultBuffer CallMulSewersAnlForm(ResultBuffer rbArgs)
        {
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return null;
            }
            // Reset before the dialog so that a cancel from an earlier run is not reported again.
            // If the dialog does not set isCanceled, LISP receives 0.
            isCanceled = false;
            fHydSFormMul f = new fHydSFormMul();
            AcadApp.ShowModalDialog(f);
            ResultBuffer rbReturn = new ResultBuffer();
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, HydAnlMethod));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, MinSize));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, SwitchSize));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(UpdDsgCote)));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(ColorPipes)));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(isCanceled)));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, DifProp));
            return rbReturn;
        }
        /// <summary>
        /// Works on one pipe block given by handle. It reads the pipe's length, finds a single
        /// manhole block at each end or inserts a new one, and loads the LISP elevation difference.
        /// Then it opens the single-pipe dialog inside the same transaction and commits after that
        /// dialog closes.
        /// </summary>
        [LispFunction("AnlSglPipe")]
        public static void AnlSglPipe(ResultBuffer rbArgs)
        {
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return;
            }
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // The second LISP argument is a hexadecimal handle string. For example, "2A3F" becomes
            // 0x2A3F, and that handle is resolved to an ObjectId in this drawing.
            Handle hand = new Handle(Convert.ToInt64(rbArgs.AsArray()[1].Value.ToString(), 16));
            ObjectId PipeBlkId = db.GetObjectId(false, hand, 0);
            // Records the corners of the current view before any zooming, so the user's view can
            // be restored at the end.
            ViewTableRecord vtr = ed.GetCurrentView();
            Point3d LL = new Point3d(vtr.CenterPoint.X - vtr.Width / 2, vtr.CenterPoint.Y - vtr.Height / 2, 0.0);
            Point3d UR = new Point3d(vtr.Width / 2 + vtr.CenterPoint.X, vtr.Height / 2 + vtr.CenterPoint.Y, 0.0);
            try
            {
                using (Transaction TRX = db.TransactionManager.StartTransaction())
                {
                    PipeBlkRef = TRX.GetObject(PipeBlkId, OpenMode.ForRead) as BlockReference;
                    // The "as" cast yields null when the handle does not point to a
                    // BlockReference. The fallback keeps UPoint defined, and the null case then
                    // reaches the "pipe not found" message.
                    Point3d UPoint = PipeBlkRef?.Position ?? Point3d.Origin;
                    Point3d LPoint;
                    if (PipeBlkRef != null && PipeBlkRef.IsDynamicBlock)
                    {
                        DynamicBlockReferencePropertyCollection pc = PipeBlkRef.DynamicBlockReferencePropertyCollection;
                        // Reset before the property scan so that a length left from an earlier
                        // pipe cannot be reused when this block has no such property.
                        SewerPipeLength = "0";
                        foreach (DynamicBlockReferenceProperty prop in pc)
                        {
                            // Only the dynamic property named 管长 is used. If several match, the
                            // last one wins because the loop does not break.
                            if (prop.PropertyName == "管长")
                            {
                                SewerPipeLength = prop.Value.ToString();
                            }
                        }
                        if (SewerPipeLength != "0")
                        {
                            // The end point is computed with Utl.PolarPoints from the start point,
                            // the block rotation and the parsed length. Utl and Utls name the same
                            // class. The zoom is needed because the crossing-window selections
                            // below only see entities in the current view.
                            LPoint = Utl.PolarPoints(UPoint, PipeBlkRef.Rotation, double.Parse(SewerPipeLength));
                            Utl.Zoom(UPoint, LPoint);
                        }
                        else
                        {
                            MessageBox.Show("未找到管道长度。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Returning inside the using block disposes TRX without a commit,
                            // which aborts it. The view restore at the end of the method is also
                            // skipped, so the pipe stays zoomed.
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("未找到管道。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // An OR group whose block-name test uses the wildcard *Rain-Head*. Only block
                    // references with a matching name pass it.
                    TypedValue[] typedvalue3 = new TypedValue[] { 
                    new TypedValue((int)DxfCode.Operator, "<OR"), 
                    new TypedValue((int)DxfCode.Start, ","), 
                    new TypedValue((int)DxfCode.BlockName, "*Rain-Head*"), 
                    new TypedValue((int)DxfCode.Operator, "OR>")
                    };
                    SelectionFilter filter3 = new SelectionFilter(typedvalue3);
                    // Each window runs from 0.01 units at 45° to 0.01 units at 225° around the
                    // point. That is a square about 0.014 units wide, so it only catches blocks
                    // that touch the pipe end itself.
                    PromptSelectionResult Res0 = ed.SelectCrossingWindow(Utl.PolarPoints(UPoint, Utl.DegreeToRadian(45), 0.01), Utl.PolarPoints(UPoint, Utl.DegreeToRadian(225), 0.01), filter3);
                    PromptSelectionResult Res1 = ed.SelectCrossingWindow(Utl.PolarPoints(LPoint, Utl.DegreeToRadian(45), 0.01), Utl.PolarPoints(LPoint, Utl.DegreeToRadian(225), 0.01), filter3);
                    bool bMh = false;
                    // Starts the error text. Later checks append a line for each end where more
                    // than one matching block was found.
                    string sMh = "选择集存在多个窖体块，请重新选择。\n";
                    // Attribute values for a newly inserted manhole. They are written in the tag
                    // order of GlobalVar.MhTagLst, so the two sequences must line up position by
                    // position.
                    string[] mhAttVals = { "道路横坡", "0", null, null, string.Empty, string.Empty, string.Empty,
                                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                    if (Res0.Status == PromptStatus.OK)
                    {
                        ObjectId[] idArray0 = Res0.Value.GetObjectIds();
                        // Exactly one hit is taken as the start manhole. Several hits flag an
                        // error instead of picking one. A failed selection status falls through to
                        // the else branch, which inserts a new block.
                        if (idArray0.Length == 1)
                        {
                            MhBlkRef0 = TRX.GetObject(idArray0[0], OpenMode.ForRead) as BlockReference;
                        }
                        else if (idArray0.Length > 1)
                        {
                            sMh += "窨体块在选择框右侧，请重新选择。\n";
                            bMh = true;
                        }
                    }
                    else
                    {
                        // When nothing matches at the pipe start, a new block reference is created
                        // there with the pipe's rotation and scale 1.0, and its attributes are
                        // then filled. MhBlkRef0 points to this new block from then on.
                        MhBlkRef0 = Utls.AddBlkRef(UPoint, "窨井", "悬浮平面", PipeBlkRef.Rotation, 1.0);
                        Utl.UpdAtt(MhBlkRef0, GlobalVar.MhTagLst, mhAttVals);
                    }
                    if (Res1.Status == PromptStatus.OK)
                    {
                        ObjectId[] idArray1 = Res1.Value.GetObjectIds();
                        if (idArray1.Length == 1)
                        {
                            MhBlkRef1 = TRX.GetObject(idArray1[0], OpenMode.ForRead) as BlockReference;
                        }
                        else if (idArray1.Length > 1)
                        {
                            sMh += "窨体块在选择框左侧，请重新选择。\n";
                            bMh = true;
                        }
                    }
                    else
                    {
                        // The same insertion as at the start, placed at the computed end point
                        // LPoint instead.
                        MhBlkRef1 = Utls.AddBlkRef(LPoint, "窨井", "悬浮平面", PipeBlkRef.Rotation, 1.0);
                        Utl.UpdAtt(MhBlkRef1, GlobalVar.MhTagLst, mhAttVals);
                    }
                    //弹出消息
                    if (bMh)
                    {
                        MessageBox.Show(sMh, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    //获取高程差
                    ResultBuffer rb = Utls.GetLispSym("高程差");
                    TypedValue TV = rb.AsArray()[0];
                    if (TV.TypeCode == (int)LispDataType.Double)
                    {
                        GlobalVar.ElevDif = (double)TV.Value;
                    }
                    // The static pipe and manhole references, SewerPipeLength and
                    // GlobalVar.ElevDif are all set before this modal dialog opens. TRX stays open
                    // while the dialog is shown, and is committed only after it closes.
                    fHydSFormSgl f = new fHydSFormSgl();
                    AcadApp.ShowModalDialog(f);
                    TRX.Commit();
                }
            }
            catch (System.Exception se)
            {
                // Any exception is written to the command line instead of propagating to LISP.
                // Control then continues to the view restore.
                ed.WriteMessage(se.ToString());
            }
            // Brings back the view recorded before the command. It runs only on paths that reach
            // the end of the method or pass through the catch.
            Utl.Zoom(LL, UR);
        }
        /// <summary>
        /// Unlike the other entry points, this one is an instance method. From the user's selection
        /// of sewer-layer objects it builds a 28-column elevation table with one row per object in
        /// sorted order, then a pipe-size summary table directly below it. Both tables are added to
        /// the current space in one transaction.
        /// </summary>
        [LispFunction("HydraulicStats")]
        public void HydStat(ResultBuffer rbArgs)
        {
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return;
            }
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ViewTableRecord vtr = ed.GetCurrentView();
            Point3d LL = new Point3d(vtr.CenterPoint.X - vtr.Width / 2, vtr.CenterPoint.Y - vtr.Height / 2, 0.0);
            Point3d UR = new Point3d(vtr.Width / 2 + vtr.CenterPoint.X, vtr.Height / 2 + vtr.CenterPoint.Y, 0.0);
            ProgressMeter pm = null;
            try
            {
                using (Transaction TRX = db.TransactionManager.StartTransaction())
                {
                    #region 检查规范化多段线
                    string[] BlkStrs = { "检查规范化多段线", "管道圈管点" };
                    // Stops if Utls.ChkExstBlk reports either of the two named blocks. The message
                    // asks the user to run the polyline check first.
                    if (Utls.ChkExstBlk(BlkStrs))
                    {
                        MessageBox.Show("模块二中有【检查规范化多段线】子程序，请先执行【检查规范化多段线】。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    #endregion

                    ObjectId[] idArray;

                    //获取设计信息
                    ed.WriteMessage("1m管段长:" + scale.ToString("0.000"));
                    string msg1_0 = "\n";
                    string msg1_1 = "作为排序起始点的管道要求先和检查井相连，排序起始点连接的第一个检查井要求设置\"道路横坡\"属性！";
                    PromptSelectionOptions pOption = new PromptSelectionOptions();
                    // Typing "Setup" during selection raises OnSelectionKeywordInput, which opens
                    // the sewer settings dialog without ending the selection prompt.
                    pOption.Keywords.Add("Setup");
                    pOption.MessageForAdding = msg1_0 + msg1_1 + pOption.Keywords.GetDisplayString(true);
                    pOption.KeywordInput += OnSelectionKeywordInput;
                    // Only objects on the layers given by GlobalVar.SewerLayerLst can be selected.
                    TypedValue[] typedvalue = { new TypedValue((int)DxfCode.Operator, "<OR"),
                                        new TypedValue((int)DxfCode.Start, ","),
                                        new TypedValue((int)DxfCode.LayerName, GlobalVar.SewerLayerLst),
                                        new TypedValue((int)DxfCode.Operator, "OR>")};

                    SelectionFilter filter1 = new SelectionFilter(typedvalue);
                    PromptSelectionResult SSRes1 = doc.Editor.GetSelection(pOption, filter1);
                    // Re-prompts for any status other than OK or Cancel. Cancel prints a message
                    // and leaves before a transaction commit.
                    while (SSRes1.Status != PromptStatus.OK)
                    {
                        if (SSRes1.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("选择集中有不合法的实体!\n");
                            return;
                        }
                        SSRes1 = doc.Editor.GetSelection(pOption, filter1);
                    }
                    SelectionSet SSet = SSRes1.Value;

                    // Thirteen slots, one for each size heading in the summary table. SArray adds
                    // up pipe lengths, and SumPArray counts manholes by size.
                    double[] SArray = new double[13];
                    int[] SumPArray = new int[13];

                    // Collects each manhole found at a pipe end only once. A manhole shared by two
                    // pipes is therefore counted only once in the summary.
                    ObjectIdCollection zyid = new ObjectIdCollection();
                    PromptPointOptions pOptions = new PromptPointOptions(string.Empty);
                    pOptions.Message = "指定设计井底高程表格插入点: ";
                    pOptions.AllowNone = false;
                    Point3d Ver = new Point3d(0, 0, 0);
                    PromptPointResult pRes = doc.Editor.GetPoint(pOptions);
                    // Only Cancel aborts. Any other non-OK status leaves the table insertion point
                    // at the origin.
                    if (pRes.Status == PromptStatus.OK)
                    {
                        Ver = pRes.Value;
                    }
                    else if (pRes.Status == PromptStatus.Cancel)
                    {
                        return;
                    }
                    // Brings the selected pipes on screen so that the crossing windows in the loop
                    // can find the manholes at their ends.
                    Utls.ZoomToGrpPipe(SSet);

                    // The table rows follow the order of this sorted list, and k numbers them
                    // starting from 1.
                    List<BlockReference> LLBlk = Utls.SortIdPipeSS(SSet);
                    // Two extra rows, for the title and the column headings. For example, 10
                    // selected objects give rows 0 and 1 for headings and rows 2 to 11 for data.
                    int RowsN = SSet.Count + 2;
                    int ColsN = 28;

                    Table tb = new Table();
                    tb.TableStyle = db.Tablestyle;

                    tb.Position = Ver;
                    tb.Rows[0].Height = scale * 5;
                    // Column 0 gets a temporary width before the other columns are inserted. It is
                    // then narrowed to scale*5, and column 1 is widened to scale*15, which is 10
                    // and 30 units with scale 2.
                    tb.Columns[0].Width = scale * 10;
                    tb.InsertRows(1, scale * 2.5, RowsN - 1);
                    tb.InsertColumns(1, scale * 10, ColsN - 1);
                    tb.Columns[0].Width = scale * 5;
                    tb.Columns[1].Width = scale * 15;
                    Utls.SetCellText(tb, 0, 0, "管线标高高程表", scale * 2);
                    tb.Rows[1].Height = tb.Rows[0].Height;
                    // Twenty-eight headings, one for each of the ColsN columns, written into row
                    // 1.
                    string[] colTitles = { "序号","起端点号","终端点号","流量面积（㎡）",
                                     "起端设计参考点高程（m）","起端管内底高程（m）","起端覆土设计值（m）","起端管内底覆土复核值（m）",
                                     "止端设计参考点高程（m）","止端管内底高程（m）","止端覆土设计值（m）","止端管内底覆土复核值（m）",
                                     "管长（m）","管长高差（m）","坡度(‰)","管径（mm）",
                                     "公式","前驱管道位置","管中心流量（L/s）","前驱管道压差（m）","前驱管道两者最小值位置","前驱管道两者最小值（m）",
                                     "后继管道位置","管中心流量（L/s）","后继管道压差（m）","后继管道两者最小值位置","后继管道两者最小值（m）",
                                     "最大值（m）　"};
                    for (int i = 0; i < colTitles.Length; i++)
                    {
                        Utls.SetCellText(tb, 1, i, colTitles[i], scale * 1.5);
                    }
                    pm = new ProgressMeter();
                    pm.Start("正在设置设计高程表......");
                    pm.SetLimit(LLBlk.Count);
                    // The same *Rain-Head* block filter that AnlSglPipe uses, applied at both ends
                    // of every pipe.
                    TypedValue[] typedvalue3 = new TypedValue[] { 
                                                    new TypedValue((int)DxfCode.Operator, "<OR"), 
                                                    new TypedValue((int)DxfCode.Start, ","), 
                                                    new TypedValue((int)DxfCode.BlockName, "*Rain-Head*"), 
                                                    new TypedValue((int)DxfCode.Operator, "OR>") };
                    // 逐个读取管道图块构建数组
                    int k = 2;
                    foreach (BlockReference v in LLBlk)
                    {
                        double vdVal = 0d;
                        double parsedVal;
                        DynamicBlockReferencePropertyCollection pc = v.DynamicBlockReferencePropertyCollection;
                        // The cast below requires the 管长 value to be a boxed double. If the
                        // property is missing, vdVal stays 0, so the end point equals the start
                        // point and the pipe adds nothing to the length totals.
                        foreach (DynamicBlockReferenceProperty Prop in pc)
                        {
                            if (Prop.PropertyName == "管长")
                            {
                                vdVal = (double)Prop.Value;
                                break;
                            }
                        }

                        Point3d UPoint = v.Position;

                        Point3d LPoint = Utl.PolarPoints(v.Position, v.Rotation, vdVal);
                        BlockReference MhBlkRef0_0 = null;
                        string DM0 = string.Empty;
                        string SC0 = string.Empty;
                        BlockReference MhBlkRef0_1 = null;
                        string DM1 = string.Empty;
                        string SC1 = string.Empty;
                        PromptSelectionResult Res0 = ed.SelectCrossingWindow(Utl.PolarPoints(UPoint, Utl.DegreeToRadian(45), 0.01),
                                                Utl.PolarPoints(UPoint, Utl.DegreeToRadian(225), 0.01),
                                                 new SelectionFilter(typedvalue3));
                        PromptSelectionResult Res1 = ed.SelectCrossingWindow(Utl.PolarPoints(LPoint, Utl.DegreeToRadian(45), 0.01),
                                                Utl.PolarPoints(LPoint, Utl.DegreeToRadian(225), 0.01),
                                                 new SelectionFilter(typedvalue3));
                        // A single hit is remembered and added to zyid. Several hits mark the
                        // start cells as 多窨体块 instead of guessing which block is meant.
                        if (Res0.Status == PromptStatus.OK)
                        {
                            idArray = Res0.Value.GetObjectIds();
                            if (idArray.Length == 1)
                            {
                                MhBlkRef0_0 = TRX.GetObject(idArray[0], OpenMode.ForRead) as BlockReference;
                                if (!zyid.Contains(idArray[0]))
                                {
                                    zyid.Add(idArray[0]);
                                }
                            }
                            else if (idArray.Length > 1)
                            {
                                DM0 = "[多窨体块]";
                                SC0 = "[多窨体块]";
                            }
                        }
                        if (Res1.Status == PromptStatus.OK)
                        {
                            idArray = Res1.Value.GetObjectIds();
                            if (idArray.Length == 1)
                            {
                                MhBlkRef0_1 = TRX.GetObject(idArray[0], OpenMode.ForRead) as BlockReference;
                                if (!zyid.Contains(idArray[0]))
                                {
                                    zyid.Add(idArray[0]);
                                }
                            }
                            else if (idArray.Length > 1)
                            {
                                DM1 = "[多窨体块]";
                                SC1 = "[多窨体块]";
                            }
                        }
                        // Manhole attributes are read only when both ends have exactly one block.
                        // The tag name is built from Utls.ChkBlkCase: a result of 2 selects the
                        // tag "上下游参考高程差UI=2". Element 0 goes to SC and element 1 to DM.
                        if (MhBlkRef0_0 != null && MhBlkRef0_1 != null)
                        {
                            int UMhBlk = Utls.ChkBlkCase(MhBlkRef0_0, MhBlkRef0_1.Position);
                            int LMhBlk = Utls.ChkBlkCase(MhBlkRef0_1, MhBlkRef0_0.Position);
                            List<string> U0 = Utls.GetAtt(MhBlkRef0_0, new string[] { "道路横坡", "上下游参考高程差UI=" + UMhBlk });
                            List<string> U1 = Utls.GetAtt(MhBlkRef0_1, new string[] { "道路横坡", "上下游参考高程差UI=" + LMhBlk });
                            SC0 = U0[0];
                            DM0 = U0[1];
                            SC1 = U1[0];
                            DM1 = U1[1];
                        }
                        // The index mapping below takes values from positions 0 to 16 of this
                        // list, so GlobalVar.SewerTagLst must yield at least 17 values.
                        List<string> attList = Utls.GetAtt(v, GlobalVar.SewerTagLst);
                        string[] rowVals = new string[ColsN];
                        for (int i = 0; i < rowVals.Length; i++)
                        {
                            rowVals[i] = string.Empty;
                        }
                        // k starts at 2 because rows 0 and 1 hold the title and the headings, so
                        // the first data row shows number 1.
                        rowVals[0] = (k - 1).ToString();
                        rowVals[1] = attList[0];
                        rowVals[2] = attList[1];
                        rowVals[3] = attList[2];
                        rowVals[4] = attList[3];
                        rowVals[5] = attList[6];
                        rowVals[6] = attList[4];
                        // The TryParse checks only guard the calculation; the values are parsed
                        // again for the arithmetic. If either text is not numeric, column 7 stays
                        // empty.
                        if (double.TryParse(rowVals[5], out parsedVal) && double.TryParse(rowVals[6], out parsedVal))
                        {
                            rowVals[7] = (double.Parse(rowVals[5]) + double.Parse(rowVals[6])).ToString();
                        }
                        rowVals[8] = attList[7];
                        if (double.TryParse(rowVals[6], out parsedVal) && double.TryParse(rowVals[8], out parsedVal))
                        {
                            // Column 9 is the product of columns 6 and 8, rounded to three
                            // decimals. For example, "1.2" and "0.5" give "0.600".
                            rowVals[9] = (double.Parse(rowVals[6]) * double.Parse(rowVals[8])).ToString("0.000");
                        }
                        rowVals[10] = attList[5];
                        rowVals[11] = attList[8];
                        rowVals[12] = attList[9];
                        rowVals[13] = attList[10];
                        rowVals[14] = attList[11];
                        rowVals[15] = attList[12];
                        if (double.TryParse(rowVals[14], out parsedVal) && double.TryParse(rowVals[15], out parsedVal))
                        {
                            rowVals[16] = (double.Parse(rowVals[14]) * double.Parse(rowVals[15])).ToString("0.000");
                        }
                        rowVals[17] = attList[13];
                        rowVals[18] = attList[14];
                        // When both texts are numeric, column 21 gets 取一侧管数 if column 17 is larger
                        // than column 18, and 相同 otherwise.
                        if (double.TryParse(rowVals[17], out parsedVal) && double.TryParse(rowVals[18], out parsedVal))
                        {
                            if (double.Parse(rowVals[17]) > double.Parse(rowVals[18]))
                            {
                                rowVals[21] = "取一侧管数";
                            }
                            else
                            {
                                rowVals[21] = "相同";
                            }
                        }
                        rowVals[19] = attList[16];
                        rowVals[20] = attList[15];
                        rowVals[22] = DM0;
                        rowVals[23] = DM1;
                        rowVals[24] = SC0;
                        rowVals[25] = SC1;
                        // Column 26 is SC0 minus DM0, and column 27 is SC1 minus DM1. For example,
                        // "0.02" and "0.005" give "0.015". A 多窨体块 marker or an empty value leaves
                        // the column blank.
                        if (double.TryParse(rowVals[22], out parsedVal) && double.TryParse(rowVals[24], out parsedVal))
                        {
                            rowVals[26] = (double.Parse(rowVals[24]) - double.Parse(rowVals[22])).ToString();
                        }
                        if (double.TryParse(rowVals[23], out parsedVal) && double.TryParse(rowVals[25], out parsedVal))
                        {
                            rowVals[27] = (double.Parse(rowVals[25]) - double.Parse(rowVals[23])).ToString();
                        }

                        // The row text colour depends on the value in column 2, as mapped by
                        // Utls.SpecPtypeColorId.
                        tb.Rows[k].ContentColor = Color.FromColorIndex(ColorMethod.ByColor, Utls.SpecPtypeColorId(rowVals[2]));
                        for (int i = 0; i < rowVals.Length; i++)
                        {
                            Utls.SetCellText(tb, k, i, rowVals[i], scale);
                        }
                        // The pipe length is added to the size slot found by looking up column 2
                        // in fSetupSForm.PipeArr. Text that is not in PipeArr adds nothing.
                        int sizeIdx = Utls.IndexOfArr(fSetupSForm.PipeArr, rowVals[2]);
                        if (sizeIdx != -1)
                        {
                            SArray[sizeIdx] = SArray[sizeIdx] + vdVal;
                        }
                        k++;
                        pm.MeterProgress();
                        // Lets Windows process pending messages so that the progress meter
                        // repaints during long runs.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    tb.GenerateLayout();
                    BlockTableRecord space = TRX.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    space.AppendEntity(tb);
                    TRX.AddNewlyCreatedDBObject(tb, true);

                    foreach (ObjectId item in zyid)
                    {
                        BlockReference mhBlkRef = TRX.GetObject(item, OpenMode.ForRead) as BlockReference;
                        string Dm = "DN200";
                        // Reads four attributes of the manhole and sorts them by their position in
                        // PipeArr, with unknown text (index -1) sorting first. The last entry is
                        // then the largest listed size. If no values come back, DN200 is used.
                        List<string> attValsLst = Utls.GetAtt(mhBlkRef, new string[] { "管径", "管径", "公式", "雨水口形式" });
                        if (attValsLst.Count > 0)
                        {
                            attValsLst.Sort((a, b) => Utls.IndexOfArr(fSetupSForm.PipeArr, a).CompareTo(Utls.IndexOfArr(fSetupSForm.PipeArr, b)));
                            Dm = attValsLst[attValsLst.Count - 1];
                        }
                        int sizeIdx = Utls.IndexOfArr(fSetupSForm.PipeArr, Dm);
                        if (sizeIdx != -1)
                        {
                            SumPArray[sizeIdx] = SumPArray[sizeIdx] + 1;
                        }
                    }

                    //添加汇总总表
                    int TableRow1 = 4;
                    int TableCol1 = 14;
                    Table Table_1 = new Table();
                    Table_1.TableStyle = db.Tablestyle;

                    // Places the summary table straight below the elevation table: the full table
                    // height plus scale*5, which is 10 units with scale 2, measured downward from
                    // the same insertion point.
                    Table_1.Position = Utl.PolarPoints(Ver, 3 * Math.PI / 2, tb.Height + scale * 5);
                    Table_1.Rows[0].Height = scale * 5;
                    Table_1.Columns[0].Width = scale * 10;
                    Table_1.InsertRows(1, scale * 2.5, TableRow1 - 1);
                    Table_1.InsertColumns(1, scale * 10, TableCol1 - 1);
                    Table_1.Columns[0].Width = scale * 15;
                    Utls.SetCellText(Table_1, 0, 0, "管径汇总", scale * 2);
                    Table_1.Rows[1].Height = tb.Rows[0].Height;
                    // Column 0 holds the row labels. Slot i of SArray and SumPArray is written
                    // under heading i+1, so the 13 headings match the 13 slots.
                    string[] sizeTitles = { "","DN200","DN300","DN400","DN500","DN600","DN700","DN800","DN900","DN1000","DN1100","DN1200","DN1350","DN1500" };
                    for (int i = 0; i < sizeTitles.Length; i++)
                    {
                        Utls.SetCellText(Table_1, 1, i, sizeTitles[i], scale * 1.5);
                    }
                    Utls.SetCellText(Table_1, 2, 0, "长度(m)", scale);
                    Utls.SetCellText(Table_1, 3, 0, "数量(个)", scale);
                    for (int i = 0; i < SArray.Length; i++)
                    {
                        // Lengths are rounded to whole metres by the "0" format. Counts are
                        // written as they are.
                        Utls.SetCellText(Table_1, 2, i + 1, SArray[i].ToString("0"), scale);
                        Utls.SetCellText(Table_1, 3, i + 1, SumPArray[i].ToString(), scale);
                        short colorId = Utls.SpecPtypeColorId(sizeTitles[i + 1]);
                        Table_1.Cells[2, i + 1].ContentColor = Color.FromColorIndex(ColorMethod.ByColor, colorId);
                        Table_1.Cells[3, i + 1].ContentColor = Color.FromColorIndex(ColorMethod.ByColor, colorId);
                    }
                    Table_1.GenerateLayout();
                    space.AppendEntity(Table_1);
                    TRX.AddNewlyCreatedDBObject(Table_1, true);

                    pm.Stop();
                    TRX.Commit();
                }
            }
            catch (System.Exception se)
            {
                // pm is still null if the failure happened before the progress meter was created.
                // An exception before Commit leaves TRX uncommitted, so neither table is kept.
                pm?.Stop();
                ed.WriteMessage(se.ToString());
            }
            Utl.Zoom(LL, UR);
        }
        /// <summary>
        /// Same return layout as CallMulSewersAnlForm, but it shows the fHydFmMul dialog instead of
        /// the sewer one.
        /// </summary>
        [LispFunction("RainMulAnlForm")]
        public static ResultBuffer RainMulAnlForm(ResultBuffer rbArgs)
        {
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return null;
            }
            isCanceled = false;
            fHydFmMul f = new fHydFmMul();
            AcadApp.ShowModalDialog(f);
            ResultBuffer rbReturn = new ResultBuffer();
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, HydAnlMethod));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, MinSize));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, SwitchSize));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(UpdDsgCote)));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(ColorPipes)));
            rbReturn.Add(new TypedValue((int)LispDataType.Int16, Convert.ToInt16(isCanceled)));
            rbReturn.Add(new TypedValue((int)LispDataType.Double, DifProp));
            return rbReturn;
        }
        [LispFunction("RainSglAnlForm")]
        public static void RainSglAnlForm(ResultBuffer rbArgs)
        {
            if (rbArgs == null || rbArgs.AsArray()[0].Value.ToString() != "lspstr")
            {
                return;
            }
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            Handle hand = new Handle(Convert.ToInt64(rbArgs.AsArray()[1].Value.ToString(), 16));
            ObjectId PipeBlkId = db.GetObjectId(false, hand, 0);
            ViewTableRecord vtr = ed.GetCurrentView();
            Point3d LL = new Point3d(vtr.CenterPoint.X - vtr.Width / 2, vtr.CenterPoint.Y - vtr.Height / 2, 0.0);
            Point3d UR = new Point3d(vtr.Width / 2 + vtr.CenterPoint.X, vtr.Height / 2 + vtr.CenterPoint.Y, 0.0);
        }

        /// <summary>
        /// Unlike the other LISP entry points, it checks no arguments and returns nothing; it only
        /// opens the storm setup dialog.
        /// </summary>
        [LispFunction("InitPara4StormAnl")]
        public static void InitPara4StormAnl(ResultBuffer rbArgs)
        {
            fSetupFm f = new fSetupFm();
            AcadApp.ShowModalDialog(f);
        }

        // 关键字"Setup": 打开污水参数设置对话框
        private static void OnSelectionKeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            // Exact string comparison, so the dialog opens only for the keyword added as "Setup".
            // The prompt stays active after the dialog closes.
            if (e.Input == "Setup")
            {
                fSetupSForm f = new fSetupSForm();
                AcadApp.ShowModalDialog(f);
            }
        }
    }

}
