using System;
using System.Windows.Forms;
using DorveLia.Properties;
using System.Drawing;

namespace DorveLia
{
    public class fHydFmMul : Form
    {
        public fHydFmMul()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ascending list shared by both size boxes. The first entry is the floor that Load falls
        /// back to.
        /// </summary>
        private static int[] fiTable = new int[]
        {
            400,
            600,
            800,
            1000,
            1200,
            1500,
            1800,
            2000,
            2500,
            3000
        };

        private void fHydFmMul_Load(object sender, EventArgs e)
        {
            if (Hydraulic.HydAnlMethod == 1)
            {
                panel1.Enabled = false;
                chDsgCote.Enabled = true;
                rbColebrook.Checked = true;
                rbColebrook.ForeColor = Color.White;
            }
            else if (Hydraulic.HydAnlMethod == 2)
            {
                panel1.Enabled = true;
                chDsgCote.Enabled = false;
                rbManningGnck.Checked = true;
                rbManningGnck.ForeColor = Color.White;
            }

            cbSortIntoFi.Items.Clear();
            cbSortIntoDn.Items.Clear();

            foreach (int size in fiTable)
            {
                cbSortIntoFi.Items.Add(size);
                cbSortIntoDn.Items.Add(size);
            }

            // Values at or below the smallest size show that size instead. For example, a MinSize
            // of 300 displays 400.
            if (Hydraulic.MinSize > fiTable[0])
            {
                cbSortIntoFi.Text = Hydraulic.MinSize.ToString();
            }
            else
            {
                cbSortIntoFi.Text = fiTable[0].ToString();
            }

            if (Hydraulic.SwitchSize > fiTable[0])
            {
                cbSortIntoDn.Text = Hydraulic.SwitchSize.ToString();
            }
            else
            {
                cbSortIntoDn.Text = fiTable[0].ToString();
            }

            tbSortByPercent.Text = Hydraulic.DifProp.ToString();
            chDsgCote.Checked = Hydraulic.UpdDsgCote;
            chColorPipes.Checked = Hydraulic.ColorPipes;
        }

        private void rbKolbrookWhite_CheckedChanged(object sender, EventArgs e)
        {
            panel1.Enabled = false;
            chDsgCote.Enabled = true;
            rbColebrook.ForeColor = Color.White;
            rbManningGnck.ForeColor = SystemColors.GrayText;
        }

        private void rbManningGnck_CheckedChanged(object sender, EventArgs e)
        {
            panel1.Enabled = true;
            chDsgCote.Enabled = false;
            rbManningGnck.ForeColor = Color.White;
            rbColebrook.ForeColor = SystemColors.GrayText;
        }

        private void tbSortByPercent_TextChanged(object sender, EventArgs e)
        {
            double number;
            // Both bounds are inclusive and parsing uses the current culture, matching KeyPress.
            // For example, 1 and 100 pass, while 0.5 and 101 are flagged.
            if (double.TryParse(tbSortByPercent.Text, out number) && number >= 1.0 && number <= 100.0)
            {
                errSortByPercent.SetError(tbSortByPercent, string.Empty);
            }
            else
            {
                errSortByPercent.SetError(tbSortByPercent, Resources.ErrorWithSortByPercent);
            }
        }

        private void pbMetric_MouseHover(object sender, EventArgs e)
        {
            pbMetric.Image = Resources.metric1;
            ttAnnouncement.SetToolTip(pbMetric, Initializing.Announcement);
        }

        private void pbMetric_MouseLeave(object sender, EventArgs e)
        {
            pbMetric.Image = Resources.metric;
        }

        private void pbMetric_MouseClick(object sender, MouseEventArgs e)
        {
            Utls.ShowInfoBox();
        }

        private void pbVideoTutorial_MouseHover(object sender, EventArgs e)
        {
            pbVideoTutorial.Image = Resources.vidTut1;
        }

