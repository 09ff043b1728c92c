using System.Drawing;
using System.Windows.Forms;
namespace DorveLia
{
    partial class fHydSFormSgl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblName = new System.Windows.Forms.Label();
            this.tbxStartCoteT = new System.Windows.Forms.TextBox();
            this.tbxStartCoteM = new System.Windows.Forms.TextBox();
            this.lblStartCoteM = new System.Windows.Forms.Label();
            this.lblStartCoteT = new System.Windows.Forms.Label();
            this.tbxEndCoteT = new System.Windows.Forms.TextBox();
            this.tbxEndCoteM = new System.Windows.Forms.TextBox();
            this.lblPipeInfo = new System.Windows.Forms.Label();
            this.lblXBH0 = new System.Windows.Forms.Label();
            this.lblDiaAndAccuml = new System.Windows.Forms.Label();
            this.tbxXBH = new System.Windows.Forms.TextBox();
            this.lblXBH = new System.Windows.Forms.Label();
            this.lblYXP = new System.Windows.Forms.Label();
            this.lblWorkState = new System.Windows.Forms.Label();
            this.lblJKGC = new System.Windows.Forms.Label();
            this.lblXBH0L = new System.Windows.Forms.Label();
            this.lblGLMJ = new System.Windows.Forms.Label();
            this.tbxYXP = new System.Windows.Forms.TextBox();
            this.lblCKWaterElevT = new System.Windows.Forms.Label();
            this.lblCKWaterElevM = new System.Windows.Forms.Label();
            this.lblYXJ = new System.Windows.Forms.Label();
            this.lblXBH0LCaption = new System.Windows.Forms.Label();
            this.lblFlowHydSect = new System.Windows.Forms.Label();
            this.tbxXBHL = new System.Windows.Forms.TextBox();
            this.lblXBHLCaption = new System.Windows.Forms.Label();
            this.lblCDPD = new System.Windows.Forms.Label();
            this.lblSlope = new System.Windows.Forms.Label();
            this.tbxCDPDT = new System.Windows.Forms.TextBox();
            this.lblMidParam = new System.Windows.Forms.Label();
            this.lblLeftlParam = new System.Windows.Forms.Label();
            this.lblCDPDTCaption = new System.Windows.Forms.Label();
            this.numSlope = new System.Windows.Forms.NumericUpDown();
            this.numCoteDif = new System.Windows.Forms.NumericUpDown();
            this.lblMaxFillRate = new System.Windows.Forms.Label();
            this.btnGetMHBottom = new System.Windows.Forms.Button();
            this.lblMaxD = new System.Windows.Forms.Label();
            this.tbxPip = new System.Windows.Forms.TextBox();
            this.lblPipeLength = new System.Windows.Forms.Label();
            this.lblComments = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.lblPLength = new System.Windows.Forms.Label();
            this.lblZhenkou = new System.Windows.Forms.Label();
            this.lblDiaDescrip = new System.Windows.Forms.Label();
            this.lblQCF = new System.Windows.Forms.Label();
            this.lblYXQ = new System.Windows.Forms.Label();
            this.lblDesignFlow = new System.Windows.Forms.Label();
            this.lblVelocityCaption = new System.Windows.Forms.Label();
            this.lblCapacityCaption = new System.Windows.Forms.Label();
            this.lblRightParam = new System.Windows.Forms.Label();
            this.pcbWarning = new System.Windows.Forms.PictureBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tipCaption = new System.Windows.Forms.ToolTip(this.components);
            this.picHover = new System.Windows.Forms.PictureBox();
            this.picHover2 = new System.Windows.Forms.PictureBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.pnSetUpSt = new System.Windows.Forms.Panel();
            this.lblPnSetUpSt = new System.Windows.Forms.Label();
            this.pnSewerPipeInfo = new System.Windows.Forms.Panel();
            this.lblPnSewerPipeInfo = new System.Windows.Forms.Label();
            this.pnFlowHydSec = new System.Windows.Forms.Panel();
            this.lblPnFlowHydSec = new System.Windows.Forms.Label();
            this.pnYXPCalc = new System.Windows.Forms.Panel();
            this.lblPnYXPCalc = new System.Windows.Forms.Label();
            this.pnWMGC = new System.Windows.Forms.Panel();
            this.lblPnIWGC = new System.Windows.Forms.Label();
            this.pnDMECCalc = new System.Windows.Forms.Panel();
            this.lblPnDMECalc = new System.Windows.Forms.Label();
            this.pnHydStateCalc = new System.Windows.Forms.Panel();
            this.pnHydState = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numSlope)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoteDif)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHover)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHover2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pnSetUpSt.SuspendLayout();
            this.pnSewerPipeInfo.SuspendLayout();
            this.pnFlowHydSec.SuspendLayout();
            this.pnYXPCalc.SuspendLayout();
            this.pnWMGC.SuspendLayout();
            this.pnDMECCalc.SuspendLayout();
            this.pnHydStateCalc.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblName.Location = new System.Drawing.Point(12, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(46, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "-------";
            // 
            // tbxStartCoteT
            // 
            this.tbxStartCoteT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxStartCoteT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStartCoteT.ForeColor = System.Drawing.Color.Khaki;
            this.tbxStartCoteT.Location = new System.Drawing.Point(123, 51);
            this.tbxStartCoteT.Name = "tbxStartCoteT";
            this.tbxStartCoteT.Size = new System.Drawing.Size(60, 22);
            this.tbxStartCoteT.TabIndex = 3;
            this.tbxStartCoteT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxStartCoteT.TextChanged += new System.EventHandler(this.tbxStartCoteT_TextChanged);
            this.tbxStartCoteT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxCote_KeyPress);
            this.tbxStartCoteT.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // tbxStartCoteM
            // 
            this.tbxStartCoteM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxStartCoteM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStartCoteM.ForeColor = System.Drawing.Color.Khaki;
            this.tbxStartCoteM.Location = new System.Drawing.Point(123, 26);
            this.tbxStartCoteM.Name = "tbxStartCoteM";
            this.tbxStartCoteM.Size = new System.Drawing.Size(60, 22);
            this.tbxStartCoteM.TabIndex = 2;
            this.tbxStartCoteM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxStartCoteM.TextChanged += new System.EventHandler(this.tbxStartCoteM_TextChanged);
            this.tbxStartCoteM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxCote_KeyPress);
            this.tbxStartCoteM.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // lblStartCoteM
            // 
            this.lblStartCoteM.AutoSize = true;
            this.lblStartCoteM.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblStartCoteM.Location = new System.Drawing.Point(5, 54);
            this.lblStartCoteM.Name = "lblStartCoteM";
            this.lblStartCoteM.Size = new System.Drawing.Size(112, 13);
            this.lblStartCoteM.TabIndex = 1;
            this.lblStartCoteM.Text = "SewerBottomElev2:";
            // 
            // lblStartCoteT
            // 
            this.lblStartCoteT.AutoSize = true;
            this.lblStartCoteT.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblStartCoteT.Location = new System.Drawing.Point(5, 29);
            this.lblStartCoteT.Name = "lblStartCoteT";
            this.lblStartCoteT.Size = new System.Drawing.Size(108, 13);
            this.lblStartCoteT.TabIndex = 0;
            this.lblStartCoteT.Text = "SewerBottomElev1:";
            // 
            // tbxEndCoteT
            // 
            this.tbxEndCoteT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxEndCoteT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxEndCoteT.ForeColor = System.Drawing.Color.Khaki;
            this.tbxEndCoteT.Location = new System.Drawing.Point(8, 51);
            this.tbxEndCoteT.Name = "tbxEndCoteT";
            this.tbxEndCoteT.Size = new System.Drawing.Size(60, 22);
            this.tbxEndCoteT.TabIndex = 1;
            this.tbxEndCoteT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxEndCoteT.TextChanged += new System.EventHandler(this.tbxEndCoteT_TextChanged);
            this.tbxEndCoteT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxCote_KeyPress);
            this.tbxEndCoteT.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // tbxEndCoteM
            // 
            this.tbxEndCoteM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxEndCoteM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxEndCoteM.ForeColor = System.Drawing.Color.Khaki;
            this.tbxEndCoteM.Location = new System.Drawing.Point(8, 26);
            this.tbxEndCoteM.Name = "tbxEndCoteM";
            this.tbxEndCoteM.Size = new System.Drawing.Size(60, 22);
            this.tbxEndCoteM.TabIndex = 0;
            this.tbxEndCoteM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxEndCoteM.TextChanged += new System.EventHandler(this.tbxEndCoteM_TextChanged);
            this.tbxEndCoteM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxCote_KeyPress);
            this.tbxEndCoteM.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // lblPipeInfo
            // 
            this.lblPipeInfo.AutoSize = true;
            this.lblPipeInfo.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPipeInfo.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblPipeInfo.Location = new System.Drawing.Point(230, 80);
            this.lblPipeInfo.Name = "lblPipeInfo";
            this.lblPipeInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPipeInfo.Size = new System.Drawing.Size(40, 13);
            this.lblPipeInfo.TabIndex = 5;
            this.lblPipeInfo.Text = "0";
            // 
            // lblXBH0
            // 
            this.lblXBH0.AutoSize = true;
            this.lblXBH0.ForeColor = System.Drawing.Color.Khaki;
            this.lblXBH0.Location = new System.Drawing.Point(230, 55);
            this.lblXBH0.Name = "lblXBH0";
            this.lblXBH0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblXBH0.Size = new System.Drawing.Size(40, 13);
            this.lblXBH0.TabIndex = 4;
            this.lblXBH0.Text = "0";
            // 
            // lblDiaAndAccuml
            // 
            this.lblDiaAndAccuml.AutoSize = true;
            this.lblDiaAndAccuml.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDiaAndAccuml.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblDiaAndAccuml.Location = new System.Drawing.Point(30, 80);
            this.lblDiaAndAccuml.Name = "lblDiaAndAccuml";
            this.lblDiaAndAccuml.Size = new System.Drawing.Size(127, 13);
            this.lblDiaAndAccuml.TabIndex = 3;
            this.lblDiaAndAccuml.Text = "SewerNumber/SewerAccuml:";
            this.tipCaption.SetToolTip(this.lblDiaAndAccuml, "标注实际管道直径和沿程累加长度（x.xxxx）");
            // 
            // tbxXBH
            // 
            this.tbxXBH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxXBH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxXBH.ForeColor = System.Drawing.Color.Khaki;
            this.tbxXBH.Location = new System.Drawing.Point(219, 27);
            this.tbxXBH.Name = "tbxXBH";
            this.tbxXBH.Size = new System.Drawing.Size(60, 22);
            this.tbxXBH.TabIndex = 2;
            this.tbxXBH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxXBH.TextChanged += new System.EventHandler(this.tbxPipeDia_TextChanged);
            this.tbxXBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSewerLen_KeyPress);
            this.tbxXBH.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // lblXBH
            // 
            this.lblXBH.AutoSize = true;
            this.lblXBH.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblXBH.Location = new System.Drawing.Point(30, 55);
            this.lblXBH.Name = "lblXBH";
            this.lblXBH.Size = new System.Drawing.Size(116, 13);
            this.lblXBH.TabIndex = 1;
            this.lblXBH.Text = "SewerNumber:";
            // 
            // lblYXP
            // 
            this.lblYXP.AutoSize = true;
            this.lblYXP.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblYXP.Location = new System.Drawing.Point(30, 30);
            this.lblYXP.Name = "lblYXP";
            this.lblYXP.Size = new System.Drawing.Size(91, 13);
            this.lblYXP.TabIndex = 0;
            this.lblYXP.Text = "FlowDesignCal:";
            // 
            // lblWorkState
            // 
            this.lblWorkState.AutoSize = true;
            this.lblWorkState.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWorkState.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblWorkState.Location = new System.Drawing.Point(230, 155);
            this.lblWorkState.Name = "lblWorkState";
            this.lblWorkState.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblWorkState.Size = new System.Drawing.Size(28, 13);
            this.lblWorkState.TabIndex = 9;
            this.lblWorkState.Text = "0";
            this.lblWorkState.TextChanged += new System.EventHandler(this.lblWorkState_TextChanged);
            // 
            // lblJKGC
            // 
            this.lblJKGC.AutoSize = true;
            this.lblJKGC.ForeColor = System.Drawing.Color.Khaki;
            this.lblJKGC.Location = new System.Drawing.Point(230, 105);
            this.lblJKGC.Name = "lblJKGC";
            this.lblJKGC.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblJKGC.Size = new System.Drawing.Size(28, 13);
            this.lblJKGC.TabIndex = 10;
            this.lblJKGC.Text = "0";
            this.lblJKGC.TextChanged += new System.EventHandler(this.lblJKGC_TextChanged);
            // 
            // lblXBH0L
            // 
            this.lblXBH0L.AutoSize = true;
            this.lblXBH0L.ForeColor = System.Drawing.Color.Khaki;
            this.lblXBH0L.Location = new System.Drawing.Point(230, 80);
            this.lblXBH0L.Name = "lblXBH0L";
            this.lblXBH0L.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblXBH0L.Size = new System.Drawing.Size(28, 13);
            this.lblXBH0L.TabIndex = 9;
            this.lblXBH0L.Text = "0";
            // 
            // lblGLMJ
            // 
            this.lblGLMJ.AutoSize = true;
            this.lblGLMJ.ForeColor = System.Drawing.Color.Khaki;
            this.lblGLMJ.Location = new System.Drawing.Point(230, 55);
            this.lblGLMJ.Name = "lblGLMJ";
            this.lblGLMJ.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblGLMJ.Size = new System.Drawing.Size(28, 13);
            this.lblGLMJ.TabIndex = 8;
            this.lblGLMJ.Text = "0";
            this.lblGLMJ.TextChanged += new System.EventHandler(this.lblGLMJ_TextChanged);
            // 
            // tbxYXP
            // 
            this.tbxYXP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxYXP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxYXP.ForeColor = System.Drawing.Color.Khaki;
            this.tbxYXP.Location = new System.Drawing.Point(219, 127);
            this.tbxYXP.Name = "tbxYXP";
            this.tbxYXP.Size = new System.Drawing.Size(60, 22);
            this.tbxYXP.TabIndex = 7;
            this.tbxYXP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxYXP.TextChanged += new System.EventHandler(this.tbxYXP_TextChanged);
            this.tbxYXP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxYXP_KeyPress);
            this.tbxYXP.Validating += new System.ComponentModel.CancelEventHandler(this.tbxYXP_Validating);
            // 
            // lblCKWaterElevT
            // 
            this.lblCKWaterElevT.AutoSize = true;
            this.lblCKWaterElevT.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCKWaterElevT.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblCKWaterElevT.Location = new System.Drawing.Point(30, 155);
            this.lblCKWaterElevT.Name = "lblCKWaterElevT";
            this.lblCKWaterElevT.Size = new System.Drawing.Size(112, 13);
            this.lblCKWaterElevT.TabIndex = 6;
            this.lblCKWaterElevT.Text = "FlowDesignAndWL2:";
            this.tipCaption.SetToolTip(this.lblCKWaterElevT, "1--设计水位;2--设计水位+0.05m");
            // 
            // lblCKWaterElevM
            // 
            this.lblCKWaterElevM.AutoSize = true;
            this.lblCKWaterElevM.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCKWaterElevM.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblCKWaterElevM.Location = new System.Drawing.Point(30, 130);
            this.lblCKWaterElevM.Name = "lblCKWaterElevM";
            this.lblCKWaterElevM.Size = new System.Drawing.Size(156, 13);
            this.lblCKWaterElevM.TabIndex = 5;
            this.lblCKWaterElevM.Text = "FlowDesignAndWL1(Manual):";
            this.tipCaption.SetToolTip(this.lblCKWaterElevM, "人工输入数值设计水位(与图纸上相差0.05m为最佳, 尽量做到, 否则会有钢筋碰撞提示, 主要原因是手工计算位置与设计院定位有差距)");
            // 
            // lblYXJ
            // 
            this.lblYXJ.AutoSize = true;
            this.lblYXJ.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblYXJ.Location = new System.Drawing.Point(30, 105);
            this.lblYXJ.Name = "lblYXJ";
            this.lblYXJ.Size = new System.Drawing.Size(88, 13);
            this.lblYXJ.TabIndex = 4;
            this.lblYXJ.Text = "FlowDesignSect:";
            this.tipCaption.SetToolTip(this.lblYXJ, "1--检查井(1m以上);2--小于1.5m;");
            // 
            // lblXBH0LCaption
            // 
            this.lblXBH0LCaption.AutoSize = true;
            this.lblXBH0LCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblXBH0LCaption.Location = new System.Drawing.Point(30, 80);
            this.lblXBH0LCaption.Name = "lblXBH0LCaption";
            this.lblXBH0LCaption.Size = new System.Drawing.Size(123, 13);
            this.lblXBH0LCaption.TabIndex = 3;
            this.lblXBH0LCaption.Text = "SlopeForSection:";
            // 
            // lblFlowHydSect
            // 
            this.lblFlowHydSect.AutoSize = true;
            this.lblFlowHydSect.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblFlowHydSect.Location = new System.Drawing.Point(30, 55);
            this.lblFlowHydSect.Name = "lblFlowHydSect";
            this.lblFlowHydSect.Size = new System.Drawing.Size(98, 13);
            this.lblFlowHydSect.TabIndex = 2;
            this.lblFlowHydSect.Text = "FlowHydraulicSect:";
            this.tipCaption.SetToolTip(this.lblFlowHydSect, "塑料管道过流断面可以用以下原则：200--208.94 250--336.35 315--540.63 [直径--面积（单位：平方厘米）]    与相近的大管接给予当前管道名称。");
            // 
            // tbxXBHL
            // 
            this.tbxXBHL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxXBHL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxXBHL.ForeColor = System.Drawing.Color.Khaki;
            this.tbxXBHL.Location = new System.Drawing.Point(219, 27);
            this.tbxXBHL.Name = "tbxXBHL";
            this.tbxXBHL.Size = new System.Drawing.Size(60, 22);
            this.tbxXBHL.TabIndex = 1;
            this.tbxXBHL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxXBHL.TextChanged += new System.EventHandler(this.tbxXBHL_TextChanged);
            this.tbxXBHL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSewerLen_KeyPress);
            this.tbxXBHL.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // lblXBHLCaption
            // 
            this.lblXBHLCaption.AutoSize = true;
            this.lblXBHLCaption.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXBHLCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblXBHLCaption.Location = new System.Drawing.Point(30, 30);
            this.lblXBHLCaption.Name = "lblXBHLCaption";
            this.lblXBHLCaption.Size = new System.Drawing.Size(135, 13);
            this.lblXBHLCaption.TabIndex = 0;
            this.lblXBHLCaption.Text = "-----";
            // 
            // lblCDPD
            // 
            this.lblCDPD.AutoSize = true;
            this.lblCDPD.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCDPD.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblCDPD.Location = new System.Drawing.Point(250, 80);
            this.lblCDPD.Name = "lblCDPD";
            this.lblCDPD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCDPD.Size = new System.Drawing.Size(28, 13);
            this.lblCDPD.TabIndex = 11;
            this.lblCDPD.Text = "0";
            this.lblCDPD.TextChanged += new System.EventHandler(this.lblCDPD_TextChanged);
            // 
            // lblSlope
            // 
            this.lblSlope.AutoSize = true;
            this.lblSlope.ForeColor = System.Drawing.Color.Khaki;
            this.lblSlope.Location = new System.Drawing.Point(250, 55);
            this.lblSlope.Name = "lblSlope";
            this.lblSlope.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSlope.Size = new System.Drawing.Size(28, 13);
            this.lblSlope.TabIndex = 11;
            this.lblSlope.Text = "0";
            // 
            // tbxCDPDT
            // 
            this.tbxCDPDT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxCDPDT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxCDPDT.ForeColor = System.Drawing.Color.Khaki;
            this.tbxCDPDT.Location = new System.Drawing.Point(240, 27);
            this.tbxCDPDT.Name = "tbxCDPDT";
            this.tbxCDPDT.Size = new System.Drawing.Size(60, 22);
            this.tbxCDPDT.TabIndex = 11;
            this.tbxCDPDT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxCDPDT.TextChanged += new System.EventHandler(this.tbxCDPDT_TextChanged);
            this.tbxCDPDT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSewerLen_KeyPress);
            this.tbxCDPDT.Validating += new System.ComponentModel.CancelEventHandler(this.tbxNum_Validating);
            // 
            // lblMidParam
            // 
            this.lblMidParam.AutoSize = true;
            this.lblMidParam.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMidParam.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblMidParam.Location = new System.Drawing.Point(20, 80);
            this.lblMidParam.Name = "lblMidParam";
            this.lblMidParam.Size = new System.Drawing.Size(89, 13);
            this.lblMidParam.TabIndex = 2;
            this.lblMidParam.Text = "FlowDesignSect:";
            this.tipCaption.SetToolTip(this.lblMidParam, "-----");
            // 
            // lblLeftlParam
            // 
            this.lblLeftlParam.AutoSize = true;
            this.lblLeftlParam.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblLeftlParam.Location = new System.Drawing.Point(20, 55);
            this.lblLeftlParam.Name = "lblLeftlParam";
            this.lblLeftlParam.Size = new System.Drawing.Size(123, 13);
            this.lblLeftlParam.TabIndex = 1;
            this.lblLeftlParam.Text = "SlopeForSection:";
            // 
            // lblCDPDTCaption
            // 
            this.lblCDPDTCaption.AutoSize = true;
            this.lblCDPDTCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblCDPDTCaption.Location = new System.Drawing.Point(20, 30);
            this.lblCDPDTCaption.Name = "lblCDPDTCaption";
            this.lblCDPDTCaption.Size = new System.Drawing.Size(97, 13);
            this.lblCDPDTCaption.TabIndex = 0;
            this.lblCDPDTCaption.Text = "-----";
            // 
            // numSlope
            // 
            this.numSlope.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numSlope.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numSlope.DecimalPlaces = 4;
            this.numSlope.ForeColor = System.Drawing.Color.Khaki;
            this.numSlope.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numSlope.Location = new System.Drawing.Point(155, 78);
            this.numSlope.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numSlope.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numSlope.Name = "numSlope";
            this.numSlope.Size = new System.Drawing.Size(65, 22);
            this.numSlope.TabIndex = 13;
            this.numSlope.ValueChanged += new System.EventHandler(this.numSlope_ValueChanged);
            // 
            // numCoteDif
            // 
            this.numCoteDif.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numCoteDif.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numCoteDif.DecimalPlaces = 4;
            this.numCoteDif.ForeColor = System.Drawing.Color.Khaki;
            this.numCoteDif.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numCoteDif.Location = new System.Drawing.Point(155, 53);
            this.numCoteDif.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numCoteDif.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numCoteDif.Name = "numCoteDif";
            this.numCoteDif.Size = new System.Drawing.Size(65, 22);
            this.numCoteDif.TabIndex = 12;
            this.numCoteDif.ValueChanged += new System.EventHandler(this.numCoteDif_ValueChanged);
            // 
            // lblMaxFillRate
            // 
            this.lblMaxFillRate.AutoSize = true;
            this.lblMaxFillRate.ForeColor = System.Drawing.Color.Khaki;
            this.lblMaxFillRate.Location = new System.Drawing.Point(165, 130);
            this.lblMaxFillRate.Name = "lblMaxFillRate";
            this.lblMaxFillRate.Size = new System.Drawing.Size(28, 13);
            this.lblMaxFillRate.TabIndex = 16;
            this.lblMaxFillRate.Text = "0.6";
            // 
            // btnGetMHBottom
            // 
            this.btnGetMHBottom.AutoSize = true;
            this.btnGetMHBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.btnGetMHBottom.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnGetMHBottom.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnGetMHBottom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LemonChiffon;
            this.btnGetMHBottom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DarkCyan;
            this.btnGetMHBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetMHBottom.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetMHBottom.ForeColor = System.Drawing.Color.Aqua;
            this.btnGetMHBottom.Image = global::DorveLia.Properties.Resources.ToBx24;
            this.btnGetMHBottom.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGetMHBottom.Location = new System.Drawing.Point(240, 52);
            this.btnGetMHBottom.Name = "btnGetMHBottom";
            this.btnGetMHBottom.Size = new System.Drawing.Size(80, 47);
            this.btnGetMHBottom.TabIndex = 15;
            this.btnGetMHBottom.Text = "Get: ";
            this.btnGetMHBottom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnGetMHBottom.UseVisualStyleBackColor = false;
            this.btnGetMHBottom.Click += new System.EventHandler(this.btnGetMHBottom_Click);
            // 
            // lblMaxD
            // 
            this.lblMaxD.AutoSize = true;
            this.lblMaxD.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblMaxD.Location = new System.Drawing.Point(237, 105);
            this.lblMaxD.Name = "lblMaxD";
            this.lblMaxD.Size = new System.Drawing.Size(31, 13);
            this.lblMaxD.TabIndex = 14;
            this.lblMaxD.Text = "MaxD:";
            // 
            // tbxPip
            // 
            this.tbxPip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbxPip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPip.ForeColor = System.Drawing.Color.Khaki;
            this.tbxPip.Location = new System.Drawing.Point(155, 102);
            this.tbxPip.Name = "tbxPip";
            this.tbxPip.Size = new System.Drawing.Size(65, 22);
            this.tbxPip.TabIndex = 14;
            this.tbxPip.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbxPip.TextChanged += new System.EventHandler(this.tbxPipeM_TextChanged);
            this.tbxPip.Validating += new System.ComponentModel.CancelEventHandler(this.tbxPipeM_Validating);
            // 
            // lblPipeLength
            // 
            this.lblPipeLength.AutoSize = true;
            this.lblPipeLength.ForeColor = System.Drawing.Color.Khaki;
            this.lblPipeLength.Location = new System.Drawing.Point(165, 30);
            this.lblPipeLength.Name = "lblPipeLength";
            this.lblPipeLength.Size = new System.Drawing.Size(40, 13);
            this.lblPipeLength.TabIndex = 7;
            this.lblPipeLength.Text = "-----";
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblComments.Location = new System.Drawing.Point(20, 130);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(103, 13);
            this.lblComments.TabIndex = 4;
            this.lblComments.Text = "Comments/Other:";
            this.tipCaption.SetToolTip(this.lblComments, "防跌水, 标注中对是否DN150成35us播放关键备注, 只要目标位置包含DN150内容就确定出在标注.");
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblNote.Location = new System.Drawing.Point(20, 105);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(72, 13);
            this.lblNote.TabIndex = 3;
            this.lblNote.Text = "Sewer_Number:";
            this.tipCaption.SetToolTip(this.lblNote, "标注备注");
            // 
            // lblPLength
            // 
            this.lblPLength.AutoSize = true;
            this.lblPLength.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblPLength.Location = new System.Drawing.Point(20, 80);
            this.lblPLength.Name = "lblPLength";
            this.lblPLength.Size = new System.Drawing.Size(86, 13);
            this.lblPLength.TabIndex = 2;
            this.lblPLength.Text = "SewerPipeLength:";
            this.tipCaption.SetToolTip(this.lblPLength, "请保证点位输入正确, 否则坡度出错");
            // 
            // lblZhenkou
            // 
            this.lblZhenkou.AutoSize = true;
            this.lblZhenkou.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblZhenkou.Location = new System.Drawing.Point(20, 55);
            this.lblZhenkou.Name = "lblZhenkou";
            this.lblZhenkou.Size = new System.Drawing.Size(91, 13);
            this.lblZhenkou.TabIndex = 1;
            this.lblZhenkou.Text = "SewerMaterial:";
            this.tipCaption.SetToolTip(this.lblZhenkou, "请保证点位输入正确, 否则坡度出错");
            // 
            // lblDiaDescrip
            // 
            this.lblDiaDescrip.AutoSize = true;
            this.lblDiaDescrip.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblDiaDescrip.Location = new System.Drawing.Point(20, 30);
            this.lblDiaDescrip.Name = "lblDiaDescrip";
            this.lblDiaDescrip.Size = new System.Drawing.Size(131, 13);
            this.lblDiaDescrip.TabIndex = 0;
            this.lblDiaDescrip.Text = "SewerDiaDescrip:";
            // 
            // lblQCF
            // 
            this.lblQCF.AutoSize = true;
            this.lblQCF.ForeColor = System.Drawing.Color.Khaki;
            this.lblQCF.Location = new System.Drawing.Point(250, 80);
            this.lblQCF.Name = "lblQCF";
            this.lblQCF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblQCF.Size = new System.Drawing.Size(28, 13);
            this.lblQCF.TabIndex = 12;
            this.lblQCF.Text = "0";
            // 
            // lblYXQ
            // 
            this.lblYXQ.AutoSize = true;
            this.lblYXQ.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblYXQ.ForeColor = System.Drawing.Color.Salmon;
            this.lblYXQ.Location = new System.Drawing.Point(250, 55);
            this.lblYXQ.Name = "lblYXQ";
            this.lblYXQ.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblYXQ.Size = new System.Drawing.Size(28, 13);
            this.lblYXQ.TabIndex = 13;
            this.lblYXQ.Text = "0";
            this.lblYXQ.TextChanged += new System.EventHandler(this.lblYXQ_TextChanged);
            // 
            // lblDesignFlow
            // 
            this.lblDesignFlow.AutoSize = true;
            this.lblDesignFlow.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesignFlow.ForeColor = System.Drawing.Color.DarkOrange;
            this.lblDesignFlow.Location = new System.Drawing.Point(250, 30);
            this.lblDesignFlow.Name = "lblDesignFlow";
            this.lblDesignFlow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblDesignFlow.Size = new System.Drawing.Size(28, 13);
            this.lblDesignFlow.TabIndex = 12;
            this.lblDesignFlow.Text = "0";
            this.lblDesignFlow.TextChanged += new System.EventHandler(this.lblDesignFlow_TextChanged);
            // 
            // lblVelocityCaption
            // 
            this.lblVelocityCaption.AutoSize = true;
            this.lblVelocityCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblVelocityCaption.Location = new System.Drawing.Point(20, 80);
            this.lblVelocityCaption.Name = "lblVelocityCaption";
            this.lblVelocityCaption.Size = new System.Drawing.Size(102, 13);
            this.lblVelocityCaption.TabIndex = 2;
            this.lblVelocityCaption.Text = "-----";
            this.tipCaption.SetToolTip(this.lblVelocityCaption, "-----");
            // 
            // lblCapacityCaption
            // 
            this.lblCapacityCaption.AutoSize = true;
            this.lblCapacityCaption.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblCapacityCaption.Location = new System.Drawing.Point(20, 55);
            this.lblCapacityCaption.Name = "lblCapacityCaption";
            this.lblCapacityCaption.Size = new System.Drawing.Size(180, 13);
            this.lblCapacityCaption.TabIndex = 1;
            this.lblCapacityCaption.Text = "-----";
            this.tipCaption.SetToolTip(this.lblCapacityCaption, "-----");
            // 
            // lblRightParam
            // 
            this.lblRightParam.AutoSize = true;
            this.lblRightParam.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblRightParam.Location = new System.Drawing.Point(20, 30);
            this.lblRightParam.Name = "lblRightParam";
            this.lblRightParam.Size = new System.Drawing.Size(184, 13);
            this.lblRightParam.TabIndex = 0;
            this.lblRightParam.Text = "RightParameters(Automatically):";
            this.tipCaption.SetToolTip(this.lblRightParam, "如果自动计算结果为0, 那么自身坡度为0, 只受到正上游坡度带来的影响才会变化, 建议直/受到正上游坡度带来的影响才会变化, 建议直接修改检查井的小号参数.");
            // 
            // pcbWarning
            // 
            this.pcbWarning.Image = global::DorveLia.Properties.Resources.Warning22;
            this.pcbWarning.Location = new System.Drawing.Point(15, 405);
            this.pcbWarning.Name = "pcbWarning";
            this.pcbWarning.Size = new System.Drawing.Size(24, 24);
            this.pcbWarning.TabIndex = 8;
            this.pcbWarning.TabStop = false;
            this.pcbWarning.Visible = false;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.ForeColor = System.Drawing.Color.Coral;
            this.lblWarning.Location = new System.Drawing.Point(42, 410);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(0, 13);
            this.lblWarning.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Azure;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOK.Image = global::DorveLia.Properties.Resources.OK24;
            this.btnOK.Location = new System.Drawing.Point(495, 410);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Mark";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.NavajoWhite;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Image = global::DorveLia.Properties.Resources.Cancel24;
            this.btnCancel.Location = new System.Drawing.Point(577, 410);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // picHover
            // 
            this.picHover.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHover.Image = global::DorveLia.Properties.Resources.Help2;
            this.picHover.Location = new System.Drawing.Point(600, 5);
            this.picHover.Name = "picHover";
            this.picHover.Size = new System.Drawing.Size(50, 25);
            this.picHover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHover.TabIndex = 12;
            this.picHover.TabStop = false;
            this.tipCaption.SetToolTip(this.picHover, "please help");
            this.picHover.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picHover_MouseClick);
            this.picHover.MouseLeave += new System.EventHandler(this.picHover_MouseLeave);
            this.picHover.MouseHover += new System.EventHandler(this.picHover_MouseHover);
            // 
            // picHover2
            // 
            this.picHover2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHover2.Image = global::DorveLia.Properties.Resources.Screen2;
            this.picHover2.Location = new System.Drawing.Point(569, 5);
            this.picHover2.Name = "picHover2";
            this.picHover2.Size = new System.Drawing.Size(25, 25);
            this.picHover2.TabIndex = 20;
            this.picHover2.TabStop = false;
            this.tipCaption.SetToolTip(this.picHover2, "截图");
            this.picHover2.Click += new System.EventHandler(this.picHover2_Click);
            this.picHover2.MouseLeave += new System.EventHandler(this.picHover2_MouseLeave);
            this.picHover2.MouseHover += new System.EventHandler(this.picHover2_MouseHover);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pnSetUpSt
            // 
            this.pnSetUpSt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnSetUpSt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnSetUpSt.Controls.Add(this.tbxStartCoteT);
            this.pnSetUpSt.Controls.Add(this.lblPnSetUpSt);
            this.pnSetUpSt.Controls.Add(this.tbxStartCoteM);
            this.pnSetUpSt.Controls.Add(this.lblStartCoteT);
            this.pnSetUpSt.Controls.Add(this.lblStartCoteM);
            this.pnSetUpSt.Location = new System.Drawing.Point(12, 30);
            this.pnSetUpSt.Name = "pnSetUpSt";
            this.pnSetUpSt.Size = new System.Drawing.Size(205, 80);
            this.pnSetUpSt.TabIndex = 13;
            // 
            // lblPnSetUpSt
            // 
            this.lblPnSetUpSt.AutoSize = true;
            this.lblPnSetUpSt.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnSetUpSt.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnSetUpSt.Location = new System.Drawing.Point(5, 5);
            this.lblPnSetUpSt.Name = "lblPnSetUpSt";
            this.lblPnSetUpSt.Size = new System.Drawing.Size(79, 15);
            this.lblPnSetUpSt.TabIndex = 0;
            this.lblPnSetUpSt.Text = "Start Node";
            // 
            // pnSewerPipeInfo
            // 
            this.pnSewerPipeInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnSewerPipeInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnSewerPipeInfo.Controls.Add(this.tbxEndCoteT);
            this.pnSewerPipeInfo.Controls.Add(this.lblPnSewerPipeInfo);
            this.pnSewerPipeInfo.Controls.Add(this.tbxEndCoteM);
            this.pnSewerPipeInfo.Location = new System.Drawing.Point(223, 30);
            this.pnSewerPipeInfo.Name = "pnSewerPipeInfo";
            this.pnSewerPipeInfo.Size = new System.Drawing.Size(90, 80);
            this.pnSewerPipeInfo.TabIndex = 14;
            // 
            // lblPnSewerPipeInfo
            // 
            this.lblPnSewerPipeInfo.AutoSize = true;
            this.lblPnSewerPipeInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnSewerPipeInfo.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnSewerPipeInfo.Location = new System.Drawing.Point(5, 5);
            this.lblPnSewerPipeInfo.Name = "lblPnSewerPipeInfo";
            this.lblPnSewerPipeInfo.Size = new System.Drawing.Size(79, 15);
            this.lblPnSewerPipeInfo.TabIndex = 4;
            this.lblPnSewerPipeInfo.Text = "End Node";
            // 
            // pnFlowHydSec
            // 
            this.pnFlowHydSec.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnFlowHydSec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnFlowHydSec.Controls.Add(this.lblPipeInfo);
            this.pnFlowHydSec.Controls.Add(this.lblPnFlowHydSec);
            this.pnFlowHydSec.Controls.Add(this.lblXBH0);
            this.pnFlowHydSec.Controls.Add(this.lblYXP);
            this.pnFlowHydSec.Controls.Add(this.lblDiaAndAccuml);
            this.pnFlowHydSec.Controls.Add(this.lblXBH);
            this.pnFlowHydSec.Controls.Add(this.tbxXBH);
            this.pnFlowHydSec.Location = new System.Drawing.Point(12, 116);
            this.pnFlowHydSec.Name = "pnFlowHydSec";
            this.pnFlowHydSec.Size = new System.Drawing.Size(301, 101);
            this.pnFlowHydSec.TabIndex = 15;
            // 
            // lblPnFlowHydSec
            // 
            this.lblPnFlowHydSec.AutoSize = true;
            this.lblPnFlowHydSec.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnFlowHydSec.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnFlowHydSec.Location = new System.Drawing.Point(5, 5);
            this.lblPnFlowHydSec.Name = "lblPnFlowHydSec";
            this.lblPnFlowHydSec.Size = new System.Drawing.Size(95, 15);
            this.lblPnFlowHydSec.TabIndex = 0;
            this.lblPnFlowHydSec.Text = "吸收修改并传递上游数值";
            // 
            // pnYXPCalc
            // 
            this.pnYXPCalc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnYXPCalc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnYXPCalc.Controls.Add(this.lblWorkState);
            this.pnYXPCalc.Controls.Add(this.lblPnYXPCalc);
            this.pnYXPCalc.Controls.Add(this.lblJKGC);
            this.pnYXPCalc.Controls.Add(this.lblXBHLCaption);
            this.pnYXPCalc.Controls.Add(this.lblXBH0L);
            this.pnYXPCalc.Controls.Add(this.tbxXBHL);
            this.pnYXPCalc.Controls.Add(this.lblGLMJ);
            this.pnYXPCalc.Controls.Add(this.lblFlowHydSect);
            this.pnYXPCalc.Controls.Add(this.tbxYXP);
            this.pnYXPCalc.Controls.Add(this.lblXBH0LCaption);
            this.pnYXPCalc.Controls.Add(this.lblCKWaterElevT);
            this.pnYXPCalc.Controls.Add(this.lblYXJ);
            this.pnYXPCalc.Controls.Add(this.lblCKWaterElevM);
            this.pnYXPCalc.Location = new System.Drawing.Point(12, 223);
            this.pnYXPCalc.Name = "pnYXPCalc";
            this.pnYXPCalc.Size = new System.Drawing.Size(301, 175);
            this.pnYXPCalc.TabIndex = 16;
            // 
            // lblPnYXPCalc
            // 
            this.lblPnYXPCalc.AutoSize = true;
            this.lblPnYXPCalc.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnYXPCalc.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnYXPCalc.Location = new System.Drawing.Point(5, 5);
            this.lblPnYXPCalc.Name = "lblPnYXPCalc";
            this.lblPnYXPCalc.Size = new System.Drawing.Size(160, 15);
            this.lblPnYXPCalc.TabIndex = 0;
            this.lblPnYXPCalc.Text = "-整段上游信息[#]-";
            // 
            // pnWMGC
            // 
            this.pnWMGC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnWMGC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnWMGC.Controls.Add(this.numSlope);
            this.pnWMGC.Controls.Add(this.lblPnIWGC);
            this.pnWMGC.Controls.Add(this.lblDiaDescrip);
            this.pnWMGC.Controls.Add(this.numCoteDif);
            this.pnWMGC.Controls.Add(this.lblZhenkou);
            this.pnWMGC.Controls.Add(this.lblMaxFillRate);
            this.pnWMGC.Controls.Add(this.lblPLength);
            this.pnWMGC.Controls.Add(this.btnGetMHBottom);
            this.pnWMGC.Controls.Add(this.lblNote);
            this.pnWMGC.Controls.Add(this.lblMaxD);
            this.pnWMGC.Controls.Add(this.lblComments);
            this.pnWMGC.Controls.Add(this.tbxPip);
            this.pnWMGC.Controls.Add(this.lblPipeLength);
            this.pnWMGC.Location = new System.Drawing.Point(320, 30);
            this.pnWMGC.Name = "pnWMGC";
            this.pnWMGC.Size = new System.Drawing.Size(330, 155);
            this.pnWMGC.TabIndex = 17;
            // 
            // lblPnIWGC
            // 
            this.lblPnIWGC.AutoSize = true;
            this.lblPnIWGC.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnIWGC.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnIWGC.Location = new System.Drawing.Point(5, 5);
            this.lblPnIWGC.Name = "lblPnIWGC";
            this.lblPnIWGC.Size = new System.Drawing.Size(112, 15);
            this.lblPnIWGC.TabIndex = 4;
            this.lblPnIWGC.Text = "下游上升管信息";
            // 
            // pnDMECCalc
            // 
            this.pnDMECCalc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnDMECCalc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnDMECCalc.Controls.Add(this.lblCDPD);
            this.pnDMECCalc.Controls.Add(this.lblPnDMECalc);
            this.pnDMECCalc.Controls.Add(this.lblSlope);
            this.pnDMECCalc.Controls.Add(this.lblCDPDTCaption);
            this.pnDMECCalc.Controls.Add(this.tbxCDPDT);
            this.pnDMECCalc.Controls.Add(this.lblLeftlParam);
            this.pnDMECCalc.Controls.Add(this.lblMidParam);
            this.pnDMECCalc.Location = new System.Drawing.Point(320, 191);
            this.pnDMECCalc.Name = "pnDMECCalc";
            this.pnDMECCalc.Size = new System.Drawing.Size(330, 101);
            this.pnDMECCalc.TabIndex = 18;
            // 
            // lblPnDMECalc
            // 
            this.lblPnDMECalc.AutoSize = true;
            this.lblPnDMECalc.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPnDMECalc.ForeColor = System.Drawing.Color.Aqua;
            this.lblPnDMECalc.Location = new System.Drawing.Point(5, 5);
            this.lblPnDMECalc.Name = "lblPnDMECalc";
            this.lblPnDMECalc.Size = new System.Drawing.Size(154, 15);
            this.lblPnDMECalc.TabIndex = 19;
            this.lblPnDMECalc.Text = "下游上升管信息";
            // 
            // pnHydStateCalc
            // 
            this.pnHydStateCalc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.pnHydStateCalc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnHydStateCalc.Controls.Add(this.lblQCF);
            this.pnHydStateCalc.Controls.Add(this.pnHydState);
            this.pnHydStateCalc.Controls.Add(this.lblYXQ);
            this.pnHydStateCalc.Controls.Add(this.lblRightParam);
            this.pnHydStateCalc.Controls.Add(this.lblDesignFlow);
            this.pnHydStateCalc.Controls.Add(this.lblCapacityCaption);
            this.pnHydStateCalc.Controls.Add(this.lblVelocityCaption);
            this.pnHydStateCalc.Location = new System.Drawing.Point(320, 298);
            this.pnHydStateCalc.Name = "pnHydStateCalc";
            this.pnHydStateCalc.Size = new System.Drawing.Size(330, 100);
            this.pnHydStateCalc.TabIndex = 19;
            // 
            // pnHydState
            // 
            this.pnHydState.AutoSize = true;
            this.pnHydState.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnHydState.ForeColor = System.Drawing.Color.Aqua;
            this.pnHydState.Location = new System.Drawing.Point(5, 5);
            this.pnHydState.Name = "pnHydState";
            this.pnHydState.Size = new System.Drawing.Size(160, 15);
            this.pnHydState.TabIndex = 20;
            this.pnHydState.Text = "修改结果--本管设计坡度和管道状态";
            // 
            // fHydSFormSgl
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(664, 441);
            this.Controls.Add(this.picHover2);
            this.Controls.Add(this.pnHydStateCalc);
            this.Controls.Add(this.pnDMECCalc);
            this.Controls.Add(this.pnWMGC);
            this.Controls.Add(this.pnYXPCalc);
            this.Controls.Add(this.pnFlowHydSec);
            this.Controls.Add(this.pnSewerPipeInfo);
            this.Controls.Add(this.pnSetUpSt);
            this.Controls.Add(this.picHover);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.pcbWarning);
            this.Controls.Add(this.lblName);
            this.Font = new System.Drawing.Font("宋体", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "fHydSFormSgl";
            this.Text = "单体水力计算";
            this.Load += new System.EventHandler(this.fHydSFormSgl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSlope)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCoteDif)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcbWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHover2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.pnSetUpSt.ResumeLayout(false);
            this.pnSetUpSt.PerformLayout();
            this.pnSewerPipeInfo.ResumeLayout(false);
            this.pnSewerPipeInfo.PerformLayout();
            this.pnFlowHydSec.ResumeLayout(false);
            this.pnFlowHydSec.PerformLayout();
            this.pnYXPCalc.ResumeLayout(false);
            this.pnYXPCalc.PerformLayout();
            this.pnWMGC.ResumeLayout(false);
            this.pnWMGC.PerformLayout();
            this.pnDMECCalc.ResumeLayout(false);
            this.pnDMECCalc.PerformLayout();
            this.pnHydStateCalc.ResumeLayout(false);
            this.pnHydStateCalc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label lblName;
        private TextBox tbxStartCoteT;
        private TextBox tbxStartCoteM;
        private Label lblStartCoteM;
        private Label lblStartCoteT;
        private TextBox tbxEndCoteT;
        private TextBox tbxEndCoteM;
        private Label lblPipeInfo;
        private Label lblXBH0;
        private Label lblDiaAndAccuml;
        private TextBox tbxXBH;
        private Label lblXBH;
        private Label lblYXP;
        private Label lblXBH0LCaption;
        private Label lblFlowHydSect;
        private TextBox tbxXBHL;
        private Label lblXBHLCaption;
        private Label lblWorkState;
        private Label lblJKGC;
        private Label lblXBH0L;
        private Label lblGLMJ;
        private TextBox tbxYXP;
        private Label lblCKWaterElevT;
        private Label lblCKWaterElevM;
        private Label lblYXJ;
        private Label lblCDPD;
        private Label lblSlope;
        private TextBox tbxCDPDT;
        private Label lblMidParam;
        private Label lblLeftlParam;
        private Label lblCDPDTCaption;
        private Button btnGetMHBottom;
        private Label lblMaxD;
        private TextBox tbxPip;
        private Label lblPipeLength;
        private Label lblComments;
        private Label lblNote;
        private Label lblPLength;
        private Label lblZhenkou;
        private Label lblDiaDescrip;
        private Label lblVelocityCaption;
        private Label lblCapacityCaption;
        private Label lblRightParam;
        private Label lblQCF;
        private Label lblYXQ;
        private Label lblDesignFlow;
        private PictureBox pcbWarning;
        private Label lblWarning;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip tipCaption;
        private ErrorProvider errorProvider;
        private PictureBox picHover;
        private Label lblMaxFillRate;
        private NumericUpDown numCoteDif;
        private NumericUpDown numSlope;
        private Panel pnSetUpSt;
        private Panel pnWMGC;
        private Label lblPnIWGC;
        private Panel pnYXPCalc;
        private Label lblPnYXPCalc;
        private Panel pnFlowHydSec;
        private Label lblPnFlowHydSec;
        private Panel pnSewerPipeInfo;
        private Label lblPnSewerPipeInfo;
        private Label lblPnSetUpSt;
        private Panel pnHydStateCalc;
        private Label pnHydState;
        private Panel pnDMECCalc;
        private Label lblPnDMECalc;
        private PictureBox picHover2;
    }
}
