/*
 * Shows the storm-intensity, rainfall, pipe and time parameters held in static fields of Hydraulic
 * so they can be edited, and writes them back only when every box holds a number. On Load each box
 * is filled from its field. Setting Text raises TextChanged, so OnLostFocus also checks those
 * starting values. CheckNumberOnly limits which keys can be typed, OnLostFocus flags through
 * errorProvider1 any text that double.TryParse rejects, and btnApply_Click will not save while any
 * box is flagged. Cancel closes without touching Hydraulic, so edits are dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DorveLia
{
    public class fSetupFm : Form
    {
        /// <summary>
        /// Owns errorProvider1 and toolTip1, and is disposed along with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlStorm;
        private System.Windows.Forms.Label lblStormTitle;
        private System.Windows.Forms.Panel pnlRain;
        private System.Windows.Forms.Label lblRainTitle;
        private System.Windows.Forms.Panel pnlPipe;
        private System.Windows.Forms.Label lblPipeTitle;
        private System.Windows.Forms.Panel pnlTime;
        private System.Windows.Forms.Label lblTimeTitle;
        private System.Windows.Forms.Label lblB;
        private System.Windows.Forms.Label lblC;
        private System.Windows.Forms.Label lblA;
        private System.Windows.Forms.Label lblN;
        /// <summary>
        /// The only box that also runs the Validating overload of CheckNumberOnly.
        /// </summary>
        private System.Windows.Forms.TextBox txtA;
        private System.Windows.Forms.Label lblP;
        private System.Windows.Forms.TextBox txtP;
        private System.Windows.Forms.TextBox txtN;
        private System.Windows.Forms.TextBox txtB;
        private System.Windows.Forms.TextBox txtC;
        private System.Windows.Forms.PictureBox picHelp;
        private System.Windows.Forms.Label lblMaxDepthVol;
        private System.Windows.Forms.Label lblBaseDepth;
        private System.Windows.Forms.Label lblMaxDepth;
        private System.Windows.Forms.TextBox txtMaxDepthVol;
        private System.Windows.Forms.TextBox txtBaseDepth;
        /// <summary>
        /// txtMaxDepth is paired with Hydraulic.MinH and txtBaseDepth with Hydraulic.MaxH, both on
        /// load and on apply, so keep the two places in step when changing either pairing.
        /// </summary>
        private System.Windows.Forms.TextBox txtMaxDepth;
        private System.Windows.Forms.TextBox txtC2;
        private System.Windows.Forms.TextBox txtN2;
        private System.Windows.Forms.Label lblC2;
        private System.Windows.Forms.Label lblN2;
        private System.Windows.Forms.TextBox txtT2;
        private System.Windows.Forms.Label lblT2;
        private System.Windows.Forms.TextBox txtT1;
        private System.Windows.Forms.Label lblT1;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        /// <summary>
        /// Holds the error text for each box, and btnApply_Click reads it back, so an empty string
        /// is what marks a box as valid.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Label lblListTitle;
        /// <summary>
        /// Set up in InitializeComponent with six columns; users cannot add or delete rows but may
        /// reorder columns.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvList;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo2;

        public fSetupFm()
        {
            InitializeComponent();
        }

        //  窗体载入
        private void fSetupFm_Load(object sender, EventArgs e)
        {
            //  加载数据
            //  暴雨公式
            this.txtA.Text = Hydraulic.WeatherPara.A.ToString();
            this.txtC.Text = Hydraulic.WeatherPara.C.ToString();
            this.txtB.Text = Hydraulic.WeatherPara.b.ToString();
            this.txtN.Text = Hydraulic.WeatherPara.n.ToString();
            this.txtP.Text = Hydraulic.WeatherPara.P.ToString();
            //  降水量
            this.txtMaxDepth.Text = Hydraulic.MinH.ToString();
            this.txtBaseDepth.Text = Hydraulic.MaxH.ToString();
            this.txtMaxDepthVol.Text = Hydraulic.MaxVstorm.ToString();
            //  污染物
            this.txtC2.Text = Hydraulic.paraC.ToString();
            //  管道
            this.txtN2.Text = Hydraulic.ManningCoef.ToString();
            this.txtT1.Text = Hydraulic.StormT1.ToString();
            this.txtT2.Text = Hydraulic.StormT2.ToString();
        }
        //  输入项只响应数字键、"."键和删除键
        private void CheckNumberOnly(object sender, KeyPressEventArgs e)
        {
            // Char.IsNumber accepts any Unicode numeric character, not just 0-9. A '.' is let
            // through without being counted, so "1.2.3" can be typed and is then flagged by the
            // TextChanged check. Any other key except Backspace is swallowed, so a minus sign
            // cannot be typed.
            if (!Char.IsNumber(e.KeyChar))
            {
                //  小数点直接通过
                if(e.KeyChar == '.') return;
                
                //  Stop the character from being entered into the control since it is non-numerical.
                e.Handled = e.KeyChar != (char)Keys.Back;
            }
        }
        //  失去输入焦点时
        private void OnLostFocus(object sender, EventArgs e)
        {
            // Wired to TextChanged on every box, so it runs on each keystroke and on each Text
            // assignment in fSetupFm_Load, not only when focus is lost.
            TextBox txtBox = sender as TextBox;
            double dbValue;
            // Empty text fails TryParse, so a cleared box stays flagged until a number is entered.
            if(!double.TryParse(txtBox.Text, out dbValue))
            {
                //  显示错误信息
                errorProvider1.SetError(txtBox, "数据输入错误!");
                return;
            }
            //  清除错误信息
            errorProvider1.SetError(txtBox, string.Empty);
        }

        private void CheckNumberOnly(object sender, CancelEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            double dbValue;
            if (!double.TryParse(txtBox.Text, out dbValue))
            {
                // Replacing Text raises TextChanged, so OnLostFocus checks the new value again.
                // e.Cancel is never set, so focus can always leave txtA.
                txtBox.Text = Utls.Str2Num(txtBox.Text);
            }
        }

        //  确定
        private void btnApply_Click(object sender, EventArgs e)
        {
            //  一旦有错误信息就不关闭窗体
            bool hasError = false;
            // Scans boxes placed directly on the form and one level inside each Panel. This covers
            // every box here because all of them sit in panels; a box nested deeper would be
            // skipped.
            foreach (TextBox txtBox in this.Controls.OfType<TextBox>().Concat(this.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<TextBox>())))
            {
                if (errorProvider1.GetError(txtBox) != string.Empty)
                {
                    hasError = true;
                }
            }
            // If any box is flagged, nothing is written to Hydraulic and the form stays open.
            if (hasError) return;
            //  存回窗体载入时读取的参数
            Hydraulic.WeatherPara.A = (int)double.Parse(this.txtA.Text);
            Hydraulic.WeatherPara.C = double.Parse(this.txtC.Text);
            Hydraulic.WeatherPara.b = (int)double.Parse(this.txtB.Text);
            Hydraulic.WeatherPara.n = double.Parse(this.txtN.Text);
            Hydraulic.WeatherPara.P = (int)double.Parse(this.txtP.Text);
            Hydraulic.MinH = double.Parse(this.txtMaxDepth.Text);
            Hydraulic.MaxH = double.Parse(this.txtBaseDepth.Text);
            Hydraulic.MaxVstorm = double.Parse(this.txtMaxDepthVol.Text);
            Hydraulic.paraC = double.Parse(this.txtC2.Text);
            Hydraulic.ManningCoef = double.Parse(this.txtN2.Text);
            Hydraulic.StormT1 = double.Parse(this.txtT1.Text);
            Hydraulic.StormT2 = double.Parse(this.txtT2.Text);
            // Close is reached only after all twelve fields have been stored.
            this.Close();
        }
        
        //  取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also carries DialogResult.Cancel, so a modal caller sees Cancel; no value
            // is written back.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the Dispose() path, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all controls and places the twelve boxes in four panels and the grid in a fifth.
        /// Every box has TextChanged hooked to OnLostFocus and KeyPress to CheckNumberOnly. The
        /// SuspendLayout and BeginInit calls hold off layout until the matching ResumeLayout and
        /// EndInit calls at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlStorm = new System.Windows.Forms.Panel();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.txtP = new System.Windows.Forms.TextBox();
            this.txtN = new System.Windows.Forms.TextBox();
            this.txtB = new System.Windows.Forms.TextBox();
            this.txtC = new System.Windows.Forms.TextBox();
            this.lblP = new System.Windows.Forms.Label();
            this.txtA = new System.Windows.Forms.TextBox();
            this.lblN = new System.Windows.Forms.Label();
            this.lblB = new System.Windows.Forms.Label();
            this.lblC = new System.Windows.Forms.Label();
            this.lblA = new System.Windows.Forms.Label();
            this.lblStormTitle = new System.Windows.Forms.Label();
            this.pnlRain = new System.Windows.Forms.Panel();
            this.txtMaxDepthVol = new System.Windows.Forms.TextBox();
            this.txtBaseDepth = new System.Windows.Forms.TextBox();
            this.txtMaxDepth = new System.Windows.Forms.TextBox();
            this.lblMaxDepthVol = new System.Windows.Forms.Label();
            this.lblBaseDepth = new System.Windows.Forms.Label();
            this.lblMaxDepth = new System.Windows.Forms.Label();
            this.lblRainTitle = new System.Windows.Forms.Label();
            this.pnlPipe = new System.Windows.Forms.Panel();
            this.txtC2 = new System.Windows.Forms.TextBox();
            this.txtN2 = new System.Windows.Forms.TextBox();
            this.lblC2 = new System.Windows.Forms.Label();
            this.lblN2 = new System.Windows.Forms.Label();
            this.lblPipeTitle = new System.Windows.Forms.Label();
            this.pnlTime = new System.Windows.Forms.Panel();
            this.txtT1 = new System.Windows.Forms.TextBox();
            this.lblT1 = new System.Windows.Forms.Label();
            this.txtT2 = new System.Windows.Forms.TextBox();
            this.lblT2 = new System.Windows.Forms.Label();
            this.lblTimeTitle = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlList = new System.Windows.Forms.Panel();
            this.lblListTitle = new System.Windows.Forms.Label();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParam1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParam2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlStorm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
            this.pnlRain.SuspendLayout();
            this.pnlPipe.SuspendLayout();
            this.pnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.pnlList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlStorm
            // 
            this.pnlStorm.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.pnlStorm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStorm.Controls.Add(this.cmbType);
            this.pnlStorm.Controls.Add(this.picHelp);
            this.pnlStorm.Controls.Add(this.txtP);
            this.pnlStorm.Controls.Add(this.txtN);
            this.pnlStorm.Controls.Add(this.txtB);
            this.pnlStorm.Controls.Add(this.txtC);
            this.pnlStorm.Controls.Add(this.lblP);
            this.pnlStorm.Controls.Add(this.txtA);
            this.pnlStorm.Controls.Add(this.lblN);
            this.pnlStorm.Controls.Add(this.lblB);
            this.pnlStorm.Controls.Add(this.lblC);
            this.pnlStorm.Controls.Add(this.lblA);
            this.pnlStorm.Controls.Add(this.lblStormTitle);
            this.pnlStorm.Location = new System.Drawing.Point(12, 12);
            this.pnlStorm.Name = "pnlStorm";
            this.pnlStorm.Size = new System.Drawing.Size(170, 242);
            this.pnlStorm.TabIndex = 0;
            // 
            // picHelp
            // 
            this.picHelp.Image = ((System.Drawing.Image)(Properties.Resources.Help));
            this.picHelp.Location = new System.Drawing.Point(24, 206);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(25, 25);
            this.picHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHelp.TabIndex = 13;
            this.picHelp.TabStop = false;
            this.toolTip1.SetToolTip(this.picHelp, "picHelp");
            // 
            // txtP
            // 
            this.txtP.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtP.ForeColor = System.Drawing.Color.Khaki;
            this.txtP.Location = new System.Drawing.Point(76, 180);
            this.txtP.Name = "txtP";
            this.txtP.Size = new System.Drawing.Size(60, 23);
            this.txtP.TabIndex = 10;
            this.txtP.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtN
            // 
            this.txtN.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtN.ForeColor = System.Drawing.Color.Khaki;
            this.txtN.Location = new System.Drawing.Point(76, 150);
            this.txtN.Name = "txtN";
            this.txtN.Size = new System.Drawing.Size(60, 23);
            this.txtN.TabIndex = 9;
            this.txtN.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtB
            // 
            this.txtB.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtB.ForeColor = System.Drawing.Color.Khaki;
            this.txtB.Location = new System.Drawing.Point(76, 120);
            this.txtB.Name = "txtB";
            this.txtB.Size = new System.Drawing.Size(60, 23);
            this.txtB.TabIndex = 8;
            this.txtB.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtC
            // 
            this.txtC.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtC.ForeColor = System.Drawing.Color.Khaki;
            this.txtC.Location = new System.Drawing.Point(76, 90);
            this.txtC.Name = "txtC";
            this.txtC.Size = new System.Drawing.Size(60, 23);
            this.txtC.TabIndex = 7;
            this.txtC.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // lblP
            // 
            this.lblP.AutoSize = true;
            this.lblP.Location = new System.Drawing.Point(5, 183);
            this.lblP.Name = "lblP";
            this.lblP.Size = new System.Drawing.Size(62, 15);
            this.lblP.TabIndex = 6;
            this.lblP.Text = "lblP";
            // 
            // txtA
            // 
            this.txtA.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtA.ForeColor = System.Drawing.Color.Khaki;
            this.txtA.Location = new System.Drawing.Point(76, 60);
            this.txtA.Name = "txtA";
            this.txtA.Size = new System.Drawing.Size(60, 23);
            this.txtA.TabIndex = 2;
            this.txtA.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            this.txtA.Validating += new System.ComponentModel.CancelEventHandler(this.CheckNumberOnly);
            // 
            // lblN
            // 
            this.lblN.AutoSize = true;
            this.lblN.Location = new System.Drawing.Point(45, 153);
            this.lblN.Name = "lblN";
            this.lblN.Size = new System.Drawing.Size(14, 15);
            this.lblN.TabIndex = 5;
            this.lblN.Text = "lblN";
            // 
            // lblB
            // 
            this.lblB.AutoSize = true;
            this.lblB.Location = new System.Drawing.Point(45, 123);
            this.lblB.Name = "lblB";
            this.lblB.Size = new System.Drawing.Size(14, 15);
            this.lblB.TabIndex = 4;
            this.lblB.Text = "lblB";
            // 
            // lblC
            // 
            this.lblC.AutoSize = true;
            this.lblC.Location = new System.Drawing.Point(45, 93);
            this.lblC.Name = "lblC";
            this.lblC.Size = new System.Drawing.Size(15, 15);
            this.lblC.TabIndex = 3;
            this.lblC.Text = "lblC";
            // 
            // lblA
            // 
            this.lblA.AutoSize = true;
            this.lblA.Location = new System.Drawing.Point(45, 63);
            this.lblA.Name = "lblA";
            this.lblA.Size = new System.Drawing.Size(15, 15);
            this.lblA.TabIndex = 2;
            this.lblA.Text = "lblA";
            // 
            // lblStormTitle
            // 
            this.lblStormTitle.AutoSize = true;
            this.lblStormTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStormTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblStormTitle.Location = new System.Drawing.Point(5, 5);
            this.lblStormTitle.Name = "lblStormTitle";
            this.lblStormTitle.Size = new System.Drawing.Size(114, 15);
            this.lblStormTitle.TabIndex = 1;
            this.lblStormTitle.Text = "lblStormTitle";
            // 
            // pnlRain
            // 
            this.pnlRain.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.pnlRain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRain.Controls.Add(this.txtMaxDepthVol);
            this.pnlRain.Controls.Add(this.txtBaseDepth);
            this.pnlRain.Controls.Add(this.txtMaxDepth);
            this.pnlRain.Controls.Add(this.lblMaxDepthVol);
            this.pnlRain.Controls.Add(this.lblBaseDepth);
            this.pnlRain.Controls.Add(this.lblMaxDepth);
            this.pnlRain.Controls.Add(this.lblRainTitle);
            this.pnlRain.Location = new System.Drawing.Point(188, 12);
            this.pnlRain.Name = "pnlRain";
            this.pnlRain.Size = new System.Drawing.Size(335, 135);
            this.pnlRain.TabIndex = 1;
            // 
            // txtMaxDepthVol
            // 
            this.txtMaxDepthVol.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtMaxDepthVol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaxDepthVol.ForeColor = System.Drawing.Color.Khaki;
            this.txtMaxDepthVol.Location = new System.Drawing.Point(248, 94);
            this.txtMaxDepthVol.Name = "txtMaxDepthVol";
            this.txtMaxDepthVol.Size = new System.Drawing.Size(60, 23);
            this.txtMaxDepthVol.TabIndex = 11;
            this.txtMaxDepthVol.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtMaxDepthVol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtBaseDepth
            // 
            this.txtBaseDepth.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtBaseDepth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBaseDepth.ForeColor = System.Drawing.Color.Khaki;
            this.txtBaseDepth.Location = new System.Drawing.Point(248, 64);
            this.txtBaseDepth.Name = "txtBaseDepth";
            this.txtBaseDepth.Size = new System.Drawing.Size(60, 23);
            this.txtBaseDepth.TabIndex = 10;
            this.txtBaseDepth.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtBaseDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtMaxDepth
            // 
            this.txtMaxDepth.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtMaxDepth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMaxDepth.ForeColor = System.Drawing.Color.Khaki;
            this.txtMaxDepth.Location = new System.Drawing.Point(248, 33);
            this.txtMaxDepth.Name = "txtMaxDepth";
            this.txtMaxDepth.Size = new System.Drawing.Size(60, 23);
            this.txtMaxDepth.TabIndex = 9;
            this.txtMaxDepth.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtMaxDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // lblMaxDepthVol
            // 
            this.lblMaxDepthVol.AutoSize = true;
            this.lblMaxDepthVol.Location = new System.Drawing.Point(40, 95);
            this.lblMaxDepthVol.Name = "lblMaxDepthVol";
            this.lblMaxDepthVol.Size = new System.Drawing.Size(142, 15);
            this.lblMaxDepthVol.TabIndex = 7;
            this.lblMaxDepthVol.Text = "lblMaxDepthVol";
            // 
            // lblBaseDepth
            // 
            this.lblBaseDepth.AutoSize = true;
            this.lblBaseDepth.Location = new System.Drawing.Point(40, 65);
            this.lblBaseDepth.Name = "lblBaseDepth";
            this.lblBaseDepth.Size = new System.Drawing.Size(148, 15);
            this.lblBaseDepth.TabIndex = 6;
            this.lblBaseDepth.Text = "lblBaseDepth";
            // 
            // lblMaxDepth
            // 
            this.lblMaxDepth.AutoSize = true;
            this.lblMaxDepth.Location = new System.Drawing.Point(40, 35);
            this.lblMaxDepth.Name = "lblMaxDepth";
            this.lblMaxDepth.Size = new System.Drawing.Size(192, 15);
            this.lblMaxDepth.TabIndex = 5;
            this.lblMaxDepth.Text = "lblMaxDepth";
            // 
            // lblRainTitle
            // 
            this.lblRainTitle.AutoSize = true;
            this.lblRainTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRainTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblRainTitle.Location = new System.Drawing.Point(5, 5);
            this.lblRainTitle.Name = "lblRainTitle";
            this.lblRainTitle.Size = new System.Drawing.Size(117, 15);
            this.lblRainTitle.TabIndex = 1;
            this.lblRainTitle.Text = "lblRainTitle";
            // 
            // pnlPipe
            // 
            this.pnlPipe.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.pnlPipe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPipe.Controls.Add(this.txtC2);
            this.pnlPipe.Controls.Add(this.txtN2);
            this.pnlPipe.Controls.Add(this.lblC2);
            this.pnlPipe.Controls.Add(this.lblN2);
            this.pnlPipe.Controls.Add(this.lblPipeTitle);
            this.pnlPipe.Location = new System.Drawing.Point(188, 153);
            this.pnlPipe.Name = "pnlPipe";
            this.pnlPipe.Size = new System.Drawing.Size(335, 100);
            this.pnlPipe.TabIndex = 2;
            // 
            // txtC2
            // 
            this.txtC2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtC2.ForeColor = System.Drawing.Color.Khaki;
            this.txtC2.Location = new System.Drawing.Point(248, 64);
            this.txtC2.Name = "txtC2";
            this.txtC2.Size = new System.Drawing.Size(60, 23);
            this.txtC2.TabIndex = 16;
            this.txtC2.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtC2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // txtN2
            // 
            this.txtN2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtN2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtN2.ForeColor = System.Drawing.Color.Khaki;
            this.txtN2.Location = new System.Drawing.Point(248, 33);
            this.txtN2.Name = "txtN2";
            this.txtN2.Size = new System.Drawing.Size(60, 23);
            this.txtN2.TabIndex = 15;
            this.txtN2.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtN2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // lblC2
            // 
            this.lblC2.AutoSize = true;
            this.lblC2.Location = new System.Drawing.Point(40, 65);
            this.lblC2.Name = "lblC2";
            this.lblC2.Size = new System.Drawing.Size(107, 15);
            this.lblC2.TabIndex = 13;
            this.lblC2.Text = "lblC2";
            // 
            // lblN2
            // 
            this.lblN2.AutoSize = true;
            this.lblN2.Location = new System.Drawing.Point(40, 35);
            this.lblN2.Name = "lblN2";
            this.lblN2.Size = new System.Drawing.Size(122, 15);
            this.lblN2.TabIndex = 12;
            this.lblN2.Text = "lblN2";
            // 
            // lblPipeTitle
            // 
            this.lblPipeTitle.AutoSize = true;
            this.lblPipeTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPipeTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblPipeTitle.Location = new System.Drawing.Point(5, 5);
            this.lblPipeTitle.Name = "lblPipeTitle";
            this.lblPipeTitle.Size = new System.Drawing.Size(52, 15);
            this.lblPipeTitle.TabIndex = 1;
            this.lblPipeTitle.Text = "lblPipeTitle";
            // 
            // pnlTime
            // 
            this.pnlTime.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.pnlTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTime.Controls.Add(this.txtT1);
            this.pnlTime.Controls.Add(this.lblT1);
            this.pnlTime.Controls.Add(this.txtT2);
            this.pnlTime.Controls.Add(this.lblT2);
            this.pnlTime.Controls.Add(this.lblTimeTitle);
            this.pnlTime.Location = new System.Drawing.Point(12, 260);
            this.pnlTime.Name = "pnlTime";
            this.pnlTime.Size = new System.Drawing.Size(511, 70);
            this.pnlTime.TabIndex = 3;
            // 
            // txtT1
            // 
            this.txtT1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtT1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtT1.ForeColor = System.Drawing.Color.Khaki;
            this.txtT1.Location = new System.Drawing.Point(174, 33);
            this.txtT1.Name = "txtT1";
            this.txtT1.Size = new System.Drawing.Size(60, 23);
            this.txtT1.TabIndex = 19;
            this.txtT1.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtT1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // lblT1
            // 
            this.lblT1.AutoSize = true;
            this.lblT1.Location = new System.Drawing.Point(44, 35);
            this.lblT1.Name = "lblT1";
            this.lblT1.Size = new System.Drawing.Size(124, 15);
            this.lblT1.TabIndex = 18;
            this.lblT1.Text = "lblT1";
            // 
            // txtT2
            // 
            this.txtT2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.txtT2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtT2.ForeColor = System.Drawing.Color.Khaki;
            this.txtT2.Location = new System.Drawing.Point(423, 33);
            this.txtT2.Name = "txtT2";
            this.txtT2.Size = new System.Drawing.Size(60, 23);
            this.txtT2.TabIndex = 17;
            this.txtT2.TextChanged += new System.EventHandler(this.OnLostFocus);
            this.txtT2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CheckNumberOnly);
            // 
            // lblT2
            // 
            this.lblT2.AutoSize = true;
            this.lblT2.Location = new System.Drawing.Point(282, 35);
            this.lblT2.Name = "lblT2";
            this.lblT2.Size = new System.Drawing.Size(135, 15);
            this.lblT2.TabIndex = 16;
            this.lblT2.Text = "lblT2";
            // 
            // lblTimeTitle
            // 
            this.lblTimeTitle.AutoSize = true;
            this.lblTimeTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblTimeTitle.Location = new System.Drawing.Point(5, 5);
            this.lblTimeTitle.Name = "lblTimeTitle";
            this.lblTimeTitle.Size = new System.Drawing.Size(191, 15);
            this.lblTimeTitle.TabIndex = 1;
            this.lblTimeTitle.Text = "lblTimeTitle";
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.SystemColors.Control;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnReset.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnReset.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnReset.Location = new System.Drawing.Point(826, 342);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(85, 23);
            this.btnReset.TabIndex = 14;
            this.btnReset.Text = "btnReset";
            this.btnReset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnReset.UseVisualStyleBackColor = false;
            // 
            // picLogo
            // 
            this.picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogo.Image = ((System.Drawing.Image)(Properties.Resources.Logo));
            this.picLogo.Location = new System.Drawing.Point(12, 340);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(50, 25);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 13;
            this.picLogo.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Moccasin;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Image = ((System.Drawing.Image)(Properties.Resources.Cancel));
            this.btnCancel.Location = new System.Drawing.Point(1008, 342);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.BackColor = System.Drawing.Color.Azure;
            this.btnApply.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnApply.Image = ((System.Drawing.Image)(Properties.Resources.Apply));
            this.btnApply.Location = new System.Drawing.Point(927, 342);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "btnApply";
            this.btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApply.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.pnlList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlList.Controls.Add(this.dgvList);
            this.pnlList.Controls.Add(this.lblListTitle);
            this.pnlList.Location = new System.Drawing.Point(529, 12);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(560, 318);
            this.pnlList.TabIndex = 15;
            // 
            // lblListTitle
            // 
            this.lblListTitle.AutoSize = true;
            this.lblListTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblListTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblListTitle.Location = new System.Drawing.Point(5, 5);
            this.lblListTitle.Name = "lblListTitle";
            this.lblListTitle.Size = new System.Drawing.Size(121, 15);
            this.lblListTitle.TabIndex = 1;
            this.lblListTitle.Text = "lblListTitle";
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToOrderColumns = true;
            alternatingStyle.BackColor = System.Drawing.Color.Silver;
            this.dgvList.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dgvList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colName,
            this.colParam1,
            this.colParam2,
            this.colInfo1,
            this.colInfo2});
            this.dgvList.Location = new System.Drawing.Point(3, 23);
            this.dgvList.Name = "dgvList";
            this.dgvList.Size = new System.Drawing.Size(550, 290);
            this.dgvList.TabIndex = 2;
            // 
            // cmbType
            // 
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(15, 30);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(121, 23);
            this.cmbType.TabIndex = 14;
            this.cmbType.Text = "cmbType";
            // 
            // colSelect
            // 
            this.colSelect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelect.HeaderText = "colSelect";
            this.colSelect.Name = "colSelect";
            this.colSelect.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSelect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colSelect.Width = 78;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colName.HeaderText = "colName";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 106;
            // 
            // colParam1
            // 
            this.colParam1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colParam1.HeaderText = "colParam1";
            this.colParam1.Name = "colParam1";
            this.colParam1.Width = 59;
            // 
            // colParam2
            // 
            this.colParam2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colParam2.HeaderText = "colParam2";
            this.colParam2.Name = "colParam2";
            this.colParam2.Width = 69;
            // 
            // colInfo1
            // 
            this.colInfo1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colInfo1.HeaderText = "colInfo1";
            this.colInfo1.Name = "colInfo1";
            this.colInfo1.ReadOnly = true;
            this.colInfo1.Width = 91;
            // 
            // colInfo2
            // 
            this.colInfo2.HeaderText = "colInfo2";
            this.colInfo2.Name = "colInfo2";
            this.colInfo2.ReadOnly = true;
            // 
            // fSetupFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.ClientSize = new System.Drawing.Size(1094, 377);
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.pnlTime);
            this.Controls.Add(this.pnlPipe);
            this.Controls.Add(this.pnlRain);
            this.Controls.Add(this.pnlStorm);
            this.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fSetupFm";
            this.Text = "fSetupFm";
            this.Load += new System.EventHandler(this.fSetupFm_Load);
            this.pnlStorm.ResumeLayout(false);
            this.pnlStorm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
            this.pnlRain.ResumeLayout(false);
            this.pnlRain.PerformLayout();
            this.pnlPipe.ResumeLayout(false);
            this.pnlPipe.PerformLayout();
            this.pnlTime.ResumeLayout(false);
            this.pnlTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.pnlList.ResumeLayout(false);
            this.pnlList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);
        }
    }

}
