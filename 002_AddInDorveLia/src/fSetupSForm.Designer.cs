namespace DorveLia
{
    partial class fSetupSForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblManningCoef = new System.Windows.Forms.Label();
            this.lblMaxV = new System.Windows.Forms.Label();
            this.txbManningCoef = new System.Windows.Forms.TextBox();
            this.lblMaxH = new System.Windows.Forms.Label();
            this.lblMinH = new System.Windows.Forms.Label();
            this.txbMaxV = new System.Windows.Forms.TextBox();
            this.txbMaxH = new System.Windows.Forms.TextBox();
            this.txbMinH = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.DGV = new System.Windows.Forms.DataGridView();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPipe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlope = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaxFill = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVelocity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelHyd = new System.Windows.Forms.Panel();
            this.lblHydTitle = new System.Windows.Forms.Label();
            this.panelPipes = new System.Windows.Forms.Panel();
            this.lblPipesTitle = new System.Windows.Forms.Label();
            this.OK_button = new System.Windows.Forms.Button();
            this.Cancel_button = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).BeginInit();
            this.panelHyd.SuspendLayout();
            this.panelPipes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblManningCoef
            // 
            this.lblManningCoef.AutoSize = true;
            this.lblManningCoef.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblManningCoef.Location = new System.Drawing.Point(279, 59);
            this.lblManningCoef.Name = "lblManningCoef";
            this.lblManningCoef.Size = new System.Drawing.Size(118, 13);
            this.lblManningCoef.TabIndex = 2;
            this.lblManningCoef.Text = "Manning coefficient:";
            // 
            // lblMaxV
            // 
            this.lblMaxV.AutoSize = true;
            this.lblMaxV.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblMaxV.Location = new System.Drawing.Point(279, 30);
            this.lblMaxV.Name = "lblMaxV";
            this.lblMaxV.Size = new System.Drawing.Size(161, 13);
            this.lblMaxV.TabIndex = 2;
            this.lblMaxV.Text = "Max velocity (m/s):";
            // 
            // txbManningCoef
            // 
            this.txbManningCoef.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txbManningCoef.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbManningCoef.ForeColor = System.Drawing.Color.Khaki;
            this.txbManningCoef.Location = new System.Drawing.Point(446, 56);
            this.txbManningCoef.Name = "txbManningCoef";
            this.txbManningCoef.Size = new System.Drawing.Size(60, 22);
            this.txbManningCoef.TabIndex = 3;
            this.txbManningCoef.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbManningCoef.TextChanged += new System.EventHandler(this.txbManningCoef_TextChanged);
            this.txbManningCoef.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txbManningCoef.Validating += new System.ComponentModel.CancelEventHandler(this.txbMaxH_Validating);
            // 
            // lblMaxH
            // 
            this.lblMaxH.AutoSize = true;
            this.lblMaxH.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblMaxH.Location = new System.Drawing.Point(5, 59);
            this.lblMaxH.Name = "lblMaxH";
            this.lblMaxH.Size = new System.Drawing.Size(152, 13);
            this.lblMaxH.TabIndex = 2;
            this.lblMaxH.Text = "Max H (m):";
            // 
            // lblMinH
            // 
            this.lblMinH.AutoSize = true;
            this.lblMinH.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblMinH.Location = new System.Drawing.Point(5, 30);
            this.lblMinH.Name = "lblMinH";
            this.lblMinH.Size = new System.Drawing.Size(187, 13);
            this.lblMinH.TabIndex = 2;
            this.lblMinH.Text = "Min H (m):";
            // 
            // txbMaxV
            // 
            this.txbMaxV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txbMaxV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbMaxV.ForeColor = System.Drawing.Color.Khaki;
            this.txbMaxV.Location = new System.Drawing.Point(446, 27);
            this.txbMaxV.Name = "txbMaxV";
            this.txbMaxV.Size = new System.Drawing.Size(60, 22);
            this.txbMaxV.TabIndex = 2;
            this.txbMaxV.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbMaxV.TextChanged += new System.EventHandler(this.txbMaxV_TextChanged);
            this.txbMaxV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txbMaxV.Validating += new System.ComponentModel.CancelEventHandler(this.txbMaxH_Validating);
            // 
            // txbMaxH
            // 
            this.txbMaxH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txbMaxH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbMaxH.ForeColor = System.Drawing.Color.Khaki;
            this.txbMaxH.Location = new System.Drawing.Point(198, 56);
            this.txbMaxH.Name = "txbMaxH";
            this.txbMaxH.Size = new System.Drawing.Size(60, 22);
            this.txbMaxH.TabIndex = 1;
            this.txbMaxH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbMaxH.TextChanged += new System.EventHandler(this.txbMinH_TextChanged);
            this.txbMaxH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txbMaxH.Validating += new System.ComponentModel.CancelEventHandler(this.txbMaxH_Validating);
            // 
            // txbMinH
            // 
            this.txbMinH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txbMinH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbMinH.ForeColor = System.Drawing.Color.Khaki;
            this.txbMinH.Location = new System.Drawing.Point(198, 27);
            this.txbMinH.Name = "txbMinH";
            this.txbMinH.Size = new System.Drawing.Size(60, 22);
            this.txbMinH.TabIndex = 0;
            this.txbMinH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txbMinH.TextChanged += new System.EventHandler(this.txbMinH_TextChanged);
            this.txbMinH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_KeyPress);
            this.txbMinH.Validating += new System.ComponentModel.CancelEventHandler(this.txbMaxH_Validating);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DGV
            // 
            this.DGV.AllowUserToAddRows = false;
            this.DGV.AllowUserToDeleteRows = false;
            this.DGV.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DGV.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.DGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.DGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colPipe,
            this.colSlope,
            this.colMaxFill,
            this.colVelocity,
            this.colFlow});
            this.DGV.Location = new System.Drawing.Point(3, 27);
            this.DGV.Name = "DGV";
            this.DGV.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DGV.Size = new System.Drawing.Size(524, 324);
            this.DGV.TabIndex = 0;
            this.DGV.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DGV_CellValidating);
            this.DGV.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_CellValueChanged);
            this.DGV.CurrentCellDirtyStateChanged += new System.EventHandler(this.DGV_CurrentCellDirtyStateChanged);
            this.DGV.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DGV_EditingControlShowing);
            // 
            // colSelect
            // 
            this.colSelect.HeaderText = "Use";
            this.colSelect.Name = "colSelect";
            this.colSelect.Width = 58;
            // 
            // colPipe
            // 
            this.colPipe.HeaderText = "Pipe";
            this.colPipe.Name = "colPipe";
            this.colPipe.ReadOnly = true;
            this.colPipe.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPipe.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSlope
            // 
            this.colSlope.HeaderText = "Slope";
            this.colSlope.Name = "colSlope";
            this.colSlope.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSlope.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSlope.Width = 70;
            // 
            // colMaxFill
            // 
            this.colMaxFill.HeaderText = "Max fill";
            this.colMaxFill.Name = "colMaxFill";
            this.colMaxFill.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colMaxFill.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMaxFill.Width = 70;
            // 
            // colVelocity
            // 
            this.colVelocity.HeaderText = "Velocity";
            this.colVelocity.Name = "colVelocity";
            this.colVelocity.ReadOnly = true;
            this.colVelocity.Width = 90;
            // 
            // colFlow
            // 
            this.colFlow.HeaderText = "Flow";
            this.colFlow.Name = "colFlow";
            this.colFlow.ReadOnly = true;
            this.colFlow.Width = 90;
            // 
            // panelHyd
            // 
            this.panelHyd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panelHyd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHyd.Controls.Add(this.lblManningCoef);
            this.panelHyd.Controls.Add(this.lblHydTitle);
            this.panelHyd.Controls.Add(this.lblMaxV);
            this.panelHyd.Controls.Add(this.lblMinH);
            this.panelHyd.Controls.Add(this.txbManningCoef);
            this.panelHyd.Controls.Add(this.txbMinH);
            this.panelHyd.Controls.Add(this.lblMaxH);
            this.panelHyd.Controls.Add(this.txbMaxH);
            this.panelHyd.Controls.Add(this.txbMaxV);
            this.panelHyd.Location = new System.Drawing.Point(12, 12);
            this.panelHyd.Name = "panelHyd";
            this.panelHyd.Size = new System.Drawing.Size(531, 86);
            this.panelHyd.TabIndex = 7;
            // 
            // lblHydTitle
            // 
            this.lblHydTitle.AutoSize = true;
            this.lblHydTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHydTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblHydTitle.Location = new System.Drawing.Point(5, 5);
            this.lblHydTitle.Name = "lblHydTitle";
            this.lblHydTitle.Size = new System.Drawing.Size(70, 15);
            this.lblHydTitle.TabIndex = 0;
            this.lblHydTitle.Text = "Hydraulics";
            // 
            // panelPipes
            // 
            this.panelPipes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panelPipes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPipes.Controls.Add(this.DGV);
            this.panelPipes.Controls.Add(this.lblPipesTitle);
            this.panelPipes.Location = new System.Drawing.Point(12, 104);
            this.panelPipes.Name = "panelPipes";
            this.panelPipes.Size = new System.Drawing.Size(531, 355);
            this.panelPipes.TabIndex = 8;
            // 
            // lblPipesTitle
            // 
            this.lblPipesTitle.AutoSize = true;
            this.lblPipesTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPipesTitle.ForeColor = System.Drawing.Color.Aqua;
            this.lblPipesTitle.Location = new System.Drawing.Point(5, 5);
            this.lblPipesTitle.Name = "lblPipesTitle";
            this.lblPipesTitle.Size = new System.Drawing.Size(121, 15);
            this.lblPipesTitle.TabIndex = 1;
            this.lblPipesTitle.Text = "Pipe parameters";
            // 
            // OK_button
            // 
            this.OK_button.BackColor = System.Drawing.Color.Azure;
            this.OK_button.Cursor = System.Windows.Forms.Cursors.Default;
            this.OK_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OK_button.Image = DorveLia.Properties.Resources.ok;
            this.OK_button.Location = new System.Drawing.Point(387, 465);
            this.OK_button.Name = "OK_button";
            this.OK_button.Size = new System.Drawing.Size(75, 23);
            this.OK_button.TabIndex = 2;
            this.OK_button.Text = "OK";
            this.OK_button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OK_button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.OK_button.UseVisualStyleBackColor = false;
            this.OK_button.Click += new System.EventHandler(this.OK_button_Click);
            // 
            // Cancel_button
            // 
            this.Cancel_button.BackColor = System.Drawing.Color.Moccasin;
            this.Cancel_button.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Cancel_button.Image = DorveLia.Properties.Resources.cancel;
            this.Cancel_button.Location = new System.Drawing.Point(468, 465);
            this.Cancel_button.Name = "Cancel_button";
            this.Cancel_button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_button.TabIndex = 3;
            this.Cancel_button.Text = "Cancel";
            this.Cancel_button.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Cancel_button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Cancel_button.UseVisualStyleBackColor = false;
            this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
            // 
            // buttonDefault
            // 
            this.buttonDefault.BackColor = System.Drawing.Color.LightYellow;
            this.buttonDefault.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDefault.Image = DorveLia.Properties.Resources.restore;
            this.buttonDefault.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDefault.Location = new System.Drawing.Point(280, 465);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(85, 23);
            this.buttonDefault.TabIndex = 6;
            this.buttonDefault.Text = "Default";
            this.buttonDefault.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDefault.UseVisualStyleBackColor = false;
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = DorveLia.Properties.Resources.help1;
            this.pictureBox1.Location = new System.Drawing.Point(13, 465);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseHover += new System.EventHandler(this.pictureBox1_MouseHover);
            // 
            // fSetupSForm
            // 
            this.AcceptButton = this.OK_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.CancelButton = this.Cancel_button;
            this.ClientSize = new System.Drawing.Size(554, 496);
            this.Controls.Add(this.panelPipes);
            this.Controls.Add(this.panelHyd);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Cancel_button);
            this.Controls.Add(this.OK_button);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fSetupSForm";
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.fSetupSForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DGV)).EndInit();
            this.panelHyd.ResumeLayout(false);
            this.panelHyd.PerformLayout();
            this.panelPipes.ResumeLayout(false);
            this.panelPipes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMaxV;
        private System.Windows.Forms.Label lblMaxH;
        private System.Windows.Forms.Label lblMinH;
        private System.Windows.Forms.TextBox txbMaxV;
        private System.Windows.Forms.TextBox txbMaxH;
        private System.Windows.Forms.TextBox txbMinH;
        private System.Windows.Forms.Label lblManningCoef;
        private System.Windows.Forms.TextBox txbManningCoef;
        private System.Windows.Forms.Button OK_button;
        private System.Windows.Forms.Button Cancel_button;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView DGV;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPipe;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlope;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaxFill;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVelocity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFlow;
        private System.Windows.Forms.Button buttonDefault;
        private System.Windows.Forms.Panel panelPipes;
        private System.Windows.Forms.Label lblPipesTitle;
        private System.Windows.Forms.Panel panelHyd;
        private System.Windows.Forms.Label lblHydTitle;
    }
}
