/*
 * Runs a single-pipe hydraulic dialog inside AutoCAD. LoadPara reads attributes from two manhole
 * block references and one pipe block reference held in Hydraulic, fills the controls, and derives
 * elevations, slope and flows. Only after that does it set isFormLoad, so the TextChanged and
 * ValueChanged handlers start reacting. After loading, edits ripple through chained handlers:
 * elevation boxes and the two NumericUpDown controls recompute each other, with static flags
 * preventing write-back loops, while the flow inputs feed a label chain that ends in the design
 * flow, which is compared with the capacity from Utls.CalcHyd. Warnings collect as text in
 * lblWarning through WarningPreSet, and OKBtn_Click writes attributes back to all three blocks
 * only when that text is empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.Text.RegularExpressions;

namespace DorveLia
{
    /// <summary>
    /// 水力计算单个窗口
    /// </summary>
    public partial class fHydSFormSgl : Form
    {
        /// <summary>
        /// TextBox测试变量
        /// </summary>
        public static double DblType = default;
        /// <summary>
        /// 第一个检查井
        /// </summary>
        private readonly int idxMh0 = Utls.ChkBlkCase(Hydraulic.MhBlkRef0, Hydraulic.MhBlkRef1.Position);
        /// <summary>
        /// 第二个检查井
        /// </summary>
        private readonly int idxMh1 = Utls.ChkBlkCase(Hydraulic.MhBlkRef1, Hydraulic.MhBlkRef0.Position);

        /// <summary>
        /// Set while tbxStartCoteM or tbxEndCoteM is handling its own change;
        /// numCoteDif_ValueChanged then leaves tbxEndCoteM alone, so a typed manhole elevation is
        /// not overwritten by the value derived back from it. All four flags are static, so every
        /// open instance of the form shares them.
        /// </summary>
        private static bool isSetOldCoteM = false;
        /// <summary>
        /// Set while tbxStartCoteT or tbxEndCoteT is handling its own change; numSlope_ValueChanged
        /// then does not write tbxEndCoteT back, which breaks the box → slope → box loop.
        /// </summary>
        private static bool isSetOldCoteT = false;
        /// <summary>
        /// Set while numCoteDif_ValueChanged is writing tbxEndCoteM; tbxEndCoteM_TextChanged checks
        /// it and skips recomputing numCoteDif from the text it was just given.
        /// </summary>
        private static bool isInCoteDif = false;
        /// <summary>
        /// Set while numSlope_ValueChanged runs; tbxEndCoteT_TextChanged checks it and does not
        /// push a new slope back into numSlope while the slope is writing that box.
        /// </summary>
        private static bool isInSlope = false;
        /// <summary>
        /// 表单加载状态
        /// </summary>
        private static bool isFormLoad = false;
        /// <summary>
        /// 标注管线阵列的位置索引
        /// </summary>
        private static int arrIdx = -1;
        /// <summary>
        /// Constructor
        /// </summary>
        public fHydSFormSgl()
        {
            // Only builds the controls; no values are read until the Load event runs LoadPara.
            InitializeComponent();
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fHydSFormSgl_Load(object sender, EventArgs e)
        {
            // Loading happens here rather than in the constructor, so every control exists and
            // every handler is wired; LoadPara keeps isFormLoad false until all fields are filled.
            LoadPara();
        }

        /// <summary>
        /// 按流量插值求变化系数
        /// </summary>
        /// <param name="avgFlow">平均流量</param>
        /// <returns>变化系数</returns>
        private double CalcPeakFactor(double avgFlow)
        {
            // The two arrays are paired by index: flowSteps[i] is a breakpoint and factors[i] the
            // factor at that flow, so both must keep the same length and ascending flow order.
            int[] flowSteps = new int[] { 5, 10, 20, 50, 100, 300, 500, 1000, 5000 };
            double[] factors = new double[] { 2.5, 2.1, 1.9, 1.7, 1.6, 1.55, 1.5, 1.47, 1.44 };
            // Stays 0 only when no branch matches, which can happen only for a value that fails
            // every comparison (NaN); every real number lands in one branch.
            double factor = 0;
            // Flows below the first breakpoint, negative ones included, are clamped to the first
            // factor 2.5.
            if (avgFlow < 5)
            {
                factor = 2.5;
            }
            else if (avgFlow == 5)
            {
                factor = 2.5;
            }
            else if (avgFlow > 5 && avgFlow <= 5000)
            {
                // Walks adjacent breakpoint pairs; since the intervals (low, high] do not overlap,
                // at most one pair matches and sets factor.
                for (int idx = 0; idx < flowSteps.Length - 1; idx++)
                {
                    int lowFlow = flowSteps[idx];
                    int highFlow = flowSteps[idx + 1];
                    double lowFactor = factors[idx];
                    double highFactor = factors[idx + 1];
                    if (avgFlow > lowFlow && avgFlow <= highFlow)
                    {
                        // Linear interpolation between the two breakpoints. Example: avgFlow 15
                        // falls in (10, 20] with factors 2.1 and 1.9: 2.1 − (10 − 15) × (2.1 −
                        // 1.9) / (10 − 20) = 2.1 − (−5 × 0.2 / −10) = 2.1 − 0.1 = 2.0.
                        factor = lowFactor - (lowFlow - avgFlow) * (lowFactor - highFactor) / (lowFlow - highFlow);
                    }
                }
            }
            else if (avgFlow > 5000)
            {
                // Flows above the last breakpoint are clamped to the last factor 1.44.
                factor = 1.44;
            }
            return factor;
        }

        /// <summary>
        /// 上下游管底标高与检查井的高差检查
        /// </summary>
        private void ChkCotes()
        {
            // All four boxes are parsed with double.Parse, so each must already hold a number; the
            // TextChanged callers reach here only after the box they handle passed TryParse, and
            // LoadPara fills all four first.
            double startMhCote = double.Parse(tbxStartCoteM.Text);
            double endMhCote = double.Parse(tbxEndCoteM.Text);
            double startCote = double.Parse(tbxStartCoteT.Text);
            double endCote = double.Parse(tbxEndCoteT.Text);
            // The drop from manhole elevation to pipe elevation must lie between Hydraulic.MinH
            // and Hydraulic.MaxH. Example: manhole 12.000 and pipe 11.000 give a drop of 1.0,
            // which is checked against both limits.
            if (startMhCote - startCote < Hydraulic.MinH)
            {
                string warning = "-->高出检查井小于" + Hydraulic.MinH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(true, warning);
                errorProvider.SetError(tbxStartCoteT, warning);
            }
            else
            {
                // The passing branch removes only this exact message from lblWarning, because
                // WarningPreSet matches messages by their text.
                string warning = "-->高出检查井小于" + Hydraulic.MinH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(false, warning);
                errorProvider.SetError(tbxStartCoteT, string.Empty);
            }
            if (startMhCote - startCote > Hydraulic.MaxH)
            {
                string warning = "-->高出井室大于" + Hydraulic.MaxH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(true, warning);
                errorProvider.SetError(tbxStartCoteT, warning);
            }
            else
            {
                // This else clears the box's error only when it is this check's own text, so a
                // MinH error just set on the same box is not wiped out.
                string warning = "-->高出井室大于" + Hydraulic.MaxH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(false, warning);
                if (errorProvider.GetError(tbxStartCoteT) == warning) { errorProvider.SetError(tbxStartCoteT, string.Empty); }
            }
            if (endMhCote - endCote < Hydraulic.MinH)
            {
                string warning = "-->下游高出检查井小于" + Hydraulic.MinH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(true, warning);
                errorProvider.SetError(tbxEndCoteT, warning);
            }
            else
            {
                // Same limits for the downstream end, with separately worded messages so they can
                // be added and removed independently of the upstream ones.
                string warning = "-->下游高出检查井小于" + Hydraulic.MinH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(false, warning);
                errorProvider.SetError(tbxEndCoteT, string.Empty);
            }
            if (endMhCote - endCote > Hydraulic.MaxH)
            {
                string warning = "-->下游高出井室大于" + Hydraulic.MaxH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(true, warning);
                errorProvider.SetError(tbxEndCoteT, warning);
            }
            else
            {
                string warning = "-->下游高出井室大于" + Hydraulic.MaxH.ToString() + "也就是进水管流水至少高出井室0.15-3×Dm";
                WarningPreSet(false, warning);
                if (errorProvider.GetError(tbxEndCoteT) == warning) { errorProvider.SetError(tbxEndCoteT, string.Empty); }
            }
            // A pipe passes only when its downstream elevation is strictly lower than its upstream
            // one; equal elevations are also flagged as reverse flow on both boxes.
            if (endCote < startCote)
            {
                // Clears the reverse-flow error only where that exact text is present, leaving any
                // elevation-range error set above untouched.
                if (errorProvider.GetError(tbxStartCoteT) == "倒流管道") { errorProvider.SetError(tbxStartCoteT, string.Empty); }
                if (errorProvider.GetError(tbxEndCoteT) == "倒流管道") { errorProvider.SetError(tbxEndCoteT, string.Empty); }
                WarningPreSet(false, "-->倒流管道v0.1.8-开发版");
            }
            else
            {
                errorProvider.SetError(tbxStartCoteT, "倒流管道");
                errorProvider.SetError(tbxEndCoteT, "倒流管道");
                WarningPreSet(true, "-->倒流管道v0.1.8-开发版");
            }
        }
        /// <summary>
        /// 总体警告窗体
        /// </summary>
        /// <param name="isWarning">报错状态</param>
        /// <param name="warningInfo">报错信息</param>
        private void WarningPreSet(bool isWarning, string warningInfo)
        {
            // lblWarning.Text is a plain concatenation of message strings; the Contains check
            // stops the same message from being appended twice.
            if (isWarning)
            {
                if (!lblWarning.Text.Contains(warningInfo))
                {
                    lblWarning.Text += warningInfo;//添加warn type
                }
            }
            else
            {
                if (lblWarning.Text.Contains(warningInfo))
                {
                    // Removal is a text replace, so each message must be passed in exactly as it
                    // was added.
                    lblWarning.Text = lblWarning.Text.Replace(warningInfo, string.Empty);//移除warn type
                }
            }
            // The tooltip mirrors the full warning text, and the icon is shown exactly when any
            // text remains.
            tipCaption.SetToolTip(lblWarning, lblWarning.Text);
            if (lblWarning.Text == string.Empty)
            {
                pcbWarning.Visible = false;
            }
            else
            {
                pcbWarning.Visible = true;
            }
        }

        /// <summary>
        /// 计算水力-坡度-管径--MaxFillRate影响
        /// </summary>
        private void CalcHyd()
        {
            // Reads slope, pipe type and fill rate straight from the controls. Index 0 of the
            // result goes to lblQCF, which is checked against Hydraulic.MaxV and saved as
            // SEWERVELOCITY; index 1 goes to lblYXQ, which is compared with the design flow and
            // saved as SEWERCAPACITY.
            List<double> hydResults = Utls.CalcHyd(tbxPip.Text, (double)numSlope.Value, double.Parse(lblMaxFillRate.Text), Hydraulic.ManningCoef);
            lblQCF.Text = hydResults[0].ToString("F2");
            // Assigning the label raises lblYXQ_TextChanged whenever the text changes, and that
            // handler runs the capacity and velocity checks.
            lblYXQ.Text = hydResults[1].ToString("F2");
        }

        /// <summary>
        /// 标高输入只允许数字、小数点、负号和退格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxCote_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, '.', '-' and backspace get through; any other key is marked handled and
            // never reaches the box. Pasted text bypasses this, which is why tbxNum_Validating
            // also runs on these boxes.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != '.')
            {
                if (e.KeyChar == '-') { return; }
                e.Handled = e.KeyChar != '\b';
            }
        }

        /// <summary>
        /// 数值输入只允许数字、小数点和退格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxSewerLen_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter without '-', so length and count fields cannot be typed negative.
            if (!char.IsNumber(e.KeyChar))
            {
                if (e.KeyChar == '.') { return; }
                e.Handled = e.KeyChar != '\b';
            }
        }

        /// <summary>
        /// 坡度，水力参数反算
        /// </summary>
        private void CalcSlope()
        {
            // Both labels must hold numbers; they are produced by the flow chain and by the
            // pipe-type handlers.
            double flow = double.Parse(lblDesignFlow.Text);
            double maxFillRate = double.Parse(lblMaxFillRate.Text);
            double slope = 0;
            double capacity = 0;
            List<double> hydResults = new List<double>();
            //如果已知管道已经有设计坡度
            if (arrIdx != -1)
            {
                slope = fSetupSForm.SlopeArr[arrIdx];
                capacity = Utls.CalcHyd(tbxPip.Text, slope, maxFillRate, Hydraulic.ManningCoef)[1];
            }
            else
            {
                hydResults = Utls.CalcHyd(tbxPip.Text, maxFillRate, Hydraulic.ManningCoef);
                slope = -hydResults[0];
                capacity = hydResults[1];
            }
            // Makes the slope more negative by 0.0001 per round until capacity reaches the design
            // flow. Example: from −0.0030, three rounds give −0.0033. If capacity already covers
            // the flow, the starting slope is used unchanged.
            while (capacity < flow)
            {
                slope -= 0.0001;
                hydResults = Utls.CalcHyd(tbxPip.Text, slope, maxFillRate, Hydraulic.ManningCoef);
                capacity = hydResults[1];
                // Stops the search once the value shown in lblQCF would exceed Hydraulic.MaxV; the
                // slope reached so far is still applied below.
                if (hydResults[0] > Hydraulic.MaxV)
                {
                    MessageBox.Show("Slope计算超限制会影响数据正确性，可以人为修正", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                }
            }
            // Setting numSlope raises numSlope_ValueChanged, which recomputes the downstream pipe
            // elevation and the hydraulics. The value must lie within the control's ±9999 range or
            // the assignment throws.
            numSlope.Value = (decimal)slope;
        }

        /// <summary>
        /// 写回检查井和管道的属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            // Nothing is written while any warning text remains; the user instead sees the whole
            // accumulated warning text.
            if (lblWarning.Text == string.Empty)
            {
                // The bottom elevation written to the upstream manhole is its pipe elevation minus
                // GlobalVar.ElevDif. Tag and value arrays are matched by position, so their order
                // must stay aligned.
                double startBottom = double.Parse(tbxStartCoteT.Text) - GlobalVar.ElevDif;
                string[] startTags = new string[] { "工程名字", "井底标高", "工号" + idxMh0.ToString(), "进水管数量" + idxMh0.ToString() };
                string[] startVals = new string[] { tbxStartCoteM.Text, startBottom.ToString(), tbxPip.Text, tbxStartCoteT.Text };
                Utls.UpdAtt(Hydraulic.MhBlkRef0, startTags, startVals);
                // Takes the lower of the lowest elevation already recorded on the downstream
                // manhole and this pipe's downstream elevation. A null result means nothing was
                // found, and the pipe elevation is used instead.
                double? endBottom = Utls.FindMinCoteMaxSize(Hydraulic.MhBlkRef1, idxMh1)[0];
                if (!endBottom.HasValue || endBottom > double.Parse(tbxEndCoteT.Text))
                {
                    endBottom = double.Parse(tbxEndCoteT.Text);
                }
                string[] endTags = new string[] { "工程名字", "井底标高", "工号" + idxMh1.ToString(), "进水管数量" + idxMh1.ToString() };
                string[] endVals = new string[] { tbxEndCoteM.Text, (endBottom - GlobalVar.ElevDif).ToString(), tbxPip.Text, tbxEndCoteT.Text };
                Utls.UpdAtt(Hydraulic.MhBlkRef1, endTags, endVals);
                // Thirteen tags matched one-to-one with the thirteen values below; changing one
                // list without the other writes values under the wrong tags.
                string[] pipeTags = new string[]
                {
                    "SEWERTYPE", "SEWERLENGTH", "SEWERSLOPE", "SEWERXBH", "TBXXBHL", "SEWERGLMJ", "SEWERYXP",
                    "SEWERYXJ", "SEWERCDPDT", "SEWERDESIGNFLOW", "SEWERCAPACITY", "SEWERVELOCITY", "SEWERMAXFILL"
                };
                string[] pipeVals = new string[]
                {
                    tbxPip.Text, lblPipeLength.Text, Math.Abs(numSlope.Value).ToString(), tbxXBH.Text, tbxXBHL.Text, lblJKGC.Text, tbxYXP.Text,
                    lblWorkState.Text, tbxCDPDT.Text, lblDesignFlow.Text, lblYXQ.Text, lblQCF.Text, lblMaxFillRate.Text
                };
                Utls.UpdAtt(Hydraulic.PipeBlkRef, pipeTags, pipeVals);
                Close();
            }
            else
            {
                MessageBox.Show(lblWarning.Text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 管道类型修改--重新取得充满度并计算水力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxPipeM_TextChanged(object sender, EventArgs e)
        {
            // Skipped while LoadPara is filling the form, because LoadPara sets the fill rate and
            // calls CalcHyd itself.
            if (!isFormLoad) { return; }
            if (Utls.ChkPattern(tbxPip.Text, GlobalVar.PipeTypePattern))
            {
                errorProvider.SetError(tbxPip, string.Empty);
                // Clears the minimum-slope warning first, so a type that is not in the setup table
                // leaves no stale message from the previous type.
                WarningPreSet(false, "管径小于设计坡度");
                // arrIdx is static and shared with CalcSlope and numSlope_ValueChanged; −1 means
                // the typed pipe type has no row in fSetupSForm.PipeArr.
                arrIdx = Utls.IndexOfArr(fSetupSForm.PipeArr, tbxPip.Text);
                if (arrIdx != -1)
                {
                    lblMaxFillRate.Text = fSetupSForm.MaxFillArr[arrIdx].ToString("F2");
                    // The slope is held negative, so its magnitude is compared with the positive
                    // minimum slope from the setup table.
                    if (Math.Abs((double)numSlope.Value) < fSetupSForm.SlopeArr[arrIdx])
                    {
                        errorProvider.SetError(numSlope, "所用的管道流速不满足:" + fSetupSForm.SlopeArr[arrIdx].ToString() + "最小坡度");
                        WarningPreSet(true, "管径小于设计坡度");
                    }
                    else
                    {
                        errorProvider.SetError(numSlope, string.Empty);
                        WarningPreSet(false, "管径小于设计坡度");
                    }
                }
                else
                {
                    // Without a setup row, the fill rate is chosen by the diameter after the
                    // one-letter prefix: up to 300 gives 0.55, 301–499 gives 0.65, 500–900 gives
                    // 0.7, and above 900 gives 0.6. Example: "D400" parses to 400 and gets 0.65.
                    int pipeDia = int.Parse(tbxPip.Text.Substring(1));
                    if (pipeDia <= 300)
                    {
                        lblMaxFillRate.Text = "0.55";
                    }
                    else if (pipeDia > 300 && pipeDia < 500)
                    {
                        lblMaxFillRate.Text = "0.65";
                    }
                    else if (pipeDia >= 500 && pipeDia <= 900)
                    {
                        lblMaxFillRate.Text = "0.7";
                    }
                    else if (pipeDia > 900)
                    {
                        lblMaxFillRate.Text = "0.6";
                    }
                }
                CalcHyd();
            }
            else
            {
                errorProvider.SetError(tbxPip, "管道类型格式有误");
            }
        }

        /// <summary>
        /// 管道类型格式修正
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxPipeM_Validating(object sender, CancelEventArgs e)
        {
            // The int.Parse part runs only when the pattern check passes, because ||
            // short-circuits; together they catch both a malformed type and a zero diameter.
            if (!Utls.ChkPattern(tbxPip.Text, GlobalVar.PipeTypePattern) || int.Parse(tbxPip.Text.Substring(1)) == 0)
            {
                // Keeps only the digits and rebuilds the type with a "D" prefix. Example: "DN400"
                // becomes "400" and then "D400"; no digits, or only zeros, fall back to "D300".
                string diaText = Regex.Replace(tbxPip.Text, @"[^\d]", string.Empty);
                if (diaText == string.Empty || int.Parse(diaText) == 0)
                {
                    diaText = "300";
                }
                tbxPip.Text = "D" + diaText;
            }
        }

        /// <summary>
        /// 上游检查井标高修改--重新计算高差坡度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxStartCoteM_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            // Marks this edit as coming from a manhole box, so the numCoteDif change it causes
            // does not write tbxEndCoteM back.
            isSetOldCoteM = true;
            if (!double.TryParse(tbxStartCoteM.Text, out DblType))
            {
                errorProvider.SetError(tbxStartCoteM, "The Txt is Not Double");
            }
            else
            {
                errorProvider.SetError(tbxStartCoteM, string.Empty);
                // Elevation difference per unit length. Example: start 10.000, end 9.500, length
                // 50 gives −0.01. A zero length gives a non-finite double, whose decimal
                // conversion throws.
                numCoteDif.Value = (decimal)((double.Parse(tbxEndCoteM.Text) - double.Parse(tbxStartCoteM.Text)) / double.Parse(lblPipeLength.Text));
                ChkCotes();//调用标高检查
            }
            isSetOldCoteM = false;
        }

        /// <summary>
        /// 非数值输入转换为数值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxNum_Validating(object sender, CancelEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            if (!double.TryParse(tbx.Text, out DblType))
            {
                // Shared by several boxes through sender; text that does not parse is replaced by
                // whatever Utls.Str2Num returns.
                tbx.Text = Utls.Str2Num(tbx.Text);
            }
        }

        /// <summary>
        /// 下游检查井标高修改--重新计算高差坡度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxEndCoteM_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            isSetOldCoteM = true;
            if (!double.TryParse(tbxEndCoteM.Text, out DblType))
            {
                errorProvider.SetError(tbxEndCoteM, "The Txt is Not Double");
            }
            else
            {
                errorProvider.SetError(tbxEndCoteM, string.Empty);
                // When the change came from numCoteDif itself, recomputing would only echo the
                // same value back. The inequality test also avoids raising ValueChanged for an
                // unchanged value.
                if (!isInCoteDif)
                {
                    double newVal = (double.Parse(tbxEndCoteM.Text) - double.Parse(tbxStartCoteM.Text)) / double.Parse(lblPipeLength.Text);
                    if ((decimal)newVal != numCoteDif.Value) { numCoteDif.Value = (decimal)newVal; }
                }
                ChkCotes();//调用标高检查
            }
            isSetOldCoteM = false;
        }

        /// <summary>
        /// 上游管底标高修改--重新计算坡度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxStartCoteT_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            isSetOldCoteT = true;
            if (!double.TryParse(tbxStartCoteT.Text, out DblType))
            {
                errorProvider.SetError(tbxStartCoteT, "The Txt is Not Double");
            }
            else
            {
                errorProvider.SetError(tbxStartCoteT, string.Empty);
                double startCote = double.Parse(tbxStartCoteT.Text);
                double endCote = double.Parse(tbxEndCoteT.Text);
                // The slope is updated only for a downhill pipe; otherwise numSlope keeps its old
                // value and ChkCotes flags reverse flow.
                if (endCote < startCote)
                {
                    numSlope.Value = (decimal)((endCote - startCote) / double.Parse(lblPipeLength.Text));
                }
                ChkCotes();//调用标高检查
            }
            isSetOldCoteT = false;
        }

        /// <summary>
        /// 下游管底标高修改--重新计算坡度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxEndCoteT_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            isSetOldCoteT = true;
            if (!double.TryParse(tbxEndCoteT.Text, out DblType))
            {
                errorProvider.SetError(tbxEndCoteT, "The Txt is Not Double");
            }
            else
            {
                errorProvider.SetError(tbxEndCoteT, string.Empty);
                double startCote = double.Parse(tbxStartCoteT.Text);
                double endCote = double.Parse(tbxEndCoteT.Text);
                // Same rule as the upstream handler, and also skipped while numSlope is itself
                // writing this box.
                if (endCote < startCote && !isInSlope)
                {
                    numSlope.Value = (decimal)((endCote - startCote) / double.Parse(lblPipeLength.Text));
                }
                ChkCotes();//调用标高检查
            }
            isSetOldCoteT = false;
        }
        /// <summary>
        /// 根据高差坡度计算下游检查井标高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numCoteDif_ValueChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            isInCoteDif = true;
            // Inverse of the ratio computed in the manhole handlers. Example: −0.01 × 50 + 10.000
            // = 9.500, formatted as "9.500".
            string newVal = ((double)numCoteDif.Value * double.Parse(lblPipeLength.Text) + double.Parse(tbxStartCoteM.Text)).ToString("F3");
            //数据与当前计算出来的不同且不是由标高输入引起时才写回, 避免循环修改
            if (newVal != tbxEndCoteM.Text && !isSetOldCoteM)
            {
                tbxEndCoteM.Text = newVal;
            }
            isInCoteDif = false;
        }
        /// <summary>
        /// 根据坡度计算下游管底标高
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numSlope_ValueChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            isInSlope = true;
            // Slopes are kept non-positive. Assigning the negated value raises ValueChanged again,
            // so the rest of this handler also runs in that nested call with the corrected sign.
            if (numSlope.Value > 0)
            {
                numSlope.Value = -numSlope.Value;
            }
            // Downstream pipe elevation = slope × length + upstream pipe elevation. Example:
            // −0.003 × 40 + 12.000 = 11.880, giving "11.880".
            string newVal = ((double)numSlope.Value * double.Parse(lblPipeLength.Text) + double.Parse(tbxStartCoteT.Text)).ToString("F3");
            //数据与当前计算出来的不同且不是由标高输入引起时才写回, 避免循环修改
            if (newVal != tbxEndCoteT.Text && !isSetOldCoteT)
            {
                tbxEndCoteT.Text = newVal;
                errorProvider.SetError(tbxEndCoteT, string.Empty);
            }
            // Runs on every slope change, including the nested sign-flip call, so velocity and
            // capacity always follow the current slope.
            CalcHyd();//调用水力学
            //管道不够坡度通过检查
            if (arrIdx != -1)
            {
                double setSlope = Math.Abs((double)numSlope.Value);
                if (setSlope < fSetupSForm.SlopeArr[arrIdx])
                {
                    errorProvider.SetError(numSlope, "所用的管道流速不满足:" + fSetupSForm.SlopeArr[arrIdx].ToString() + "最小坡度");
                    WarningPreSet(true, "管径小于设计坡度");
                }
                else
                {
                    errorProvider.SetError(numSlope, string.Empty);
                    WarningPreSet(false, "管径小于设计坡度");
                }
            }
            isInSlope = false;
        }

        /// <summary>
        /// 过流能力与流速检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblYXQ_TextChanged(object sender, EventArgs e)
        {
            // No isFormLoad guard here, so this check also runs while LoadPara assigns the label.
            // Design flow above capacity adds the "ManualTxt" message, which
            // lblDesignFlow_TextChanged also adds or removes under the same key.
            if (double.Parse(lblDesignFlow.Text) > double.Parse(lblYXQ.Text))
            {
                lblYXQ.ForeColor = System.Drawing.Color.OrangeRed;
                errorProvider.SetError(lblYXQ, "Manual Txt From Struc.");
                WarningPreSet(true, "ManualTxt");
            }
            else
            {
                lblYXQ.ForeColor = System.Drawing.Color.Salmon;
                errorProvider.SetError(lblYXQ, string.Empty);
                WarningPreSet(false, "ManualTxt");
            }
            // The message text includes Hydraulic.MaxV and is built identically in both branches,
            // so removal matches what was added.
            if (double.Parse(lblQCF.Text) > Hydraulic.MaxV)
            {
                lblQCF.ForeColor = System.Drawing.Color.OrangeRed;
                errorProvider.SetError(lblQCF, "管道流速超过最大允许流速-->" + Hydraulic.MaxV.ToString());
                WarningPreSet(true, "管道流速超过最大允许流速-->" + Hydraulic.MaxV.ToString() + "(开发版)--v0.1.9");
            }
            else
            {
                lblQCF.ForeColor = System.Drawing.Color.Khaki;
                errorProvider.SetError(lblQCF, string.Empty);
                WarningPreSet(false, "管道流速超过最大允许流速-->" + Hydraulic.MaxV.ToString() + "(开发版)--v0.1.9");
            }
        }

        /// <summary>
        /// 设计流量与过流能力检查
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblDesignFlow_TextChanged(object sender, EventArgs e)
        {
            // Repeats the capacity comparison when the design flow changes instead of the
            // capacity, so the warning follows whichever side moved last.
            if (double.Parse(lblDesignFlow.Text) > double.Parse(lblYXQ.Text))
            {
                lblYXQ.ForeColor = System.Drawing.Color.OrangeRed;
                errorProvider.SetError(lblYXQ, "Manual Txt From Struc.");
                WarningPreSet(true, "ManualTxt");
            }
            else
            {
                lblYXQ.ForeColor = System.Drawing.SystemColors.HighlightText;
                errorProvider.SetError(lblYXQ, string.Empty);
                WarningPreSet(false, "ManualTxt");
            }
        }
        /// <summary>
        /// 累加值与乘积值更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxPipeDia_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            if (double.TryParse(tbxXBH.Text, out DblType))
            {
                errorProvider.SetError(tbxXBH, string.Empty);
                // Two derived values: the running total lblPipeInfo = tbxXBH + lblXBH0 (3
                // decimals) and the product lblGLMJ = tbxXBH × tbxXBHL. Setting lblGLMJ starts the
                // chain lblGLMJ → lblJKGC → lblWorkState → lblDesignFlow.
                lblPipeInfo.Text = (double.Parse(tbxXBH.Text) + double.Parse(lblXBH0.Text)).ToString("F3");
                lblGLMJ.Text = (double.Parse(tbxXBH.Text) * double.Parse(tbxXBHL.Text)).ToString("F2");
            }
            else
            {
                errorProvider.SetError(tbxXBH, "参数有误，正确方式：1.2 等等，保证为浮点数");
            }
        }
        /// <summary>
        /// 乘积值更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxXBHL_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            if (double.TryParse(tbxXBHL.Text, out DblType))
            {
                errorProvider.SetError(tbxXBHL, string.Empty);
                // Only the product depends on this box. Example: 2.5 × 4 gives "10.00", which then
                // flows down the same label chain.
                lblGLMJ.Text = (double.Parse(tbxXBH.Text) * double.Parse(tbxXBHL.Text)).ToString("F2");
            }
            else
            {
                errorProvider.SetError(tbxXBHL, "参数有误，正确方式：1.2 等等，保证为浮点数");
            }
        }

        /// <summary>
        /// 平均流量更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblGLMJ_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            // Adds the upstream value. Example: 10.00 + 5 = "15.00", which raises
            // lblJKGC_TextChanged.
            lblJKGC.Text = (double.Parse(lblGLMJ.Text) + double.Parse(lblXBH0L.Text)).ToString("F2");
        }

        /// <summary>
        /// 平均流量变化后重新计算变化系数和设计流量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblJKGC_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            double avgFlow = double.Parse(lblJKGC.Text);
            // An "H" prefix marks a factor that is kept as typed and simply multiplied. Any other
            // content is replaced by the interpolated factor. Example: 15.00 gives 2.0 and a
            // result of "30.00".
            if (tbxYXP.Text.Substring(0, 1) == "H")
            {
                lblWorkState.Text = (avgFlow * double.Parse(tbxYXP.Text.Substring(1))).ToString("F2");
            }
            else
            {
                double factor = CalcPeakFactor(avgFlow);
                // Writing tbxYXP raises tbxYXP_TextChanged, which sets lblWorkState to the same
                // product before the line below does.
                tbxYXP.Text = factor.ToString();
                lblWorkState.Text = (avgFlow * factor).ToString("F2");
            }
        }

        /// <summary>
        /// 变化系数修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxYXP_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            double avgFlow = double.Parse(lblJKGC.Text);
            if (tbxYXP.Text == string.Empty)
            {
                errorProvider.SetError(tbxYXP, "需要计算的Diaphragm");
                return;
            }
            // Accepts "H" followed by a number, or a bare number; anything else leaves
            // lblWorkState unchanged and marks the box with an error.
            if (tbxYXP.Text.Substring(0, 1) == "H" && double.TryParse(tbxYXP.Text.Substring(1), out DblType))
            {
                errorProvider.SetError(tbxYXP, string.Empty);
                lblWorkState.Text = (avgFlow * double.Parse(tbxYXP.Text.Substring(1))).ToString("F2");
                return;
            }
            if (double.TryParse(tbxYXP.Text, out DblType))
            {
                errorProvider.SetError(tbxYXP, string.Empty);
                lblWorkState.Text = (avgFlow * double.Parse(tbxYXP.Text)).ToString("F2");
                return;
            }
            errorProvider.SetError(tbxYXP, "需要计算的Diaphragm");
        }

        private void tbxYXP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, '.', 'H' and backspace are allowed, so the box can hold either a plain
            // factor or an H-prefixed fixed one.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != '.')
            {
                if (e.KeyChar == 'H') { return; }
                e.Handled = e.KeyChar != '\b';
            }
        }

        private void tbxYXP_Validating(object sender, CancelEventArgs e)
        {
            // Anything other than "H" plus a number, including a bare number, is replaced by the
            // interpolated factor when focus leaves; only H-prefixed values outlast validation.
            if (tbxYXP.Text == string.Empty || tbxYXP.Text.Substring(0, 1) != "H" || !double.TryParse(tbxYXP.Text.Substring(1), out DblType))
            {
                tbxYXP.Text = CalcPeakFactor(double.Parse(lblJKGC.Text)).ToString();
            }
        }

        /// <summary>
        /// 设计流量更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblWorkState_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            // Design flow = lblWorkState + lblCDPD. Example: 30.00 + 3.00 = "33.00"; the new text
            // then raises lblDesignFlow_TextChanged.
            lblDesignFlow.Text = (double.Parse(lblWorkState.Text) + double.Parse(lblCDPD.Text)).ToString("F2");
        }

        /// <summary>
        /// 下游参数累加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxCDPDT_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            if (double.TryParse(tbxCDPDT.Text, out DblType))
            {
                errorProvider.SetError(tbxCDPDT, string.Empty);
                // Sum of the typed value and lblSlope, rounded to 2 decimals; setting lblCDPD
                // raises lblCDPD_TextChanged.
                lblCDPD.Text = (double.Parse(tbxCDPDT.Text) + double.Parse(lblSlope.Text)).ToString("F2");
            }
            else
            {
                errorProvider.SetError(tbxCDPDT, "参数有误，正确方式：1.2 等等，保证为浮点数");
            }
        }

        private void lblCDPD_TextChanged(object sender, EventArgs e)
        {
            if (!isFormLoad) { return; }
            // Same sum as lblWorkState_TextChanged, so either input changing keeps lblDesignFlow
            // current.
            lblDesignFlow.Text = (double.Parse(lblWorkState.Text) + double.Parse(lblCDPD.Text)).ToString("F2");
        }

        private void picHover_MouseHover(object sender, EventArgs e)
        {
            picHover.Image = global::DorveLia.Properties.Resources.Help1;
            // The tooltip text is set on hover from Initializing.Announcement, replacing the
            // static tooltip set in the designer.
            tipCaption.SetToolTip(picHover, Initializing.Announcement);
        }

        private void picHover_MouseLeave(object sender, EventArgs e)
        {
            picHover.Image = global::DorveLia.Properties.Resources.Help2;
        }

        #region help

        private void picHover_MouseClick(object sender, MouseEventArgs e)
        {
            Utls.ShowInfoBox();
        }

        private void picHover2_MouseLeave(object sender, EventArgs e)
        {
            picHover2.Image = global::DorveLia.Properties.Resources.Screen2;
        }

        private void picHover2_MouseHover(object sender, EventArgs e)
        {
            picHover2.Image = global::DorveLia.Properties.Resources.ScreenWhite;
        }

        private void picHover2_Click(object sender, EventArgs e)
        {
            // Passes a one-item LISP text argument to Hydraulic.InitPara4SewerAnl. The result is
            // then stored in the AutoCAD LISP symbol "ss_111" through its unmanaged pointer.
            ResultBuffer para = new ResultBuffer();
            para.Add(new TypedValue((int)LispDataType.Text, "lspstr"));
            ResultBuffer retVals = Hydraulic.InitPara4SewerAnl(para);
            Utls.acedPutSym("ss_111", retVals.UnmanagedObject);
            // Both buffers are disposed only after acedPutSym has used the pointer, because
            // UnmanagedObject is valid only while its buffer is alive.
            para.Dispose();
            retVals.Dispose();
            // Reloads every field, so values written to the blocks outside the form since the last
            // load are picked up.
            LoadPara();
        }
        #endregion

        #region Input Button

        /// <summary>
        /// 按设计流量反算坡度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetMHBottom_Click(object sender, EventArgs e)
        {
            CalcSlope();
        }
        /// <summary>
        /// 载入合适的参数
        /// </summary>
        private void LoadPara()
        {
            try
            {
                // Keeps every guarded handler idle while fields are filled in dependency order;
                // derived labels are computed directly below. An exception leaves the flag false,
                // so the handlers stay idle until a later load succeeds.
                isFormLoad = false;
                //第一个检查井参数获取
                List<string> mhDetail0 = Utls.GetAtt(Hydraulic.MhBlkRef0, new[] { "工程名字", ("工号" + idxMh0), ("进水管数量" + idxMh0) });
                List<string> mhDetail1 = Utls.GetAtt(Hydraulic.MhBlkRef1, new[] { "工程名字", ("工号" + idxMh1), ("进水管数量" + idxMh1) });
                // pipeDetail is read by position: [0] name, [1] type, [3] slope, [4], [5], [6],
                // [7] flow inputs, [9] factor, [11] and [12] downstream values. These indices must
                // match the order of GlobalVar.SewerTagLst.
                List<string> pipeDetail = Utls.GetAtt(Hydraulic.PipeBlkRef, GlobalVar.SewerTagLst);
                // Element 0 is the lowest elevation found on the upstream manhole and element 1
                // the largest matching diameter; either may be null.
                List<double?> minCoteAndSize = Utls.FindMinCoteMaxSize(Hydraulic.MhBlkRef0, idxMh0);
                double? minCote = minCoteAndSize[0];
                double? matchMaxDia = minCoteAndSize[1];
                tbxPip.Text = pipeDetail[1];
                //获取不到管道尺寸或尺寸为0-->重新赋值
                if (!Utls.ChkPattern(tbxPip.Text, GlobalVar.PipeTypePattern) || int.Parse(tbxPip.Text.Substring(1)) == 0)
                {
                    string diaText;
                    if (matchMaxDia != null)
                    {
                        // Without a valid stored type, the largest diameter already found at the
                        // upstream manhole is used, or 300 when there is none.
                        diaText = matchMaxDia.ToString();
                    }
                    else
                    {
                        diaText = "300";
                    }
                    tbxPip.Text = "D" + diaText;
                }
                arrIdx = Utls.IndexOfArr(fSetupSForm.PipeArr, tbxPip.Text);
                //如果找到对应的管道设置
                if (arrIdx != -1)
                {
                    lblMaxFillRate.Text = fSetupSForm.MaxFillArr[arrIdx].ToString("F2");
                }
                //找不到按管径取值
                else
                {
                    int pipeDia = int.Parse(tbxPip.Text.Substring(1));
                    if (pipeDia <= 300)
                    {
                        lblMaxFillRate.Text = "0.55";
                    }
                    else if (pipeDia > 300 && pipeDia < 500)
                    {
                        lblMaxFillRate.Text = "0.65";
                    }
                    else if (pipeDia >= 500 && pipeDia <= 900)
                    {
                        lblMaxFillRate.Text = "0.7";
                    }
                    else if (pipeDia > 900)
                    {
                        lblMaxFillRate.Text = "0.6";
                    }
                }
                //------------------------------上游检查井参数获取 --------------------------------------------
                tbxStartCoteM.Text = mhDetail0[0];
                // A manhole value that does not parse becomes "0", so the slope and elevation
                // calculations below never meet non-numeric text.
                if (!double.TryParse(tbxStartCoteM.Text, out DblType))
                {
                    tbxStartCoteM.Text = "0";
                }
                //--------------------------------下游检查井参数获取 --------------------------------------------
                tbxEndCoteM.Text = mhDetail1[0];
                if (!double.TryParse(tbxEndCoteM.Text, out DblType))
                {
                    tbxEndCoteM.Text = "0";
                }
                lblPipeLength.Text = Hydraulic.SewerPipeLength;
                //计算高差坡度
                numCoteDif.Value = (decimal)((double.Parse(tbxEndCoteM.Text) - double.Parse(tbxStartCoteM.Text)) / double.Parse(lblPipeLength.Text));
                if (minCote != null && matchMaxDia != null)
                {
                    var pipeDia = int.Parse(tbxPip.Text.Substring(1));
                    //当前管径大于已接入的最大管径-->按管顶平接降低管底标高
                    if (pipeDia > matchMaxDia)
                    {
                        tbxStartCoteT.Text = (minCote - (pipeDia - matchMaxDia) / 1000).ToString();
                    }
                    else
                    {
                        tbxStartCoteT.Text = minCote.ToString();
                    }
                }
                //找不到已接入管道时按检查井标高推算
                else
                {
                    var pipeDia = double.Parse(tbxPip.Text.Substring(1));
                    // With nothing to align to, the start elevation is the manhole elevation minus
                    // Hydraulic.MinH minus the diameter in metres. Example for D300: 12.000 − MinH
                    // − 0.3.
                    tbxStartCoteT.Text = (double.Parse(tbxStartCoteM.Text) - Hydraulic.MinH - pipeDia / 1000).ToString("F3");
                }
                //-----------------------------------------坡度
                if (double.TryParse(pipeDetail[3], out DblType))
                {
                    var slope = double.Parse(pipeDetail[3]);
                    // A stored positive slope is negated to match the form's sign convention.
                    // Example: "0.003" becomes −0.003; unparseable text becomes 0.
                    if (slope > 0)
                    {
                        slope = -slope;
                    }
                    numSlope.Value = (decimal)slope;
                }
                else
                {
                    numSlope.Value = 0.0000M;
                }
                if (arrIdx != -1)
                {
                    //管道不够坡度通过检查
                    double setSlope = Math.Abs((double)numSlope.Value);
                    if (setSlope < fSetupSForm.SlopeArr[arrIdx])
                    {
                        errorProvider.SetError(numSlope, "所用的管道流速不满足:" + fSetupSForm.SlopeArr[arrIdx].ToString() + "最小坡度");
                        WarningPreSet(true, "管径小于设计坡度");
                    }
                    else
                    {
                        errorProvider.SetError(numSlope, string.Empty);
                        WarningPreSet(false, "管径小于设计坡度");
                    }
                }
                // The downstream elevation is computed from the slope rather than read from the
                // block, so the two stay consistent on load.
                tbxEndCoteT.Text = ((double)numSlope.Value * double.Parse(lblPipeLength.Text) + double.Parse(tbxStartCoteT.Text)).ToString("F3");
                //--------------------------------------------ChkCotes
                ChkCotes();
                //------------------------------------------PipeInfo
                lblName.Text = "-------" + pipeDetail[0];
                tbxXBH.Text = pipeDetail[6];
                // Non-numeric input becomes "0", and a leading minus is stripped. Example: "-2.5"
                // becomes "2.5". The same normalisation repeats for each flow input below.
                if (!double.TryParse(tbxXBH.Text, out DblType)) { tbxXBH.Text = "0"; } else { if (double.Parse(tbxXBH.Text) < 0) { tbxXBH.Text = tbxXBH.Text.Replace("-", string.Empty); } }
                lblXBH0.Text = pipeDetail[4];
                if (!double.TryParse(lblXBH0.Text, out DblType)) { lblXBH0.Text = "0"; } else { if (double.Parse(lblXBH0.Text) < 0) { lblXBH0.Text = lblXBH0.Text.Replace("-", string.Empty); } }
                lblPipeInfo.Text = (double.Parse(tbxXBH.Text) + double.Parse(lblXBH0.Text)).ToString("F3");
                tbxXBHL.Text = pipeDetail[7];
                if (!double.TryParse(tbxXBHL.Text, out DblType)) { tbxXBHL.Text = "0"; } else { if (double.Parse(tbxXBHL.Text) < 0) { tbxXBHL.Text = tbxXBHL.Text.Replace("-", string.Empty); } }

                lblGLMJ.Text = (double.Parse(tbxXBH.Text) * double.Parse(tbxXBHL.Text)).ToString("F2");
                lblXBH0L.Text = pipeDetail[5];
                if (!double.TryParse(lblXBH0L.Text, out DblType)) { lblXBH0L.Text = "0"; } else { if (double.Parse(lblXBH0L.Text) < 0) { lblXBH0L.Text = lblXBH0L.Text.Replace("-", string.Empty); } }
                lblJKGC.Text = (double.Parse(lblGLMJ.Text) + double.Parse(lblXBH0L.Text)).ToString("F2");
                //--------------变化系数
                if (pipeDetail[9] == string.Empty || pipeDetail[9].Substring(0, 1) != "H")
                {
                    double avgFlow = double.Parse(lblJKGC.Text);
                    double factor = CalcPeakFactor(avgFlow);
                    tbxYXP.Text = factor.ToString();
                    lblWorkState.Text = (avgFlow * factor).ToString("F2");
                }
                else
                {
                    var avgFlow = double.Parse(lblJKGC.Text);
                    if (double.TryParse(pipeDetail[9].Substring(1), out DblType))
                    {
                        var manualFactor = double.Parse(pipeDetail[9].Substring(1));
                        if (manualFactor < 0)
                        {
                            manualFactor = 0 - manualFactor;
                            tbxYXP.Text = "H" + manualFactor;
                        }
                        else
                        {
                            tbxYXP.Text = pipeDetail[9];
                        }
                        lblWorkState.Text = (avgFlow * manualFactor).ToString("F2");
                    }
                    else
                    {
                        double factor = CalcPeakFactor(avgFlow);
                        tbxYXP.Text = factor.ToString();
                        lblWorkState.Text = (avgFlow * factor).ToString("F2");
                    }
                }
                //------------------------------------------下游参数
                tbxCDPDT.Text = pipeDetail[11];
                if (!double.TryParse(tbxCDPDT.Text, out DblType)) { tbxCDPDT.Text = "0"; } else { if (double.Parse(tbxCDPDT.Text) < 0) { tbxCDPDT.Text = tbxCDPDT.Text.Replace("-", string.Empty); } }
                lblSlope.Text = pipeDetail[12];
                if (!double.TryParse(lblSlope.Text, out DblType)) { lblSlope.Text = "0"; } else { if (double.Parse(lblSlope.Text) < 0) { lblSlope.Text = lblSlope.Text.Replace("-", string.Empty); } }
                lblCDPD.Text = (double.Parse(tbxCDPDT.Text) + double.Parse(lblSlope.Text)).ToString("F2");
                // The design flow is built last, from both chains, and CalcHyd then fills capacity
                // and velocity before the handlers are enabled.
                lblDesignFlow.Text = (double.Parse(lblWorkState.Text) + double.Parse(lblCDPD.Text)).ToString("F2");
                CalcHyd();
                isFormLoad = true;
            }
            catch (System.Exception ex)
            {
                // Any failure in loading, such as a missing attribute or a bad number, is shown to
                // the user and does not propagate.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

    }
}