        /// <summary>
        /// There is no MouseLeave handler, so the hover image is restored only by a click.
        /// </summary>
        private void pbVideoTutorial_MouseClick(object sender, MouseEventArgs e)
        {
            pbVideoTutorial.Image = Resources.vidTut;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Relies on TextChanged having run. Load's assignment of DifProp to the text box
            // raises it, so the error state is set before OK can be pressed.
            if (errSortByPercent.GetError(tbSortByPercent) != string.Empty)
            {
                MessageBox.Show(Resources.ErrorMsg, Resources.ErrorWithSortByPercent, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // If Load saw a method other than 1 or 2 and the user picked neither button,
                // HydAnlMethod keeps its old value.
                if (rbColebrook.Checked)
                {
                    Hydraulic.HydAnlMethod = 1;
                }
                else if (rbManningGnck.Checked)
                {
                    Hydraulic.HydAnlMethod = 2;
                }

                Hydraulic.MinSize = int.Parse(cbSortIntoFi.Text); 
                Hydraulic.SwitchSize = int.Parse(cbSortIntoDn.Text);
                Hydraulic.DifProp = double.Parse(tbSortByPercent.Text);
                Hydraulic.UpdDsgCote = chDsgCote.Checked;
                Hydraulic.ColorPipes = chColorPipes.Checked;
                Close();
                // Must stay after Close(): Close raises FormClosing, which sets isCanceled to
                // true, so OK is the only path that ends with false.
                Hydraulic.isCanceled = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Hydraulic.isCanceled = true;
            Close();
        }

        private void fHydFmMul_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the title-bar button, so any exit other than a
            // successful OK counts as cancelled.
            Hydraulic.isCanceled = true;
        }

        /// <summary>
        /// Lets through only digits, the current culture's decimal separator and Backspace. The
        /// minus sign is blocked, so negative values cannot be typed.
        /// </summary>
        private void tbSortByPercent_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsNumber(e.KeyChar))
            {
                if (e.KeyChar.ToString() == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                {
                    return;
                }
                e.Handled = e.KeyChar != (char)Keys.Back;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSortSettings;
        private System.Windows.Forms.Label lblSortIntoDn;
        private System.Windows.Forms.ComboBox cbSortIntoDn;
        private System.Windows.Forms.TextBox tbSortByPercent;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblColebrok;
        private System.Windows.Forms.Label lblHydm;
        private System.Windows.Forms.RadioButton rbColebrook;
        private System.Windows.Forms.RadioButton rbManningGnck;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chColorPipes;
        private System.Windows.Forms.CheckBox chDsgCote;
        private System.Windows.Forms.PictureBox pbVideoTutorial;
        private System.Windows.Forms.PictureBox pbMetric;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblSortIntoFi;
        private System.Windows.Forms.ComboBox cbSortIntoFi;
        private System.Windows.Forms.ErrorProvider errSortByPercent;
        private System.Windows.Forms.ToolTip ttAnnouncement;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbSortIntoFi = new System.Windows.Forms.ComboBox();
            this.lblSortIntoFi = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.tbSortByPercent = new System.Windows.Forms.TextBox();
            this.cbSortIntoDn = new System.Windows.Forms.ComboBox();
            this.lblSortIntoDn = new System.Windows.Forms.Label();
            this.lblSortSettings = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chColorPipes = new System.Windows.Forms.CheckBox();
            this.chDsgCote = new System.Windows.Forms.CheckBox();
            this.lblHydm = new System.Windows.Forms.Label();
            this.lblColebrok = new System.Windows.Forms.Label();
            this.rbColebrook = new System.Windows.Forms.RadioButton();
            this.rbManningGnck = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbVideoTutorial = new System.Windows.Forms.PictureBox();
            this.pbMetric = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errSortByPercent = new System.Windows.Forms.ErrorProvider(this.components);
            this.ttAnnouncement = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVideoTutorial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMetric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errSortByPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.cbSortIntoFi);
            this.panel1.Controls.Add(this.lblSortIntoFi);
            this.panel1.Controls.Add(this.lblPercent);
            this.panel1.Controls.Add(this.tbSortByPercent);
            this.panel1.Controls.Add(this.cbSortIntoDn);
            this.panel1.Controls.Add(this.lblSortIntoDn);
            this.panel1.Controls.Add(this.lblSortSettings);
            this.panel1.Location = new System.Drawing.Point(12, 103);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(315, 126);
            this.panel1.TabIndex = 3;
            // 
            // cbSortIntoFi
            // 
            this.cbSortIntoFi.AutoCompleteCustomSource.AddRange(new string[] {
            "1200",
            "150",
            "18",
            "200",
            "24",
            "250",
            "30",
            "300",
            "36",
            "400",
            "48"});
            this.cbSortIntoFi.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cbSortIntoFi.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cbSortIntoFi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSortIntoFi.ForeColor = System.Drawing.Color.Khaki;
            this.cbSortIntoFi.FormattingEnabled = true;
            this.cbSortIntoFi.Location = new System.Drawing.Point(220, 32);
            this.cbSortIntoFi.Name = "cbSortIntoFi";
            this.cbSortIntoFi.Size = new System.Drawing.Size(70, 23);
            this.cbSortIntoFi.TabIndex = 8;
            // 
            // lblSortIntoFi
            // 
            this.lblSortIntoFi.AutoSize = true;
            this.lblSortIntoFi.ForeColor = System.Drawing.Color.White;
            this.lblSortIntoFi.Location = new System.Drawing.Point(8, 65);
            this.lblSortIntoFi.Name = "lblSortIntoFi";
            this.lblSortIntoFi.Size = new System.Drawing.Size(204, 15);
            this.lblSortIntoFi.TabIndex = 7;
            this.lblSortIntoFi.Text = "Трубопроводы меньшего типоразмера";
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.ForeColor = System.Drawing.Color.White;
            this.lblPercent.Location = new System.Drawing.Point(8, 95);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(206, 15);
            this.lblPercent.TabIndex = 6;
            this.lblPercent.Text = "Разница уклонов в пределах [1 - 100]";
            // 
            // tbSortByPercent
            // 
            this.tbSortByPercent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbSortByPercent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSortByPercent.ForeColor = System.Drawing.Color.Khaki;
            this.tbSortByPercent.Location = new System.Drawing.Point(220, 93);
            this.tbSortByPercent.Name = "tbSortByPercent";
            this.tbSortByPercent.Size = new System.Drawing.Size(70, 23);
            this.tbSortByPercent.TabIndex = 5;
            this.tbSortByPercent.TextChanged += new System.EventHandler(this.tbSortByPercent_TextChanged);
            this.tbSortByPercent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSortByPercent_KeyPress);
            // 
            // cbSortIntoDn
            // 
            this.cbSortIntoDn.AutoCompleteCustomSource.AddRange(new string[] {
            "1200",
            "150",
            "18",
            "200",
            "24",
            "250",
            "30",
            "300",
            "36",
            "400",
            "48"});
            this.cbSortIntoDn.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.cbSortIntoDn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.cbSortIntoDn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSortIntoDn.ForeColor = System.Drawing.Color.Khaki;
            this.cbSortIntoDn.FormattingEnabled = true;
            this.cbSortIntoDn.Location = new System.Drawing.Point(220, 62);
            this.cbSortIntoDn.Name = "cbSortIntoDn";
            this.cbSortIntoDn.Size = new System.Drawing.Size(70, 23);
            this.cbSortIntoDn.TabIndex = 3;
            // 
            // lblSortIntoDn
            // 
            this.lblSortIntoDn.AutoSize = true;
            this.lblSortIntoDn.ForeColor = System.Drawing.Color.White;
            this.lblSortIntoDn.Location = new System.Drawing.Point(8, 35);
            this.lblSortIntoDn.Name = "lblSortIntoDn";
            this.lblSortIntoDn.Size = new System.Drawing.Size(183, 15);
            this.lblSortIntoDn.TabIndex = 1;
            this.lblSortIntoDn.Text = "Коллекторы большего диаметра";
            // 
            // lblSortSettings
            // 
            this.lblSortSettings.AutoSize = true;
            this.lblSortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSortSettings.ForeColor = System.Drawing.Color.Aqua;
            this.lblSortSettings.Location = new System.Drawing.Point(5, 5);
            this.lblSortSettings.Name = "lblSortSettings";
            this.lblSortSettings.Size = new System.Drawing.Size(121, 17);
            this.lblSortSettings.TabIndex = 0;
            this.lblSortSettings.Text = "Параметры сортировки";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.chColorPipes);
            this.panel3.Controls.Add(this.chDsgCote);
            this.panel3.Controls.Add(this.lblHydm);
            this.panel3.Location = new System.Drawing.Point(12, 235);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(315, 85);
            this.panel3.TabIndex = 4;
            // 
            // chColorPipes
            // 
            this.chColorPipes.AutoSize = true;
            this.chColorPipes.ForeColor = System.Drawing.Color.White;
            this.chColorPipes.Location = new System.Drawing.Point(11, 56);
            this.chColorPipes.Name = "chColorPipes";
            this.chColorPipes.Size = new System.Drawing.Size(190, 19);
            this.chColorPipes.TabIndex = 2;
            this.chColorPipes.Text = "Раскрашивать недогруженные";
            this.chColorPipes.UseVisualStyleBackColor = true;
            // 
            // chDsgCote
            // 
            this.chDsgCote.AutoSize = true;
            this.chDsgCote.ForeColor = System.Drawing.Color.White;
            this.chDsgCote.Location = new System.Drawing.Point(11, 31);
            this.chDsgCote.Name = "chDsgCote";
            this.chDsgCote.Size = new System.Drawing.Size(107, 19);
            this.chDsgCote.TabIndex = 1;
            this.chDsgCote.Text = "Обновить лоток";
            this.chDsgCote.UseVisualStyleBackColor = true;
            // 
            // lblHydm
            // 
            this.lblHydm.AutoSize = true;
            this.lblHydm.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHydm.ForeColor = System.Drawing.Color.Aqua;
            this.lblHydm.Location = new System.Drawing.Point(5, 5);
            this.lblHydm.Name = "lblHydm";
            this.lblHydm.Size = new System.Drawing.Size(77, 17);
            this.lblHydm.TabIndex = 0;
            this.lblHydm.Text = "Дополнения";
            // 
            // lblColebrok
            // 
            this.lblColebrok.AutoSize = true;
            this.lblColebrok.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColebrok.ForeColor = System.Drawing.Color.Aqua;
            this.lblColebrok.Location = new System.Drawing.Point(5, 5);
            this.lblColebrok.Name = "lblColebrok";
            this.lblColebrok.Size = new System.Drawing.Size(119, 17);
            this.lblColebrok.TabIndex = 0;
            this.lblColebrok.Text = "Метод гидроанализа";
            // 
            // rbColebrook
            // 
            this.rbColebrook.AutoSize = true;
            this.rbColebrook.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rbColebrook.Location = new System.Drawing.Point(8, 31);
            this.rbColebrook.Name = "rbColebrook";
            this.rbColebrook.Size = new System.Drawing.Size(176, 19);
            this.rbColebrook.TabIndex = 1;
            this.rbColebrook.TabStop = true;
            this.rbColebrook.Text = "Колбрук-Уайта (симф. ф-ла)";
            this.rbColebrook.UseVisualStyleBackColor = true;
            this.rbColebrook.CheckedChanged += new System.EventHandler(this.rbKolbrookWhite_CheckedChanged);
            // 
            // rbManningGnck
            // 
            this.rbManningGnck.AutoSize = true;
            this.rbManningGnck.ForeColor = System.Drawing.SystemColors.GrayText;
            this.rbManningGnck.Location = new System.Drawing.Point(8, 56);
            this.rbManningGnck.Name = "rbManningGnck";
            this.rbManningGnck.Size = new System.Drawing.Size(262, 19);
            this.rbManningGnck.TabIndex = 2;
            this.rbManningGnck.TabStop = true;
            this.rbManningGnck.Text = "Маннинга-Гагена (фун-ла)";
            this.rbManningGnck.UseVisualStyleBackColor = true;
            this.rbManningGnck.CheckedChanged += new System.EventHandler(this.rbManningGnck_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.rbManningGnck);
            this.panel2.Controls.Add(this.rbColebrook);
            this.panel2.Controls.Add(this.lblColebrok);
            this.panel2.Location = new System.Drawing.Point(12, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(315, 85);
            this.panel2.TabIndex = 0;
            // 
            // pbVideoTutorial
            // 
            this.pbVideoTutorial.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbVideoTutorial.Image = global::DorveLia.Properties.Resources.vidTut;
            this.pbVideoTutorial.Location = new System.Drawing.Point(69, 329);
            this.pbVideoTutorial.Name = "pbVideoTutorial";
            this.pbVideoTutorial.Size = new System.Drawing.Size(25, 25);
            this.pbVideoTutorial.TabIndex = 11;
            this.pbVideoTutorial.TabStop = false;
            this.pbVideoTutorial.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbVideoTutorial_MouseClick);
            this.pbVideoTutorial.MouseHover += new System.EventHandler(this.pbVideoTutorial_MouseHover);
            // 
            // pbMetric
            // 
            this.pbMetric.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbMetric.Image = global::DorveLia.Properties.Resources.metric;
            this.pbMetric.Location = new System.Drawing.Point(12, 329);
            this.pbMetric.Name = "pbMetric";
            this.pbMetric.Size = new System.Drawing.Size(50, 25);
            this.pbMetric.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMetric.TabIndex = 10;
            this.pbMetric.TabStop = false;
            this.pbMetric.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbMetric_MouseClick);
            this.pbMetric.MouseLeave += new System.EventHandler(this.pbMetric_MouseLeave);
            this.pbMetric.MouseHover += new System.EventHandler(this.pbMetric_MouseHover);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.Azure;
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Image = global::DorveLia.Properties.Resources.ok;
            this.btnOk.Location = new System.Drawing.Point(171, 329);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Принять";
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Image = global::DorveLia.Properties.Resources.remove;
            this.btnCancel.Location = new System.Drawing.Point(252, 329);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errSortByPercent
            // 
            this.errSortByPercent.ContainerControl = this;
            // 
            // fHydFmMul
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(339, 366);
            this.Controls.Add(this.pbVideoTutorial);
            this.Controls.Add(this.pbMetric);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fHydFmMul";
            this.Text = "Гидроанализ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fHydFmMul_FormClosing);
            this.Load += new System.EventHandler(this.fHydFmMul_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVideoTutorial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMetric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errSortByPercent)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
