using System.Drawing;
using System.Windows.Forms;

namespace DorveLia
{
    /// <summary>
    /// 启动闪屏: shows the product while the plug-in loads
    /// </summary>
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            this.ClientSize = new Size(400, 160);
            this.BackColor = Color.White;
            Label lblTitle = new Label();
            lblTitle.Text = "DorveLia";
            lblTitle.Font = new Font(FontFamily.GenericSansSerif, 24F, FontStyle.Bold);
            lblTitle.Dock = DockStyle.Fill;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            Label lblInfo = new Label();
            // Read once at construction; later changes are not shown.
            lblInfo.Text = Initializing.Announcement;
            lblInfo.Dock = DockStyle.Bottom;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(lblTitle);
            // Added after the Fill label, so it is docked first and keeps the bottom strip.
            // Swapping the two Add calls lets the title cover it.
            this.Controls.Add(lblInfo);
        }
    }
}
