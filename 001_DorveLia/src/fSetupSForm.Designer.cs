#pragma warning disable 1591

namespace DorveLia
{
    partial class fSetupSForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lbl_hDryPipe = new System.Windows.Forms.Label();
            this.lbl_hRunSewer = new System.Windows.Forms.Label();
            this.txt_minH = new System.Windows.Forms.TextBox();
            this.lbl_maxFill = new System.Windows.Forms.Label();
            this.lbl_maxSpeed = new System.Windows.Forms.Label();
            this.txt_maxH = new System.Windows.Forms.TextBox();
            this.txt_maxFill = new System.Windows.Forms.TextBox();
            this.txt_maxSpeed = new System.Windows.Forms.TextBox();
            this.ttip = new System.Windows.Forms.ToolTip(this.components);
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.dgv_PipeSize = new System.Windows.Forms.DataGridView();
            this.dgvcbc_Show = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvtxc_Size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxc_Slope = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxc_Fill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxc_MinV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvtxc_CalH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnl_Pre = new System.Windows.Forms.Panel();
            this.lbl_pnl_Pre = new System.Windows.Forms.Label();
            this.pnl_hs = new System.Windows.Forms.Panel();
            this.lbl_pnl_hs = new System.Windows.Forms.Label();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.bt_Reset = new System.Windows.Forms.Button();
            this.pb_Announ = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PipeSize)).BeginInit();
            this.pnl_Pre.SuspendLayout();
            this.pnl_hs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Announ)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_hDryPipe
            // 
            this.lbl_hDryPipe.AutoSize = true;
            this.lbl_hDryPipe.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lbl_hDryPipe.Location = new System.Drawing.Point(279, 59);
            this.lbl_hDryPipe.Name = "lbl_hDryPipe";
            this.lbl_hDryPipe.Size = new System.Drawing.Size(118, 13);
            this.lbl_hDryPipe.TabIndex = 2;
            this.lbl_hDryPipe.Text = "15 > Max Net Head (m)";
            // 
            // lbl_hRunSewer
            // 
            this.lbl_hRunSewer.AutoSize = true;
            this.lbl_hRunSewer.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lbl_hRunSewer.Location = new System.Drawing.Point(279, 30);
            this.lbl_hRunSewer.Name = "lbl_hRunSewer";
            this.lbl_hRunSewer.Size = new System.Drawing.Size(161, 13);
            this.lbl_hRunSewer.TabIndex = 2;
            this.lbl_hRunSewer.Text = "Velocity Condition ( 2 < V < 5 m/s )";
            // 
            // txt_minH
            // 
            this.txt_minH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txt_minH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_minH.ForeColor = System.Drawing.Color.Khaki;
            this.txt_minH.Location = new System.Drawing.Point(446, 56);
            this.txt_minH.Name = "txt_minH";
            this.txt_minH.Size = new System.Drawing.Size(60, 22);
            this.txt_minH.TabIndex = 3;
            this.txt_minH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_minH.TextChanged += new System.EventHandler(this.txt_minH_TextChanged);
            this.txt_minH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
            this.txt_minH.Validating += new System.ComponentModel.CancelEventHandler(this.minH_Validating);
            // 
            // lbl_maxFill
            // 
            this.lbl_maxFill.AutoSize = true;
            this.lbl_maxFill.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lbl_maxFill.Location = new System.Drawing.Point(5, 59);
            this.lbl_maxFill.Name = "lbl_maxFill";
            this.lbl_maxFill.Size = new System.Drawing.Size(152, 13);
            this.lbl_maxFill.TabIndex = 2;
            this.lbl_maxFill.Text = "Min Partial Depth (+1/2 dia) (m)";
            // 
            // lbl_maxSpeed
            // 
            this.lbl_maxSpeed.AutoSize = true;
            this.lbl_maxSpeed.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lbl_maxSpeed.Location = new System.Drawing.Point(5, 30);
            this.lbl_maxSpeed.Name = "lbl_maxSpeed";
            this.lbl_maxSpeed.Size = new System.Drawing.Size(187, 13);
            this.lbl_maxSpeed.TabIndex = 2;
            this.lbl_maxSpeed.Text = "Flow Speed Condition ( 0.5 < V < 10 m/s )";
            // 
            // txt_maxH
            // 
            this.txt_maxH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txt_maxH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_maxH.ForeColor = System.Drawing.Color.Khaki;
            this.txt_maxH.Location = new System.Drawing.Point(446, 27);
            this.txt_maxH.Name = "txt_maxH";
            this.txt_maxH.Size = new System.Drawing.Size(60, 22);
            this.txt_maxH.TabIndex = 2;
            this.txt_maxH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_maxH.TextChanged += new System.EventHandler(this.HV_TextChanged);
            this.txt_maxH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
            this.txt_maxH.Validating += new System.ComponentModel.CancelEventHandler(this.minH_Validating);
            // 
            // txt_maxFill
            // 
            this.txt_maxFill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txt_maxFill.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_maxFill.ForeColor = System.Drawing.Color.Khaki;
            this.txt_maxFill.Location = new System.Drawing.Point(198, 56);
            this.txt_maxFill.Name = "txt_maxFill";
            this.txt_maxFill.Size = new System.Drawing.Size(60, 22);
            this.txt_maxFill.TabIndex = 1;
            this.txt_maxFill.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_maxFill.TextChanged += new System.EventHandler(this.txt_maxFill_TextChanged);
            this.txt_maxFill.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
            this.txt_maxFill.Validating += new System.ComponentModel.CancelEventHandler(this.minH_Validating);
            // 
            // txt_maxSpeed
            // 
            this.txt_maxSpeed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txt_maxSpeed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_maxSpeed.ForeColor = System.Drawing.Color.Khaki;
            this.txt_maxSpeed.Location = new System.Drawing.Point(198, 27);
            this.txt_maxSpeed.Name = "txt_maxSpeed";
            this.txt_maxSpeed.Size = new System.Drawing.Size(60, 22);
            this.txt_maxSpeed.TabIndex = 0;
            this.txt_maxSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_maxSpeed.TextChanged += new System.EventHandler(this.txt_maxFill_TextChanged);
            this.txt_maxSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Input_KeyPress);
            this.txt_maxSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.minH_Validating);
            // 
            // errProvider
            // 
            this.errProvider.ContainerControl = this;
            // 
            // dgv_PipeSize
            // 
            this.dgv_PipeSize.AllowUserToAddRows = false;
            this.dgv_PipeSize.AllowUserToDeleteRows = false;
            this.dgv_PipeSize.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgv_PipeSize.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_PipeSize.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_PipeSize.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_PipeSize.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_PipeSize.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcbc_Show,
            this.dgvtxc_Size,
            this.dgvtxc_Slope,
            this.dgvtxc_Fill,
            this.dgvtxc_MinV,
            this.dgvtxc_CalH});
            this.dgv_PipeSize.Location = new System.Drawing.Point(3, 27);
            this.dgv_PipeSize.Name = "dgv_PipeSize";
            this.dgv_PipeSize.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_PipeSize.Size = new System.Drawing.Size(524, 324);
            this.dgv_PipeSize.TabIndex = 0;
            this.dgv_PipeSize.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgv_PipeSize_CellValidating);
            this.dgv_PipeSize.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_PipeSize_CellValueChanged);
            this.dgv_PipeSize.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgv_PipeSize_CurrentCellDirtyStateChanged);
            this.dgv_PipeSize.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_PipeSize_EditingControlShowing);
            // 
            // dgvcbc_Show
            // 
            this.dgvcbc_Show.HeaderText = "Show";
            this.dgvcbc_Show.Name = "dgvcbc_Show";
            this.dgvcbc_Show.Width = 58;
            // 
            // dgvtxc_Size
            // 
            this.dgvtxc_Size.HeaderText = "Size";
            this.dgvtxc_Size.Name = "dgvtxc_Size";
            this.dgvtxc_Size.ReadOnly = true;
            this.dgvtxc_Size.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvtxc_Size.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvtxc_Slope
            // 
            this.dgvtxc_Slope.HeaderText = "Slope";
            this.dgvtxc_Slope.Name = "dgvtxc_Slope";
            this.dgvtxc_Slope.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvtxc_Slope.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvtxc_Slope.Width = 70;
            // 
            // dgvtxc_Fill
            // 
            this.dgvtxc_Fill.HeaderText = "Fill";
            this.dgvtxc_Fill.Name = "dgvtxc_Fill";
            this.dgvtxc_Fill.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvtxc_Fill.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvtxc_Fill.Width = 70;
            // 
            // dgvtxc_MinV
            // 
            this.dgvtxc_MinV.HeaderText = "Min Speed";
            this.dgvtxc_MinV.Name = "dgvtxc_MinV";
            this.dgvtxc_MinV.ReadOnly = true;
            this.dgvtxc_MinV.Width = 90;
            // 
            // dgvtxc_CalH
            // 
            this.dgvtxc_CalH.HeaderText = "Head Loss";
            this.dgvtxc_CalH.Name = "dgvtxc_CalH";
            this.dgvtxc_CalH.ReadOnly = true;
            this.dgvtxc_CalH.Width = 90;
            // 
            // pnl_Pre
            // 
            this.pnl_Pre.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnl_Pre.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Pre.Controls.Add(this.lbl_hDryPipe);
            this.pnl_Pre.Controls.Add(this.lbl_pnl_Pre);
            this.pnl_Pre.Controls.Add(this.lbl_hRunSewer);
            this.pnl_Pre.Controls.Add(this.lbl_maxSpeed);
            this.pnl_Pre.Controls.Add(this.txt_minH);
            this.pnl_Pre.Controls.Add(this.txt_maxSpeed);
            this.pnl_Pre.Controls.Add(this.lbl_maxFill);
            this.pnl_Pre.Controls.Add(this.txt_maxFill);
            this.pnl_Pre.Controls.Add(this.txt_maxH);
            this.pnl_Pre.Location = new System.Drawing.Point(12, 12);
            this.pnl_Pre.Name = "pnl_Pre";
            this.pnl_Pre.Size = new System.Drawing.Size(531, 86);
            this.pnl_Pre.TabIndex = 7;
            // 
            // lbl_pnl_Pre
            // 
            this.lbl_pnl_Pre.AutoSize = true;
            this.lbl_pnl_Pre.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_pnl_Pre.ForeColor = System.Drawing.Color.Aqua;
            this.lbl_pnl_Pre.Location = new System.Drawing.Point(5, 5);
            this.lbl_pnl_Pre.Name = "lbl_pnl_Pre";
            this.lbl_pnl_Pre.Size = new System.Drawing.Size(70, 15);
            this.lbl_pnl_Pre.TabIndex = 0;
            this.lbl_pnl_Pre.Text = "Preferences";
            // 
            // pnl_hs
            // 
            this.pnl_hs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnl_hs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_hs.Controls.Add(this.dgv_PipeSize);
            this.pnl_hs.Controls.Add(this.lbl_pnl_hs);
            this.pnl_hs.Location = new System.Drawing.Point(12, 104);
            this.pnl_hs.Name = "pnl_hs";
            this.pnl_hs.Size = new System.Drawing.Size(531, 355);
            this.pnl_hs.TabIndex = 8;
            // 
            // lbl_pnl_hs
            // 
            this.lbl_pnl_hs.AutoSize = true;
            this.lbl_pnl_hs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_pnl_hs.ForeColor = System.Drawing.Color.Aqua;
            this.lbl_pnl_hs.Location = new System.Drawing.Point(5, 5);
            this.lbl_pnl_hs.Name = "lbl_pnl_hs";
            this.lbl_pnl_hs.Size = new System.Drawing.Size(121, 15);
            this.lbl_pnl_hs.TabIndex = 1;
            this.lbl_pnl_hs.Text = "Max HydroSlope Table";
            // 
            // btn_OK
            // 
            this.btn_OK.BackColor = System.Drawing.Color.Azure;
            this.btn_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_OK.Image = global::DorveLia.Properties.Resources.Apply;
            this.btn_OK.Location = new System.Drawing.Point(387, 471);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "Ok";
            this.btn_OK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_OK.UseVisualStyleBackColor = false;
            this.btn_OK.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.Moccasin;
            this.btn_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Cancel.Image = global::DorveLia.Properties.Resources.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(468, 471);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.Cancel_Button_Click);
            // 
            // bt_Reset
            // 
            this.bt_Reset.BackColor = System.Drawing.Color.LightYellow;
            this.bt_Reset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_Reset.Image = global::DorveLia.Properties.Resources.Reset;
            this.bt_Reset.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_Reset.Location = new System.Drawing.Point(280, 471);
            this.bt_Reset.Name = "bt_Reset";
            this.bt_Reset.Size = new System.Drawing.Size(85, 23);
            this.bt_Reset.TabIndex = 6;
            this.bt_Reset.Text = "Default";
            this.bt_Reset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bt_Reset.UseVisualStyleBackColor = false;
            this.bt_Reset.Click += new System.EventHandler(this.reset_Button_Click);
            // 
            // pb_Announ
            // 
            this.pb_Announ.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb_Announ.Image = global::DorveLia.Properties.Resources.AnnounceG;
            this.pb_Announ.Location = new System.Drawing.Point(13, 471);
            this.pb_Announ.Name = "pb_Announ";
            this.pb_Announ.Size = new System.Drawing.Size(50, 25);
            this.pb_Announ.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_Announ.TabIndex = 4;
            this.pb_Announ.TabStop = false;
            this.pb_Announ.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pb_Announ_MouseClick);
            this.pb_Announ.MouseLeave += new System.EventHandler(this.pb_Announ_MouseLeave);
            this.pb_Announ.MouseHover += new System.EventHandler(this.pb_Announ_MouseHover);
            // 
            // fSetupSForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(554, 506);
            this.Controls.Add(this.pnl_hs);
            this.Controls.Add(this.pnl_Pre);
            this.Controls.Add(this.bt_Reset);
            this.Controls.Add(this.pb_Announ);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fSetupSForm";
            this.Text = "Hydrodynamic Parameters";
            this.Load += new System.EventHandler(this.SetupForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_PipeSize)).EndInit();
            this.pnl_Pre.ResumeLayout(false);
            this.pnl_Pre.PerformLayout();
            this.pnl_hs.ResumeLayout(false);
            this.pnl_hs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Announ)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbl_hDryPipe;
        private System.Windows.Forms.Label lbl_hRunSewer;
        private System.Windows.Forms.TextBox txt_minH;
        private System.Windows.Forms.Label lbl_maxFill;
        private System.Windows.Forms.Label lbl_maxSpeed;
        private System.Windows.Forms.TextBox txt_maxH;
        private System.Windows.Forms.TextBox txt_maxFill;
        private System.Windows.Forms.TextBox txt_maxSpeed;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolTip ttip;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Windows.Forms.PictureBox pb_Announ;
        private System.Windows.Forms.DataGridView dgv_PipeSize;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvcbc_Show;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxc_Size;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxc_Slope;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxc_Fill;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxc_MinV;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvtxc_CalH;
        private System.Windows.Forms.Button bt_Reset;
        private System.Windows.Forms.Panel pnl_Pre;
        private System.Windows.Forms.Label lbl_pnl_Pre;
        private System.Windows.Forms.Panel pnl_hs;
        private System.Windows.Forms.Label lbl_pnl_hs;
    }
}

#pragma warning restore 1591
