/*
 * A modal Windows Forms dialog that edits the hydraulic analysis settings kept in static members
 * of Hydraulic. On Load, InitForm copies the method, minimum pipe size, difference proportion and
 * option flags into the controls, and fills the size list from fSetupSForm.SizeLst. TextChanged
 * validators record problems on the ErrorProvider mdHydSform, and bOK_Click saves nothing while
 * either error is set. On success it writes the control values back, sets Hydraulic.isCanceled to
 * false and closes, while Cancel sets it to true. The settings icon rebuilds the parameters
 * through Hydraulic.InitPara4SewerAnl, stores them in the AutoCAD symbol HYDA_ALGR, and runs
 * InitForm again.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorveLia.Properties;
using Size = System.Drawing.Size;


namespace DorveLia
{
    public class fHydSFormMul : Form
    {
        private IContainer components;
        private RadioButton rDriven;
        private RadioButton rGravity;
        private ComboBox cbSize;
        private Label lSize;
        private CheckBox cbColor;
        private CheckBox rDeScote;
        private ErrorProvider mdHydSform;
        private Label lDiff;
        private TextBox tbDiff;
        private Button bOK;
        private Button bCancel;
        private PictureBox pbQkStart;
        private Panel pOptions;
        private Label lOptions;
        private Panel gFlwDriven;
        private Label lFlwDriven;
        private Panel pMethod;
        private Label lMethod;
        private ToolTip tip1;
        private PictureBox pbHydroSet;

        public fHydSFormMul()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            rDriven = new RadioButton();
            rGravity = new RadioButton();
            lDiff = new Label();
            tbDiff = new TextBox();
            cbSize = new ComboBox();
            lSize = new Label();
            cbColor = new CheckBox();
            rDeScote = new CheckBox();
            mdHydSform = new ErrorProvider(components);
            pMethod = new Panel();
            lMethod = new Label();
            gFlwDriven = new Panel();
            lFlwDriven = new Label();
            pOptions = new Panel();
            lOptions = new Label();
            tip1 = new ToolTip(components);
            pbHydroSet = new PictureBox();
            bOK = new Button();
            bCancel = new Button();
            pbQkStart = new PictureBox();
            ((ISupportInitialize)mdHydSform).BeginInit();
            pMethod.SuspendLayout();
            gFlwDriven.SuspendLayout();
            pOptions.SuspendLayout();
            ((ISupportInitialize)pbHydroSet).BeginInit();
            ((ISupportInitialize)pbQkStart).BeginInit();
            SuspendLayout();
            //
            // rDriven
            //
            rDriven.AutoSize = true;
            rDriven.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rDriven.ForeColor = SystemColors.GrayText;
            rDriven.Location = new Point(8, 45);
            rDriven.Name = "rDriven";
            rDriven.Size = new Size(250, 17);
            rDriven.TabIndex = 1;
            rDriven.TabStop = true;
            rDriven.Text = "Flow driven design";
            rDriven.UseVisualStyleBackColor = true;
            rDriven.CheckedChanged += rDriven_CheckedChanged;
            //
            // rGravity
            //
            rGravity.AutoSize = true;
            rGravity.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rGravity.ForeColor = SystemColors.GrayText;
            rGravity.Location = new Point(8, 25);
            rGravity.Name = "rGravity";
            rGravity.Size = new Size(170, 17);
            rGravity.TabIndex = 0;
            rGravity.TabStop = true;
            rGravity.Text = "Gravity design";
            rGravity.UseVisualStyleBackColor = true;
            rGravity.CheckedChanged += rGravity_CheckedChanged;
            //
            // lDiff
            //
            lDiff.AutoSize = true;
            lDiff.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lDiff.ForeColor = SystemColors.HighlightText;
            lDiff.Location = new Point(5, 55);
            lDiff.Name = "lDiff";
            lDiff.Size = new Size(184, 13);
            lDiff.TabIndex = 5;
            lDiff.Text = "Difference proportion:";
            //
            // tbDiff
            //
            tbDiff.BackColor = Color.FromArgb(64, 64, 64);
            tbDiff.BorderStyle = BorderStyle.FixedSingle;
            tbDiff.ForeColor = Color.Khaki;
            tbDiff.Location = new Point(197, 52);
            tbDiff.Name = "tbDiff";
            tbDiff.Size = new Size(70, 22);
            tbDiff.TabIndex = 4;
            tbDiff.TextChanged += tbDiff_TextChanged;
            tbDiff.KeyPress += tbDiff_KeyPress;
            //
            // cbSize
            //
            cbSize.AutoCompleteCustomSource.AddRange(new string[]
            {
                "200",
                "250",
                "300",
                "350",
                "400",
                "450",
                "500",
                "600",
                "700",
                "800",
                "900"
            });
            cbSize.AutoCompleteSource = AutoCompleteSource.CustomSource;
            cbSize.BackColor = Color.FromArgb(64, 64, 64);
            cbSize.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSize.ForeColor = Color.Khaki;
            cbSize.FormattingEnabled = true;
            cbSize.Location = new Point(197, 27);
            cbSize.Name = "cbSize";
            cbSize.Size = new Size(70, 21);
            cbSize.TabIndex = 2;
            cbSize.TextChanged += cbSize_TextChanged;
            cbSize.KeyPress += cbSize_KeyPress;
            //
            // lSize
            //
            lSize.AutoSize = true;
            lSize.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lSize.ForeColor = SystemColors.HighlightText;
            lSize.Location = new Point(5, 30);
            lSize.Name = "lSize";
            lSize.Size = new Size(158, 13);
            lSize.TabIndex = 0;
            lSize.Text = "Minimum pipe size:";
            //
            // cbColor
            //
            cbColor.AutoSize = true;
            cbColor.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cbColor.ForeColor = SystemColors.HighlightText;
            cbColor.Location = new Point(8, 45);
            cbColor.Name = "cbColor";
            cbColor.Size = new Size(186, 17);
            cbColor.TabIndex = 0;
            cbColor.Text = "Color pipes";
            cbColor.UseVisualStyleBackColor = true;
            //
            // rDeScote
            //
            rDeScote.AutoSize = true;
            rDeScote.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rDeScote.ForeColor = SystemColors.HighlightText;
            rDeScote.Location = new Point(8, 25);
            rDeScote.Name = "rDeScote";
            rDeScote.Size = new Size(102, 17);
            rDeScote.TabIndex = 0;
            rDeScote.Text = "Update design levels";
            rDeScote.UseVisualStyleBackColor = true;
            //
            // mdHydSform
            //
            mdHydSform.ContainerControl = this;
            //
            // pMethod
            //
            pMethod.BackColor = Color.FromArgb(40, 40, 40);
            pMethod.BorderStyle = BorderStyle.FixedSingle;
            pMethod.Controls.Add(rDriven);
            pMethod.Controls.Add(rGravity);
            pMethod.Controls.Add(lMethod);
            pMethod.Location = new Point(13, 13);
            pMethod.Name = "pMethod";
            pMethod.Size = new Size(285, 70);
            pMethod.TabIndex = 5;
            //
            // lMethod
            //
            lMethod.AutoSize = true;
            lMethod.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            lMethod.ForeColor = Color.Aqua;
            lMethod.Location = new Point(5, 5);
            lMethod.Name = "lMethod";
            lMethod.Size = new Size(111, 15);
            lMethod.TabIndex = 0;
            lMethod.Text = "Analysis method";
            //
            // gFlwDriven
            //
            gFlwDriven.BackColor = Color.FromArgb(40, 40, 40);
            gFlwDriven.BorderStyle = BorderStyle.FixedSingle;
            gFlwDriven.Controls.Add(lDiff);
            gFlwDriven.Controls.Add(lFlwDriven);
            gFlwDriven.Controls.Add(tbDiff);
            gFlwDriven.Controls.Add(lSize);
            gFlwDriven.Controls.Add(cbSize);
            gFlwDriven.Location = new Point(13, 89);
            gFlwDriven.Name = "gFlwDriven";
            gFlwDriven.Size = new Size(285, 80);
            gFlwDriven.TabIndex = 6;
            //
            // lFlwDriven
            //
            lFlwDriven.AutoSize = true;
            lFlwDriven.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            lFlwDriven.ForeColor = Color.Aqua;
            lFlwDriven.Location = new Point(5, 5);
            lFlwDriven.Name = "lFlwDriven";
            lFlwDriven.Size = new Size(112, 15);
            lFlwDriven.TabIndex = 0;
            lFlwDriven.Text = "Flow driven design";
            //
            // pOptions
            //
            pOptions.BackColor = Color.FromArgb(40, 40, 40);
            pOptions.BorderStyle = BorderStyle.FixedSingle;
            pOptions.Controls.Add(cbColor);
            pOptions.Controls.Add(lOptions);
            pOptions.Controls.Add(rDeScote);
            pOptions.Location = new Point(13, 175);
            pOptions.Name = "pOptions";
            pOptions.Size = new Size(285, 70);
            pOptions.TabIndex = 6;
            //
            // lOptions
            //
            lOptions.AutoSize = true;
            lOptions.Font = new Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 0);
            lOptions.ForeColor = Color.Aqua;
            lOptions.Location = new Point(5, 5);
            lOptions.Name = "lOptions";
            lOptions.Size = new Size(70, 15);
            lOptions.TabIndex = 0;
            lOptions.Text = "Options";
            //
            // pbHydroSet
            //
            pbHydroSet.Cursor = Cursors.Hand;
            pbHydroSet.Image = Resources.Settings16;
            pbHydroSet.Location = new Point(69, 251);
            pbHydroSet.Name = "pbHydroSet";
            pbHydroSet.Size = new Size(25, 25);
            pbHydroSet.TabIndex = 7;
            pbHydroSet.TabStop = false;
            tip1.SetToolTip(pbHydroSet, "Reload hydraulic settings");
            pbHydroSet.Click += PicInvReport_Click;
            pbHydroSet.MouseLeave += PicInvReport_MouseLeave;
            pbHydroSet.MouseHover += PicInvReport_MouseHover;
            //
            // bOK
            //
            bOK.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            bOK.BackColor = Color.Azure;
            bOK.Cursor = Cursors.Default;
            bOK.FlatStyle = FlatStyle.Popup;
            bOK.Image = Resources.Ok16;
            bOK.Location = new Point(142, 253);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 3;
            bOK.Text = "OK";
            bOK.TextAlign = ContentAlignment.MiddleRight;
            bOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            bOK.UseVisualStyleBackColor = false;
            bOK.Click += bOK_Click;
            //
            // bCancel
            //
            bCancel.BackColor = Color.NavajoWhite;
            bCancel.Cursor = Cursors.Default;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.FlatStyle = FlatStyle.Popup;
            bCancel.Image = Resources.Cancel16;
            bCancel.Location = new Point(223, 253);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 3;
            bCancel.Text = "Cancel";
            bCancel.TextAlign = ContentAlignment.MiddleRight;
            bCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            bCancel.UseVisualStyleBackColor = false;
            bCancel.Click += bCancel_Click;
            //
            // pbQkStart
            //
            pbQkStart.Cursor = Cursors.Hand;
            pbQkStart.Image = Resources.Win_applications16;
            pbQkStart.Location = new Point(12, 251);
            pbQkStart.Name = "pbQkStart";
            pbQkStart.Size = new Size(50, 25);
            pbQkStart.SizeMode = PictureBoxSizeMode.StretchImage;
            pbQkStart.TabIndex = 4;
            pbQkStart.TabStop = false;
            pbQkStart.MouseClick += pictureBox1_MouseClick;
            pbQkStart.MouseLeave += PicLowOffset_MouseLeave;
            pbQkStart.MouseHover += pictureBox1_MouseHover;
            //
            // fHydSFormMul
            //
            AcceptButton = bOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(64, 64, 64);
            CancelButton = bCancel;
            ClientSize = new Size(309, 286);
            Controls.Add(pbHydroSet);
            Controls.Add(pOptions);
            Controls.Add(gFlwDriven);
            Controls.Add(pMethod);
            Controls.Add(pbQkStart);
            Controls.Add(bCancel);
            Controls.Add(bOK);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "fHydSFormMul";
            ShowIcon = false;
            Text = "Hydraulic analysis";
            Load += fHydSFormMul_Load;
            ((ISupportInitialize)mdHydSform).EndInit();
            pMethod.ResumeLayout(false);
            pMethod.PerformLayout();
            gFlwDriven.ResumeLayout(false);
            gFlwDriven.PerformLayout();
            pOptions.ResumeLayout(false);
            pOptions.PerformLayout();
            ((ISupportInitialize)pbHydroSet).EndInit();
            ((ISupportInitialize)pbQkStart).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        ///     Reset the form
        /// </summary>
        private void InitForm()
        {
            // Method 1 means gravity and 2 means flow driven. Any other value leaves both radio
            // buttons as InitializeComponent set them. Setting Checked here also fires the
            // matching CheckedChanged handler, which applies the same enable and colour settings.
            if (Hydraulic.HydAnlMethod==1)                   //Gravity mode
            {
                gFlwDriven.Enabled = false;
                rDeScote.Enabled = true;
                rGravity.Checked = true;
                rGravity.ForeColor = SystemColors.Info;
            }
            else if (Hydraulic.HydAnlMethod==2)              //Driven mode
            {
                gFlwDriven.Enabled = true;
                rDeScote.Enabled =false;
                rDriven.Checked = true;
                rDriven.ForeColor = SystemColors.Info;
            }


            //Read available pipe size list and populate cbSize combobox
            cbSize.Items.Clear();
            // Sizes are added as boxed ints, so the list shows each value's ToString text, for
            // example 300 shows as "300".
            foreach (int Pipesize in fSetupSForm.SizeLst)
            {
                cbSize.Items.Add(Pipesize);
            }

            //Populate stored data.
            if (Hydraulic.MinSize > fSetupSForm.SizeLst[0])      {cbSize.Text = Hydraulic.MinSize.ToString();}
            else                                                 {cbSize.Text = fSetupSForm.SizeLst[0].ToString();}
            // Assigning the text fires tbDiff_TextChanged, so a stored value below 1 shows the
            // error icon as soon as the form loads. The same applies to cbSize.Text above, which
            // runs cbSize_TextChanged.
            tbDiff.Text  = Hydraulic.DifProp.ToString();
            rDeScote.Checked = Hydraulic.UpdDsgCote;
            cbColor.Checked     = Hydraulic.ColorPipes;
        }

        // Store the public varibles for other modular to get values, this is the normal way for getting input 
        // paras from other forms
        public static int IntType;
        /// <summary>
        /// IntType and DblType are the out targets of the TryParse calls in the validators, so they
        /// hold the last value parsed by any instance of this form.
        /// </summary>
        public static double DblType;

        /// <summary>
        ///     Form loaded event subroutine
        /// </summary>
        private void fHydSFormMul_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent has attached the event handlers, so the
            // assignments in InitForm go through the validators.
            InitForm();
        }

        /// <summary>
        ///     Check box clicked event drive.
        ///     use Grvtmethod
        /// </summary>
        private void rGravity_CheckedChanged(object sender, EventArgs e)
        {
            // This handler does not read rGravity.Checked, so it applies the gravity layout
            // whenever the event fires, whether rGravity was being checked or unchecked.
            gFlwDriven.Enabled = false;
            rDeScote.Enabled = true;
            rDriven.ForeColor = SystemColors.GrayText;
            rGravity.ForeColor = SystemColors.Info;

        }

        /// <summary>
        ///     Check box clicked event drive.
        ///     use Drivenmethod
        /// </summary>
        private void rDriven_CheckedChanged(object sender, EventArgs e)
        {
            // This handler does not read rDriven.Checked either, so it applies the flow-driven
            // layout on every change of that button.
            gFlwDriven.Enabled = true;
            rDeScote.Enabled = false;
            rGravity.ForeColor = SystemColors.GrayText;
            rDriven.ForeColor = SystemColors.Info;

        }


        /// <summary>
        ///     Accpet KeyPress only for numberic in pipe size.
        /// </summary>
        private void cbSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Define control valid keys.
            if (char.IsNumber(e.KeyChar)) return;
            // Setting Handled to true drops the key. Only digits, as judged by char.IsNumber, and
            // Backspace get through.
            e.Handled = !(e.KeyChar == (char)Keys.Back);
        }


        /// <summary>
        ///     Accpet KeyPress only for numberic and decimal point.
        /// </summary>
        private void tbDiff_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Define control valid keys.
            if (char.IsNumber(e.KeyChar)) return;
            else if (e.KeyChar == '.') { return; }
            else e.Handled = !(e.KeyChar == (char)Keys.Back);
        }

        /// <summary>
        ///     Validator of pipe size.
        /// </summary>
        private void cbSize_TextChanged(object sender, EventArgs e)
        {
            // This parse stores the parsed value in the shared IntType field as a side effect.
            if (!int.TryParse(cbSize.Text, out IntType))
            {
                mdHydSform.SetError(cbSize, Resources.mdErrNumText);
                return;
            }

            // Accepted sizes run from 200 to 2000, bounds included. For example, "150" and "2500"
            // set the error, while "200" clears it.
            if (int.Parse(cbSize.Text) < 200 || int.Parse(cbSize.Text) > 2000)
            {
                mdHydSform.SetError(cbSize, Resources.mdErrNumText);
                return;
            }

            //Clear error if user corrected erroneous entry.
            mdHydSform.SetError(cbSize, string.Empty);
        }

        /// <summary>
        ///     OK button clicked event drive.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            //Check for user input errors.
            if (mdHydSform.GetError(cbSize) != string.Empty || mdHydSform.GetError(tbDiff) != string.Empty)
            {
                // GetError returns an empty string for a control with no error, so any message
                // left on either control stops the save here.
                MessageBox.Show(Resources.mdErrInvalidInput, Resources.mdInvalidInputTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }


            //Determine method type.
            if (rGravity.Checked) { Hydraulic.HydAnlMethod = 1; }
            else if (rDriven.Checked) { Hydraulic.HydAnlMethod = 2;}

            //Append stored data.
            Hydraulic.MinSize = int.Parse(cbSize.Text);
            // Whenever no error is present, the text last parsed as a double of at least 1,
            // because the check above blocks the save otherwise.
            Hydraulic.DifProp = double.Parse(tbDiff.Text);
            Hydraulic.UpdDsgCote = rDeScote.Checked;
            Hydraulic.ColorPipes = cbColor.Checked;

            //Exit by clicking on OK button.
            Hydraulic.isCanceled = false;

            // Callers learn the outcome from Hydraulic.isCanceled, because the code never sets
            // DialogResult for the OK path.
            Close();
        }

        /// <summary>
        ///     Cancel button clicked event drive.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            //Cancel button clicked is TRUE.
            Hydraulic.isCanceled = true;
            // bCancel.DialogResult is Cancel, and CancelButton lets Esc trigger this same click
            // handler.
            Close();
        }


        /// <summary>
        ///     Validator of Proportion.
        /// </summary>
        private void tbDiff_TextChanged(object sender, EventArgs e)
        {

            // The key filter allows several dots, so text like "1.2.3" fails here and sets the
            // error.
            if (!double.TryParse(tbDiff.Text, out DblType))
            {
                mdHydSform.SetError(tbDiff, Resources.mdDiffErrNumText);
                return;
            }

            // Proportions below 1 are rejected. For example, "0.5" sets the error, while "1" and
            // "2.5" clear it.
            if (double.Parse(tbDiff.Text) < 1)
            {
                mdHydSform.SetError(tbDiff, Resources.mdDiffErrNumText);
                return;
            }

            //Clear error if user corrected erroneous entry.
            mdHydSform.SetError(tbDiff, string.Empty);
        }


        /// <summary>
        ///     Change access picier when hovering on it.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            pbQkStart.Image = Resources.Win_applications16Hover;
            // The tooltip text is read again from Initializing.Announcement on every hover.
            tip1.SetToolTip(pbQkStart, Initializing.Announcement);
        }

        /// <summary>
        ///     Restore the picture when the mouse leaves it.
        /// </summary>
        private void PicLowOffset_MouseLeave(object sender, EventArgs e)
        {
            pbQkStart.Image = Resources.Win_applications16;
        }

        /// <summary>
        ///     Show the info box.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the quick-start icon only opens the info box and does not touch any dialog
            // state.
            Utls.ShowInfoBox();
        }


        /// <summary>
        ///     Reload the hydraulic data settings and refresh the dialogue.
        /// </summary>
        private void PicInvReport_Click(object sender, EventArgs e)
        {
            // Get the hydraulic data setting
            ResultBuffer rbTyp = new ResultBuffer();
            // Builds a one-element argument list holding the text value "lspstr" for
            // InitPara4SewerAnl.
            rbTyp.Add(new TypedValue((int)LispDataType.Text, "lspstr"));
            ResultBuffer rbPipe = Hydraulic.InitPara4SewerAnl(rbTyp);

            //Save parameters in memory.
            Utls.acedPutSym("HYDA_ALGR", rbPipe.UnmanagedObject);
            // Both result buffers are disposed only after acedPutSym has used the unmanaged
            // pointer of rbPipe.
            rbTyp.Dispose();
            rbPipe.Dispose();

            // InitForm reads the Hydraulic statics and SizeLst again, so the dialog shows whatever
            // values they hold after the reload.
            InitForm();
        }


        /// <summary>
        ///     Change picture when hovering on it.
        /// </summary>
        private void PicInvReport_MouseHover(object sender, EventArgs e)
        {
            // The hover image is swapped back by PicInvReport_MouseLeave.
            pbHydroSet.Image = Resources.Settings16Hover;
        }

        /// <summary>
        ///     Restore the picture when the mouse leaves it.
        /// </summary>
        private void PicInvReport_MouseLeave(object sender, EventArgs e)
        {
            pbHydroSet.Image = Resources.Settings16;

        }


    }
}
