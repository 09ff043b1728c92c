/*
 * Provides four AutoCAD commands that work on lightweight polylines on layer HCPL and on block
 * references placed along them. nRAIHOGA inserts GlobalVar.MhBlkName blocks at single crossings
 * between the selected polylines and at their vertices. It then inserts more at a fixed spacing
 * between each pair of consecutive GlobalVar.HcBlkName blocks on a polyline, with grade and level
 * interpolated from the two end blocks, and nUPD later renumbers and re-interpolates such blocks
 * in place. nCP swaps selected blocks between GlobalVar.MhBlkName and GlobalVar.CoteName, keeping
 * their attribute values, while nDMB adds length and slope labels, arrows laid out along the
 * falling level, name blocks and level display. The public static fields act as switches shared by
 * every run, and nRAIHOGA and nUPD call ReadElevDif first so that GlobalVar.ElevDif is current
 * before levels are offset by it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DorveLia
{
    /// <summary>
    /// The public static fields are shared by every instance and every command run, and the
    /// commands here only read them as switches. delta is the only per-instance state. Every
    /// command except nCP saves the current view and restores it at the end, and each command stops
    /// before asking for a selection when Utls.ChkExstBlk reports true for the blocks it needs.
    /// </summary>
    public class Planning
    {
        // Setting

        // Tab Tuyến ống
        // ground level
        public static bool UpdGrdCote = true;
        // design level
        public static bool UpdDsgCote = true;

        // height difference between Cover and Pipe for Case 0 HCN
        // used in 2 case: Add depth to cover (Depth = 0.3), or Add height to cover (Depth = -0.3)
        public static int HcpCase = 0;      // 0: k/hien; 1: them chieu dau; 2: them chieu cao

        // Tab Thông tin
        // display pipe info
        public static bool AddInfo = true;
        // display position
        public static bool InfoPos = true;
        // display distance
        public static double InfoDist = 10;
        // display text height
        public static double InfoTxtH = 2;

        // Tab Nhãn họ
        // display name block
        public static bool AddNameBlk = true;
        // display position
        public static bool NameBlkPos = true;
        // display distance
        public static double NameBlkDis = 15;
        // display scale
        public static double NameBlkScl = 1;

        // Tab Cao độ
        public static bool AddCoteBlk = true;

        /// <summary>
        /// In nDMB, gates the level display for collected blocks named GlobalVar.CoteName; when
        /// false those blocks are passed over, while blocks named GlobalVar.MhBlkName still follow
        /// ApplyMinorMh.
        /// </summary>
        public static bool ApplyMainMh = true;

        /// <summary>
        /// In nDMB, gates the level display for collected blocks named GlobalVar.MhBlkName,
        /// independently of ApplyMainMh.
        /// </summary>
        public static bool ApplyMinorMh = true;

        // display length
        public static double TailLength = 7.5;
        // display scale
        public static double CoteBlkScl = 1;

        // height difference between Cover and Pipe for Case 0 hXdt
        // used in 2 case: Add depth to cover (Depth = 0.3), or Add height to cover (Depth = -0.3)
        public static int hXdtCase = 0;     // 0: k/hien; 1: them chieu dau; 2: them chieu cao

        public static string hXdtWarningTxt = string.Empty;
        public static bool hXdtApply = false;
        public static bool hXdtOpt = true;

        public static int hXdtStartNum = 1;

        /// <summary>
        /// Spacing along the polyline between blocks that nRAIHOGA inserts. A value of 0 means none
        /// has been chosen yet, and the command then offers 25 as the default. Because this is an
        /// instance field rather than a static one, the value entered stays on this instance and is
        /// offered again as the default the next time the same instance runs the command.
        /// </summary>
        public double delta;

        // the elevation difference from its LISP symbol, 0.3 where the symbol is undefined
        private static void ReadElevDif()
        {
            // Only the first element of the buffer is inspected. When the symbol exists but that
            // element is not a double, GlobalVar.ElevDif is left untouched, so a value from an
            // earlier run, or its initial value, carries over.
            ResultBuffer rb = Utls.GetLispSym($"RAIHOGADataElevDif");
            if (rb != null)
            {
                TypedValue[] tmpVal = rb.AsArray();
                if (tmpVal[0].TypeCode == (int)LispDataType.Double)
                {
                    GlobalVar.ElevDif = (double)tmpVal[0].Value;
                }
            }
            else
            {
                GlobalVar.ElevDif = 0.3;
            }
        }

        /// <summary>
        /// Runs in two transactions. The first places blocks at crossings and vertices and commits.
        /// The second walks each polyline between its input blocks, placing blocks every delta
        /// units and renaming the end block of each segment. If the second pass throws, only the
        /// second pass is undone.
        /// </summary>
        [CommandMethod("Planning", "nRAIHOGA", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void SprayBlkMh()
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ViewTableRecord view = ed.GetCurrentView();
            // The current view's corners are taken before any zooming, from CenterPoint plus or
            // minus half of Width and Height with Z set to 0. The closing Utls.Zoom uses them to
            // restore the view, and it runs even after a caught exception.
            Point3d minPt = new Point3d(view.CenterPoint.X - view.Width / 2,
                                        view.CenterPoint.Y - view.Height / 2, 0);
            Point3d maxPt = new Point3d(view.Width / 2 + view.CenterPoint.X,
                                        view.Height / 2 + view.CenterPoint.Y, 0);
            // Check ElevDif Value
            ReadElevDif();

            // Any exception inside either transaction lands in the catch below and is only written
            // to the command line. The transaction that was open at that moment is disposed
            // without commit, which undoes its changes, while a pass that had already committed
            // stays in the drawing.
            try
            {
                // Counts the vertex blocks placed in the first pass and keeps counting in the
                // second pass, so the final message reports the sum of both passes, not just the
                // blocks placed along the pipes.
                int placedCount = 0;
                SelectionSet selSet;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    string[] blockNames = { GlobalVar.MhBlkName, GlobalVar.CoteName, GlobalVar.HcBlkName };
                    // When Utls.ChkExstBlk reports true for these three block names, the command
                    // shows the error box and returns before any prompt. Leaving the using block
                    // disposes the still-empty transaction.
                    if (Utls.ChkExstBlk(blockNames))
                    {
                        System.Windows.Forms.MessageBox.Show("Các block chưa có tọa độ xác định. Không xài lệnh này được. Chạy RAIHOGA2 trước!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }

                    // Create a filter to select only polyline entities
                    TypedValue[] values = new TypedValue[]
                    {
                    new TypedValue((int)DxfCode.Operator, "<and"),
                    new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                    new TypedValue((int)DxfCode.LayerName, "HCPL"),
                    new TypedValue((int)DxfCode.Operator, "and>")
                    };
                    // Both conditions are grouped by the <and ... and> pair, so only lightweight
                    // polylines that lie on layer HCPL can be picked.
                    SelectionFilter filter = new SelectionFilter(values);
                    PromptSelectionResult result = doc.Editor.GetSelection(filter);
                    // Any status other than OK or Cancel re-prompts. The loop therefore ends only
                    // on a valid selection or an explicit cancel, and a cancel returns with
                    // nothing changed.
                    while (result.Status != PromptStatus.OK)
                    {
                        if (result.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("Command canceled.");
                            return;
                        }
                        result = doc.Editor.GetSelection(filter);
                    }

                    // Get the selected objects as an SelectionSet object
                    selSet = result.Value;
                    // Zooms to the picked polylines before the spacing prompt. The view saved at
                    // the start is restored after both passes.
                    Utls.ZoomToGrpLwp(selSet);

                    // 0 marks a spacing that has not been chosen yet. Any value entered before is
                    // kept and offered unchanged.
                    if (delta == 0)
                    {
                        delta = 25;
                    }
                    PromptDistanceOptions pLengthOpt = new PromptDistanceOptions(string.Empty);
                    pLengthOpt.Message = $"Khoảng cách đặt block <{delta}>: ";
                    // With UseDefaultValue and AllowNone, pressing Enter returns OK with the shown
                    // default. Only a cancel or another non-OK status reaches the early return
                    // below.
                    pLengthOpt.DefaultValue = delta;
                    pLengthOpt.UseDefaultValue = true;
                    pLengthOpt.AllowNone = true;
                    //
                    PromptDoubleResult pResult = ed.GetDistance(pLengthOpt);
                    if (pResult.Status == PromptStatus.OK)
                    {
                        // The entered distance replaces delta before any block is placed, so it
                        // drives this run and becomes the next default. A zero or negative entry
                        // is not rejected here.
                        delta = pResult.Value;
                    }
                    else
                    {
                        ed.WriteMessage("Command canceled.");
                        return;
                    }

                    ObjectIdCollection ids = new ObjectIdCollection(selSet.GetObjectIds());
                    // Two copies of the same ids are made. ids drives the outer loop, while subIds
                    // loses each polyline as it is processed, so every pair is tested for
                    // intersection once. With P1, P2 and P3 selected, P1 is tested against P2 and
                    // P3, P2 against P3, and P3 against nothing.
                    ObjectIdCollection subIds = new ObjectIdCollection(selSet.GetObjectIds());

                    // Point3dCollection to track HC point
                    Point3dCollection ptMem = new Point3dCollection();

                    // numLong counts every single-point crossing found, whether or not a block was
                    // placed there. numShort counts vertices skipped because they were already
                    // handled or coincide with an input block.
                    int numLong = 0;
                    int numShort = 0;

                    // Attribute values written to every block placed in this pass, in the order of
                    // GlobalVar.MhTagLst. The first four slots are seeded with entries of MhTagLst
                    // itself, with index 2 used twice. The array is shared across polylines: index
                    // 0 is overwritten only when input blocks are found, so a polyline without
                    // them reuses the value left by the previous one.
                    string[] mhNumVal = { GlobalVar.MhTagLst[0], GlobalVar.MhTagLst[1], GlobalVar.MhTagLst[2], GlobalVar.MhTagLst[2],
                                          string.Empty,          string.Empty,          string.Empty,          string.Empty,
                                          string.Empty,          string.Empty,          string.Empty,          string.Empty,
                                          string.Empty};

                    foreach (ObjectId id in ids)
                    {
                        // Removing the current id before testing keeps a polyline from being
                        // intersected with itself. It also removes it from the candidates for
                        // every later polyline.
                        subIds.Remove(id);
                        // b is opened for write.
                        Polyline b = tr.GetObject(id, OpenMode.ForWrite) as Polyline;
                        // Read input data
                        // pipe data
                        var inputData = Utls.GetInputData(b, GlobalVar.HcBlkName);
                        // Collects the positions of the input blocks on this polyline. A crossing
                        // or vertex that coincides with one of them gets no new block. The
                        // collection stays empty when GetInputData returns null.
                        Point3dCollection inputPts = new Point3dCollection();
                        if (!(inputData is null))
                        {
                            // Read Main Ho Ga data
                            BlockReference bFirst = tr.GetObject(inputData[0].ObjectId, OpenMode.ForRead) as BlockReference;
                            // The case of the first input block is judged by Utls.ChkBlkCase
                            // against the point 0.1 units further along the polyline from it.
                            // Cases 1 and 2 take the name prefix from the block's first tag, and
                            // any other case uses "HC-".
                            int mhCase = Utls.ChkBlkCase(bFirst, b.GetPointAtDist(b.GetDistAtPoint(bFirst.Position) + 0.1));
                            string mhNum;
                            if (mhCase == 1 || mhCase == 2)
                            {
                                List<string> oldValues = Utls.GetAtt(bFirst, new string[] { GlobalVar.MhTagLst[0] });
                                // Keeps the text up to and including the first dash, so "K-12"
                                // gives "K-". With no dash, IndexOf returns -1 and the prefix is
                                // empty. The number 9999 is then appended for every block placed
                                // in this pass, and it stays until nUPD renumbers the blocks it
                                // reaches.
                                mhNum = oldValues[0].Substring(0, oldValues[0].IndexOf("-") + 1);
                            }
                            else
                            {
                                mhNum = $"HC-";
                            }
                            //
                            mhNumVal[0] = mhNum + "9999";
                            // Read input data: 'Band ho ga' block
                            foreach (SelectedObject s in inputData)
                            {
                                // Only the positions of the input blocks are needed here, so they
                                // are opened for read.
                                BlockReference bRef = tr.GetObject(s.ObjectId, OpenMode.ForRead) as BlockReference;
                                inputPts.Add(bRef.Position);
                            }
                        }
                        //
                        Point3dCollection vertices = new Point3dCollection();
                        // The polyline's own vertices serve two roles: a crossing that lands on
                        // one is left to the vertex loop, and each vertex is a candidate position
                        // for a block.
                        for (int i = 0; i < b.NumberOfVertices; i++)
                        {
                            vertices.Add(b.GetPoint3dAt(i));
                        }
                        // pipes intersects
                        foreach (ObjectId subId in subIds)
                        {
                            Point3dCollection subPts = new Point3dCollection();
                            // a is opened for read only; the crossing points land in subPts.
                            Polyline a = tr.GetObject(subId, OpenMode.ForRead) as Polyline;

                            //Sử dụng đối tượng
                            b.IntersectWith(a,
                                        Intersect.OnBothOperands,
                                        subPts,    //Thêm các điểm Intersect vào đây
                                        IntPtr.Zero,
                                        IntPtr.Zero);

                            // Only crossings that yield exactly one point count. Polylines that
                            // meet at two or more points, or overlap, add no block and do not
                            // raise numLong.
                            if (subPts.Count == 1)
                            {
                                // A crossing at a vertex of b is handled by the vertex loop
                                // instead. A crossing at an input block's position is skipped
                                // because a block already stands there. The new block is rotated
                                // by Utls.SpecifyAngle at that point of b.
                                if (!vertices.Contains(subPts[0])
                                    && !(inputPts.Contains(subPts[0]))
                                    )
                                {
                                    // add HC
                                    BlockReference mh = Utls.AddBlkRef(subPts[0], GlobalVar.MhBlkName,
                                        GlobalVar.CoteAttdefLst[0], Utls.SpecifyAngle(subPts[0], b), 1);

                                    //
                                    Utls.UpdAtt(mh, GlobalVar.MhTagLst, mhNumVal);
                                }
                                // This is counted even when the checks above skipped the crossing.
                                // Crossing blocks are also not added to placedCount or ptMem.
                                numLong++;
                            }
                        }
                        // pipe vertices
                        foreach (Point3d pt in vertices)
                        {
                            // ptMem spans all polylines in this run, so a vertex shared by two
                            // pipes, such as a common end point, gets one block on the first
                            // polyline that reaches it. Later polylines count that vertex in
                            // numShort.
                            if (!(ptMem.Contains(pt))
                                && !(inputPts.Contains(pt))
                                )
                            {
                                // The point is recorded before the insertion so that every later
                                // polyline treats it as done.
                                ptMem.Add(pt);
                                // add HC
                                BlockReference mh = Utls.AddBlkRef(pt, GlobalVar.MhBlkName,
                                    GlobalVar.CoteAttdefLst[0], Utls.SpecifyAngle(pt, b), 1);
                                Utls.UpdAtt(mh, GlobalVar.MhTagLst, mhNumVal);
                                // Only vertex blocks are counted here; this total is carried into
                                // the second pass.
                                placedCount++;
                            }
                            else
                            {
                                numShort++;
                            }
                        }
                    }
                    // Reports the crossing and skipped-vertex counts from the first pass before it
                    // commits.
                    ed.WriteMessage($"HC_A đã được đặt, xài cho điểm giao nhau giữa 2 ống: {numLong}" +
                        $"{Environment.NewLine}HC_B đã được đặt, xài cho đầu và cuối ống: {numShort}");
                    // Committing here makes the first-pass blocks part of the database before the
                    // second transaction reads the polylines and their attached blocks again.
                    tr.Commit();
                }
                // A fresh transaction for the along-pipe placement. A failure from here on undoes
                // only this pass.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (SelectedObject s in selSet)
                    {
                        Polyline b = tr.GetObject(s.ObjectId, OpenMode.ForRead) as Polyline;
                        var inputData = Utls.GetInputData(b, GlobalVar.HcBlkName);
                        // At least two input blocks are needed to form one segment. A polyline
                        // with null data or a single block is passed over without a message.
                        if (!(inputData is null) && inputData.Count > 1)
                        {
                            BlockReference bFirst = tr.GetObject(inputData[0].ObjectId, OpenMode.ForRead) as BlockReference;
                            // The first block's case decides where the numbering prefix, start
                            // number and chainage offset are read from, just as in the first pass.
                            int mhCase = Utls.ChkBlkCase(bFirst, b.GetPointAtDist(b.GetDistAtPoint(bFirst.Position) + 0.1));
                            string mhNum;
                            int startNum;
                            double baseCh;
                            if (mhCase == 1 || mhCase == 2)
                            {
                                List<string> oldValues = Utls.GetAtt(bFirst, new string[] { GlobalVar.MhTagLst[0], GlobalVar.MhTagLst[1] });
                                int dashPos = oldValues[0].IndexOf("-");
                                mhNum = oldValues[0].Substring(0, dashPos + 1);
                                // Splits the first block's name at its first dash: "K-12" gives
                                // the prefix "K-" and startNum 12. int.Parse throws when the part
                                // after the dash is not a whole number. The outer catch then
                                // reports it, and this pass is rolled back.
                                startNum = int.Parse(oldValues[0].Substring(dashPos + 1));
                                // baseCh is added to every distance along the polyline to turn it
                                // into a chainage. A non-numeric second tag gives 0, so chainages
                                // then equal plain distances.
                                if (double.TryParse(oldValues[1], out baseCh))
                                {
                                    baseCh = Convert.ToDouble(oldValues[1]);
                                }
                                else
                                {
                                    baseCh = 0;
                                }
                            }
                            else
                            {
                                // For other cases the offset comes from the first entry of
                                // GlobalVar.CoteAttdefLst, numbering starts at 1 and the prefix is
                                // fixed.
                                List<string> oldValues = Utls.GetAtt(bFirst, new string[] { GlobalVar.CoteAttdefLst[0] });
                                mhNum = $"HC-";
                                startNum = 1;
                                if (double.TryParse(oldValues[0], out baseCh))
                                {
                                    baseCh = Convert.ToDouble(oldValues[0]);
                                }
                                else
                                {
                                    baseCh = 0;
                                }
                            }

                            // Xử lý block "bands hố ga" & ống ngay dưới nó
                            int hcNum = startNum;
                            // Walks consecutive pairs of input blocks, each pair bounding one pipe
                            // segment. hcNum carries across segments, so numbering runs on through
                            // the whole polyline.
                            for (int i = 0; i < inputData.Count - 1; i++)
                            {
                                #region Xử lý băng hố ga (band ho ga)
                                BlockReference bFrom = tr.GetObject(inputData[i].ObjectId, OpenMode.ForRead) as BlockReference;
                                BlockReference bTo = tr.GetObject(inputData[i + 1].ObjectId, OpenMode.ForRead) as BlockReference;
                                Point3d ptFrom = bFrom.Position;
                                Point3d ptTo = bTo.Position;
                                // chieu dai ong
                                double distance = (ptTo - ptFrom).Length;
                                // Blocks closer than EqualPoint + 0.1 are merged by moving bTo
                                // forward while bFrom stays. For example, with blocks at distances
                                // 0, 0.05 and 30, pair 0–1 becomes pair 0–2 with a distance of 30,
                                // and i skips the merged block. The loop never moves past the last
                                // block.
                                while (distance < Tolerance.Global.EqualPoint + 0.1 && i < inputData.Count - 2)
                                {
                                    // bo qua bang ho ga nay (nam trung nhau)
                                    i++;
                                    BlockReference tmpBt = tr.GetObject(inputData[i + 1].ObjectId, OpenMode.ForRead) as BlockReference;
                                    ptTo = tmpBt.Position;
                                    distance = (ptTo - ptFrom).Length;
                                    bTo = tmpBt;
                                }
                                // If even the last block still coincides with bFrom, nothing is
                                // left to fill, and the rest of this polyline is skipped.
                                if (distance < Tolerance.Global.EqualPoint + 0.1) break;   // cac bang ho ga cuoi nam trung nhau
                                Point3d projectFrom = b.GetPointAtDist(b.GetDistAtPoint(ptFrom) + 0.1);
                                // Reference points 0.1 inside the segment at each end.
                                // Utls.ChkBlkCase uses them to choose each block's case, and the
                                // case selects which tag set is read.
                                Point3d projectTo = b.GetPointAtDist(b.GetDistAtPoint(ptTo) - 0.1);
                                // check tag
                                int bFromCase = Utls.ChkBlkCase(bFrom, projectFrom);
                                int bToCase = Utls.ChkBlkCase(bTo, projectTo);
                                // "hco", "hdc", "dnl", "cnl"
                                string fromDnl = $"{GlobalVar.BbHgTagLst[1]}{bFromCase}";     // update cao do H tren 
                                string fromCnl = $"{GlobalVar.BbHgTagLst[0]}{bFromCase}";
                                string toDnl = $"{GlobalVar.BbHgTagLst[1]}{bToCase}";
                                string toCnl = $"{GlobalVar.BbHgTagLst[0]}{bToCase}";
                                //
                                List<string> bFromVals = Utls.GetAtt(bFrom, new string[] { GlobalVar.BbHgTags[0], fromDnl, fromCnl });
                                // Values come back in the order requested: index 0 is the grade, 1
                                // the pipe type, 2 the level.
                                List<string> bToVals = Utls.GetAtt(bTo, new string[] { GlobalVar.BbHgTags[0], toDnl, toCnl });

                                bool isFromNull = false;
                                bool isToNull = false;
                                // update FROM
                                if (!double.TryParse(bFromVals[0], out double grade))
                                {
                                    // Text that does not parse is replaced with "0", or with "D0"
                                    // for a pipe type that fails GlobalVar.PipeTypePattern. The
                                    // corrected values are written back at most once per block, so
                                    // the double.Parse calls below see text that has already
                                    // passed these checks.
                                    bFromVals[0] = "0";
                                    isFromNull = true;
                                }
                                if (!Utls.ChkPattern(bFromVals[1], GlobalVar.PipeTypePattern))
                                {
                                    bFromVals[1] = $"D0";
                                    isFromNull = true;
                                }
                                if (!double.TryParse(bFromVals[2], out double h))
                                {
                                    bFromVals[2] = "0";
                                    isFromNull = true;
                                }
                                // Written only when at least one of the three values was replaced.
                                // A block that is already valid is left untouched.
                                if (isFromNull)
                                    Utls.UpdAtt(bFrom, new string[] { GlobalVar.BbHgTags[0], fromDnl, fromCnl },
                                        new string[] { bFromVals[0], bFromVals[1], bFromVals[2] });
                                // update TO
                                if (!double.TryParse(bToVals[0], out grade))
                                {
                                    bToVals[0] = "0";
                                    isToNull = true;
                                }
                                if (!Utls.ChkPattern(bToVals[1], GlobalVar.PipeTypePattern))
                                {
                                    bToVals[1] = $"D0";
                                    isToNull = true;
                                }
                                if (!double.TryParse(bToVals[2], out h))
                                {
                                    bToVals[2] = "0";
                                    isToNull = true;
                                }
                                if (isToNull)
                                    Utls.UpdAtt(bTo, new string[] { GlobalVar.BbHgTags[0], toDnl, toCnl },
                                        new string[] { bToVals[0], bToVals[1], bToVals[2] });
                                // Calculate pipe's level
                                // chainage ong
                                double chFrom = Math.Round(b.GetDistAtPoint(ptFrom) + baseCh, 2);
                                double chTo = Math.Round(b.GetDistAtPoint(ptTo) + baseCh, 2);
                                // ch cua hom dat ke di
                                double newCh = chFrom + delta;
                                // chieu dai ong
                                double length = chTo - chFrom;
                                // newChLength always equals newCh minus chFrom, which is the
                                // offset of the next block from the segment start. It is the
                                // fraction numerator used for interpolation.
                                double newChLength = delta;
                                // update pipe property
                                // old pipe's properties
                                double fGrade = double.Parse(bFromVals[0]); // dinh
                                double tGrade = double.Parse(bToVals[0]);  // day
                                double diffGrade = tGrade - fGrade;
                                double fLevel = double.Parse(bFromVals[2]); // chi so mat nuoc, lay tu don vi mac dinh
                                double tLevel = double.Parse(bToVals[2]);
                                double diffLevel = tLevel - fLevel;
                                string pipeType = bFromVals[1];
                                //
                                if (bFromVals[1] != bToVals[1])
                                {
                                    // When the two ends disagree on pipe type, the type from the
                                    // end with the strictly higher level wins and is written to
                                    // the other end. Otherwise the from type wins. For example, a
                                    // from level of 10.2 and a to level of 9.8 keep the from type.
                                    // Both ends then match, and every block placed below gets that
                                    // type.
                                    if (tLevel > fLevel)
                                    {
                                        pipeType = bToVals[1];
                                        Utls.UpdAtt(bFrom, new string[] { fromDnl }, new string[] { pipeType });
                                    }
                                    else
                                    {
                                        Utls.UpdAtt(bTo, new string[] { toDnl }, new string[] { pipeType });
                                    }
                                }
                                // huong duong top
                                Point2d fromTop = new Point2d(ptFrom.X, ptFrom.Y);
                                Point2d toTop = new Point2d(ptTo.X, ptTo.Y);
                                // Rotation in degrees for the blocks placed along this segment. A
                                // direction in [90°, 270°) is turned by 180°, so the result always
                                // faces right, between −90° and 90° modulo 360. For example, 0°
                                // stays 0°, while 200° becomes 290, then 470, then 380, which is
                                // the same as 20°.
                                double ugAngle = Utls.RadianToDegree(fromTop.GetVectorTo(toTop).Angle) + 90;
                                if (ugAngle > 360)
                                {
                                    ugAngle -= 360;
                                }
                                if (ugAngle >= 180 && ugAngle < 360)
                                {
                                    ugAngle += 180;
                                }
                                ugAngle -= 90;
                                #endregion
                                // HC doc theo ong
                                while (newCh < chTo)
                                {
                                    // Blocks are placed at chFrom + delta, chFrom + 2·delta and so
                                    // on, strictly below chTo. A segment shorter than delta gets
                                    // none, but hcNum still advances once for its end block.
                                    hcNum++;
                                    // Subtracting baseCh turns the chainage back into a distance
                                    // along the polyline for the insertion point.
                                    Point3d drawPt = b.GetPointAtDist(newCh - baseCh);
                                    // Linear interpolation between the end levels. With chFrom
                                    // 100, chTo 160, delta 25, a from level of 10 and a to level
                                    // of 8.5, blocks go at 125 with level 9.375 and at 150 with
                                    // level 8.75. The next step, 175, is not below chTo, so the
                                    // loop ends.
                                    double drawLevel = fLevel + diffLevel * newChLength / length;
                                    // The slot order must match GlobalVar.MhTagLst: name,
                                    // chainage, interpolated grade, level minus GlobalVar.ElevDif,
                                    // the pipe type twice, the level twice, and five empty slots.
                                    string[] hcVals = new string[]
                                                        {
                                                            $"{mhNum}{hcNum}",    // 0
                                                            newCh.ToString("0.00"), // 1
                                                            (fGrade + diffGrade*newChLength/length).ToString("0.00"),   // 2
                                                            (drawLevel - GlobalVar.ElevDif).ToString("0.00"), // 3
                                                            pipeType,   // 4
                                                            pipeType,
                                                            drawLevel.ToString("0.00"),    // 6
                                                            drawLevel.ToString("0.00"),
                                                            string.Empty,   // 8
                                                            string.Empty,   // 9
                                                            string.Empty,   // 10
                                                            string.Empty,   // 11
                                                            string.Empty
                                                        };
                                    // Rotated by the segment's ugAngle rather than by the polyline
                                    // tangent at the point, so all blocks in a segment share one
                                    // rotation.
                                    BlockReference hc = Utls.AddBlkRef(drawPt, GlobalVar.MhBlkName,
                                                                    GlobalVar.CoteAttdefLst[0], Utls.DegreeToRadian(ugAngle), 1);
                                    Utls.UpdAtt(hc, GlobalVar.MhTagLst, hcVals);
                                    newCh += delta;
                                    newChLength += delta;
                                    placedCount++;
                                }
                                // One extra step reserves the next number for the segment's end
                                // block. For example, startNum 3 with two blocks placed gives 4
                                // and 5, and the end block gets 6.
                                hcNum++;
                                // HC cuoi ong
                                if (bToCase == 1 || bToCase == 2)
                                {
                                    // Only an end block of case 1 or 2 is renamed and given chTo.
                                    // Other cases keep their old values, though the number is
                                    // still used up.
                                    Utls.UpdAtt(bTo, new string[] { GlobalVar.MhTagLst[0], GlobalVar.MhTagLst[1] },
                                                 new string[] { $"{mhNum}{hcNum}", chTo.ToString("0.00") });
                                }
                            }
                        }
                    }
                    // placedCount here includes the vertex blocks from the first pass.
                    ed.WriteMessage($"HC_C đã được đặt, xài cho ống từ nhánh nọ đến nhánh kia: {placedCount}");
                    // Reached only when no exception occurred, so the renamed end blocks and the
                    // new blocks are committed together.
                    tr.Commit();
                }
            }

            catch (System.Exception ex)
            {
                // The full exception text goes to the command line. No message box is shown, and
                // the view is still restored below.
                ed.WriteMessage(ex.ToString());
            }
            // Restores the view that was saved before the selection zoom.
            Utls.Zoom(minPt, maxPt, new Point3d(), 1);
        }

        /// <summary>
        /// Rewrites the attributes of existing GlobalVar.MhBlkName blocks on each selected
        /// polyline. It matches them in order to the segments between input blocks, renumbers them,
        /// and re-interpolates grade and design level according to UpdGrdCote and UpdDsgCote.
        /// Segments whose end data cannot be parsed get a marker block instead.
        /// </summary>
        [CommandMethod("Planning", "nUPD", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void UpdBlkMh()
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // Called before the view is saved and before the command's own transaction opens.
            Utls.DelErrBlk();
            // Zoom
            ViewTableRecord view = ed.GetCurrentView();
            Point3d minPt = new Point3d(view.CenterPoint.X - view.Width / 2,
                                        view.CenterPoint.Y - view.Height / 2, 0);
            Point3d maxPt = new Point3d(view.Width / 2 + view.CenterPoint.X,
                                        view.Height / 2 + view.CenterPoint.Y, 0);

            // Check ElevDif value
            ReadElevDif();

            // As in nRAIHOGA, an exception is only written out, and the single transaction is then
            // rolled back as a whole.
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    string[] blockNames = { GlobalVar.MhBlkName, GlobalVar.CoteName, GlobalVar.HcBlkName };
                    // The same gate on the three block names as in nRAIHOGA; returning here
                    // disposes the empty transaction.
                    if (Utls.ChkExstBlk(blockNames))
                    {
                        System.Windows.Forms.MessageBox.Show("Các block chưa có tọa độ xác định. Không xài lệnh này được. Chạy RAIHOGA2 trước!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // Update switches
                    string UpdGrdCoteS;
                    string UpdDsgCoteS;
                    // Only the printed labels are built here. The switches themselves decide
                    // further below whether grade and design level are overwritten.
                    if (UpdGrdCote) UpdGrdCoteS = "Cập nhật";
                    else UpdGrdCoteS = "Không cập nhật";
                    if (UpdDsgCote) UpdDsgCoteS = "Cập nhật";
                    else UpdDsgCoteS = "Không cập nhật";

                    ed.WriteMessage($"Cao độ mặt đất: {UpdGrdCoteS}" +
                        $"{Environment.NewLine}Cao độ thiết kế: {UpdDsgCoteS}");

                    // Typing the keyword during selection reprints the two switch states without
                    // changing them. The handler captures the label strings built above.
                    PromptSelectionOptions selOpts = new PromptSelectionOptions();
                    selOpts.Keywords.Add("Lựa chọn");
                    string kws = selOpts.Keywords.GetDisplayString(true);
                    selOpts.MessageForAdding = $"Lựa ống mưa dưới dạng Polyline{kws}";
                    selOpts.KeywordInput += delegate (Object sender, SelectionTextInputEventArgs e)
                    {
                        switch (e.Input)
                        {
                            case "Lựa chọn":
                                ed.WriteMessage($"{Environment.NewLine}Cao độ mặt đất: {UpdGrdCoteS}" +
                                    $"{Environment.NewLine}Cao độ thiết kế: {UpdDsgCoteS}");
                                break;
                        }

                    };
                    // Create a filter to select only polyline entities
                    TypedValue[] values = new TypedValue[]
                    {
                    new TypedValue((int)DxfCode.Operator, "<and"),
                    new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                    new TypedValue((int)DxfCode.LayerName, "HCPL"),
                    new TypedValue((int)DxfCode.Operator, "and>")
                    };
                    SelectionFilter filter = new SelectionFilter(values);
                    // The same HCPL polyline filter as in nRAIHOGA, combined with the keyword
                    // options.
                    PromptSelectionResult result = doc.Editor.GetSelection(selOpts, filter);
                    // Re-prompts on every status except OK and Cancel, and a cancel returns with
                    // nothing changed.
                    while (result.Status != PromptStatus.OK)
                    {
                        if (result.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("Command canceled.");
                            return;
                        }
                        result = doc.Editor.GetSelection(selOpts, filter);
                    }
                    // Get the selected objects as an SelectionSet object
                    SelectionSet selSet = result.Value;

                    Utls.ZoomToGrpLwp(selSet);

                    // Set when any polyline fails Utls.ChkBlkData or any segment gets a marker. It
                    // drives the closing message box.
                    bool isNull = false;

                    foreach (SelectedObject sel in selSet)
                    {
                        Polyline b = tr.GetObject(sel.ObjectId, OpenMode.ForRead) as Polyline;
                        var inputData = Utls.GetInputData(b, GlobalVar.HcBlkName);
                        // The first list bounds the segments. The second supplies the blocks whose
                        // attributes are rewritten, taken one after another by subIdx in the order
                        // it is returned.
                        var subData = Utls.GetInputData(b, GlobalVar.MhBlkName);
                        // A polyline for which no input data is found is reported and passed over.
                        // The other polylines are still processed.
                        if (inputData is null)
                        {
                            ed.WriteMessage("\nKhông xác định được ống mưa!!!");
                            continue;
                        }
                        if (inputData.Count > 1)
                        {
                            // When Utls.ChkBlkData reports true, the whole polyline is left
                            // unchanged, and only the closing warning records it.
                            if (Utls.ChkBlkData(inputData))
                            {
                                isNull = true;
                            }
                            else
                            {
                                BlockReference bFirst = tr.GetObject(inputData[0].ObjectId, OpenMode.ForRead) as BlockReference;
                                int mhCase = Utls.ChkBlkCase(bFirst, b.GetPointAtDist(b.GetDistAtPoint(bFirst.Position) + 0.1));
                                string mhNum;
                                int startNum;
                                double baseCh;
                                // Numbering prefix, start number and chainage offset are read as
                                // in nRAIHOGA. Here, though, a name without a numeric suffix also
                                // throws from int.Parse, which rolls back the whole command.
                                if (mhCase == 1 || mhCase == 2)
                                {
                                    List<string> oldValues = Utls.GetAtt(bFirst, new string[] { GlobalVar.MhTagLst[0], GlobalVar.MhTagLst[1] });
                                    int dashPos = oldValues[0].IndexOf("-");
                                    mhNum = oldValues[0].Substring(0, dashPos + 1);
                                    startNum = int.Parse(oldValues[0].Substring(dashPos + 1));
                                    if (double.TryParse(oldValues[1], out baseCh))
                                    {
                                        baseCh = Convert.ToDouble(oldValues[1]);
                                    }
                                    else
                                    {
                                        baseCh = 0;
                                    }
                                }
                                else
                                {
                                    List<string> oldValues = Utls.GetAtt(bFirst, new string[] { GlobalVar.CoteAttdefLst[0] });
                                    mhNum = $"HC-";
                                    startNum = 1;
                                    if (double.TryParse(oldValues[0], out baseCh))
                                    {
                                        baseCh = Convert.ToDouble(oldValues[0]);
                                    }
                                    else
                                    {
                                        // When the first block has no numeric value in this
                                        // attribute, the offset is 0, and the attribute is
                                        // overwritten with the fixed text "CAOTRINH".
                                        baseCh = 0;
                                        Utls.UpdAtt(bFirst, new string[] { GlobalVar.CoteAttdefLst[0] }, new string[] { "CAOTRINH" });
                                    }
                                }
                                bool nullPipe = false;
                                int hcNum = startNum;
                                // subIdx only moves forward across segments, so each block from
                                // subData is rewritten at most once per run.
                                int subIdx = 0;
                                // Update "band ho ga" block and pipes under it
                                for (int i = 0; i < inputData.Count - 1; i++)
                                {
                                    // nullPipe is reset per segment, so a bad segment does not
                                    // block the ones after it. isNull, by contrast, stays set for
                                    // the closing warning.
                                    nullPipe = false;
                                    BlockReference bFrom = tr.GetObject(inputData[i].ObjectId, OpenMode.ForRead) as BlockReference;
                                    BlockReference bTo = tr.GetObject(inputData[i + 1].ObjectId, OpenMode.ForRead) as BlockReference;
                                    Point3d ptFrom = bFrom.Position;
                                    Point3d ptTo = bTo.Position;
                                    // chieu dai ong, bo qua bang ho ga nam trung nhau
                                    if ((ptTo - ptFrom).Length > Tolerance.Global.EqualPoint + 0.1)
                                    {
                                        // Coincident blocks are not merged here. A pair closer
                                        // than EqualPoint + 0.1 is skipped, and its end block is
                                        // not renamed.
                                        Point3d projectFrom = b.GetPointAtDist(b.GetDistAtPoint(ptFrom) + 0.1);
                                        Point3d projectTo = b.GetPointAtDist(b.GetDistAtPoint(ptTo) - 0.1);
                                        // check tag
                                        int bFromCase = Utls.ChkBlkCase(bFrom, projectFrom);
                                        int bToCase = Utls.ChkBlkCase(bTo, projectTo);
                                        // "hco", "hdc", "dnl", "cnl"
                                        string fromDnl = $"{GlobalVar.BbHgTagLst[1]}{bFromCase}";
                                        string fromCnl = $"{GlobalVar.BbHgTagLst[0]}{bFromCase}";
                                        string toDnl = $"{GlobalVar.BbHgTagLst[1]}{bToCase}";
                                        string toCnl = $"{GlobalVar.BbHgTagLst[0]}{bToCase}";
                                        //
                                        List<string> bFromVals = Utls.GetAtt(bFrom, new string[] { GlobalVar.BbHgTags[0], fromDnl, fromCnl });
                                        List<string> bToVals = Utls.GetAtt(bTo, new string[] { GlobalVar.BbHgTags[0], toDnl, toCnl });
                                        // if pipe null, draw pipe
                                        if (!Utls.ChkPattern(bFromVals[1], GlobalVar.PipeTypePattern) || !double.TryParse(bFromVals[2], out double h))
                                        {
                                            // A block named GlobalVar.HcBlkName is inserted at the
                                            // failing end, rotated 45°, with a fixed PIPE_TYP
                                            // text. The segment is then skipped. Unlike nRAIHOGA,
                                            // no default values are written into the end blocks.
                                            BlockReference BlkRef = Utls.AddBlkRef(ptFrom, GlobalVar.HcBlkName, "PC", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(BlkRef, new string[] { "PIPE_TYP" }, new string[] { "VAN DE BI THIEU TUYEN OG" });
                                            nullPipe = true;
                                            isNull = true;
                                        }
                                        if (!Utls.ChkPattern(bToVals[1], GlobalVar.PipeTypePattern) || !double.TryParse(bToVals[2], out h))
                                        {
                                            BlockReference BlkRef = Utls.AddBlkRef(ptTo, GlobalVar.HcBlkName, "PC", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(BlkRef, new string[] { "PIPE_TYP" }, new string[] { "VAN DE BI THIEU TUYEN OG" });
                                            nullPipe = true;
                                            isNull = true;
                                        }
                                        if (!nullPipe)
                                        {
                                            // chainage ong
                                            double chFrom = b.GetDistAtPoint(ptFrom) + baseCh;
                                            // Chainages here are not rounded; they are only
                                            // formatted to 2 decimals when written. A result can
                                            // therefore differ by up to 0.005 from what nRAIHOGA
                                            // computed for the same block.
                                            double chTo = b.GetDistAtPoint(ptTo) + baseCh;
                                            //
                                            double length = chTo - chFrom;
                                            // update old pipe's properties
                                            double fGrade = double.Parse(bFromVals[0]); // dinh
                                            double tGrade = double.Parse(bToVals[0]);  // day
                                            double diffGrade = tGrade - fGrade;
                                            double fLevel = double.Parse(bFromVals[2]); // chi so mat nuoc
                                            double tLevel = double.Parse(bToVals[2]);
                                            double diffLevel = tLevel - fLevel;
                                            string pipeType = bFromVals[1];
                                            //
                                            if (bFromVals[1] != bToVals[1])
                                            {
                                                // The same rule as in nRAIHOGA: the end with the
                                                // strictly higher level supplies the pipe type,
                                                // which is written to the other end.
                                                if (tLevel > fLevel)
                                                {
                                                    pipeType = bToVals[1];
                                                    Utls.UpdAtt(bFrom, new string[] { fromDnl }, new string[] { pipeType });
                                                }
                                                else
                                                {
                                                    Utls.UpdAtt(bTo, new string[] { toDnl }, new string[] { pipeType });
                                                }
                                            }
                                            // Runs only while unused blocks from subData remain.
                                            // Once they are used up, later segments just rename
                                            // their end blocks.
                                            if (subData != null && subData.Count > 0 && subIdx < subData.Count)
                                            {
                                                BlockReference mhRef = tr.GetObject(subData[subIdx].ObjectId, OpenMode.ForRead) as BlockReference;
                                                // Before the first segment nothing is skipped,
                                                // because i is 0. After that, blocks whose chainage
                                                // lies before chFrom belong to a skipped or
                                                // coincident segment and are passed over without
                                                // change. The skip condition reassigns newChSub each
                                                // time it is tested.
                                                double newChSub = b.GetDistAtPoint(mhRef.Position) + baseCh;
                                                // HC cua doan ong thieu du lieu truoc do: bo qua
                                                while (i > 0 && subIdx < subData.Count && (newChSub = b.GetDistAtPoint((tr.GetObject(subData[subIdx].ObjectId, OpenMode.ForRead) as BlockReference).Position) + baseCh) < chFrom) subIdx++;
                                                // Every block below chTo is rewritten. The first
                                                // block at or past chTo stops the loop and waits for
                                                // the next segment. subIdx <= Count - 1 is the same
                                                // test as subIdx < Count.
                                                while (newChSub < chTo && subIdx <= subData.Count - 1)
                                                {
                                                    mhRef = tr.GetObject(subData[subIdx].ObjectId, OpenMode.ForWrite) as BlockReference;
                                                    // The existing values are the starting point, so any
                                                    // slot not assigned below keeps its current text.
                                                    string[] hcVals = Utls.GetAtt(mhRef, GlobalVar.MhTagLst).ToArray();
                                                    Point3d projectPt;
                                                    // The point 0.1 past the segment start is tried
                                                    // first. If GetPointAtDist throws, for example
                                                    // beyond the polyline's end, the point 0.1 before it
                                                    // is used instead.
                                                    try
                                                    {
                                                        projectPt = b.GetPointAtDist(b.GetDistAtPoint(ptFrom) + 0.1);
                                                    }
                                                    catch
                                                    {
                                                        projectPt = b.GetPointAtDist(b.GetDistAtPoint(ptFrom) - 0.1);
                                                    }
                                                    // The case for every block in the segment is judged
                                                    // against this segment-start point, not against the
                                                    // block's own position.
                                                    int mhRefCase = Utls.ChkBlkCase(mhRef, projectPt);
                                                    // tmp variables
                                                    hcNum++;
                                                    // The block's offset from the segment start drives
                                                    // the interpolation. For example, with chFrom 100, a
                                                    // block at 125 and a length of 60, the level is
                                                    // fLevel + diffLevel × 25/60.
                                                    double newChLength = newChSub - chFrom;	// chieu dai dua them vao
                                                    double drawLevel = fLevel + diffLevel * newChLength / length;
                                                    // Every rewritten block gets the next number. With
                                                    // UpdGrdCote, slot 2 is also re-interpolated;
                                                    // otherwise its current text stays.
                                                    hcVals[0] = $"{mhNum}{hcNum}";
                                                    // Update Grade or NOT
                                                    if (UpdGrdCote) hcVals[2] = (fGrade + diffGrade * newChLength / length).ToString("0.00");
                                                    // tmp values used to find min ground level
                                                    List<double> levels = new List<double> { drawLevel };
                                                    // "PIPE_TYP_1"
                                                    if (mhRefCase == 1 || mhRefCase == 2)
                                                    {
                                                        // In cases 1 and 2, slot 1 takes the chainage, slots
                                                        // 4–5 the pipe type and slots 6–7 the design level
                                                        // when UpdDsgCote is set. Slots 10–11 are read as
                                                        // the comparison levels.
                                                        hcVals[1] = newChSub.ToString("0.00");
                                                        // Update pipe dia A and B
                                                        hcVals[4] = pipeType;
                                                        hcVals[5] = pipeType;
                                                        // Update Design Level or NOT
                                                        if (UpdDsgCote)
                                                        {
                                                            hcVals[6] = drawLevel.ToString("0.00");
                                                            hcVals[7] = hcVals[6];
                                                        }
                                                        // find min old Elev values
                                                        if (double.TryParse(hcVals[10], out h)) levels.Add(Convert.ToDouble(hcVals[10]));
                                                        if (double.TryParse(hcVals[11], out h)) levels.Add(Convert.ToDouble(hcVals[11]));
                                                    }
                                                    // "PIPE_TYP_2"
                                                    else
                                                    {
                                                        // Update pipe dia A and B
                                                        hcVals[8] = pipeType;
                                                        // In the other case, slots 8–9 take the pipe type
                                                        // and slots 10–11 the design level when UpdDsgCote
                                                        // is set, while slot 12 takes the chainage. Slots
                                                        // 6–7 become the comparison levels.
                                                        hcVals[9] = pipeType;
                                                        // Update Design Level or NOT
                                                        if (UpdDsgCote)
                                                        {
                                                            hcVals[10] = drawLevel.ToString("0.00");
                                                            hcVals[11] = hcVals[10];
                                                        }
                                                        hcVals[12] = newChSub.ToString("0.00");
                                                        // find min old Elev values
                                                        if (double.TryParse(hcVals[6], out h)) levels.Add(Convert.ToDouble(hcVals[6]));
                                                        // Slot 3 then becomes the lowest of drawLevel and
                                                        // the parsed levels, minus GlobalVar.ElevDif. For
                                                        // example, 9.40 and 9.10 with an offset of 0.3 give
                                                        // 8.80. drawLevel is counted even when UpdDsgCote
                                                        // leaves the design slots unchanged.
                                                        if (double.TryParse(hcVals[7], out h)) levels.Add(Convert.ToDouble(hcVals[7]));
                                                    }
                                                    // set LaGrTD --> min value
                                                    hcVals[3] = (levels.Min() - GlobalVar.ElevDif).ToString("0.00");
                                                    //
                                                    Utls.UpdAtt(mhRef, GlobalVar.MhTagLst, hcVals);
                                                    // update sub ref
                                                    subIdx++;
                                                    // After the last block is used, newChSub keeps its
                                                    // old value, and the index test ends the loop.
                                                    if (subIdx <= subData.Count - 1)
                                                    {
                                                        mhRef = tr.GetObject(subData[subIdx].ObjectId, OpenMode.ForRead) as BlockReference;
                                                        newChSub = b.GetDistAtPoint(mhRef.Position) + baseCh;
                                                    }
                                                }
                                            }
                                            // One more number is reserved for the end block, so a
                                            // segment with two rewritten blocks numbered 4 and 5
                                            // gives its end block 6.
                                            hcNum++;
                                            // HC cuoi ong
                                            if (bToCase == 1 || bToCase == 2)
                                            {
                                                // Cases 1 and 2 store the chainage in the second
                                                // name tag.
                                                Utls.UpdAtt(bTo,
                                                        new string[] { GlobalVar.MhTagLst[0], GlobalVar.MhTagLst[1] },
                                                        new string[] { $"{mhNum}{hcNum}", chTo.ToString("0.00") });
                                            }
                                            else
                                            {
                                                // Other cases store the chainage in the first entry
                                                // of GlobalVar.CoteAttdefLst, which the next run
                                                // reads back as baseCh.
                                                Utls.UpdAtt(bTo,
                                                        new string[] { GlobalVar.MhTagLst[0], GlobalVar.CoteAttdefLst[0] },
                                                        new string[] { $"{mhNum}{hcNum}", chTo.ToString("0.00") });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            ed.WriteMessage("\nKhông xác định được ống mưa!!!");
                        }
                    }
                    // The closing line is printed only together with the warning box.
                    if (isNull)
                    {
                        System.Windows.Forms.MessageBox.Show("Có các HC chưa có các giá trị. Kiểm tra hệ thống ống lại !!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        ed.WriteMessage($"\nXong. Kết thúc lệnh.");
                    }
                    // Committed whether or not segments were skipped, so valid segments keep their
                    // updates and markers stay in place.
                    tr.Commit();
                }
            }

            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
            Utls.Zoom(minPt, maxPt, new Point3d(), 1);
        }

        /// <summary>
        /// Converts each selected block between GlobalVar.MhBlkName and GlobalVar.CoteName. It
        /// inserts the other block at the same position and rotation with the same values for the
        /// GlobalVar.MhTagLst tags, then erases the original. HcpCase limits the direction of
        /// conversion.
        /// </summary>
        [CommandMethod("Planning", "nCP", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void ChgStatusMh()
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    string[] blockNames = { GlobalVar.MhBlkName, GlobalVar.CoteName };
                    // Only two block names are checked here.
                    if (Utls.ChkExstBlk(blockNames))
                    {
                        System.Windows.Forms.MessageBox.Show("Các block chưa có tọa độ xác định. Không xài lệnh này được. Chạy RAIHOGA2 trước!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }

                    // Values outside 0–2 leave the label empty, and later no block is converted in
                    // either direction.
                    string HcpCaseS = string.Empty;
                    switch (HcpCase)
                    {
                        case 0:
                            HcpCaseS = "Không hiện";
                            break;
                        case 1:
                            HcpCaseS = "Hiện + Độ sâu";
                            break;
                        case 2:
                            HcpCaseS = "Hiện + Độ cao";
                            break;
                    }
                    ed.WriteMessage($"Thay đổi trạng thái: {HcpCaseS}");

                    PromptSelectionOptions selOpts = new PromptSelectionOptions();
                    selOpts.Keywords.Add("Lựa chọn");
                    string kws = selOpts.Keywords.GetDisplayString(true);
                    selOpts.MessageForAdding = $"Lựa họ ga{kws}";
                    // The keyword only reprints the current HcpCase label; the mode cannot be
                    // changed from this prompt.
                    selOpts.KeywordInput += delegate (Object sender, SelectionTextInputEventArgs e)
                    {
                        switch (e.Input)
                        {
                            case "Lựa chọn":
                                ed.WriteMessage($"{Environment.NewLine}Thay đổi trạng thái: {HcpCaseS}");
                                break;
                        }

                    };

                    // Create a filter to select only block references
                    TypedValue[] values = new TypedValue[]
                    {
                    new TypedValue((int)DxfCode.Operator, "<or"),
                    new TypedValue((int)DxfCode.Start, "INSERT"),
                    new TypedValue((int)DxfCode.BlockName, GlobalVar.MhBlkName),
                    new TypedValue((int)DxfCode.Operator, "or>")
                    };
                    // The two conditions are joined by OR, so any block reference passes the
                    // filter. The name checks below convert only the two named blocks and pass
                    // over all others.
                    SelectionFilter filter = new SelectionFilter(values);
                    PromptSelectionResult result = doc.Editor.GetSelection(selOpts, filter);
                    while (result.Status != PromptStatus.OK)
                    {
                        if (result.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("Command canceled.");
                            return;
                        }
                        result = doc.Editor.GetSelection(selOpts, filter);
                    }
                    // Get the selected objects as an SelectionSet object
                    SelectionSet selSet = result.Value;

                    // Counts only blocks that were actually converted. Blocks excluded by HcpCase
                    // are not counted.
                    int convertedCount = 0;

                    foreach (SelectedObject sel in selSet)
                    {
                        BlockReference b = tr.GetObject(sel.ObjectId, OpenMode.ForRead) as BlockReference;
                        // HC -> Cover
                        if (b.Name == GlobalVar.MhBlkName)
                        {
                            // HcpCase 0 converts both ways. 1 converts only this direction, and 2
                            // only the reverse direction.
                            if (HcpCase == 0 || HcpCase == 1)
                            {
                                // Values are read before the new block is inserted, so the copy
                                // holds the original text for every GlobalVar.MhTagLst tag.
                                List<string> attVals = Utls.GetAtt(b, GlobalVar.MhTagLst).ToList();
                                // add main block
                                BlockReference coteBlk = Utls.AddBlkRef(b.Position, GlobalVar.CoteName,
                                                                GlobalVar.CoteAttdefLst[0], b.Rotation, 1);
                                Utls.UpdAtt(coteBlk, GlobalVar.MhTagLst, attVals.ToArray());
                                // remove HC
                                b.UpgradeOpen();
                                // The block is upgraded to write only after its values are copied.
                                // Insert and erase share this transaction, so both are undone
                                // together if the commit is not reached.
                                b.Erase();
                                convertedCount++;
                            }
                        }
                        // Cover -> HC
                        else if (b.Name == GlobalVar.CoteName)
                        {
                            // Converts in this direction only when HcpCase is 0 or 2.
                            if (HcpCase == 0 || HcpCase == 2)
                            {
                                // The same GlobalVar.MhTagLst tags are copied in this direction.
                                // Values of tags outside that list are not carried over.
                                List<string> attVals = Utls.GetAtt(b, GlobalVar.MhTagLst).ToList();
                                // add main block
                                BlockReference mhBlk = Utls.AddBlkRef(b.Position, GlobalVar.MhBlkName,
                                                                GlobalVar.CoteAttdefLst[0], b.Rotation, 1);
                                Utls.UpdAtt(mhBlk, GlobalVar.MhTagLst, attVals.ToArray());
                                // remove cover
                                b.UpgradeOpen();
                                b.Erase();
                                convertedCount++;
                            }
                        }
                    }
                    // Printed before the commit. If the commit is not reached, the count reflects
                    // conversions that were undone.
                    ed.WriteMessage($"\n{convertedCount} blocks đã được chuyển xong (SELECTED).");
                    tr.Commit();
                }
            }

            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }

        /// <summary>
        /// For each selected polyline with valid data, this command adds a length-and-slope info
        /// block with an arrow for every segment, depending on AddInfo, and a name block for every
        /// input block, depending on AddNameBlk. It collects the input blocks and then shows their
        /// levels once, depending on AddCoteBlk and the Apply switches.
        /// </summary>
        [CommandMethod("Planning", "nDMB", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void AddDataOnRoute()
        {
            Document doc = AcadApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // Runs before the view is saved and before the transaction opens, as in nUPD.
            Utls.DelErrBlk();

            // Zoom
            ViewTableRecord view = ed.GetCurrentView();
            Point3d minPt = new Point3d(view.CenterPoint.X - view.Width / 2,
                                        view.CenterPoint.Y - view.Height / 2, 0);
            Point3d maxPt = new Point3d(view.Width / 2 + view.CenterPoint.X,
                                        view.Height / 2 + view.CenterPoint.Y, 0);
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    string[] blockNames = { GlobalVar.MhBlkName, GlobalVar.CoteName, GlobalVar.HcBlkName, GlobalVar.NameBlk, GlobalVar.DimCoteBlk };
                    // Five block names are checked here, including the name and dimension blocks
                    // used further below.
                    if (Utls.ChkExstBlk(blockNames))
                    {
                        System.Windows.Forms.MessageBox.Show("Các block chưa có tọa độ xác định. Không xài lệnh này được. Chạy RAIHOGA2 trước!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // Update toggles
                    string AddInfoS;
                    string AddNameBlkS;
                    string AddCoteBlkS;
                    // Only the labels for the status line are built here. AddInfo, AddNameBlk and
                    // AddCoteBlk gate the three outputs directly.
                    if (AddInfo) AddInfoS = "Hiện thông tin";
                    else AddInfoS = "Không hiện thông tin";
                    if (AddNameBlk) AddNameBlkS = "Hiện tên";
                    else AddNameBlkS = "Không hiện tên";
                    if (AddCoteBlk) AddCoteBlkS = "Hiện cao độ";
                    else AddCoteBlkS = "Không hiện cao độ";

                    ed.WriteMessage($"Trạng thái: {AddInfoS}, {AddNameBlkS}, {AddCoteBlkS}");

                    // Change status
                    PromptSelectionOptions selOpts = new PromptSelectionOptions();
                    selOpts.Keywords.Add("Lựa chọn");
                    string kws = selOpts.Keywords.GetDisplayString(true);
                    selOpts.MessageForAdding = $"Lựa ống mưa dưới dạng Polyline{kws}";
                    selOpts.KeywordInput += delegate (Object sender, SelectionTextInputEventArgs e)
                    {
                        switch (e.Input)
                        {
                            case "Lựa chọn":
                                ed.WriteMessage($"{Environment.NewLine}Trạng thái: {AddInfoS}, {AddNameBlkS}, {AddCoteBlkS}");
                                break;
                        }

                    };
                    // Create a filter to select only polyline entities
                    TypedValue[] values = new TypedValue[]
                    {
                    new TypedValue((int)DxfCode.Operator, "<and"),
                    new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                    new TypedValue((int)DxfCode.LayerName, "HCPL"),
                    new TypedValue((int)DxfCode.Operator, "and>")
                    };
                    SelectionFilter filter = new SelectionFilter(values);
                    PromptSelectionResult result = doc.Editor.GetSelection(selOpts, filter);
                    while (result.Status != PromptStatus.OK)
                    {
                        if (result.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("Command canceled.");
                            return;
                        }
                        result = doc.Editor.GetSelection(selOpts, filter);
                    }
                    // Get the selected objects as an SelectionSet object
                    SelectionSet selSet = result.Value;

                    Utls.ZoomToGrpLwp(selSet);

                    bool isNull = false;
                    // Gathers the input blocks of all processed polylines without duplicates, so a
                    // block shared by two polylines shows its level once.
                    ObjectIdCollection selMh = new ObjectIdCollection();
                    foreach (SelectedObject sel in selSet)
                    {
                        Polyline b = tr.GetObject(sel.ObjectId, OpenMode.ForRead) as Polyline;
                        var inputData = Utls.GetInputData(b, GlobalVar.HcBlkName);
                        // A polyline with null data, or one that fails Utls.ChkBlkData, is passed
                        // over silently, and isNull is not set for it.
                        if (inputData != null && !Utls.ChkBlkData(inputData))
                        {
                            // The non-short-circuit & evaluates both operands, so info blocks need
                            // both AddInfo and at least two input blocks.
                            if (inputData.Count > 1 & AddInfo)
                            {
                                for (int i = 0; i < inputData.Count - 1; i++)
                                {
                                    bool nullPipe = false;
                                    BlockReference bFrom = tr.GetObject(inputData[i].ObjectId, OpenMode.ForRead) as BlockReference;
                                    BlockReference bTo = tr.GetObject(inputData[i + 1].ObjectId, OpenMode.ForRead) as BlockReference;
                                    Point3d ptFrom = bFrom.Position;
                                    Point3d ptTo = bTo.Position;
                                    // chieu dai ong
                                    double distance = (ptTo - ptFrom).Length;

                                    // Pairs closer than EqualPoint + 0.1 get no label and no
                                    // marker.
                                    if (distance > Tolerance.Global.EqualPoint + 0.1)
                                    {
                                        Point3d projectFrom = b.GetPointAtDist(b.GetDistAtPoint(ptFrom) + 0.1);
                                        Point3d projectTo = b.GetPointAtDist(b.GetDistAtPoint(ptTo) - 0.1);
                                        int bFromCase = Utls.ChkBlkCase(bFrom, projectFrom);
                                        int bToCase = Utls.ChkBlkCase(bTo, projectTo);
                                        // "pan", "hdc", "dnl", "cnl"
                                        string fromDnl = $"{GlobalVar.BbHgTagLst[1]}{bFromCase}";
                                        string fromCnl = $"{GlobalVar.BbHgTagLst[0]}{bFromCase}";
                                        string toDnl = $"{GlobalVar.BbHgTagLst[1]}{bToCase}";
                                        string toCnl = $"{GlobalVar.BbHgTagLst[0]}{bToCase}";
                                        //
                                        List<string> bFromVals = Utls.GetAtt(bFrom, new string[] { fromDnl, fromCnl });
                                        List<string> bToVals = Utls.GetAtt(bTo, new string[] { toDnl, toCnl });
                                        //
                                        if (!Utls.ChkPattern(bFromVals[0], GlobalVar.PipeTypePattern) || !double.TryParse(bFromVals[1], out double h))
                                        {
                                            // The same marker as in nUPD: a block named
                                            // GlobalVar.HcBlkName at the failing end, rotated 45°,
                                            // with a fixed PIPE_TYP text.
                                            BlockReference BlkRef = Utls.AddBlkRef(ptFrom, GlobalVar.HcBlkName, "PC", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(BlkRef, new string[] { "PIPE_TYP" }, new string[] { "VAN DE BI THIEU TUYEN OG" });
                                            nullPipe = true;
                                            isNull = true;
                                        }
                                        if (!Utls.ChkPattern(bToVals[0], GlobalVar.PipeTypePattern) || !double.TryParse(bToVals[1], out h))
                                        {
                                            BlockReference BlkRef = Utls.AddBlkRef(ptTo, GlobalVar.HcBlkName, "PC", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(BlkRef, new string[] { "PIPE_TYP" }, new string[] { "VAN DE BI THIEU TUYEN OG" });
                                            nullPipe = true;
                                            isNull = true;
                                        }
                                        //
                                        if (!nullPipe)
                                        {
                                            // chainage
                                            //
                                            double distanceFL = ptFrom.DistanceTo(ptTo);
                                            double fLevel = double.Parse(bFromVals[1]); // chi so mat nuoc
                                            double tLevel = double.Parse(bToVals[1]);
                                            // Level change per unit length. Levels 10.00 and 9.40
                                            // over 30 give −0.02, which the label shows as 2.00%
                                            // without a sign.
                                            double slope = (tLevel - fLevel) / distanceFL;
                                            string pipeType = bFromVals[0];
                                            // The "#.00" format drops a leading zero, so 0.5
                                            // prints as .50. The text uses the from-end type,
                                            // because it is built before the type-mismatch rule
                                            // below.
                                            string lengthInfo = $"{pipeType} : L = {distanceFL.ToString("#.00")}";
                                            string slopeInfo = $"DỐC ĐƯỜNG ỐNG I = {Math.Abs(slope * 100).ToString("F2")}%";
                                            //
                                            if (bFromVals[0] != bToVals[0])
                                            {
                                                // The same mismatch rule as the other commands. It
                                                // updates only the end blocks, not the label text
                                                // built above.
                                                if (tLevel > fLevel)
                                                {
                                                    pipeType = bToVals[0];
                                                    Utls.UpdAtt(bFrom, new string[] { fromDnl }, new string[] { pipeType });
                                                }
                                                else
                                                {
                                                    Utls.UpdAtt(bTo, new string[] { toDnl }, new string[] { pipeType });
                                                }
                                            }
                                            // huong duong top
                                            Point2d fromTop = new Point2d(ptFrom.X, ptFrom.Y);
                                            Point2d toTop = new Point2d(ptTo.X, ptTo.Y);
                                            // Raw direction of the segment in degrees. It is used
                                            // for the arrow and the midpoint, while ugAngle goes
                                            // through the same right-facing adjustment as in
                                            // nRAIHOGA.
                                            double angle = Utls.RadianToDegree(fromTop.GetVectorTo(toTop).Angle);
                                            double ugAngle = angle + 90;
                                            if (ugAngle > 360)
                                            {
                                                ugAngle -= 360;
                                            }
                                            if (ugAngle >= 180 && ugAngle < 360)
                                            {
                                                ugAngle += 180;
                                            }
                                            ugAngle -= 90;
                                            // The adjusted angle is kept in degrees for the block
                                            // rotation before both angles are converted to radians
                                            // for the point calculations.
                                            double displayAngle = ugAngle;
                                            angle = Utls.DegreeToRadian(angle);
                                            ugAngle = Utls.DegreeToRadian(ugAngle);
                                            // cal point vi tri infor
                                            Point3d projectPt = Utls.PolarPoints(ptFrom, angle, distanceFL / 2);
                                            Point3d drawPt;
                                            // InfoPos picks which side of the chord the label goes
                                            // to, offset InfoDist along a perpendicular to the
                                            // adjusted angle. The default of 10 places it 10 units
                                            // away.
                                            if (InfoPos)
                                            {
                                                drawPt = Utls.PolarPoints(projectPt, ugAngle + Math.PI / 2, InfoDist);
                                            }
                                            else
                                            {
                                                drawPt = Utls.PolarPoints(projectPt, ugAngle - Math.PI / 2, InfoDist);
                                            }
                                            // add info block
                                            BlockReference infoBlk = Utls.AddBlkRef(drawPt, GlobalVar.InfoBlk,
                                                            GlobalVar.InfoAttdefLst[0], Utls.DegreeToRadian(displayAngle), InfoTxtH / 2);
                                            // The info block is scaled to half of InfoTxtH, which
                                            // is 1 for the default of 2. It gets two texts, the
                                            // type with the chord length and the slope percentage.
                                            Utls.UpdAtt(infoBlk, new string[] { "DIST_1", "DIST_2" },
                                                new string[] { lengthInfo, slopeInfo });
                                            // A from level at least as high as the to level lays
                                            // the arrow out in the from-to direction; otherwise it
                                            // is reversed. Equal levels count as falling toward
                                            // the to end.
                                            if (fLevel >= tLevel)
                                            {
                                                // With InfoTxtH 2, the origin lies 8 units behind
                                                // the label along the segment direction, the second
                                                // point 16 units ahead of the origin, and the third
                                                // point 2 units further. The last argument passed is
                                                // 0.8.
                                                Point3d arrPt = Utls.PolarPoints(drawPt, angle, InfoTxtH * -4);
                                                Point2d arrowOrigin = new Point2d(arrPt.X, arrPt.Y);
                                                Point2d arrowPt1 = Utls.PolarPoints(arrowOrigin, angle, InfoTxtH * 8);
                                                Point2d arrowPt2 = Utls.PolarPoints(arrowPt1, angle, InfoTxtH * 1);
                                                Utls.DrawArrow(arrowOrigin, arrowPt1, arrowPt2, InfoTxtH / 2.5);
                                            }
                                            else
                                            {
                                                // The same layout mirrored. The origin lies 8 units
                                                // ahead of the label for the default height, and the
                                                // other two points run back toward the from end.
                                                Point3d arrPt = Utls.PolarPoints(drawPt, angle, InfoTxtH * 4);
                                                Point2d arrowOrigin = new Point2d(arrPt.X, arrPt.Y);
                                                Point2d arrowPt1 = Utls.PolarPoints(arrowOrigin, angle, InfoTxtH * -8);
                                                Point2d arrowPt2 = Utls.PolarPoints(arrowPt1, angle, InfoTxtH * -1);
                                                Utls.DrawArrow(arrowOrigin, arrowPt1, arrowPt2, InfoTxtH / 2.5);
                                            }
                                        }
                                    }
                                }
                            }
                            // draw name and design
                            if (AddNameBlk)
                            {
                                // Runs over every input block, including coincident ones. It also
                                // runs when AddInfo is off or the polyline has only one block.
                                foreach (SelectedObject bs in inputData)
                                {
                                    BlockReference mh = tr.GetObject(bs.ObjectId, OpenMode.ForRead) as BlockReference;
                                    List<string> attVals = Utls.GetAtt(mh, new string[] { GlobalVar.CoteAttdefLst[0] });
                                    string s = attVals[0];
                                    int slashPos = s.IndexOf("/");
                                    int dashPos = s.IndexOf("-", slashPos + 1);
                                    // The value must contain a "/" and a "-" after it, or the
                                    // block gets no name block. For example, "A/B-C" splits into
                                    // "A", "B" and "C". A value without "/" is passed over even
                                    // when it contains a dash.
                                    if (slashPos < 0 || dashPos < 0) continue;
                                    //
                                    double ugAngle = Utls.SpecifyAngle(mh.Position, b);
                                    BlockReference nameBlk;
                                    // The side also picks the block: NameBlkPos true inserts
                                    // GlobalVar.NameBlk on the +90° side, and false inserts
                                    // GlobalVar.DimCoteBlk on the −90° side. Both use NameBlkDis
                                    // and NameBlkScl and the polyline angle at the block.
                                    if (NameBlkPos)
                                    {
                                        Point3d drawPt = Utls.PolarPoints(mh.Position, ugAngle + Math.PI / 2, NameBlkDis);
                                        nameBlk = Utls.AddBlkRef(drawPt, GlobalVar.NameBlk, GlobalVar.NameAttdefLst[0], ugAngle, NameBlkScl);
                                    }
                                    else
                                    {
                                        Point3d drawPt = Utls.PolarPoints(mh.Position, ugAngle - Math.PI / 2, NameBlkDis);
                                        nameBlk = Utls.AddBlkRef(drawPt, GlobalVar.DimCoteBlk, GlobalVar.NameAttdefLst[0], ugAngle, NameBlkScl);
                                    }
                                    // The three parts fill the three named tags in order: the text
                                    // before the slash, the text between the slash and the dash,
                                    // and the rest.
                                    Utls.UpdAtt(nameBlk, new string[] { $"BIAOHIEU_MANHO", $"TEN_ML", "GHICHU" },
                                                new string[] { s.Substring(0, slashPos), s.Substring(slashPos + 1, dashPos - slashPos - 1), s.Substring(dashPos + 1) });
                                }
                            }
                            //
                            foreach (SelectedObject sels in inputData)
                            {
                                // A block already collected from an earlier polyline is not added
                                // again.
                                if (!selMh.Contains(sels.ObjectId))
                                {
                                    selMh.Add(sels.ObjectId);
                                }
                            }
                        }
                    }
                    // draw Height level
                    if (AddCoteBlk)
                    {
                        // Runs once after all polylines, so levels are shown for every collected
                        // block even when AddInfo or AddNameBlk is off.
                        foreach (ObjectId id in selMh)
                        {
                            BlockReference mh = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                            // The case labels must be compile-time constants, so
                            // GlobalVar.CoteName and GlobalVar.MhBlkName are constants. A block
                            // with any other name is passed over.
                            switch (mh.Name)
                            {
                                case GlobalVar.CoteName:
                                    // Inside the switch, continue moves on to the next collected
                                    // block.
                                    if (!ApplyMainMh) continue;
                                    Utls.ShowCote(mh);
                                    break;
                                case GlobalVar.MhBlkName:
                                    if (!ApplyMinorMh) continue;
                                    Utls.ShowCote(mh);
                                    break;
                            }
                        }
                    }
                    //
                    if (isNull)
                    {
                        // Shown only when a segment got a marker. Polylines skipped by the data
                        // check above do not raise it.
                        System.Windows.Forms.MessageBox.Show("Có các HC chưa có các giá trị. Kiểm tra hệ thống ống lại !!", "DorveLia", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        ed.WriteMessage($"\nXong. Kết thúc lệnh.");
                    }
                    // Committed even when markers were placed, so labels for valid segments are
                    // kept.
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
            // Restores the view saved at the start, after success or a caught exception.
            Utls.Zoom(minPt, maxPt, new Point3d(), 1);
        }
    }
}
