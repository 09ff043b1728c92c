using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;



using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorveLia
{
    public partial class Planning
    {

        /// <summary>
        /// Spacing along the polyline between the MH_4D blocks that nRAIHOGA inserts. It is an
        /// instance field, so a value entered at the prompt is offered as the default on later runs
        /// handled by the same Planning instance. The initial 0 is replaced with 25 before the
        /// prompt.
        /// </summary>
        public double delta;

        /// <summary>
        /// Read by nUPD. When true, attribute index 2 of each MH_4D is re-interpolated from the
        /// SUPPLY_PIPE_IDENTIFIER values of the enclosing MH_7D pair; when false that value is
        /// kept. Its state is echoed as one of two markers at the start of nUPD and by the Select
        /// keyword.
        /// </summary>
        public static bool UpdGrdCote = true;
        /// <summary>
        /// Read by nUPD. When true, the level attributes (indices 6 and 7, or 10 and 11, depending
        /// on the block's case) receive the interpolated level. When false they keep their stored
        /// values, but the minimum written to index 3 still includes the newly interpolated level.
        /// </summary>
        public static bool UpdDsgCote = true;

        // 繕き件e式繕き件e式0:Emph,1:Pln,2:Hcp        「　andidate」「　研知」e式
        public static int HcpCase = 0;

        // 管ば-篠d営報追加管ば-篠
        public static bool AddInfo = true;   // 認管ば-篠Eモ、追加認モ
        /// <summary>
        /// Chooses the side of a segment for the nDMB length/slope label. True offsets the label by
        /// +90° from the folded segment angle; false offsets it by −90°.
        /// </summary>
        public static bool InfoPos = true; // E左公、E右公
        /// <summary>
        /// Perpendicular distance, in drawing units, from a segment's midpoint to the nDMB
        /// length/slope label.
        /// </summary>
        public static double InfoDist = 10; // Eモ、E追加モ
        /// <summary>
        /// Also sizes the nDMB label and arrow. The PLINE-info block is scaled by InfoTxtH/2, and
        /// the arrow starts 4·InfoTxtH from the label, runs 8·InfoTxtH and ends in a 1·InfoTxtH
        /// head. With the default of 2 that gives scale 1, a shaft of 16 and a head of 2.
        /// </summary>
        public static double InfoTxtH = 2; // Eモ、公テモ吉e式

        // 追加追加管ば-篠捕情報電管     
        public static bool AddNameBlk = true;   // 認管ば-篠Eモ、追加捕情報
        /// <summary>
        /// In nDMB, true places a SEAL_9D block on the +90° side of each block reference, and false
        /// places an INTERFERENCE_2D block on the −90° side. The flag picks both the block name and
        /// the side.
        /// </summary>
        public static bool NameBlkPos = true; // E左公、E右公
        /// <summary>
        /// Perpendicular offset from each block reference to the name block that nDMB adds.
        /// </summary>
        public static double NameBlkDis = 15; // Eモ、E追加モ
        /// <summary>
        /// Scale passed to Utls.AddBlkRef for the nDMB name blocks.
        /// </summary>
        public static double NameBlkScl = 1; // Eモ、E追加篠報電管e式

        // 追加追加管ば-篠断靴     
        public static bool AddCoteBlk = true;   // 認管ば-篠Eモ、追加捕情報
        /// <summary>
        /// When false, nDMB skips Utls.ShowCote for MH_7D blocks.
        /// </summary>
        public static bool ApplyMainMh = true; // 生ば-篠Eモ、公適用
        /// <summary>
        /// When false, nDMB skips Utls.ShowCote for MH_4D blocks.
        /// </summary>
        public static bool ApplyMinorMh = true; // 坊ば-篠Eモ、公適用
        public static double TailLength = 7.5;  // 尻篠吉度追加モ
        public static double CoteBlkScl = 1; // Eモ、E追加篠報電管

        // 捕情報報桐酪上報当報     
        public static int hXdtCase = 0;  // 上利用依Eモ、E参照公Eモ、E適Eモ、E当
        public static string hXdtWarningTxt = string.Empty;
        public static bool hXdtApply = false;  // E適
        public static bool hXdtOpt = true; // 交纂、挙香

        public static int hXdtStartNum = 1;

        // 5G: the elevation difference, 0.3 where the symbol is undefined
        private static void ReadElevDif()
        {
            // Utls.GetLispSym reads the AutoLISP symbol 5G. A null buffer sends the method to the
            // 0.3 default below.
            ResultBuffer val = Utls.GetLispSym("5G");
            if (val != null)
            {
                // Only the first value in the buffer is examined. If it is not a double,
                // GlobalVar.ElevDif keeps whatever value it already had instead of falling back to
                // 0.3.
                TypedValue tv = val.AsArray()[0];
                if (tv.TypeCode == (Int16)LispDataType.Double)
                { GlobalVar.ElevDif = (double)tv.Value; }
            }
            else
            {
                GlobalVar.ElevDif = 0.3;
            }
        }

        /// <summary>
        /// nRAIHOGA first commits MH_4D blocks at vertices and crossings. Then, in a second
        /// transaction that can see those blocks, it fills each stretch between consecutive blocks
        /// with blocks every delta, numbering and interpolating as it goes. The two transactions
        /// commit separately, so a failure in the second pass leaves the first pass's blocks in the
        /// drawing.
        /// </summary>
        [CommandMethod("Planning", "nRAIHOGA", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void SprayBlkMh()
        {
            // Works on the active document; every later call uses its database and editor.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.
                Application.DocumentManager.MdiActiveDocument;

            Database db = doc.Database;
            Editor ed = doc.Editor;
            // The view's center, width and height give the lower-left and upper-right corners of
            // what is on screen. The closing Utls.Zoom uses them to return the user to this view
            // after Utls.ZoomToGrpLwp has moved it.
            ViewTableRecord curView = ed.GetCurrentView();
            Point3d MinPt = new Point3d(curView.CenterPoint.X - curView.Width / 2,
                                        curView.CenterPoint.Y - curView.Height / 2, 0);
            Point3d MaxPt = new Point3d(curView.Width / 2 + curView.CenterPoint.X,
                                        curView.Height / 2 + curView.CenterPoint.Y, 0);

            // Refreshes GlobalVar.ElevDif, which the second pass subtracts from each interpolated
            // level.
            ReadElevDif();

            // Counts every MH_4D inserted by either pass; it is reported at the end of the second
            // pass.
            int ctMhAdd = 0;
            SelectionSet ss;
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    String[] blkNames = new String[] { "PLINE-info", "MH_4D", "MH_7D" };
                    // When Utls.ChkExstBlk returns true for these names, an error box is shown and
                    // the command returns before any entity is touched. The transaction is
                    // disposed without a commit.
                    if (Utls.ChkExstBlk(blkNames))
                    {
                        MessageBox.Show("緕ヰMH_4D,MH_7D及PLINE-info豕緕硫碓無緕ヰ、豕n緕枚外豕緕モ", "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                            
                    // Limits the selection to LWPOLYLINE entities on the first layer in
                    // GlobalVar.IppDsgLyrLst; the <and … and> operators group the two conditions.
                    TypedValue[] tvs = new TypedValue[]
                    {
                        new TypedValue((int)DxfCode.Operator, "<and"),
                        new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                        new TypedValue((int)DxfCode.LayerName, GlobalVar.IppDsgLyrLst[0]),
                        new TypedValue((int)DxfCode.Operator, "and>")
                    };

                    SelectionFilter filter = new SelectionFilter(tvs);
                    PromptSelectionResult res = doc.Editor.GetSelection(filter);

                    // Re-prompts for any status other than OK or Cancel. Cancel ends the command
                    // with a message and leaves the drawing unchanged.
                    while (res.Status != PromptStatus.OK)
                    {
                        if (res.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("\n瞰綺捧得ワ褞秘");
                            return;
                        }
                        else
                        {
                            res = doc.Editor.GetSelection(filter);
                        }
                    }

                    ss = res.Value;

                    // Moves the view to the selection. The original view is restored at the end
                    // from MinPt and MaxPt, except on the early returns below.
                    Utls.ZoomToGrpLwp(ss);

                    // 0 means no spacing has been entered yet for this instance, so 25 becomes the
                    // default.
                    if (delta == 0)
                    {
                        delta = 25;
                    }

                    // With UseDefaultValue and AllowNone set, pressing Enter accepts the current
                    // delta. AllowZero is off, so the insertion loop in the second pass always
                    // advances.
                    PromptDistanceOptions pdo = new PromptDistanceOptions(string.Empty);
                    pdo.Message = "\n域硯カペ餅埖硯緇継綺";
                    pdo.DefaultValue = delta;
                    pdo.AllowNone = true;
                    pdo.UseDefaultValue = true;
                    pdo.AllowZero = false;
                    PromptDoubleResult dist= ed.GetDistance(pdo);

                    // Any non-OK result stops the command. The return skips the final Utls.Zoom,
                    // so the view stays where Utls.ZoomToGrpLwp put it.
                    if (dist.Status == PromptStatus.OK)
                    {
                        this.delta = dist.Value;
                    }
                    else
                    {
                        ed.WriteMessage("\n瞰綺捧得ワ褞秘");
                        return;
                    }

                    // IDs drives the outer loop. IDsOther starts as the same set and loses each
                    // polyline as it is reached, so each pair of selected polylines is intersected
                    // once, in selection order.
                    ObjectIdCollection IDs = new ObjectIdCollection(ss.GetObjectIds());

                    ObjectIdCollection IDsOther = new ObjectIdCollection(ss.GetObjectIds());


                    // Vertex positions that already received a block, across all polylines; a
                    // vertex shared by two polylines gets only one block.
                    Point3dCollection PtsMhLst = new Point3dCollection();
                    // MergMH counts every single-point crossing found, whether or not a block was
                    // placed there. OutRageMH counts vertices skipped because a block was already
                    // recorded or present at that point.
                    int MergMH = 0;
                    int OutRageMH = 0;

                    // Attribute values for new vertex and crossing blocks, in GlobalVar.MhTagLst
                    // order. Index 0 is the identifier built per polyline below, indices 1 to 3
                    // start as 0, 1 and 1, and the rest are empty. The same array is reused, so a
                    // polyline with no existing blocks keeps the previous polyline's index 0
                    // (empty for the first polyline).
                    string[] AttVals = new string[] { "","0","1","1",string.Empty,string.Empty,
                                                      string.Empty,string.Empty,string.Empty,string.Empty,
                                                      string.Empty,string.Empty,string.Empty };

                    foreach (ObjectId pID in IDs)
                    {
                        // Removing the current polyline first keeps it from being intersected with
                        // itself or with polylines already handled.
                        IDsOther.Remove(pID);

                        Polyline pLine = tr.GetObject(pID, OpenMode.ForWrite) as Polyline;

                        // Existing block references of any name that the helper associates with
                        // this polyline; the result is null when there are none.
                        SelectionSet ssM = Utls.GetInputData(pLine, "*");
                        Point3dCollection pPtColChk = new Point3dCollection();

                        if (ssM != null)
                        {
                            BlockReference mH1;
                            // mH1 is assigned inside the first argument and then read for its
                            // Position in the second; C# evaluates arguments left to right, so
                            // this order is required. The case is taken against a point 0.1 beyond
                            // the block along the polyline. The right side of || repeats the same
                            // call when the first result is not 1.
                            if (Utls.ChkBlkCase(mH1 = tr.GetObject(ssM[0].ObjectId, OpenMode.ForRead) as BlockReference, pLine.GetPointAtDist(pLine.GetDistAtPoint(mH1.Position) + 0.1)) == 1
                                 || Utls.ChkBlkCase(mH1 = tr.GetObject(ssM[0].ObjectId, OpenMode.ForRead) as BlockReference,
                                                    pLine.GetPointAtDist(pLine.GetDistAtPoint(mH1.Position) + 0.1)) == 2)
                            {
                                // Keeps the identifier up to and including its first underscore,
                                // so "A_12" gives "A_". An identifier without an underscore gives
                                // an empty prefix, because IndexOf returns −1.
                                AttVals[0] = Utls.GetAtt(mH1, new string[] { "SUPPLY_FACILITY_IDENTIFIER" })[0].Substring(0, Utls.GetAtt(mH1, new string[] { "SUPPLY_FACILITY_IDENTIFIER" })[0].IndexOf("_") + 1);
                            }
                            else
                            {
                                // For any other case the prefix defaults to 1_.
                                AttVals[0] = "1_";
                            }
                            // Every new block from this pass carries the number 1 after the
                            // prefix, for example A_1. The second pass rewrites the identifier of
                            // each stretch end whose case is 1 or 2.
                            AttVals[0] = AttVals[0] + "1";


                            // Positions of existing blocks; no new block is placed on any of these
                            // points.
                            foreach (SelectedObject id in ssM)
                            {
                                mH1 = tr.GetObject(id.ObjectId, OpenMode.ForRead) as BlockReference;
                                pPtColChk.Add(mH1.Position);
                            }
                        }

                        Point3dCollection pPtCol = new Point3dCollection();

                        // Every vertex, including the start and end points, is a candidate for a
                        // block.
                        for (int ctPt = 0; ctPt < pLine.NumberOfVertices; ctPt++)
                        {
                            Point3d pPt = pLine.GetPoint3dAt(ctPt);

                            pPtCol.Add(pPt);
                        }

                        foreach (ObjectId oID in IDsOther)
                        {
                            Point3dCollection pPtCln = new Point3dCollection();

                            Polyline chkPoly = tr.GetObject(oID, OpenMode.ForRead) as Polyline;

                            // OnBothOperands keeps only points lying on both polylines, not points
                            // on their extensions.
                            pLine.IntersectWith(chkPoly, Intersect.OnBothOperands, pPtCln, IntPtr.Zero, IntPtr.Zero);

                            // Only a single crossing is handled. Pairs that meet at two or more
                            // points, or not at all, get no block.
                            if (pPtCln.Count == 1)
                            {
                                // A crossing at one of this polyline's own vertices is skipped,
                                // because the vertex loop below covers it. A crossing at an
                                // existing block is skipped as well.
                                if (!pPtCol.Contains(pPtCln[0]) && !pPtColChk.Contains(pPtCln[0]))
                                {
                                    // Placed on layer Ippdk_Planning_MH at scale 1, rotated by
                                    // Utls.SpecifyAngle for this polyline at that point.
                                    BlockReference mH = Utls.AddBlkRef(pPtCln[0], "MH_4D", "Ippdk_Planning_MH",
                                                            Utls.SpecifyAngle(pPtCln[0], pLine), 1);

                                    Utls.UpdAtt(mH, GlobalVar.MhTagLst, AttVals);
                                }                                
                                MergMH = MergMH + 1;
                            }
                        }

                        foreach (Point3d pPt in pPtCol)
                        {
                            // Two exclusions apply: vertices already used on an earlier polyline
                            // (PtsMhLst) and vertices already holding a block (pPtColChk).
                            if (!PtsMhLst.Contains(pPt) && !pPtColChk.Contains(pPt))
                            {
                                PtsMhLst.Add(pPt);

                                BlockReference mHVtx = Utls.AddBlkRef(pPt, "MH_4D", "Ippdk_Planning_MH",
                                                        Utls.SpecifyAngle(pPt, pLine), 1);
                                Utls.UpdAtt(mHVtx, GlobalVar.MhTagLst, AttVals);
                                
                                ctMhAdd = ctMhAdd + 1;
                            }
                            else
                            {
                                OutRageMH = OutRageMH + 1;
                            }
                        }
                    }
                    // Reports MergMH and OutRageMH for the first pass.
                    ed.WriteMessage("\n互緕ヰ悶榊碓塰硫緕ヰ。" + MergMH.ToString() + "緕汐銀音緕毅卿雨硫凾凾"
                                     + OutRageMH.ToString());

                    // Committing here makes the new blocks visible to Utls.GetInputData in the
                    // second transaction, where they become stretch ends.
                    tr.Commit();
                }

                // search for direct stream
                using (Transaction tr2 = db.TransactionManager.StartTransaction())
                {
                    // Second pass over the same selection set; the first pass added blocks but did
                    // not change which polylines are selected.
                    foreach (SelectedObject id in ss)
                    {
                        Polyline pLn = tr2.GetObject(id.ObjectId, OpenMode.ForRead) as Polyline;

                        SelectionSet ssM = Utls.GetInputData(pLn, "*");

                        // At least two blocks are needed to form a stretch.
                        if (ssM != null && ssM.Count > 1)
                        {
                            BlockReference mH1;
                            string sRes0;
                            int iLst0;
                            double dIv0;

                            if (Utls.ChkBlkCase(mH1 = tr2.GetObject(ssM[0].ObjectId, OpenMode.ForRead) as BlockReference, pLn.GetPointAtDist(pLn.GetDistAtPoint(mH1.Position) + 0.1)) == 1
                                 || Utls.ChkBlkCase(mH1 = tr2.GetObject(ssM[0].ObjectId, OpenMode.ForRead) as BlockReference,
                                                    pLn.GetPointAtDist(pLn.GetDistAtPoint(mH1.Position) + 0.1)) == 2)
                            {
                                // From the start block, the prefix up to the first underscore and
                                // the integer after it seed the numbering. Its
                                // SUPPLY_INVERTED_LEVEL, if numeric, becomes dIv0. For example,
                                // "A_5" and "100" give sRes0 "A_", iLst0 5 and dIv0 100. A
                                // non-integer part after the underscore makes int.Parse throw,
                                // which ends the pass through the outer catch without a commit.
                                string[] st0 = Utls.GetAtt(mH1, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" }).ToArray();

                                int iRes0 = st0[0].IndexOf("_");
                                sRes0 = st0[0].Substring(0, iRes0 + 1);
                                iLst0 = int.Parse(st0[0].Substring(iRes0 + 1));

                                if (double.TryParse(st0[1], out dIv0))
                                {
                                    dIv0 = System.Convert.ToDouble(st0[1]);
                                }
                                else
                                {
                                    dIv0 = 0;
                                }
                            }
                            else
                            {
                                // In other cases the prefix is 1_, numbering starts from 1, and
                                // the offset comes from SUPPLY_INVERTED_LEVEL or is 0.
                                string[] st0 = Utls.GetAtt(mH1, new string[] {"SUPPLY_INVERTED_LEVEL" }).ToArray();

                                sRes0 = "1_";
                                iLst0 = 1;

                                if (double.TryParse(st0[0], out dIv0))
                                {
                                    dIv0 = System.Convert.ToDouble(st0[0]);
                                }
                                else
                                {
                                    dIv0 = 0;
                                }
                            }

                            // Running number shared across all stretches of this polyline; each
                            // inserted block and each stretch end takes the next value.
                            int ctPt = iLst0;

                            // Consecutive entries of ssM are taken as a stretch, so the loop
                            // relies on Utls.GetInputData listing blocks in order along the
                            // polyline.
                            for (int ct = 0; ct < ssM.Count-1; ct++)
                            {
                                BlockReference mH = tr2.GetObject(ssM[ct].ObjectId, OpenMode.ForRead) as BlockReference;
                                BlockReference mH2 = tr2.GetObject(ssM[ct+1].ObjectId, OpenMode.ForRead) as BlockReference;

                                Point3d p1 = mH.Position;
                                Point3d p2 = mH2.Position;

                                double dSegLen = (p2 - p1).Length;

                                // Blocks closer to p1 than EqualPoint+0.1 are skipped by advancing
                                // ct itself, so coincident blocks do not form a zero-length
                                // stretch. The skip stops at the last block even if that block is
                                // still coincident.
                                while (dSegLen < Tolerance.Global.EqualPoint + 0.1 && ct < ssM.Count - 2)
                                {
                                    ct = ct + 1;
                                    mH2 = tr2.GetObject(ssM[ct + 1].ObjectId, OpenMode.ForRead) as BlockReference;
                                    p2 = mH2.Position;
                                    dSegLen = (p2 - p1).Length;
                                }

                                // Probe points lie 0.1 inside the stretch from each end.
                                // Utls.ChkBlkCase uses them to pick which numbered SUPPLY_POINT_n
                                // and SUPPLY_INVERTED_LEVEL_n attributes belong to this stretch at
                                // each block.
                                Point3d p1d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p1) + 0.1);
                                Point3d p2d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p2) - 0.1);

                                int iChPp1 = Utls.ChkBlkCase(mH, p1d);

                                int iChPp2 = Utls.ChkBlkCase(mH2, p2d);

                                string sPp1 = "SUPPLY_POINT_" + iChPp1.ToString();
                                string sIv1 = "SUPPLY_INVERTED_LEVEL_" + iChPp1.ToString();
                                string sPp2 = "SUPPLY_POINT_" + iChPp2.ToString();
                                string sIv2 = "SUPPLY_INVERTED_LEVEL_" + iChPp2.ToString();

                                // In st1 and st2, [0] is SUPPLY_PIPE_IDENTIFIER, [1] is the pipe
                                // type on the stretch side and [2] is the level on the stretch
                                // side.
                                string[] st1 = Utls.GetAtt(mH, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp1, sIv1 }).ToArray();
                                string[] st2 = Utls.GetAtt(mH2, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp2, sIv2 }).ToArray();

                                bool ModMh1 = false;
                                bool ModMh2 = false;
                                double dbt;

                                // Invalid values are replaced in memory and written back only when
                                // something changed, which lets the double.Parse calls below
                                // succeed. A non-numeric value becomes 1, and a type not matching
                                // GlobalVar.PipeTypePattern becomes DEFAULT_PIPE_TYPE.
                                if (!double.TryParse(st1[0], out dbt))
                                {
                                    st1[0] = "1";
                                    ModMh1 = true;
                                }
                                if (!Utls.ChkPattern(st1[1], GlobalVar.PipeTypePattern))
                                {
                                    st1[1] = "DEFAULT_PIPE_TYPE";
                                    ModMh1 = true;
                                }
                                if (!double.TryParse(st1[2], out dbt))
                                {
                                    st1[2] = "1";
                                    ModMh1 = true;
                                }
                                if (ModMh1)
                                {
                                    Utls.UpdAtt(mH, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp1, sIv1 },
                                        new string[] { st1[0], st1[1], st1[2] });
                                }

                                if (!double.TryParse(st2[0], out dbt))
                                {
                                    st2[0] = "1";
                                    ModMh2 = true;
                                }
                                if (!Utls.ChkPattern(st2[1], GlobalVar.PipeTypePattern))
                                {
                                    st2[1] = "DEFAULT_PIPE_TYPE";
                                    ModMh2 = true;
                                }
                                if (!double.TryParse(st2[2], out dbt))
                                {
                                    st2[2] = "1";
                                    ModMh2 = true;
                                }
                                if (ModMh2)
                                {
                                    Utls.UpdAtt(mH2, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp2, sIv2 },
                                        new string[] { st2[0], st2[1], st2[2] });
                                }

                                // Distance along the polyline plus the offset dIv0, rounded to 2
                                // decimals. These station values are what gets written into
                                // attributes.
                                double dDisPp1 = Math.Round(pLn.GetDistAtPoint(p1) + dIv0, 2);
                                double dDisPp2 = Math.Round(pLn.GetDistAtPoint(p2) + dIv0, 2);

                                // The first insertion station is one delta past the start. d01
                                // tracks the distance from the start and serves as the numerator
                                // of the interpolation fraction.
                                double dSttDis = dDisPp1 + delta;
                                double dDisDiff = dDisPp2 - dDisPp1;
                                double d01 = delta;

                                // These parses rely on the replacements above, which made the
                                // values numeric.
                                double dPld1 = double.Parse(st1[0]);
                                double dPld2 = double.Parse(st2[0]);

                                double dPldDis = dPld2 - dPld1;

                                double dIv1 = double.Parse(st1[2]);
                                double dIv2 = double.Parse(st2[2]);

                                double dIvDis = dIv2 - dIv1;

                                string sPipeType = st1[1];

                                // When the two ends disagree on pipe type, the type at the end
                                // with the higher level wins and is written to the other end's
                                // SUPPLY_POINT attribute. On equal levels the start's type is kept
                                // and copied to the end.
                                if (st1[1] != st2[1])
                                {
                                    if (dIv2 > dIv1)
                                    {
                                        sPipeType = st2[1];
                                        Utls.UpdAtt(mH, new string[] { sPp1 },
                                            new string[] { sPipeType });
                                    }
                                    else
                                    {
                                        Utls.UpdAtt(mH2, new string[] { sPp2 },
                                            new string[] { sPipeType });
                                    }
                                }

                                Point2d p1p = new Point2d(p1.X, p1.Y);
                                Point2d p2p = new Point2d(p2.X, p2.Y);

                                // Folds the segment direction so the rotation lies in [−90°, 90°)
                                // modulo 360. A segment at 45° gives 45°, one at 225° gives 405°
                                // (the same as 45°), and one at 90° gives 270°. Blocks on a
                                // stretch therefore share one orientation whichever way the
                                // stretch is drawn.
                                double a = Utls.RadianToDegree(p1p.GetVectorTo(p2p).Angle) + 90;
                                if (a > 360)
                                    a -= 360;

                                if (a >= 180 && a < 360)
                                    a += 180;

                                a -= 90;

                                // Worked example with delta 25, stations 100 and 160, levels 10
                                // and 16, and ElevDif 0.3. Blocks go at stations 125 and 150,
                                // because 175 ≥ 160 stops the loop. Their levels are 10+6·25/60 =
                                // 12.5 and 15, and their index 3 values are 12.2 and 14.7.
                                while (dSttDis < dDisPp2)
                                {
                                    ctPt = ctPt + 1;

                                    // Subtracting dIv0 turns the station back into a distance
                                    // along the polyline.
                                    Point3d pPt = pLn.GetPointAtDist(dSttDis - dIv0);
                                    double dIv0p = dIv1 + dIvDis * d01 / dDisDiff;

                                    // 13 values in GlobalVar.MhTagLst order: identifier, station,
                                    // interpolated SUPPLY_PIPE_IDENTIFIER value, level minus
                                    // ElevDif, pipe type twice, level twice, and five empty slots.
                                    string[] MhVals = new string[13];
                                    MhVals[0] = sRes0 + ctPt.ToString();
                                    MhVals[1] = dSttDis.ToString(Utls.DblFmt);
                                    MhVals[2] = (dPld1 + dPldDis * d01 / dDisDiff).ToString(Utls.DblFmt);
                                    MhVals[3] = (dIv0p - GlobalVar.ElevDif).ToString(Utls.DblFmt);
                                    MhVals[4] = sPipeType;
                                    MhVals[5] = sPipeType;
                                    MhVals[6] = dIv0p.ToString(Utls.DblFmt);
                                    MhVals[7] = MhVals[6];
                                    MhVals[8] = string.Empty;
                                    MhVals[9] = string.Empty;
                                    MhVals[10] = string.Empty;
                                    MhVals[11] = string.Empty;
                                    MhVals[12] = string.Empty;

                                    BlockReference mHs = Utls.AddBlkRef(pPt, "MH_4D", "Ippdk_Planning_MH",
                                                            Utls.DegreeToRadian(a), 1);
                                    Utls.UpdAtt(mHs, GlobalVar.MhTagLst, MhVals);

                                    dSttDis = dSttDis + delta;
                                    d01 = d01 + delta;
                                    ctMhAdd = ctMhAdd + 1;
                                }

                                // The stretch end takes the number after the last inserted block.
                                // Its identifier and its SUPPLY_INVERTED_LEVEL (set to its
                                // station) change only when its case is 1 or 2; otherwise the
                                // number is consumed without being written.
                                ctPt = ctPt + 1;
                                if (iChPp2 == 1 || iChPp2 == 2)
                                {
                                    Utls.UpdAtt(mH2, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" },
                                        new string[] { sRes0 + ctPt.ToString(), dDisPp2.ToString(Utls.DblFmt) });
                                }
                            }
                        }
                    }

                    // Reports ctMhAdd, which also includes the blocks from the first pass.
                    ed.WriteMessage("硯緕鱆篠緕艀贅続。" + ctMhAdd.ToString());
                    tr2.Commit();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is printed. A transaction still open is disposed without a commit,
                // while one already committed stays.
                ed.WriteMessage(ex.ToString());
            }

            // Restores the view saved at the start.
            Utls.Zoom(MinPt, MaxPt, new Point3d(), 1.0);
        }




        /// <summary>
        /// nUPD walks consecutive MH_7D pairs on each selected polyline. It rewrites the numbering,
        /// station and interpolated values of the MH_4D blocks lying between each pair, in the
        /// order Utls.GetInputData returns them. The only blocks it inserts are PLINE-info error
        /// markers.
        /// </summary>
        [CommandMethod("Planning", "nUPD", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void UpdBlkMh()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.
                           Application.DocumentManager.MdiActiveDocument;

            Database db = doc.Database;
            Editor ed = doc.Editor;
            Utls.DelErrBlk();
            ViewTableRecord curView = ed.GetCurrentView();
            Point3d MinPt = new Point3d(curView.CenterPoint.X - curView.Width / 2,
                                        curView.CenterPoint.Y - curView.Height / 2, 0);
            Point3d MaxPt = new Point3d(curView.Width / 2 + curView.CenterPoint.X,
                                        curView.Height / 2 + curView.CenterPoint.Y, 0);

            // ElevDif is subtracted from the lowest level when index 3 is rewritten.
            ReadElevDif();

            // All updates share one transaction, so an exception anywhere discards them all.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    String[] blkNames = new String[] { "PLINE-info", "MH_4D", "MH_7D" };

                    // Returning here ends the method inside the using block. The transaction is
                    // disposed uncommitted and the final Utls.Zoom is skipped.
                    if (Utls.ChkExstBlk(blkNames))
                    {
                        MessageBox.Show("緕ヰMH_4D,MH_7D及PLINE-info豕緕硫碓無緕ヰ、豕n緕枚外豕緕モ", "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string UpdStr;
                    string UpdDsgStr;

                    // One of two markers is printed for each of UpdGrdCote and UpdDsgCote, showing
                    // which updates are on before the user selects.
                    if (UpdGrdCote)
                    { UpdStr = "淕" ; }
                    else
                    { UpdStr = "筍"; }

                    if (UpdDsgCote)
                    { UpdDsgStr = "淕"; }
                    else
                    { UpdDsgStr = "筍"; }

                    // 筌綵継桟 猪換社艀紊讌
                    ed.WriteMessage("\n鱇笹社艀 膈綿：" + UpdStr + ", 弱銀膈綿：" + UpdDsgStr);

                    //  継酔 反巨筌
                    PromptSelectionOptions pso = new PromptSelectionOptions();
                    // The Select keyword, shown in the prompt through GetDisplayString, triggers
                    // UpdBlkMh_KeywordInput. A fresh options object is made on each run, so the
                    // handler is attached once per prompt.
                    pso.Keywords.Add("Select");
                    string sKeywordsM = pso.Keywords.GetDisplayString(true);
                    pso.MessageForAdding = string.Concat("\n", "MH_7D楔榊碓秘群賊秘傍硯群艇" + sKeywordsM);
                    pso.KeywordInput += UpdBlkMh_KeywordInput;
                    TypedValue[] value = new TypedValue[]
                    {
                        new TypedValue((int)DxfCode.Operator, "<and"),
                        new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                        new TypedValue((int)DxfCode.LayerName, GlobalVar.IppDsgLyrLst[0]),
                        new TypedValue((int)DxfCode.Operator, "and>")
                    };
                    // first argument is Type
                    // second argument is Value

                    SelectionFilter filter = new SelectionFilter(value);
                    PromptSelectionResult res = doc.Editor.GetSelection(pso, filter);
                    // Same retry rule as nRAIHOGA: re-prompt on every status except OK, and return
                    // on Cancel.
                    while (res.Status != PromptStatus.OK)
                    {
                        if (res.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("\n瞰綺捧得ワ褞秘");
                            return;
                        }
                        else
                        {
                            res = doc.Editor.GetSelection(pso, filter);
                        }
                    }

                    SelectionSet ss = res.Value;

                    Utls.ZoomToGrpLwp(ss);

                    // Set when a polyline's block data is rejected or a stretch end fails
                    // validation. It drives the message box at the end but does not prevent the
                    // commit.
                    bool errMhLst = false;

                    foreach (SelectedObject id in ss)
                    {
                        Polyline pLn = tr.GetObject(id.ObjectId, OpenMode.ForRead) as Polyline;
                        // ssD holds the MH_7D blocks that bound stretches, and ssM holds the MH_4D
                        // blocks to update. Both are taken as ordered along the polyline.
                        SelectionSet ssD = Utls.GetInputData(pLn, "MH_7D");
                        SelectionSet ssM = Utls.GetInputData(pLn, "MH_4D");

                        // A polyline without MH_7D blocks is reported and skipped.
                        if (ssD == null)
                        {
                            ed.WriteMessage("\n緕ワ綺硯硫篠緕艀緕箝=綺條です");
                            continue;
                        }
                        else
                        {
                            if (ssD.Count > 1)
                            {
                                // When Utls.ChkBlkData returns true, the whole polyline is flagged
                                // as an error instead of being processed.
                                if (!Utls.ChkBlkData(ssD))
                                {
                                    BlockReference mH1;
                                    int iRes0;
                                    string sRes0;
                                    double dIv0;
                                    int iLst0;

                                    // Uses the same start-block logic as nRAIHOGA, but takes it
                                    // from the first MH_7D.
                                    if (Utls.ChkBlkCase(mH1 = tr.GetObject(ssD[0].ObjectId, OpenMode.ForRead) as BlockReference, pLn.GetPointAtDist(pLn.GetDistAtPoint(mH1.Position) + 0.1)) == 1 ||
                                        Utls.ChkBlkCase(mH1 = tr.GetObject(ssD[0].ObjectId, OpenMode.ForRead) as BlockReference,
                                                        pLn.GetPointAtDist(pLn.GetDistAtPoint(mH1.Position) + 0.1)) == 2)
                                    {
                                        string[] st0 = Utls.GetAtt(mH1, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" }).ToArray();

                                        iRes0 = st0[0].IndexOf("_");
                                        sRes0 = st0[0].Substring(0, iRes0 + 1);
                                        iLst0 = int.Parse(st0[0].Substring(iRes0 + 1));

                                        if (double.TryParse(st0[1], out dIv0))
                                        {
                                            dIv0 = System.Convert.ToDouble(st0[1]);
                                        }
                                        else
                                        {
                                            dIv0 = 0;
                                        }
                                    }
                                    else
                                    {
                                        string[] st0 = Utls.GetAtt(mH1, new string[] { "SUPPLY_INVERTED_LEVEL" }).ToArray();

                                        sRes0 = "1_";
                                        iLst0 = 1;

                                        if (double.TryParse(st0[0], out dIv0))
                                        {
                                            dIv0 = System.Convert.ToDouble(st0[0]);
                                        }
                                        else
                                        {
                                            dIv0 = 0;
                                            // Only in this branch is a missing or non-numeric
                                            // offset written back to the block as 0.
                                            Utls.UpdAtt(mH1, new string[] { "SUPPLY_INVERTED_LEVEL" }, new string[] { "0" });
                                        }
                                    }


                                    BlockReference mH;
                                    BlockReference mH2;

                                    // Set by the first failing stretch end and never cleared for
                                    // this polyline. Later stretches of the same polyline are
                                    // still validated and marked, but not updated.
                                    bool ModMhLst = false;
                                    int ctPt = iLst0;
                                    // Index into ssM that persists across stretches. Each MH_4D is
                                    // consumed once, by the first stretch whose end station is
                                    // beyond its station.
                                    int ctMh = 0;
                                    int ct;

                                    for (ct = 0; ct < ssD.Count - 1; ct++)
                                    {
                                        mH = tr.GetObject(ssD[ct].ObjectId, OpenMode.ForRead) as BlockReference;
                                        mH2 = tr.GetObject(ssD[ct + 1].ObjectId, OpenMode.ForRead) as BlockReference;

                                        Point3d p1 = mH.Position;
                                        Point3d p2 = mH2.Position;

                                        // Coincident MH_7D pairs (within EqualPoint+0.1) are
                                        // skipped without any update.
                                        if ((p2 - p1).Length > Tolerance.Global.EqualPoint + 0.1)
                                        {
                                            Point3d p1d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p1) + 0.1);
                                            Point3d p2d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p2) - 0.1);

                                            int iChPp1 = Utls.ChkBlkCase(mH, p1d);

                                            int iChPp2 = Utls.ChkBlkCase(mH2, p2d);

                                            string sPp1 = "SUPPLY_POINT_" + iChPp1.ToString();
                                            string sIv1 = "SUPPLY_INVERTED_LEVEL_" + iChPp1.ToString();
                                            string sPp2 = "SUPPLY_POINT_" + iChPp2.ToString();
                                            string sIv2 = "SUPPLY_INVERTED_LEVEL_" + iChPp2.ToString();

                                            string[] st1 = Utls.GetAtt(mH, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp1, sIv1 }).ToArray();
                                            string[] st2 = Utls.GetAtt(mH2, new string[] { "SUPPLY_PIPE_IDENTIFIER", sPp2, sIv2 }).ToArray();

                                            double dbt;

                                            // Unlike nRAIHOGA, bad values are not replaced. A
                                            // PLINE-info marker is placed at the block on layer
                                            // Ippdk_Error at 45°, with
                                            // SUPPLY_POINT_RE_ASSIGNMENT_STATUS set to
                                            // FORCE_REASSIGN_TO_NETWORK.
                                            if (!Utls.ChkPattern(st1[1], GlobalVar.PipeTypePattern)
                                                || !double.TryParse(st1[2], out dbt))
                                            {
                                                BlockReference mh1 = Utls.AddBlkRef(p1, "PLINE-info", "Ippdk_Error", Utls.DegreeToRadian(45), 1);
                                                Utls.UpdAtt(mh1, new string[] { "SUPPLY_POINT_RE_ASSIGNMENT_STATUS" },
                                                    new string[] { "FORCE_REASSIGN_TO_NETWORK" });
                                                ModMhLst = true;
                                                errMhLst = true;

                                            }

                                            if (!Utls.ChkPattern(st2[1], GlobalVar.PipeTypePattern)
                                                || !double.TryParse(st2[2], out dbt))
                                            {
                                                BlockReference mh2 = Utls.AddBlkRef(p2, "PLINE-info", "Ippdk_Error", Utls.DegreeToRadian(45), 1);
                                                Utls.UpdAtt(mh2, new string[] { "SUPPLY_POINT_RE_ASSIGNMENT_STATUS" },
                                                    new string[] { "FORCE_REASSIGN_TO_NETWORK" });
                                                ModMhLst = true;
                                                errMhLst = true;
                                            }

                                            if (!ModMhLst)
                                            {

                                                // Stations are not rounded here, unlike in nRAIHOGA.
                                                double dDisPp1 = pLn.GetDistAtPoint(p1) + dIv0;
                                                double dDisPp2 = pLn.GetDistAtPoint(p2) + dIv0;

                                                double dDisDiff = dDisPp2 - dDisPp1;

                                                double dPld1 = double.Parse(st1[0]);
                                                double dPld2 = double.Parse(st2[0]);

                                                double dPldDis = dPld2 - dPld1;

                                                double dIv1 = double.Parse(st1[2]);
                                                double dIv2 = double.Parse(st2[2]);

                                                double dIvDis = dIv2 - dIv1;

                                                string sPipeType = st1[1];


                                                if (st1[1] != st2[1])
                                                {
                                                    if (dIv2 > dIv1)
                                                    {
                                                        sPipeType = st2[1];
                                                        Utls.UpdAtt(mH, new string[] { sPp1 },
                                                            new string[] { sPipeType });
                                                    }
                                                    else
                                                    {
                                                        Utls.UpdAtt(mH2, new string[] { sPp2 },
                                                            new string[] { sPipeType });
                                                    }
                                                }

                                                // Runs only while unconsumed MH_4D blocks remain;
                                                // ssM is null when the polyline has none.
                                                if (ssM != null && ssM.Count > 0 && ctMh < ssM.Count)
                                                {
                                                    BlockReference mHMid = tr.GetObject(ssM[ctMh].ObjectId, OpenMode.ForRead) as BlockReference;


                                                    // Station of the next MH_4D to consider. The loop
                                                    // below handles blocks while their station is before
                                                    // the stretch end, so a block exactly at dDisPp2 is
                                                    // left for the next stretch.
                                                    double dSttDis = pLn.GetDistAtPoint(mHMid.Position) + dIv0;


                                                    while (dSttDis < dDisPp2 && ctMh <= (ssM.Count-1))
                                                    {

                                                        mHMid = tr.GetObject(ssM[ctMh].ObjectId, OpenMode.ForWrite) as BlockReference;

                                                        // Full attribute array in GlobalVar.MhTagLst order;
                                                        // only selected indices are overwritten before the
                                                        // whole array is written back.
                                                        string[] st = Utls.GetAtt(mHMid, GlobalVar.MhTagLst).ToArray();


                                                        Point3d m1Pt;
                                                        // Probe point 0.1 past the stretch start. If
                                                        // GetPointAtDist throws there, for example at the
                                                        // polyline's end, the point 0.1 before is used
                                                        // instead.
                                                        try
                                                        {
                                                            m1Pt = pLn.GetPointAtDist(pLn.GetDistAtPoint(p1) + 0.1);
                                                        }
                                                        catch
                                                        {
                                                            m1Pt = pLn.GetPointAtDist(pLn.GetDistAtPoint(p1) - 0.1);
                                                        }

                                                        // The MH_4D's case relative to that probe decides
                                                        // which half of its attribute layout receives the
                                                        // new values: indices 1 and 4–7, or indices 8–12.
                                                        int iChStPp = Utls.ChkBlkCase(mHMid, m1Pt);

                                                        ctPt = ctPt + 1;
                                                        // d01 is the distance from the stretch start, so the
                                                        // level varies linearly between the two MH_7D
                                                        // levels. For example, a start at 100, an end at
                                                        // 160, a block at 130 and levels 10 and 16 give 13.
                                                        double d01 = dSttDis - dDisPp1;
                                                        double dIv0p = dIv1 + dIvDis * d01 / dDisDiff;

                                                        // Renumbers in sequence from the start MH_7D's
                                                        // number.
                                                        st[0] = sRes0 + ctPt.ToString();

                                                        if (UpdGrdCote)
                                                        {
                                                            st[2] = (dPld1 + dPldDis * d01 / dDisDiff).ToString(Utls.DblFmt);
                                                        }

                                                        // Collects the new level plus any numeric levels
                                                        // from the other half, and index 3 becomes the
                                                        // lowest of them minus ElevDif. For example, 12.5
                                                        // and 12.1 with ElevDif 0.3 give 11.8.
                                                        List<double> IvValLst= new List<double>();
                                                        IvValLst.Add(dIv0p);

                                                        if (iChStPp == 1 || iChStPp == 2)
                                                        {
                                                            
                                                            // For case 1 or 2: station at index 1, pipe type at
                                                            // 4 and 5, and level at 6 and 7 when UpdDsgCote is
                                                            // on. The existing values at 10 and 11 only join the
                                                            // minimum.
                                                            st[1] = dSttDis.ToString(Utls.DblFmt);
                                                            st[4] = sPipeType;
                                                            st[5] = sPipeType;

                                                            if (UpdDsgCote)
                                                            {
                                                                st[6] = dIv0p.ToString(Utls.DblFmt);
                                                                st[7] = st[6];
                                                            }
                                                            if (double.TryParse(st[10], out dbt))
                                                            {
                                                                IvValLst.Add(System.Convert.ToDouble(st[10]));
                                                            }
                                                            if (double.TryParse(st[11], out dbt))
                                                            {
                                                                IvValLst.Add(System.Convert.ToDouble(st[11]));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // For other cases: pipe type at 8 and 9, level at 10
                                                            // and 11 when UpdDsgCote is on, and station at 12.
                                                            // The existing values at 6 and 7 join the minimum.
                                                            st[8] = sPipeType;
                                                            st[9] = sPipeType;
                                                            
                                                            if (UpdDsgCote)
                                                            {
                                                                st[10] = dIv0p.ToString(Utls.DblFmt);
                                                                st[11] = st[10];
                                                            }

                                                            st[12] = dSttDis.ToString(Utls.DblFmt);
                                                            if (double.TryParse(st[6], out dbt))
                                                            {
                                                                IvValLst.Add(System.Convert.ToDouble(st[6]));
                                                            }
                                                            if (double.TryParse(st[7], out dbt))
                                                            {
                                                                IvValLst.Add(System.Convert.ToDouble(st[7]));
                                                            }
                                                        }
                                                        // Written whatever UpdDsgCote is set to.
                                                        st[3] = (IvValLst.Min() - GlobalVar.ElevDif).ToString(Utls.DblFmt);

                                                        Utls.UpdAtt(mHMid, GlobalVar.MhTagLst, st);

                                                        // Advances to the next MH_4D and reloads its station
                                                        // so the while test sees it. Past the last block the
                                                        // loop ends on the count check.
                                                        ctMh = ctMh + 1;
                                                        if (ctMh <= (ssM.Count-1))
                                                        {
                                                            mHMid = tr.GetObject(ssM[ctMh].ObjectId, OpenMode.ForRead) as BlockReference;
                                                            dSttDis = pLn.GetDistAtPoint(mHMid.Position) + dIv0;
                                                        }
                                                    }
                                                }

                                                // In both branches the end MH_7D gets the next
                                                // number, and its station goes into
                                                // SUPPLY_INVERTED_LEVEL. ctPt carries on from here
                                                // into the next stretch.
                                                ctPt = ctPt + 1;
                                                if (iChPp2 == 1 || iChPp2 == 2)
                                                {
                                                    Utls.UpdAtt(mH2, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" },
                                                        new string[] { sRes0 + ctPt.ToString(), dDisPp2.ToString(Utls.DblFmt) });
                                                }
                                                else
                                                {
                                                    Utls.UpdAtt(mH2, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" },
                                                        new string[] { sRes0 + ctPt.ToString(), dDisPp2.ToString(Utls.DblFmt) });
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    // Utls.ChkBlkData rejected this polyline's MH_7D blocks, so
                                    // nothing on it is updated.
                                    errMhLst = true;
                                }
                            }
                            else
                            {
                                // A single MH_7D cannot bound a stretch, so this case is reported
                                // like a polyline without MH_7D.
                                ed.WriteMessage("\n緕ワ綺硯硫篠緕艀緕箝=綺條です");
                            }
                        }
                    }

                    // The message box is only a warning; the commit below still saves the updates
                    // and the error markers.
                    if (errMhLst)
                    {
                        System.Windows.Forms.MessageBox.Show("群賊楔榊緕ヰ瞰秘碓綺舒　おおおおお絳、関联測量音疱.\n", 
                            "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ed.WriteMessage("\n翻祁楔榊。" + "\n");
                    }

                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    // The exception details are printed. Leaving the using block disposes the
                    // transaction, which discards this run's changes.
                    ed.WriteMessage(ex.ToString());
                }
            }
            // Runs after normal completion or a caught exception, but not after the early returns
            // above.
            Utls.Zoom(MinPt, MaxPt, new Point3d(), 1.0);
        }

        /// <summary>
        /// nCP replaces selected MH_4D and/or MH_7D block references with the other name at the
        /// same position and rotation, copying their attributes in GlobalVar.MhTagLst order.
        /// HcpCase decides the direction. This command neither saves nor restores the view and does
        /// not read ElevDif.
        /// </summary>
        [CommandMethod("Planning", "nCP", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void ChgStatusMh()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Only the two block names are checked; PLINE-info is not needed here.
                    String[] blkNames = new String[] { "MH_4D", "MH_7D" };

                    if (Utls.ChkExstBlk(blkNames))
                    {
                        MessageBox.Show("緕ヰMH_4D,MH_7D及PLINE-info豕緕硫碓無緕ヰ、豕n緕枚外豕緕モ", "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string HcpTxt = string.Empty;

                    // HcpCase 0 converts both ways, 1 converts only MH_4D to MH_7D, and 2 converts
                    // only MH_7D to MH_4D. Any other value leaves the status text empty and
                    // converts nothing.
                    switch (Planning.HcpCase)
                    {
                        case 0:
                            HcpTxt = "蛍銀箝継酔";
                            break;
                        case 1:
                            HcpTxt = "ワ綺絳";
                            break;
                        case 2:
                            HcpTxt = "緕ワ緕絳";
                            break;
                    }

                    ed.WriteMessage("\n鱇緕ホ緕猪換素繭=緕Hc" + HcpTxt);


                    //  継酔 反巨筌
                    PromptSelectionOptions pso = new PromptSelectionOptions();
                    pso.Keywords.Add("Select");
                    string sKeywordsM = pso.Keywords.GetDisplayString(true);
                    pso.MessageForAdding = string.Concat("\n", "MH_4D, MH_7D緕ヰ繕き件e式絳測量音疱。" + sKeywordsM);
                    pso.KeywordInput += ChgStatusMh_KeywordInput;
                    // Because of <or, any INSERT passes the filter, not only MH_4D. The loop
                    // ignores block names other than MH_4D and MH_7D.
                    TypedValue[] value = new TypedValue[]
                    {
                        new TypedValue((int)DxfCode.Operator, "<or"),
                        new TypedValue((int)DxfCode.Start, "INSERT"),            
                        new TypedValue((int)DxfCode.BlockName, "MH_4D"),
                        new TypedValue((int)DxfCode.Operator, "or>")
                    };
                    // first argument is Type
                    // second argument is Value

                    SelectionFilter filter = new SelectionFilter(value);
                    PromptSelectionResult res = doc.Editor.GetSelection(pso, filter);
                    while (res.Status != PromptStatus.OK)
                    {
                        if (res.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("\n瞰綺捧得ワ褞秘");
                            return;
                        }
                        else {
                            res = doc.Editor.GetSelection(pso, filter);
                        }
                    }

                    SelectionSet ss = res.Value;

                    int ctMhChg = 0;

                    foreach (SelectedObject id in ss)
                    {
                        BlockReference mh = tr.GetObject(id.ObjectId, OpenMode.ForRead) as BlockReference;
                        // BlockReference.Name is compared exactly.
                        if (mh.Name == "MH_4D")
                        {
                            if (Planning.HcpCase == 0 || Planning.HcpCase == 1)
                            {
                                string[] stmh = Utls.GetAtt(mh, GlobalVar.MhTagLst).ToArray();
                                // The replacement goes on layer Ippdk_Planning_MH at scale 1,
                                // whatever the original's layer and scale. The attribute values
                                // are read before the original is erased.
                                BlockReference mh1 = Utls.AddBlkRef(mh.Position, "MH_7D", "Ippdk_Planning_MH",
                                                                      mh.Rotation, 1);
                                Utls.UpdAtt(mh1, GlobalVar.MhTagLst, stmh);
                                // The reference was opened ForRead, so UpgradeOpen is needed
                                // before Erase.
                                mh.UpgradeOpen();
                                mh.Erase();
                                ctMhChg = ctMhChg + 1;
                            }
                        }
                        else if (mh.Name == "MH_7D")
                        {
                            if (Planning.HcpCase == 0 || Planning.HcpCase == 2)
                            {
                                string[] stmh = Utls.GetAtt(mh, GlobalVar.MhTagLst).ToArray();
                                BlockReference mh1 = Utls.AddBlkRef(mh.Position, "MH_4D", "Ippdk_Planning_MH",
                                                                      mh.Rotation, 1);
                                Utls.UpdAtt(mh1, GlobalVar.MhTagLst, stmh);
                                mh.UpgradeOpen();
                                mh.Erase();
                                ctMhChg = ctMhChg + 1;
                            }
                        }
                    }
                    

                    // Reports ctMhChg, the number of blocks replaced.
                    ed.WriteMessage("\n" + ctMhChg.ToString() + "緕硯" + "緕鱆篠緕艀贅続。");

                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage(ex.ToString());
                }
            }
        }

        /// <summary>
        /// For each selected polyline whose blocks pass Utls.ChkBlkData, nDMB optionally adds (a) a
        /// length/slope label with an arrow per stretch and (b) a name block per block reference.
        /// After all polylines it runs (c) Utls.ShowCote for each distinct block. Everything shares
        /// one transaction.
        /// </summary>
        [CommandMethod("Planning", "nDMB", null, CommandFlags.Modal, null, "DorveLia", "DorveLia")]
        public void AddDataOnRoute()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.
                           Application.DocumentManager.MdiActiveDocument;

            Database db = doc.Database;
            Editor ed = doc.Editor;
            Utls.DelErrBlk();
            ViewTableRecord curView = ed.GetCurrentView();
            Point3d MinPt = new Point3d(curView.CenterPoint.X - curView.Width / 2,
                                        curView.CenterPoint.Y - curView.Height / 2, 0);
            Point3d MaxPt = new Point3d(curView.Width / 2 + curView.CenterPoint.X,
                                        curView.Height / 2 + curView.CenterPoint.Y, 0);

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Also checks SEAL_9D and INTERFERENCE_2D, the block names used for name
                    // blocks.
                    String[] blkNames = new String[]
                        { "PLINE-info", "MH_4D", "MH_7D", "SEAL_9D", "INTERFERENCE_2D" };

                    if (Utls.ChkExstBlk(blkNames))
                    {
                        MessageBox.Show("緕ヰMH_4D,MH_7D及PLINE-info豕緕硫碓無緕ヰ、豕n緕枚外豕緕モ", "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string AddInfoStr;
                    string AddNameBlkStr;
                    string AddCoteBlkStr;

                    // Builds one marker per flag (AddInfo, AddNameBlk, AddCoteBlk) for the
                    // settings line printed before selection.
                    if (AddInfo)
                    { AddInfoStr = "淕"; }
                    else
                    { AddInfoStr = "筍"; }
                    if (AddNameBlk)
                    { AddNameBlkStr = "淕"; }
                    else
                    { AddNameBlkStr = "筍"; }
                    if (AddCoteBlk)
                    { AddCoteBlkStr = "淕"; }
                    else
                    { AddCoteBlkStr = "筍"; }

                    // 筌綵継桟 猪換社艀紊讌
                    ed.WriteMessage("\n" + "鱇笹箝継酔"  + AddInfoStr +
                                    "、鱇笹箝継酔"  + AddNameBlkStr +
                                    "、鱇笹箝継酔"  + AddCoteBlkStr);
                                   
                    //  継酔 反巨筌
                    PromptSelectionOptions pso = new PromptSelectionOptions();
                    // The Select keyword triggers AddDataOnRoute_KeywordInput, which reprints the
                    // same settings line.
                    pso.Keywords.Add("Select");
                    string sKeywordsM = pso.Keywords.GetDisplayString(true);
                    pso.MessageForAdding = string.Concat("\n", "MH_7D楔榊碓秘群賊秘傍硯群艇" + sKeywordsM);
                    pso.KeywordInput += AddDataOnRoute_KeywordInput;
                    TypedValue[] value = new TypedValue[]
                    {
                        new TypedValue((int)DxfCode.Operator, "<and"),
                        new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                        new TypedValue((int)DxfCode.LayerName, GlobalVar.IppDsgLyrLst[0]),
                        new TypedValue((int)DxfCode.Operator, "and>")
                    };
                    // first argument is Type
                    // second argument is Value

                    SelectionFilter filter = new SelectionFilter(value);
                    PromptSelectionResult res = doc.Editor.GetSelection(pso, filter);
                    while (res.Status != PromptStatus.OK)
                    {
                        if (res.Status == PromptStatus.Cancel)
                        {
                            ed.WriteMessage("\n瞰綺捧得ワ褞秘");
                            return;
                        }
                        else
                        {
                            res = doc.Editor.GetSelection(pso, filter);
                        }
                    }

                    SelectionSet ss = res.Value;
                    Utls.ZoomToGrpLwp(ss);
                    bool ErrMhLst = false;

                    // Distinct block ids from all processed polylines, so a block shared by two
                    // polylines gets a single Utls.ShowCote call in step (c).
                    ObjectIdCollection IDs = new ObjectIdCollection();

                    foreach (SelectedObject id in ss)
                    {
                        Polyline pLn = tr.GetObject(id.ObjectId, OpenMode.ForRead) as Polyline;
                        // All block references on the polyline, of any name.
                        SelectionSet ssD = Utls.GetInputData(pLn, "*");

                        // Polylines with no blocks, or rejected by Utls.ChkBlkData, are skipped
                        // entirely and add nothing to IDs. Unlike nUPD, no error is flagged for
                        // them.
                        if (ssD != null && !Utls.ChkBlkData(ssD))
                        {
                            // a. 篠緕艀贅続痔塋
                            if (ssD.Count > 1 && AddInfo)
                            {

                                // Once a stretch end fails validation, labels are skipped for the
                                // rest of this polyline's stretches.
                                bool ErrPpLst = false;

                                for (int ct = 0; ct < ssD.Count - 1; ct++)
                                {
                                    BlockReference mH = tr.GetObject(ssD[ct].ObjectId, OpenMode.ForRead)
                                                            as BlockReference;
                                    BlockReference mH2 = tr.GetObject(ssD[ct + 1].ObjectId, OpenMode.ForRead)
                                                            as BlockReference;

                                    Point3d p1 = mH.Position;
                                    Point3d p2 = mH2.Position;

                                    // Coincident pairs within EqualPoint+0.1 get no label, which
                                    // also keeps dLen above zero for the slope division.
                                    if ((p2 - p1).Length > Tolerance.Global.EqualPoint + 0.1)
                                    {

                                        // 笨巻 蝟継酔 冴坿 蔚
                                        Point3d p1d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p1) + 0.1);
                                        Point3d p2d = pLn.GetPointAtDist(pLn.GetDistAtPoint(p2) - 0.1);

                                        int iChPp1 = Utls.ChkBlkCase(mH, p1d);
                                        int iChPp2 = Utls.ChkBlkCase(mH2, p2d);

                                        string sPp1 = "SUPPLY_POINT_" + iChPp1.ToString();
                                        string sIv1 = "SUPPLY_INVERTED_LEVEL_" + iChPp1.ToString();
                                        string sPp2 = "SUPPLY_POINT_" + iChPp2.ToString();
                                        string sIv2 = "SUPPLY_INVERTED_LEVEL_" + iChPp2.ToString();

                                        // Here st[0] is the pipe type and st[1] the level on the
                                        // stretch side; SUPPLY_PIPE_IDENTIFIER is not read.
                                        string[] st1 = Utls.GetAtt(mH,
                                                        new string[] { sPp1, sIv1 }).ToArray();
                                        string[] st2 = Utls.GetAtt(mH2,
                                                        new string[] { sPp2, sIv2 }).ToArray();

                                        double dbt;

                                        // Failing ends get the same Ippdk_Error marker as in nUPD.
                                        if (!Utls.ChkPattern(st1[0], GlobalVar.PipeTypePattern)
                                            || !double.TryParse(st1[1], out dbt))
                                        {
                                            BlockReference mh1 = 
                                                Utls.AddBlkRef(p1, "PLINE-info", "Ippdk_Error", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(mh1, new string[] { "SUPPLY_POINT_RE_ASSIGNMENT_STATUS" },
                                                new string[] { "FORCE_REASSIGN_TO_NETWORK" });
                                            ErrPpLst = true;
                                            ErrMhLst = true;

                                        }

                                        if (!Utls.ChkPattern(st2[0], GlobalVar.PipeTypePattern)
                                            || !double.TryParse(st2[1], out dbt))
                                        {
                                            BlockReference mh2 = 
                                                Utls.AddBlkRef(p2, "PLINE-info", "Ippdk_Error", Utls.DegreeToRadian(45), 1);
                                            Utls.UpdAtt(mh2, new string[] { "SUPPLY_POINT_RE_ASSIGNMENT_STATUS" },
                                                new string[] { "FORCE_REASSIGN_TO_NETWORK" });
                                            ErrPpLst = true;
                                            ErrMhLst = true;
                                        }

                                        if (!ErrPpLst)
                                        {       
                                            // Straight-line distance between the two blocks, not
                                            // the length along the polyline.
                                            double dLen = p1.DistanceTo(p2);

                                            double dIv1 = double.Parse(st1[1]);
                                            double dIv2 = double.Parse(st2[1]);

                                            // Slope as a fraction. For example, levels 10 and 10.5
                                            // over a length of 25 give 0.02, shown as =2%.
                                            double dSlp = (dIv2 - dIv1) / dLen;
                                            string sPipeType = st1[0];

                                            // Label text is the pipe type from st1[0] as read,
                                            // then @, then the length in Utls.DblFmt.
                                            string sLen = sPipeType + "@" + dLen.ToString(Utls.DblFmt);

                                            // The percentage is absolute and rounded to a whole
                                            // number by the 0 format, so only the arrow shows
                                            // direction.
                                            string sSlp = "=" + Math.Abs(dSlp * 100).ToString("0") + "%";

                                            if (st1[0] != st2[0])
                                            {
                                                if (dIv2 > dIv1)
                                                {
                                                    sPipeType = st2[0];
                                                    Utls.UpdAtt(mH, new string[] { sPp1 },
                                                        new string[] { sPipeType });
                                                }
                                                else
                                                {
                                                    Utls.UpdAtt(mH2, new string[] { sPp2 },
                                                        new string[] { sPipeType });   
                                                }
                                            }

                                            Point2d p1p = new Point2d(p1.X, p1.Y);
                                            Point2d p2p = new Point2d(p2.X, p2.Y);

                                            // dDeg is the segment direction from p1 to p2. dRot is
                                            // folded as in nRAIHOGA into [−90°, 90°) modulo 360.
                                            double dDeg = Utls.RadianToDegree(p1p.GetVectorTo(p2p).Angle);

                                            double dRot = dDeg + 90;
                                            if (dRot > 360)
                                                dRot -= 360;

                                            if (dRot >= 180 && dRot < 360)
                                                dRot += 180;

                                            dRot -= 90;

                                            double a = dRot;

                                            // Both angles are converted to radians for
                                            // Utls.PolarPoints, while a keeps the folded value in
                                            // degrees for the block rotation.
                                            dDeg = Utls.DegreeToRadian(dDeg);
                                            dRot = Utls.DegreeToRadian(dRot);

                                            // Midpoint of the straight segment, measured from p1.
                                            Point3d pPt = Utls.PolarPoints(p1, dDeg, dLen / 2);
                                            Point3d pIppTxt;
                                            // The offset is perpendicular to the folded direction,
                                            // so the same InfoPos puts the label on the same side
                                            // whichever way the segment was drawn.
                                            if (InfoPos)
                                            {
                                                pIppTxt = Utls.PolarPoints(pPt, dRot + Math.PI / 2, InfoDist);
                                            }
                                            else
                                            {
                                                pIppTxt = Utls.PolarPoints(pPt, dRot - Math.PI / 2, InfoDist);
                                            }
                                            // Placed on layer GlobalVar.PtsLyr[12] at scale
                                            // InfoTxtH/2; the LENGTH and INCLINATION attributes
                                            // receive the two strings.
                                            BlockReference mh1 = Utls.AddBlkRef(pIppTxt, "PLINE-info",
                                                                    GlobalVar.PtsLyr[12], Utls.DegreeToRadian(a),
                                                                    InfoTxtH/2);
                                            Utls.UpdAtt(mh1, new string[] { "LENGTH", "INCLINATION" },
                                                new string[] { sLen, sSlp });

                                            // 区jeｑ篠卯箝
                                            Point2d pArw1;
                                            Point2d pArw2;
                                            Point2d pArw3;
                                            // The arrow points along the segment from the higher
                                            // level toward the lower. When dIv1 ≥ dIv2 it starts
                                            // 4·InfoTxtH behind the label, runs 8·InfoTxtH forward
                                            // and adds a 1·InfoTxtH head; otherwise it is
                                            // mirrored. With InfoTxtH 2 it starts 8 back, the
                                            // shaft ends 8 ahead and the head ends 10 ahead.
                                            if (dIv1 >= dIv2)
                                            {
                                                Point3d pIppTxtStr = Utls.PolarPoints(pIppTxt, dDeg, InfoTxtH * -4);

                                                pArw1 = new Point2d(pIppTxtStr.X, pIppTxtStr.Y);

                                                pArw2 = Utls.PolarPoints(pArw1, dDeg, InfoTxtH * 8);
                                                pArw3 = Utls.PolarPoints(pArw2, dDeg, InfoTxtH * 1);
                                            }
                                            else
                                            {
                                                Point3d pIppTxtStr = Utls.PolarPoints(pIppTxt, dDeg, InfoTxtH * 4);

                                                pArw1 = new Point2d(pIppTxtStr.X, pIppTxtStr.Y);

                                                pArw2 = Utls.PolarPoints(pArw1, dDeg, InfoTxtH * -8);
                                                pArw3 = Utls.PolarPoints(pArw2, dDeg, InfoTxtH * -1);
                                            }
                                            // The last argument is InfoTxtH/2.5, which is 0.8 for
                                            // the default.
                                            Utls.DrawArrow(pArw1, pArw2, pArw3, InfoTxtH/2.5);
                                        }
                                    }
                                }
                            }

                            // b. 尻篠吉度追加モ
                            if (AddNameBlk)
                            {
                                // Runs for every block on the polyline, independent of AddInfo and
                                // of any validation errors in step (a).
                                foreach (SelectedObject ids in ssD)
                                {
                                    BlockReference mH = tr.GetObject(ids.ObjectId, OpenMode.ForRead) as BlockReference;
                                    string[] st1 = Utls.GetAtt(mH, new string[] { "SUPPLY_FACILITY_IDENTIFIER" }).ToArray();
                                    string sHrVl = st1[0];

                                    // The identifier is split at its first - and first _, so
                                    // "A-B_3" gives A, B and 3. Without a dash the first part is
                                    // empty and the second runs from the start to the underscore.
                                    // Without an underscore the Substring length is negative, and
                                    // the resulting exception ends the command with nothing
                                    // committed.
                                    int iDash = sHrVl.IndexOf("-");
                                    int iUscore = sHrVl.IndexOf("_");

                                    // Rotation follows Utls.SpecifyAngle at the block's position
                                    // on this polyline.
                                    double dRot = Utls.SpecifyAngle(mH.Position, pLn);

                                    Point3d pPt;
                                    BlockReference mh1;
                                    if (NameBlkPos)
                                    {
                                        pPt = Utls.PolarPoints(mH.Position, dRot + Math.PI / 2, NameBlkDis);
                                        mh1 = Utls.AddBlkRef(pPt, "SEAL_9D", "Ippdk_TextLu",
                                                               dRot, NameBlkScl);
                                    }
                                    else
                                    {
                                        pPt = Utls.PolarPoints(mH.Position, dRot - Math.PI / 2, NameBlkDis);
                                        mh1 = Utls.AddBlkRef(pPt, "INTERFERENCE_2D", "Ippdk_TextLu",
                                                                dRot, NameBlkScl);
                                    }

                                    // SUPPLY_FACILITY_IDENTIFIER gets the part before the dash;
                                    // the other two tags get the middle and last parts.
                                    Utls.UpdAtt(mh1, new string[] { "SUPPLY_FACILITY_IDENTIFIER", "筆式", "綿测量音" },
                                                new string[] { sHrVl.Substring(0, Math.Max(iDash, 0)), sHrVl.Substring(iDash + 1, iUscore - iDash - 1), sHrVl.Substring(iUscore + 1) });
                                }
                            }

                            //  交纂 IDs託秀
                            foreach (SelectedObject ids in ssD)
                            {
                                // Only polylines that passed the checks above reach this point.
                                if (!IDs.Contains(ids.ObjectId))
                                    IDs.Add(ids.ObjectId);
                            }
                        }
                    }


                    // c. み継 碧竢牽 託秀
                    if (AddCoteBlk)
                    {
                        // Runs after all polylines, so each distinct block is handled once.
                        foreach (ObjectId ids in IDs)
                        {
                            BlockReference mH = tr.GetObject(ids, OpenMode.ForRead) as BlockReference;
                            switch (mH.Name)
                            {
                                case "MH_7D":
                                    // continue inside the switch moves on to the next id, which
                                    // here has the same effect as skipping the call.
                                    if (!ApplyMainMh) { continue; }
                                    Utls.ShowCote(mH);
                                    break;
                                case "MH_4D":
                                    if (ApplyMinorMh)
                                    {
                                        Utls.ShowCote(mH);
                                    }
                                    break;
                            }
                        }
                    }

                    // Only a warning; the commit below still saves the labels, name blocks and
                    // error markers.
                    if (ErrMhLst)
                    {
                        System.Windows.Forms.MessageBox.Show("群賊楔榊緕ヰ瞰秘碓綺舒　おおおおおE,ｑ篠卯箝E塢醸Eモ、群緕鱆篠s関E棚う音疱.\n", 
                                                                "DorveLia", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ed.WriteMessage("\n翻祁楔榊。" + "\n");
                    }

                    tr.Commit();
                }
                catch (System.Exception ex)
                {
                    // The exception is printed, and the transaction is disposed without a commit,
                    // discarding this run's additions.
                    ed.WriteMessage(ex.ToString());
                }
            }

            // Restores the view saved at the start, except after the early returns above.
            Utls.Zoom(MinPt, MaxPt, new Point3d(), 1.0);
        }



        /// <summary>
        /// Attaches sHcpSrc to a polyline in its own transaction. It creates a text near the
        /// polyline's start and stores, through Utls.AddXRecordToObj, an xrecord named HcpInfo
        /// holding the string and the text's handle.
        /// </summary>
        private static void AssignHcpMH(Polyline pLine, string sHcpSrc)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // The polyline is reopened ForWrite in this transaction by its ObjectId; the
                    // pLine argument supplies only the id, the start point and the angle.
                    DBObject pLineObj = tr.GetObject(pLine.ObjectId, OpenMode.ForWrite);
                    ResultBuffer rb = new ResultBuffer();

                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, sHcpSrc));

                    double a = Utls.SpecifyAngle(pLine.StartPoint, pLine);
                    // The text sits 2 units from the start point, perpendicular (+90°) to the
                    // Utls.SpecifyAngle value there.
                    Point3d pTxt1 = Utls.PolarPoints(pLine.StartPoint, a + Math.PI / 2, 2);
                    DBText dbtxt1 = Utls.CreateText(sHcpSrc, pTxt1, "HcpInfo", 1.5, 3, a, 0, 0);

                    // The handle is added after Utls.CreateText because the text must exist before
                    // it has one. The buffer holds the string first, then the handle.
                    rb.Add(new TypedValue((int)DxfCode.Handle, dbtxt1.Handle));
                    Utls.AddXRecordToObj("HcpInfo", rb, pLineObj);
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                // Errors are printed, and the transaction is left uncommitted.
                ed.WriteMessage(ex.ToString());
            }
        }

        // "Select": 再次显示 nUPD 的当前设置
        private void UpdBlkMh_KeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            // Fires when the user types a keyword at the nUPD selection prompt. Only Select is
            // acted on: it reprints the marker line from the start of the command, and selection
            // continues.
            if (e.Input == "Select")
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                    "\n鱇笹社艀 膈綿：" + (UpdGrdCote ? "淕" : "筍") + ", 弱銀膈綿：" + (UpdDsgCote ? "淕" : "筍"));
            }
        }

        // "Select": 再次显示 nCP 的当前设置
        private void ChgStatusMh_KeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            // Indexes a three-entry array, so HcpCase must be 0, 1 or 2 when Select is typed.
            if (e.Input == "Select")
            {
                string[] HcpTxt = { "蛍銀箝継酔", "ワ綺絳", "緕ワ緕絳" };
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                    "\n鱇緕ホ緕猪換素繭=緕Hc" + HcpTxt[Planning.HcpCase]);
            }
        }

        // "Select": 再次显示 nDMB 的当前设置
        private void AddDataOnRoute_KeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            // Reprints the three markers for AddInfo, AddNameBlk and AddCoteBlk; selection
            // continues afterwards.
            if (e.Input == "Select")
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                    "\n" + "鱇笹箝継酔" + (AddInfo ? "淕" : "筍") + "、鱇笹箝継酔" + (AddNameBlk ? "淕" : "筍") +
                    "、鱇笹箝継酔" + (AddCoteBlk ? "淕" : "筍"));
            }
        }
    }
}
