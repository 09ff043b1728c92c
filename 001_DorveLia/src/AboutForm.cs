/*
 * Shows a fixed tool-window about dialog with product text, links and an update check. Loading the
 * form starts an asynchronous download of a text file and fills versionLabel from a current-user
 * registry value. When the download finishes, the downloaded text goes into descriptionLabel and
 * is compared with versionLabel's text. A mismatch reveals the new-version icon and recolours the
 * text, and clicking the icon or a link opens a page through the shell.
 */
using System;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;


namespace DorveLia
{
public class AboutForm : Form
{

// Buttons
private System.Windows.Forms.Button cancelButton;

private System.ComponentModel.IContainer components;

private System.Windows.Forms.PictureBox logoPictureBox;
private System.Windows.Forms.Label productLabel;
private System.Windows.Forms.Label versionLabel;
private System.Windows.Forms.Label copyrightLabel;
private System.Windows.Forms.Label descriptionLabel;
private System.Windows.Forms.Panel vNumPanel;
private System.Windows.Forms.Panel linksPanel;
private System.Windows.Forms.LinkLabel siteLink;
private System.Windows.Forms.Label autocadVers;
private System.Windows.Forms.Label siteLabel;
private System.Windows.Forms.LinkLabel reaperscriptLink;
private System.Windows.Forms.Label raperscriptLabel;
private System.Windows.Forms.Label mainnetLabel;
private System.Windows.Forms.PictureBox pictureBox;
/// <summary>
/// Shared by the new-version icon and the OK button, and owned by components, so Dispose releases
/// it.
/// </summary>
private System.Windows.Forms.ToolTip newVersionTooltip;

public AboutForm()
{
InitializeComponent();
}

protected override void Dispose( bool disposing )
{
if( disposing )
{
if (components != null)
{
components.Dispose();
}
}
base.Dispose( disposing );
}

private void InitializeComponent()
{
this.components = new System.ComponentModel.Container();
productLabel = new System.Windows.Forms.Label();
versionLabel = new System.Windows.Forms.Label();
copyrightLabel = new System.Windows.Forms.Label();
descriptionLabel = new System.Windows.Forms.Label();
vNumPanel = new System.Windows.Forms.Panel();
pictureBox = new System.Windows.Forms.PictureBox();
linksPanel = new System.Windows.Forms.Panel();
reaperscriptLink = new System.Windows.Forms.LinkLabel();
siteLink = new System.Windows.Forms.LinkLabel();
raperscriptLabel = new System.Windows.Forms.Label();
autocadVers = new System.Windows.Forms.Label();
mainnetLabel = new System.Windows.Forms.Label();
siteLabel = new System.Windows.Forms.Label();
newVersionTooltip = new System.Windows.Forms.ToolTip(components);
cancelButton = new System.Windows.Forms.Button();
logoPictureBox = new System.Windows.Forms.PictureBox();
vNumPanel.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
linksPanel.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(logoPictureBox)).BeginInit();
this.SuspendLayout();
// 
// productLabel
// 
productLabel.AutoSize = true;
productLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
productLabel.Location = new System.Drawing.Point(5, 5);
productLabel.Name = "productLabel";
productLabel.Size = new System.Drawing.Size(104, 13);
productLabel.TabIndex = 1;
productLabel.Text = "DorveLia 2010 for";
// 
// versionLabel
// 
versionLabel.AutoSize = true;
versionLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
versionLabel.ForeColor = System.Drawing.Color.Khaki;
versionLabel.Location = new System.Drawing.Point(120, 5);
versionLabel.Name = "versionLabel";
versionLabel.Size = new System.Drawing.Size(16, 13);
versionLabel.TabIndex = 1;
versionLabel.Text = "ver";
// 
// copyrightLabel
// 
copyrightLabel.AutoSize = true;
copyrightLabel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
copyrightLabel.Location = new System.Drawing.Point(5, 28);
copyrightLabel.Name = "copyrightLabel";
copyrightLabel.Size = new System.Drawing.Size(99, 13);
copyrightLabel.TabIndex = 1;
copyrightLabel.Text = "for metric AutoCAD";
// 
// descriptionLabel
// 
descriptionLabel.AutoSize = true;
descriptionLabel.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
descriptionLabel.ForeColor = System.Drawing.Color.Khaki;
descriptionLabel.Location = new System.Drawing.Point(120, 25);
descriptionLabel.Name = "descriptionLabel";
descriptionLabel.Size = new System.Drawing.Size(49, 17);
descriptionLabel.TabIndex = 1;
descriptionLabel.Text = "new";
// 
// vNumPanel
// 
vNumPanel.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
vNumPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
vNumPanel.Controls.Add(pictureBox);
vNumPanel.Controls.Add(productLabel);
vNumPanel.Controls.Add(descriptionLabel);
vNumPanel.Controls.Add(copyrightLabel);
vNumPanel.Controls.Add(versionLabel);
vNumPanel.Location = new System.Drawing.Point(143, 12);
vNumPanel.Name = "vNumPanel";
vNumPanel.Size = new System.Drawing.Size(247, 50);
vNumPanel.TabIndex = 2;
// 
// pictureBox
// 
pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
pictureBox.Image = (Image)Properties.Resources.NewVersion;
pictureBox.Location = new System.Drawing.Point(174, 20);
pictureBox.Name = "pictureBox";
pictureBox.Size = new System.Drawing.Size(25, 25);
pictureBox.TabIndex = 2;
pictureBox.TabStop = false;
newVersionTooltip.SetToolTip(this.pictureBox, "There is a New Version of this Zaltario. Please click and download. See [Updates] page for more info.");
pictureBox.Visible = false;
pictureBox.Click += new EventHandler(NewVersion_Click);
//
// reaperscriptLink
//
reaperscriptLink.AutoSize = true;
reaperscriptLink.LinkColor = System.Drawing.SystemColors.Highlight;
reaperscriptLink.Location = new System.Drawing.Point(71, 45);
reaperscriptLink.Name = "reaperscriptLink";
reaperscriptLink.Size = new System.Drawing.Size(170, 13);
reaperscriptLink.TabIndex = 2;
reaperscriptLink.TabStop = true;
reaperscriptLink.Text = "https://www.screen-vendor.example";
reaperscriptLink.LinkClicked += new LinkLabelLinkClickedEventHandler(reaper_LinkClicked);
//
// siteLink
//
siteLink.AutoSize = true;
siteLink.LinkColor = System.Drawing.SystemColors.Highlight;
siteLink.Location = new System.Drawing.Point(71, 25);
siteLink.Name = "siteLink";
siteLink.Size = new System.Drawing.Size(148, 13);
siteLink.TabIndex = 2;
siteLink.TabStop = true;
siteLink.Text = "https://www.cad-vendor.example";
siteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(dortaria_LinkClicked);
//
// raperscriptLabel
//
raperscriptLabel.AutoSize = true;
raperscriptLabel.Location = new System.Drawing.Point(5, 45);
raperscriptLabel.Name = "raperscriptLabel";
raperscriptLabel.Size = new System.Drawing.Size(60, 13);
raperscriptLabel.TabIndex = 1;
raperscriptLabel.Text = "Online:";
//
// autocadVers
//
autocadVers.AutoSize = true;
autocadVers.Location = new System.Drawing.Point(5, 25);
autocadVers.Name = "autocadVers";
autocadVers.Size = new System.Drawing.Size(52, 13);
autocadVers.TabIndex = 1;
autocadVers.Text = "2010...";
//
// mainnetLabel
//
mainnetLabel.AutoSize = true;
mainnetLabel.ForeColor = System.Drawing.Color.SandyBrown;
mainnetLabel.Location = new System.Drawing.Point(71, 5);
mainnetLabel.Name = "mainnetLabel";
mainnetLabel.Size = new System.Drawing.Size(108, 13);
mainnetLabel.TabIndex = 0;
mainnetLabel.Text = "for metric target";
//
// siteLabel
//
siteLabel.AutoSize = true;
siteLabel.Location = new System.Drawing.Point(5, 5);
siteLabel.Name = "siteLabel";
siteLabel.Size = new System.Drawing.Size(37, 13);
siteLabel.TabIndex = 0;
siteLabel.Text = "ON";
//
// cancelButton
//
cancelButton.BackColor = System.Drawing.Color.NavajoWhite;
cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
cancelButton.Image = (Image)Properties.Resources.Ok;
cancelButton.Location = new System.Drawing.Point(365, 144);
cancelButton.Name = "cancelButton";
cancelButton.Size = new System.Drawing.Size(25, 23);
cancelButton.TabIndex = 4;
cancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
newVersionTooltip.SetToolTip(cancelButton, "OK");
cancelButton.UseVisualStyleBackColor = false;
//
// logoPictureBox
//
logoPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
logoPictureBox.ErrorImage = (Image)null;
logoPictureBox.Image = (Image)Properties.Resources.Logo;
logoPictureBox.InitialImage = (Image)null;
logoPictureBox.Location = new System.Drawing.Point(12, 12);
logoPictureBox.Name = "logoPictureBox";
logoPictureBox.Size = new System.Drawing.Size(125, 125);
logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
logoPictureBox.TabIndex = 0;
logoPictureBox.TabStop = false;
//
// linksPanel
//
linksPanel.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
linksPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
linksPanel.Controls.Add(reaperscriptLink);
linksPanel.Controls.Add(siteLink);
linksPanel.Controls.Add(raperscriptLabel);
linksPanel.Controls.Add(autocadVers);
linksPanel.Controls.Add(mainnetLabel);
linksPanel.Controls.Add(siteLabel);
linksPanel.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
linksPanel.Location = new System.Drawing.Point(143, 68);
linksPanel.Name = "linksPanel";
linksPanel.Size = new System.Drawing.Size(247, 70);
linksPanel.TabIndex = 3;
// 
// AboutForm
//
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
this.ClientSize = new System.Drawing.Size(399, 176);
this.Controls.Add(cancelButton);
this.Controls.Add(linksPanel);
this.Controls.Add(vNumPanel);
this.Controls.Add(logoPictureBox);
this.ForeColor = System.Drawing.SystemColors.Info;
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
this.Name = "AboutForm";
this.Text = "About DorveLia";
this.Load += new EventHandler(OnLoad);
vNumPanel.ResumeLayout(false);
vNumPanel.PerformLayout();
((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
linksPanel.ResumeLayout(false);
linksPanel.PerformLayout();
((System.ComponentModel.ISupportInitialize)(logoPictureBox)).EndInit();
this.ResumeLayout(false);
}

void OnLoad(object sender, EventArgs e)
{
WebClient client = new WebClient();
client.OpenReadAsync(new Uri("http://downloads.screen-vendor.example/Releases/DorveLia-AC2010-Latest-Version.txt"));
client.OpenReadCompleted += new OpenReadCompletedEventHandler(wc_DownloadCompleted);
RegistryKey root = Registry.CurrentUser.OpenSubKey(@"Software\ZaltaRio\Online");
if( root != null )
{
// Without the registry key, versionLabel keeps "ver", so any successful download counts as a newer
// version.
versionLabel.Text = (string)root.GetValue(@"Latest_AC2010_DorveLia");
root.Close();
}
}

/// <summary>
/// The WebClient is disposed first, since the form keeps no other reference to it.
/// </summary>
void wc_DownloadCompleted(object sender, OpenReadCompletedEventArgs e)
{
((WebClient)sender).Dispose();
if( e.Error == null )
{
StreamReader reader = new StreamReader(e.Result);
string s = reader.ReadToEnd();
reader.Close();
descriptionLabel.Text = s;
// Equality is exact, so a downloaded "2.1\n" against a stored "2.1" still shows the icon.
if (descriptionLabel.Text != versionLabel.Text)
{
pictureBox.Visible = true;
descriptionLabel.ForeColor = System.Drawing.Color.Coral;
}
}
else
{
// On a failed download the icon stays hidden and the colour stays Khaki.
descriptionLabel.Text = "ver";
}
}
void DownloadButton_Click(object sender, EventArgs e)
{
this.Close();
}

/// <summary>
/// The empty catch means a failed Process.Start leaves the dialog open without any message.
/// </summary>
void dortaria_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
try
{
System.Diagnostics.Process.Start(siteLink.Text);
}
catch
{
}
}

void reaper_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
try
{
System.Diagnostics.Process.Start("https://www.screen-vendor.example/");
}
catch
{
}
}

void NewVersion_Click(object sender, EventArgs e)
{
try
{
System.Diagnostics.Process.Start("http://www.screen-vendor.example/DorveLia-AC2010.html");
}
catch
{
}
}

}


}
