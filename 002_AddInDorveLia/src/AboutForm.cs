/*
 * Shows an About dialog with a logo, the installed version and links, and checks a remote page for
 * a newer release. On load, the form reads the version from the current user's registry and starts
 * an asynchronous download. The download's completion handler compares the downloaded text with
 * the displayed version and reveals a clickable update icon when they differ. The link and icon
 * handlers open fixed addresses in the default browser.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace DorveLia
{
    public class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }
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
            this.LabelVersion = new Label();
            this.LabelVersionNumber = new Label();
            this.LabelBuildDate = new Label();
            this.LabelBuildDateString = new Label();
            this.PanelVersion = new Panel();
            this.pictureBoxUpdate = new PictureBox();
            this.PanelCopyright = new Panel();
            this.linkLabelCopyWrong = new LinkLabel();
            this.linkLabelValneRa = new LinkLabel();
            this.LabelCopyright = new Label();
            this.LabelCopyWrong = new Label();
            this.LabelValneRa = new Label();
            this.LabelAuthor = new Label();
            this.toolTip1 = new ToolTip();
            this.ButtonClose = new Button();
            this.pictureBoxAbout = new PictureBox();
            PanelVersion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdate)).BeginInit();
            PanelCopyright.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAbout)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelVersion
            // 
            this.LabelVersion.AutoSize = true;
            this.LabelVersion.Font = new Font("宋体", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LabelVersion.Location = new Point(5, 5);
            this.LabelVersion.Name = "LabelVersion";
            this.LabelVersion.Size = new Size(104, 13);
            this.LabelVersion.TabIndex = 1;
            this.LabelVersion.Text = "当前版本(Version)";
            // 
            // LabelVersionNumber
            // 
            this.LabelVersionNumber.AutoSize = true;
            this.LabelVersionNumber.Font = new Font("宋体", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LabelVersionNumber.ForeColor = Color.Khaki;
            this.LabelVersionNumber.Location = new Point(120, 5);
            this.LabelVersionNumber.Name = "LabelVersionNumber";
            this.LabelVersionNumber.Size = new Size(16, 13);
            this.LabelVersionNumber.TabIndex = 1;
            this.LabelVersionNumber.Text = "--";
            // 
            // LabelBuildDate
            // 
            this.LabelBuildDate.AutoSize = true;
            this.LabelBuildDate.Font = new Font("宋体", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LabelBuildDate.Location = new Point(5, 28);
            this.LabelBuildDate.Name = "LabelBuildDate";
            this.LabelBuildDate.Size = new Size(99, 13);
            this.LabelBuildDate.TabIndex = 1;
            this.LabelBuildDate.Text = "发布日期(Release)";
            // 
            // LabelBuildDateString
            // 
            this.LabelBuildDateString.AutoSize = true;
            this.LabelBuildDateString.Font = new Font("宋体", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.LabelBuildDateString.ForeColor = Color.Khaki;
            this.LabelBuildDateString.Location = new Point(120, 25);
            this.LabelBuildDateString.Name = "LabelBuildDateString";
            this.LabelBuildDateString.Size = new Size(49, 17);
            this.LabelBuildDateString.TabIndex = 1;
            this.LabelBuildDateString.Text = "0000";
            // 
            // panelVersion
            // 
            this.PanelVersion.BackColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.PanelVersion.BorderStyle = BorderStyle.FixedSingle;
            this.PanelVersion.Controls.Add(this.pictureBoxUpdate);
            this.PanelVersion.Controls.Add(this.LabelVersion);
            this.PanelVersion.Controls.Add(this.LabelBuildDateString);
            this.PanelVersion.Controls.Add(this.LabelBuildDate);
            this.PanelVersion.Controls.Add(this.LabelVersionNumber);
            this.PanelVersion.Location = new Point(143, 12);
            this.PanelVersion.Name = "PanelVersion";
            this.PanelVersion.Size = new Size(247, 50);
            this.PanelVersion.TabIndex = 2;
            // 
            // pictureBoxUpdate
            // 
            this.pictureBoxUpdate.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBoxUpdate.Cursor = Cursors.Hand;
            this.pictureBoxUpdate.Image = Properties.Resources.ValneRa_AlertPic;
            this.pictureBoxUpdate.Location = new Point(174, 20);
            this.pictureBoxUpdate.Name = "pictureBoxUpdate";
            this.pictureBoxUpdate.Size = new Size(25, 25);
            this.pictureBoxUpdate.TabIndex = 2;
            this.pictureBoxUpdate.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxUpdate, "发现一个新版本，点击下载。");
            this.pictureBoxUpdate.Visible = false;
            this.pictureBoxUpdate.Click += new EventHandler(this.OnClickDownloaded);
            // 
            // panelCopyright
            // 
            this.PanelCopyright.BackColor = Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.PanelCopyright.BorderStyle = BorderStyle.FixedSingle;
            this.PanelCopyright.Controls.Add(this.linkLabelCopyWrong);
            this.PanelCopyright.Controls.Add(this.linkLabelValneRa);
            this.PanelCopyright.Controls.Add(this.LabelCopyright);
            this.PanelCopyright.Controls.Add(this.LabelAuthor);
            this.PanelCopyright.Controls.Add(this.LabelCopyWrong);
            this.PanelCopyright.Controls.Add(this.LabelValneRa);
            this.PanelCopyright.Font = new Font("宋体", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PanelCopyright.Location = new Point(143, 68);
            this.PanelCopyright.Name = "panelCopyright";
            this.PanelCopyright.Size = new Size(247, 70);
            this.PanelCopyright.TabIndex = 3;
            // 
            // linkLabelCopyWrong
            // 
            this.linkLabelCopyWrong.AutoSize = true;
            this.linkLabelCopyWrong.LinkColor = SystemColors.Highlight;
            this.linkLabelCopyWrong.Location = new Point(71, 45);
            this.linkLabelCopyWrong.Name = "linkLabelCopyWrong";
            this.linkLabelCopyWrong.Size = new Size(170, 13);
            this.linkLabelCopyWrong.TabIndex = 2;
            this.linkLabelCopyWrong.TabStop = true;
            this.linkLabelCopyWrong.Text = "http://www.company.example";
            this.linkLabelCopyWrong.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnClickWebsiteLink);
            // 
            // linkLabelValneRa
            // 
            this.linkLabelValneRa.AutoSize = true;
            this.linkLabelValneRa.LinkColor = SystemColors.Highlight;
            this.linkLabelValneRa.Location = new Point(71, 25);
            this.linkLabelValneRa.Name = "link";
            this.linkLabelValneRa.Size = new Size(148, 13);
            this.linkLabelValneRa.TabIndex = 2;
            this.linkLabelValneRa.TabStop = true;
            this.linkLabelValneRa.Text = "http://blog.example/author";
            this.linkLabelValneRa.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnClickAuthorLink);
            // 
            // LabelCopyright
            // 
            this.LabelCopyright.AutoSize = true;
            this.LabelCopyright.Location = new Point(5, 45);
            this.LabelCopyright.Name = "LabelCopyright";
            this.LabelCopyright.Size = new Size(60, 13);
            this.LabelCopyright.TabIndex = 1;
            this.LabelCopyright.Text = "版权所有：";
            // 
            // LabelCopyWrong
            // 
            this.LabelCopyWrong.AutoSize = true;
            this.LabelCopyWrong.Location = new Point(5, 25);
            this.LabelCopyWrong.Name = "LabelCopyWrong";
            this.LabelCopyWrong.Size = new Size(52, 13);
            this.LabelCopyWrong.TabIndex = 1;
            this.LabelCopyWrong.Text = "Web站点:";
            // 
            // LabelValneRa
            // 
            this.LabelValneRa.AutoSize = true;
            this.LabelValneRa.ForeColor = Color.SandyBrown;
            this.LabelValneRa.Location = new Point(71, 5);
            this.LabelValneRa.Name = "LabelValneRa";
            this.LabelValneRa.Size = new Size(108, 13);
            this.LabelValneRa.TabIndex = 0;
            this.LabelValneRa.Text = "Example Author";
            // 
            // LabelAuthor
            // 
            this.LabelAuthor.AutoSize = true;
            this.LabelAuthor.Location = new Point(5, 5);
            this.LabelAuthor.Name = "LabelAuthor";
            this.LabelAuthor.Size = new Size(37, 13);
            this.LabelAuthor.TabIndex = 0;
            this.LabelAuthor.Text = "作者:";
            // 
            // buttonClose
            // 
            this.ButtonClose.BackColor = Color.NavajoWhite;
            this.ButtonClose.BackgroundImageLayout = ImageLayout.Center;
            this.ButtonClose.Cursor = Cursors.Default;
            this.ButtonClose.DialogResult = DialogResult.Cancel;
            this.ButtonClose.FlatStyle = FlatStyle.Popup;
            this.ButtonClose.Image = Properties.Resources.ValneRa_CloseAbount;
            this.ButtonClose.Location = new Point(365, 144);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new Size(25, 23);
            this.ButtonClose.TabIndex = 4;
            this.ButtonClose.TextAlign = ContentAlignment.MiddleRight;
            this.ButtonClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.ButtonClose, "关闭窗口");
            this.ButtonClose.UseVisualStyleBackColor = false;
            // 
            // pictureBoxAbout
            // 
            this.pictureBoxAbout.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBoxAbout.ErrorImage = null;
            this.pictureBoxAbout.Image = Properties.Resources.ValneRa_Logo;
            this.pictureBoxAbout.InitialImage = null;
            this.pictureBoxAbout.Location = new Point(12, 12);
            this.pictureBoxAbout.Name = "pictureBoxAbout";
            this.pictureBoxAbout.Size = new Size(125, 125);
            this.pictureBoxAbout.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxAbout.TabIndex = 0;
            this.pictureBoxAbout.TabStop = false;
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new Size(399, 176);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.PanelCopyright);
            this.Controls.Add(this.PanelVersion);
            this.Controls.Add(this.pictureBoxAbout);
            this.ForeColor = SystemColors.Info;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "AboutBox";
            this.Text = "关于HiTd";
            this.Load += new EventHandler(this.OnFormLoad);
            PanelVersion.ResumeLayout(false);
            PanelVersion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdate)).EndInit();
            PanelCopyright.ResumeLayout(false);
            PanelCopyright.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAbout)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Starts the remote check without waiting, then fills the version label from the registry.
        /// If the key is absent, the label keeps its designer text "--".
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            //检测软件版本
            WebClient webClient = new WebClient();
            webClient.OpenReadAsync(new Uri("http://updates.example/Pro.htm"));
            webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(webClient_OpenReadCompleted);

            using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ValneRa\\DorveLia"))
                if (registryKey != null)
                    this.LabelVersionNumber.Text = (string)registryKey.GetValue("Version");
        }

        /// <summary>
        /// The downloaded text replaces the release label, and on error that label becomes "--".
        /// The WebClient is disposed here on both paths, since the load handler keeps no reference
        /// to it.
        /// </summary>
        private void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                StreamReader reader = new StreamReader(e.Result);
                this.LabelBuildDateString.Text = reader.ReadToEnd();
                reader.Close();
                // The check is an exact string comparison. A registry value of "1.2" against a
                // page body of "1.3", or of "1.2" with a trailing newline, both show the update
                // icon.
                if (this.LabelBuildDateString.Text != this.LabelVersionNumber.Text)
                {
                    pictureBoxUpdate.Visible = true;
                    LabelBuildDateString.ForeColor = Color.Coral;
                }
            }
            else
            {
                LabelBuildDateString.Text = "--";
            }
            ((WebClient)sender).Dispose();
        }

        private void OnClickLinkClosed(object sender, EventArgs e)
        {
            base.Close();
        }
        /// <summary>
        /// Each link handler discards any exception from Process.Start, so a failed browser launch
        /// leaves the dialog open and silent.
        /// </summary>
        private void OnClickAuthorLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://blog.example/author");
            }
            catch
            { }
        }
        private void OnClickWebsiteLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://www.company.example");
            }
            catch
            { }
        }
        private void OnClickDownloaded(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://updates.example/Setup");
            }
            catch
            { }
        }

        private IContainer components;
        private PictureBox pictureBoxAbout;
        private Label LabelVersion;
        private Label LabelVersionNumber;
        private Label LabelBuildDate;
        private Label LabelBuildDateString;
        private Panel PanelVersion;
        private Panel PanelCopyright;
        private LinkLabel linkLabelCopyWrong;
        private LinkLabel linkLabelValneRa;
        private Label LabelCopyright;
        private Label LabelCopyWrong;
        private Label LabelValneRa;
        private Label LabelAuthor;
        private PictureBox pictureBoxUpdate;
        private Button ButtonClose;
        private ToolTip toolTip1;

    }
}
