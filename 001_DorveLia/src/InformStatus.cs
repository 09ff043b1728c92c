/*
 * Builds a small fixed-border status window, centered on screen, that shows a processing message
 * beside a loading image from the project resources; Dispose releases the designer component
 * container before the base form cleans up.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorveLia
{
    public class InformStatus : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label labelStatus;
        private PictureBox pictureBoxStatus;

        public InformStatus()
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
            this.labelStatus = new Label();
            this.pictureBoxStatus = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxStatus).BeginInit();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelStatus.Location = new Point(12, 15);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(112, 13);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "Processing, please wait";
            // 
            // pictureBoxStatus
            // 
            this.pictureBoxStatus.Image = Properties.Resources.Loading;
            this.pictureBoxStatus.Location = new Point(130, 9);
            this.pictureBoxStatus.Name = "pictureBoxStatus";
            this.pictureBoxStatus.Size = new Size(25, 25);
            this.pictureBoxStatus.TabIndex = 1;
            this.pictureBoxStatus.TabStop = false;
            // 
            // InformStatus
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(174, 46);
            this.Controls.Add(this.pictureBoxStatus);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InformStatus";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Status";
            ((System.ComponentModel.ISupportInitialize)this.pictureBoxStatus).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
