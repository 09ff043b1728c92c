/*
 * Lets the user edit four hydraulic settings and a per-pipe-size table of slope and fill. For each
 * size it previews the two values returned by Utls.CalcHyd, and on OK it writes everything back to
 * the Hydraulic statics and to this class's static arrays. The static arrays hold one entry per
 * pipe size at the same index, and they are the state that outlives each form instance: Load
 * builds one grid row per entry, and OK copies the grid back by the same index. Text box and cell
 * handlers reparse input on every change, recompute the affected rows and mark rows whose column 4
 * value exceeds the txt_maxH number. OK refuses to save while any error marker is set or no size
 * is checked.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorveLia.Properties;

namespace DorveLia
{
    public partial class fSetupSForm : Form
    {
        /// <summary>
        /// PipeArr, SlopeArr, MaxFillArr and BoolArr are parallel, so index i of each describes the
        /// same pipe, and grid row i mirrors them. OK overwrites SlopeArr, MaxFillArr and BoolArr
        /// in place, so edits carry over to later instances in the same process.
        /// </summary>
        public static string[] PipeArr = { "D200", "D300", "D400", "D500", "D600", "D700", "D800", "D900", "D1000", "D1200", "D1500", "D1800", "D2000" };
        public static double[] SlopeArr = { 0.0050, 0.0033, 0.0025, 0.0020, 0.0017, 0.0015, 0.0013, 0.0013, 0.0011, 0.0009, 0.0007, 0.0007, 0.0006 };
        public static double[] MaxFillArr = { 0.6, 0.6, 0.7, 0.75, 0.75, 0.75, 0.75, 0.75, 0.8, 0.8, 0.8, 0.8, 0.8 };
        public static bool[] BoolArr = { true, true, true, true, true, true, true, true, true, true, true, true, true };
        private static int[] arrPipeSize = { 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200, 1500, 1800, 2000 };
        /// <summary>
        /// Starts with all 13 sizes; OK replaces it with only the checked sizes, parsed from
        /// PipeArr.
        /// </summary>
        public static List<int> SizeLst = new List<int>(arrPipeSize);
        /// <summary>
        /// Used only as the out target of TryParse; every check re-parses the text instead of
        /// reading this value.
        /// </summary>
        private static double d;

        public fSetupSForm()
        {
            InitializeComponent();
        }

        private void SetupForm_Load(object sender, System.EventArgs e)
        {
            // Each box takes a differently named Hydraulic value: txt_maxSpeed from MinH,
            // txt_maxFill from MaxH, txt_maxH from MaxV and txt_minH from ManningCoef. OK writes
            // them back with the same pairing. The TextChanged handlers raised here run before any
            // rows exist, so they only set or clear error icons.
            txt_maxSpeed.Text = Hydraulic.MinH.ToString("#0.0");
            txt_maxFill.Text = Hydraulic.MaxH.ToString("#0.0");
            txt_maxH.Text = Hydraulic.MaxV.ToString("#0.0");
            // Left unformatted: "#0.0" would turn 0.013 into "0.0".
            txt_minH.Text = Hydraulic.ManningCoef.ToString();

            // Six columns in grid order: Show, Size, Slope, Fill, Min Speed, Head Loss.
            for (int i = 0; i < 6; i++)
            {
                dgv_PipeSize.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_PipeSize.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
            for (int i = 0; i < PipeArr.Length; i++)
            {
                // Element 0 of the result is shown in column 4 and element 1 in column 5; every
                // recompute in this class uses the same pairing.
                List<double> objLst = Utls.CalcHyd(PipeArr[i], SlopeArr[i], MaxFillArr[i], Hydraulic.ManningCoef);
                DataGridViewRow rw = new DataGridViewRow();
                rw.CreateCells(dgv_PipeSize);
                // Checked rows are drawn navy and unchecked rows firebrick; CellValueChanged
                // repeats this when the box is toggled.
                if (BoolArr[i]) rw.DefaultCellStyle.ForeColor = Color.Navy;
                else rw.DefaultCellStyle.ForeColor = Color.Firebrick;
                rw.Cells[0].Value = BoolArr[i];
                rw.Cells[1].Value = PipeArr[i];
                rw.Cells[2].Value = SlopeArr[i];
                rw.Cells[3].Value = MaxFillArr[i];
                // "#0.###" keeps up to three decimals, e.g. 1.23456 becomes "1.235".
                // HV_TextChanged and CellValidating parse these strings back, so their limit
                // checks compare the rounded value.
                rw.Cells[4].Value = objLst[0].ToString("#0.###");
                rw.Cells[5].Value = objLst[1].ToString("#0.###");
                dgv_PipeSize.Rows.Add(rw);
            }
        }

        #region Preferences

        /// <summary>
        /// Shared by txt_maxFill and txt_maxSpeed. It only sets or clears the ErrorProvider icon,
        /// which OK checks before saving.
        /// </summary>
        private void txt_maxFill_TextChanged(object sender, System.EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (!double.TryParse(tb.Text, out d))
            {
                errProvider.SetError(tb, "Please enter numerical values only.");
                return;
            }
            else errProvider.SetError(tb, string.Empty);
        }

        /// <summary>
        /// Once txt_maxH parses, every row's column 4 is rechecked against it. For example, a row
        /// showing "2.6" gets "exceeds limit" under a limit of 2.5, and raising the limit to 3
        /// clears it.
        /// </summary>
        private void HV_TextChanged(object sender, System.EventArgs e)
        {
            if (!double.TryParse(txt_maxH.Text, out d))
            {
                errProvider.SetError(txt_maxH, "Please enter numerical values only.");
                return;
            }
            else errProvider.SetError(txt_maxH, string.Empty);

            double maxV = double.Parse(txt_maxH.Text);
            foreach (DataGridViewRow rw in dgv_PipeSize.Rows)
            {
                if (double.Parse(rw.Cells[4].Value.ToString()) > maxV) rw.ErrorText = "exceeds limit";
                else rw.ErrorText = string.Empty;
            }
        }

        /// <summary>
        /// txt_minH supplies the coefficient passed to every CalcHyd call here, so a change
        /// recomputes columns 4 and 5 for all rows.
        /// </summary>
        private void txt_minH_TextChanged(object sender, System.EventArgs e)
        {
            if (!double.TryParse(txt_minH.Text, out d))
            {
                errProvider.SetError(txt_minH, "Please enter numerical values only.");
                return;
            }
            errProvider.SetError(txt_minH, string.Empty);
            #region Testing Head Loss

            double? maxV = null;
            if (double.TryParse(txt_maxH.Text, out d)) maxV = double.Parse(txt_maxH.Text);
            List<double> objLst;
            foreach (DataGridViewRow rw in dgv_PipeSize.Rows)
            {
                objLst = Utls.CalcHyd(rw.Cells[1].Value.ToString(), double.Parse(rw.Cells[2].Value.ToString()),
                    double.Parse(rw.Cells[3].Value.ToString()), double.Parse(txt_minH.Text));
                rw.Cells[4].Value = objLst[0].ToString("#0.###");
                rw.Cells[5].Value = objLst[1].ToString("#0.###");
                // If txt_maxH doesn't parse, rows keep whatever ErrorText they already had.
                if (maxV.HasValue)
                {
                    if (objLst[0] > maxV)
                    {
                        rw.ErrorText = "exceeds limit";
                    }
                    else rw.ErrorText = string.Empty;
                }
            }

            #endregion Testing Head Loss
        }

        /// <summary>
        /// Shared by all four boxes when focus leaves them. Unparseable text is replaced by
        /// Utls.Str2Num's result; if that differs, assigning Text raises TextChanged and
        /// reevaluates the error icon.
        /// </summary>
        private void minH_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (!double.TryParse(tb.Text, out d)) tb.Text = Utls.Str2Num(tb.Text);
        }

        #endregion Preferences

        #region Manning's n

        /// <summary>
        /// Lets through digits, '.' and Backspace and swallows every other key. This doesn't
        /// guarantee a number ("1.2.3" can be typed, '-' can't), so the TextChanged and
        /// CellValidating parsing is still needed.
        /// </summary>
        private void Input_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != '.') e.Handled = (e.KeyChar != (char)Keys.Back);
        }

        private void dgv_PipeSize_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dtg = sender as DataGridView;
            // The grid may reuse one editing TextBox across cells. Removing the handler first
            // stops each new edit from stacking another subscription, and it is re-added only
            // while the Slope column is being edited.
            e.Control.KeyPress -= new KeyPressEventHandler(Input_KeyPress);
            if (dtg.CurrentCell.ColumnIndex == 2)
            {
                //Initialize KeyPress event handler
                e.Control.KeyPress += new KeyPressEventHandler(Input_KeyPress);
            }
        }

        private void dgv_PipeSize_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dtg = sender as DataGridView;
            // Any exception, e.g. double.Parse on an unparseable txt_minH, is swallowed, and the
            // row keeps its old columns 4 and 5.
            try
            {
                // Index -1 is the header row, which has no data to react to.
                if (e.RowIndex != -1)
                {
                    if (e.ColumnIndex == 0)//Checkbox
                    {
                        if ((bool)(dtg[e.ColumnIndex, e.RowIndex].Value)) dtg.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Navy;
                        else dtg.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Firebrick;
                    }
                    else if (e.ColumnIndex == 2)//Slope
                    {
                        // Recomputes this row from the edited value, the row's other Slope/Fill
                        // cell and the current coefficient in txt_minH.
                        object obj_New = dtg[e.ColumnIndex, e.RowIndex].Value;
                        if (obj_New != null)
                        {
                            string str_New = obj_New.ToString();
                            if (double.TryParse(str_New, out d))
                            {
                                List<double> objLst = Utls.CalcHyd(dtg[1, e.RowIndex].Value.ToString(), double.Parse(str_New),
                                    double.Parse(dtg[3, e.RowIndex].Value.ToString()), double.Parse(txt_minH.Text));
                                dtg[4, e.RowIndex].Value = objLst[0].ToString("#0.###");
                                dtg[5, e.RowIndex].Value = objLst[1].ToString("#0.###");
                                // The row's limit mark is updated only when txt_maxH parses.
                                if (double.TryParse(txt_maxH.Text, out d))
                                {
                                    if (objLst[0] > double.Parse(txt_maxH.Text)) dtg.Rows[e.RowIndex].ErrorText = "exceeds limit";
                                    else dtg.Rows[e.RowIndex].ErrorText = string.Empty;
                                }
                            }
                        }
                    }
                    else if (e.ColumnIndex == 3)//Fill
                    {
                        object obj_New = dtg[e.ColumnIndex, e.RowIndex].Value;
                        if (obj_New != null)
                        {
                            string str_New = obj_New.ToString();
                            if (double.TryParse(str_New, out d))
                            {
                                List<double> objLst = Utls.CalcHyd(dtg[1, e.RowIndex].Value.ToString(), double.Parse(dtg[2, e.RowIndex].Value.ToString()),
                                    double.Parse(str_New), double.Parse(txt_minH.Text));
                                dtg[4, e.RowIndex].Value = objLst[0].ToString("#0.###");
                                dtg[5, e.RowIndex].Value = objLst[1].ToString("#0.###");
                                if (double.TryParse(txt_maxH.Text, out d))
                                {
                                    if (objLst[0] > double.Parse(txt_maxH.Text)) dtg.Rows[e.RowIndex].ErrorText = "exceeds limit";
                                    else dtg.Rows[e.RowIndex].ErrorText = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Commits each pending edit at once, so CellValueChanged fires while editing rather than
        /// when focus leaves the cell; for the checkbox that means at the click. Column 4 is
        /// therefore already recomputed when CellValidating reads it.
        /// </summary>
        void dgv_PipeSize_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
        {
            DataGridView dtg = sender as DataGridView;
            if (dtg.IsCurrentCellDirty)
            {
                dtg.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// For Slope or Fill, rejects blank, non-numeric, zero or over-limit input when leaving the
        /// cell. Setting e.Cancel keeps the cell in edit until it is corrected, and the rejected
        /// cell is reselected.
        /// </summary>
        private void dgv_PipeSize_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dtg = sender as DataGridView;
            if (dtg.CurrentCell.ColumnIndex == 2 || dtg.CurrentCell.ColumnIndex == 3)
            {
                dtg.Rows[e.RowIndex].ErrorText = string.Empty;
                object obj_New = dtg[e.ColumnIndex, e.RowIndex].Value;
                // Null here means the cell was cleared, since edits are committed as they are
                // typed.
                if (obj_New == null)
                {
                    e.Cancel = true;
                    dtg.Rows[e.RowIndex].ErrorText = "Please confirm blank (ignored) values.";
                    MessageBox.Show("Please confirm blank (ignored) values.", "Dismissed/Undesignated Value",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dtg.ClearSelection();
                    dtg[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }
                if (!double.TryParse(e.FormattedValue.ToString(), out d))
                {
                    e.Cancel = true;
                    dtg.Rows[e.RowIndex].ErrorText = "Please confirm blank (ignored) values.";
                    MessageBox.Show("Please confirm blank (ignored) values.", "Dismissed/Undesignated Value",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dtg.ClearSelection();
                    dtg[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }
                // "0" and "0.000" both parse to 0 and are refused.
                if (double.Parse(e.FormattedValue.ToString()) == 0)
                {
                    e.Cancel = true;
                    dtg.Rows[e.RowIndex].ErrorText = "Value cannot be zero.";
                    MessageBox.Show("Value cannot be zero.", "Dismissed/Undesignated Value",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dtg.ClearSelection();
                    dtg[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }
                if (double.TryParse(txt_maxH.Text, out d))
                {
                    // Compares the row's column 4 string, recomputed by CellValueChanged, against
                    // the limit.
                    if (double.Parse(dtg[4, e.RowIndex].Value.ToString()) > double.Parse(txt_maxH.Text))
                    {
                        e.Cancel = true;
                        MessageBox.Show("exceeds limit", "Dismissed/Undesignated Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dtg.ClearSelection();
                        dtg[e.ColumnIndex, e.RowIndex].Selected = true;
                    }
                }
            }
        }

        #endregion Manning's n

        #region Outcome

        private void OK_Button_Click(object sender, System.EventArgs e)
        {
            bool boo_err = false;
            bool boo_ok = false;

            // boo_ok records that some row is checked, boo_err that some row has ErrorText. The
            // break can leave boo_ok false, which doesn't matter because boo_err makes the method
            // return before boo_ok is read.
            foreach (DataGridViewRow rw in dgv_PipeSize.Rows)
            {
                if ((bool)rw.Cells[0].Value) boo_ok = true;
                if (rw.ErrorText != string.Empty)
                {
                    boo_err = true;
                    break;
                }
            }

            if (errProvider.GetError(txt_maxSpeed) != string.Empty ||
                errProvider.GetError(txt_maxFill) != string.Empty ||
                errProvider.GetError(txt_maxH) != string.Empty ||
                errProvider.GetError(txt_minH) != string.Empty || boo_err)
            {
                MessageBox.Show("Please confirm mistake(s).", "Cannot Process",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!boo_ok)
            {
                MessageBox.Show("It is required to select at least a pipe size to continue.",
                    "Cannot Process", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The reverse of the pairing used in Load.
            Hydraulic.MinH = double.Parse(txt_maxSpeed.Text);
            Hydraulic.MaxH = double.Parse(txt_maxFill.Text);
            Hydraulic.MaxV = double.Parse(txt_maxH.Text);
            Hydraulic.ManningCoef = double.Parse(txt_minH.Text);
            // Rebuilt from scratch: row i is matched to PipeArr[i] and the arrays by position, and
            // each checked row adds its size with the leading 'D' stripped, e.g. "D1200" becomes
            // 1200.
            SizeLst = new List<int>();

            for (int i = 0; i < dgv_PipeSize.Rows.Count; i++)
            {
                BoolArr[i] = (bool)dgv_PipeSize[0, i].Value;
                SlopeArr[i] = double.Parse(dgv_PipeSize[2, i].Value.ToString());
                MaxFillArr[i] = double.Parse(dgv_PipeSize[3, i].Value.ToString());
                if (BoolArr[i]) SizeLst.Add(int.Parse(PipeArr[i].Substring(1)));
            }
            Close();
        }

        /// <summary>
        /// Closes without touching Hydraulic or the static arrays; the edits existed only in the
        /// controls.
        /// </summary>
        private void Cancel_Button_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The literals match the static initializers. Writing them to the boxes and cells raises
        /// TextChanged and CellValueChanged, which recompute columns 4 and 5 and the error marks.
        /// Checkboxes are untouched, and nothing is saved until OK.
        /// </summary>
        private void reset_Button_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Reset all values to default?", "Confirm Reset", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                txt_maxSpeed.Text = "0.5";
                txt_maxFill.Text = "10";
                txt_maxH.Text = "15";
                txt_minH.Text = "0.013";
                double[] n_SlopeArr = { 0.0050, 0.0033, 0.0025, 0.0020, 0.0017, 0.0015, 0.0013, 0.0013, 0.0011, 0.0009, 0.0007, 0.0007, 0.0006 };
                double[] n_MaxFillArr = { 0.6, 0.6, 0.7, 0.75, 0.75, 0.75, 0.75, 0.75, 0.8, 0.8, 0.8, 0.8, 0.8 };
                for (int i = 0; i < dgv_PipeSize.Rows.Count; i++)
                {
                    dgv_PipeSize[2, i].Value = n_SlopeArr[i];
                    dgv_PipeSize[3, i].Value = n_MaxFillArr[i];
                }
            }
        }

        /// <summary>
        /// Swaps in the highlighted image and sets the tooltip text from Initializing.Announcement;
        /// MouseLeave restores the plain image.
        /// </summary>
        private void pb_Announ_MouseHover(object sender, System.EventArgs e)
        {
            pb_Announ.Image = Resources.AnnounceSG;
            ttip.SetToolTip(pb_Announ, Initializing.Announcement);
        }
        private void pb_Announ_MouseLeave(object sender, System.EventArgs e)
        {
            pb_Announ.Image = Resources.AnnounceG;
        }
        private void pb_Announ_MouseClick(object sender, MouseEventArgs e)
        {
            // A click opens Utls.ShowInfoBox.
            Utls.ShowInfoBox();
        }

        #endregion Outcome
    }
}

#pragma warning restore 1591
