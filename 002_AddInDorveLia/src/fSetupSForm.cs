/*
 * A setup dialog for hydraulic limits and per-diameter pipe settings. Min H, Max H, max velocity
 * and the Manning coefficient are read from and written back to Hydraulic. The static parallel
 * arrays PipeArr, SlopeArr, MaxFillArr and BoolArr each give one grid row, and Utls.CalcHyd
 * supplies each row's velocity and flow. Text box and grid handlers flag unparseable input and
 * mark rows whose velocity exceeds the max. They also recompute a row whenever its slope, fill or
 * the Manning coefficient changes. OK copies everything back into Hydraulic and the static arrays
 * and rebuilds SizeLst, but only when no error is shown and at least one row is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace DorveLia
{
    public partial class fSetupSForm : Form
    {
        public fSetupSForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pipe labels, each "D" followed by the diameter. The four public arrays are parallel:
        /// index i in each describes grid row i, and all hold 13 entries.
        /// </summary>
        public static string[] PipeArr = new string[] { "D200", "D300", "D400", "D500", "D600", "D700", "D800",
                                                        "D900", "D1000", "D1200", "D1500", "D1800", "D2000" };
        public static double[] SlopeArr = new double[] { 0.005, 0.0033, 0.0025, 0.002, 0.0017, 0.0015, 0.0013, 
                                                0.0013, 0.0011, 0.0009, 0.0007, 0.0007, 0.0006 };
        public static double[] MaxFillArr = new double[] { 0.60, 0.60, 0.70, 0.75, 0.75, 0.75, 0.75, 
                                                  0.75, 0.80, 0.80, 0.80, 0.80, 0.80 };
        /// <summary>
        /// Whether each diameter is ticked for use. OK rewrites it, and Load uses it to set each
        /// row's checkbox and text colour.
        /// </summary>
        public static bool[] BoolArr = new bool[] { true, true, true, true, true, true, true, 
                                                  true, true, true, true, true, true};

        /// <summary>
        /// Seed for SizeLst before the dialog has ever been confirmed. OK replaces SizeLst with the
        /// numbers of the ticked rows only.
        /// </summary>
        private static int[] Linit = new int[] { 200, 300, 400, 500, 600, 700, 800, 
                                                         900, 1000,1200,1500,1800,2000 };
        public static List<int> SizeLst = new List<int>(Linit);
        /// <summary>
        /// Static scratch target for every TryParse out parameter in the handlers. It is shared
        /// across all instances of the form.
        /// </summary>
        private static double input;

        private void fSetupSForm_Load(object sender, EventArgs e)
        {
            //-------------------------------------
            // Setting hyd parameters on the form
            //-------------------------------------
            txbMinH.Text = Hydraulic.MinH.ToString("0.00");
            // Both heights use the same two-decimal format as the velocity box.
            txbMaxH.Text = Hydraulic.MaxH.ToString("0.00");
            txbMaxV.Text = Hydraulic.MaxV.ToString("0.00");
            // No format here, so a coefficient like 0.013 keeps all its digits. A "0.00" format
            // would show "0.01" and recompute every row with that rounded value.
            txbManningCoef.Text = Hydraulic.ManningCoef.ToString();

            //--------------------------------------
            // Setting dataGridView on the form
            //--------------------------------------
            for (int i = 0; i < 6; i++)
            {
                // Six is the number of grid columns: Use, Pipe, Slope, Max fill, Velocity and
                // Flow.
                DGV.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                DGV.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            for (int i = 0; i < PipeArr.Length; i++)
            {
                // CalcHyd's result is used positionally: element 0 fills the Velocity column and
                // element 1 fills the Flow column.
                List<double> lst = Utls.CalcHyd(PipeArr[i], SlopeArr[i], MaxFillArr[i], Hydraulic.ManningCoef);
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(DGV);
                if (BoolArr[i])
                {
                    row.DefaultCellStyle.ForeColor = Color.Navy;
                }
                else
                {
                    row.DefaultCellStyle.ForeColor = Color.Firebrick;
                }
                // Cell indexes follow the column order set in the designer. User column reordering
                // only changes display position, not these indexes.
                row.Cells[0].Value = BoolArr[i];
                row.Cells[1].Value = PipeArr[i];
                row.Cells[2].Value = SlopeArr[i];
                row.Cells[3].Value = MaxFillArr[i];
                // Velocity and flow are stored as two-decimal strings. Later handlers parse them
                // back, so comparisons use the rounded value, e.g. 4.004 is stored as "4.00" and
                // does not exceed a max of 4.0.
                row.Cells[4].Value = lst[0].ToString("0.00");
                row.Cells[5].Value = lst[1].ToString("0.00");
                DGV.Rows.Add(row);
            }
        }

        /// <summary>
        /// Shared by the Min H and Max H boxes. It only flags parse failures, because neither value
        /// affects the grid.
        /// </summary>
        private void txbMinH_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (!double.TryParse(tb.Text, out input))
            {
                errorProvider1.SetError(tb, "Invalid input");
            }
            else
            {
                errorProvider1.SetError(tb, string.Empty);
            }
        }

        /// <summary>
        /// A new max velocity re-checks every row's stored velocity. For example, a row showing
        /// "4.12" gets an error against 4.0 and loses it if the max is raised to 4.5.
        /// </summary>
        private void txbMaxV_TextChanged(object sender, EventArgs e)
        {
            if (!double.TryParse(txbMaxV.Text, out input))
            {
                errorProvider1.SetError(txbMaxV, "Invalid input");
            }
            else
            {
                errorProvider1.SetError(txbMaxV, string.Empty);
                double maxV = double.Parse(txbMaxV.Text);
                foreach (DataGridViewRow row in DGV.Rows)
                {
                    if (double.Parse(row.Cells[4].Value.ToString()) > maxV)
                    {
                        row.ErrorText = "Exceed the max velocity!";
                    }
                    else
                    {
                        row.ErrorText = string.Empty;
                    }
                }
            }
        }

        private void txbManningCoef_TextChanged(object sender, EventArgs e)
        {
            // Flags an unparseable coefficient. In that case the grid is left untouched, so it
            // keeps velocities from the last valid coefficient.
            if (!double.TryParse(txbManningCoef.Text, out input))
            {
                errorProvider1.SetError(txbManningCoef, "Invalid input");
            }
            else
            {
                errorProvider1.SetError(txbManningCoef, string.Empty);
                // The max stays null when its box does not parse. In that case velocities are
                // still recomputed, but each row's existing ErrorText is left as it was.
                double? maxV = null;
                if (double.TryParse(txbMaxV.Text, out input))
                {
                    maxV = double.Parse(txbMaxV.Text);
                }
                  
                List<double> lst;
                foreach (DataGridViewRow row in DGV.Rows)
                {
                    // Recomputes from the row's own pipe, slope and fill cells combined with the
                    // new coefficient.
                    lst = Utls.CalcHyd(row.Cells[1].Value.ToString(), double.Parse(row.Cells[2].Value.ToString()),
                                            double.Parse(row.Cells[3].Value.ToString()), double.Parse(txbManningCoef.Text));
                    row.Cells[4].Value = lst[0].ToString("0.00");
                    row.Cells[5].Value = lst[1].ToString("0.00");
                    if (maxV != null)
                    {
                        if (lst[0] > maxV)
                        {
                            row.ErrorText = "Exceed the max velocity!";
                        }
                        else
                        {
                            row.ErrorText = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attached to the four text boxes and to the slope editor. It lets through digits, '.' and
        /// Backspace and swallows every other key, so a minus sign cannot be typed. Char.IsNumber
        /// also accepts non-ASCII numeric characters.
        /// </summary>
        private void txb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsNumber(e.KeyChar))
            {
                if (e.KeyChar == '.') return;
                // Setting Handled to true discards the key press.
                e.Handled = (e.KeyChar != (char)Keys.Back);
            }
        }

        private void DGV_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            try
            {
                // A row index of -1 is the header row, which has no cell value.
                if (e.RowIndex != -1)
                {
                    if (e.ColumnIndex == 0)
                    {
                        // A ticked row shows in navy and an unticked one in firebrick, matching
                        // the colours set on load.
                        if ((bool)dGV[e.ColumnIndex, e.RowIndex].Value)
                        {
                            dGV.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Navy;
                        }
                        else
                        {
                            dGV.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Firebrick;
                        }
                    }
                    else if (e.ColumnIndex == 2)
                    {
                        object value = dGV[e.ColumnIndex, e.RowIndex].Value;
                        if (value != null)
                        {
                            string str = value.ToString();
                            // Only a parseable value triggers a recompute, so a row with text that
                            // fails to parse keeps its previous velocity and flow.
                            if (double.TryParse(str, out input))
                            {
                                List<double> lst = Utls.CalcHyd(dGV[1, e.RowIndex].Value.ToString(), double.Parse(str),
                                double.Parse(dGV[3, e.RowIndex].Value.ToString()), double.Parse(txbManningCoef.Text));
                                dGV[4, e.RowIndex].Value = lst[0].ToString("0.00");
                                dGV[5, e.RowIndex].Value = lst[1].ToString("0.00");

                                // When the max-velocity box does not parse, the row's error state
                                // is left unchanged.
                                if (double.TryParse(txbMaxV.Text, out input))
                                {
                                    if (lst[0] > double.Parse(txbMaxV.Text))
                                    {
                                        dGV.Rows[e.RowIndex].ErrorText = "Exceed the max velocity!";
                                    }
                                    else
                                    {
                                        dGV.Rows[e.RowIndex].ErrorText = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                    else if (e.ColumnIndex == 3)
                    {
                        object value = dGV[e.ColumnIndex, e.RowIndex].Value;
                        if (value != null)
                        {
                            string str = value.ToString();
                            if (double.TryParse(str, out input))
                            {
                                // Same recompute as the slope branch, but with the new fill value
                                // in the third argument.
                                List<double> lst = Utls.CalcHyd(dGV[1, e.RowIndex].Value.ToString(),
                                double.Parse(dGV[2, e.RowIndex].Value.ToString()), double.Parse(str),
                                                            double.Parse(txbManningCoef.Text));
                                dGV[4, e.RowIndex].Value = lst[0].ToString("0.00");
                                dGV[5, e.RowIndex].Value = lst[1].ToString("0.00");

                                if (double.TryParse(txbMaxV.Text, out input))
                                {
                                    if (lst[0] > double.Parse(txbMaxV.Text))
                                    {
                                        dGV.Rows[e.RowIndex].ErrorText = "Exceed the max velocity!";
                                    }
                                    else
                                    {
                                        dGV.Rows[e.RowIndex].ErrorText = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception in the handler is swallowed, for example a Manning text that does
                // not parse inside the recompute. The edit then stands without new velocity or
                // flow.
                return;
            }
        }

        private void DGV_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            // Only the editable numeric columns, Slope and Max fill, are checked. The Use column
            // and the read-only columns pass.
            if (dGV.CurrentCell.ColumnIndex == 2 || dGV.CurrentCell.ColumnIndex == 3)
            {
                // Clears the row error first, so a corrected value removes a message left by an
                // earlier failed check.
                dGV.Rows[e.RowIndex].ErrorText = string.Empty;

                object value = dGV[e.ColumnIndex, e.RowIndex].Value;
                if (value == null)
                {
                    e.Cancel = true;
                    dGV.Rows[e.RowIndex].ErrorText = "Invalid input!";
                    MessageBox.Show("Invalid input!", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    dGV.ClearSelection();
                    // After a cancel, the offending cell is reselected so it stays in focus for
                    // correction.
                    dGV[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }

                // validating input type
                if (!double.TryParse(e.FormattedValue.ToString(), out input))
                {
                    e.Cancel = true;
                    dGV.Rows[e.RowIndex].ErrorText = "Invalid input!";
                    MessageBox.Show("Invalid input!", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    dGV.ClearSelection();
                    dGV[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }

                // validating input value
                if (double.Parse(e.FormattedValue.ToString()) == 0.0)
                {
                    e.Cancel = true;
                    dGV.Rows[e.RowIndex].ErrorText = "Value 0.00 inappropriate!";
                    MessageBox.Show("Value 0.00 inappropriate!", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    dGV.ClearSelection();
                    dGV[e.ColumnIndex, e.RowIndex].Selected = true;
                    return;
                }

                if (double.TryParse(txbMaxV.Text, out input))
                {
                    double maxV = double.Parse(txbMaxV.Text);
                    // Compares the velocity currently held in column 4 with the max. Edits are
                    // committed early by the dirty-state handler, so that column may already
                    // reflect the new value.
                    if (double.Parse(dGV[4, e.RowIndex].Value.ToString()) > maxV)
                    {
                        e.Cancel = true;
                        MessageBox.Show("Exceed the max velocity!", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        dGV.ClearSelection();
                        dGV[e.ColumnIndex, e.RowIndex].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Commits edits as soon as a cell becomes dirty. A checkbox click then recolours its row
        /// straight away instead of waiting for the cell to lose focus.
        /// </summary>
        private void DGV_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            if (dGV.IsCurrentCellDirty)
            {
                // This fires the cell value changed handler
                dGV.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The grid reuses its editing control between cells. The handler is removed before it may
        /// be added, which stops handlers from stacking on repeated edits.
        /// </summary>
        private void DGV_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            e.Control.KeyPress -= new KeyPressEventHandler(txb_KeyPress);
            // Only the Slope column gets the keystroke filter; Max fill edits accept any key.
            if (dGV.CurrentCell.ColumnIndex == 2)
            {
                e.Control.KeyPress += new KeyPressEventHandler(txb_KeyPress);
            }
        }

        private void OK_button_Click(object sender, EventArgs e)
        {
            // validating format
            bool flagerr = false;
            bool anySelected = false;
            // Collects two facts in one pass: whether any row is ticked, and whether any row
            // carries error text.
            foreach (DataGridViewRow row in DGV.Rows)
            {
                if ((bool)row.Cells[0].Value)
                {
                    anySelected = true;
                }
                if (row.ErrorText != string.Empty)
                {
                    flagerr = true;
                    break;
                }
            }

            // An error counts as present when the error provider holds a non-empty message for any
            // of the four boxes.
            if (errorProvider1.GetError(txbMinH) != string.Empty || errorProvider1.GetError(txbMaxH) != string.Empty ||
                errorProvider1.GetError(txbMaxV) != string.Empty || errorProvider1.GetError(txbManningCoef) != string.Empty ||
                flagerr)
            {
                MessageBox.Show("You must satisfy Error Message to move forward!", "Title", MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
                return;
            }

            if (!anySelected)
            {
                MessageBox.Show("You must select at least one diameter, and then click OK!", "Title", MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
                return;
            }

            Hydraulic.MinH = double.Parse(txbMinH.Text);
            Hydraulic.MaxH = double.Parse(txbMaxH.Text);
            Hydraulic.MaxV = double.Parse(txbMaxV.Text);
            // The values parse here because each box has just been shown to carry no error
            // message.
            Hydraulic.ManningCoef = double.Parse(txbManningCoef.Text);
            SizeLst = new List<int>();

            // Row i is written back to array index i. This holds because rows are added in array
            // order and the user can neither add, delete nor sort them.
            for (int i = 0; i < DGV.Rows.Count; i++)
            {
                BoolArr[i] = (bool)DGV[0, i].Value;
                SlopeArr[i] = double.Parse(DGV[2, i].Value.ToString());
                MaxFillArr[i] = double.Parse(DGV[3, i].Value.ToString());
                if (BoolArr[i])
                {
                    // The number after the leading "D" becomes the size, e.g. "D1200" gives 1200.
                    SizeLst.Add(int.Parse(PipeArr[i].Substring(1)));
                }
            }

            // The dialog closes only after all values are copied back.
            this.Close();
        }

        private void Cancel_button_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so Hydraulic and the static arrays keep their
            // previous values.
            this.Close();
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure to restore to default conditions?", "Please Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            if (dr == DialogResult.OK)
            {
                // Assigning these texts fires the TextChanged handlers, so the Manning change
                // recomputes every row and the max-velocity change re-checks them.
                txbMinH.Text = "0.50";
                txbMaxH.Text = "0.80";
                txbMaxV.Text = "4.0";
                txbManningCoef.Text = "0.013";

                // These local arrays hide the static fields, so only the grid cells change here.
                // The static arrays are updated only if OK is later pressed.
                double[] SlopeArr = new double[] { 0.005, 0.0033, 0.0025, 0.002, 0.0017, 0.0015, 0.0013,
                                                   0.0013, 0.0011, 0.0009, 0.0007, 0.0007, 0.0006 };
                double[] MaxFillArr = new double[] { 0.60, 0.60, 0.70, 0.75, 0.75, 0.75, 0.75,
                                                  0.75, 0.80, 0.80, 0.80, 0.80, 0.80 };

                for (int i = 0; i < DGV.Rows.Count; i++)
                {
                    // Each assignment fires CellValueChanged, which recomputes the row's velocity
                    // and flow. The Use ticks are not reset.
                    DGV[2, i].Value = SlopeArr[i];
                    DGV[3, i].Value = MaxFillArr[i];
                }
            }
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            pictureBox1.Image = DorveLia.Properties.Resources.help;
            // On hover, the help image is swapped and its tooltip is set from
            // Initializing.Announcement. Leaving the picture restores the first image.
            toolTip1.SetToolTip(pictureBox1, Initializing.Announcement);
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pictureBox1.Image = DorveLia.Properties.Resources.help1;
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the help picture opens the information box.
            Utls.ShowInfoBox();
        }

        /// <summary>
        /// Shared Validating handler for all four text boxes. It rewrites text that fails to parse
        /// through Utls.Str2Num without cancelling, so focus may still leave the box.
        /// </summary>
        private void txbMaxH_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (!double.TryParse(tb.Text, out input))
            {
                tb.Text = Utls.Str2Num(tb.Text);
            }
        }
    }
}
