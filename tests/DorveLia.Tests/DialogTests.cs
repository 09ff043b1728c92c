// The hydraulic parameter dialogs, typed as LISP functions in the host, driven through the open form.
using System;
using System.Reflection;
using System.Windows.Forms;
using AcadStandIn;
using DorveLia;
using Xunit;

public class DialogTests : SavedParameters
{
    /// <summary>
    /// Gives a fresh host and form queue, then loads the plug-in so its LISP functions exist.
    /// </summary>
    static void Load() { Host.Reset(); Ui.Reset(); Ui.Start(); Host.NetLoad(typeof(Initializing).Assembly); }
    /// <summary>
    /// Calls a non-public On... handler by reflection, for controls that have no click helper. A
    /// wrong name gives a null method, and the call then fails.
    /// </summary>
    internal static void Raise(Control c, string handler, EventArgs e) => c.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });

    [Fact]
    public void InitPara4SewerAnlReturnsWhatTheDialogSet()
    {
        Load();
        string v = null, q = null, marked = null, reset = null;
        // Runs when the dialog opens, before the LISP call returns.
        Ui.On<fSetupSForm>(f =>
        {
            var g = Ui.Find<DataGridView>(f, "dgv_PipeSize");
            Ui.Click(f, "bt_Reset");                             // Default, confirmed
            // Reset brings back the defaults: a max fill of 10 and a slope of 0.0033 in cell 2,1.
            reset = Ui.Find<TextBox>(f, "txt_maxFill").Text + " " + g[2, 1].Value;
            Ui.Find<TextBox>(f, "txt_maxSpeed").Text = "0.7";   // MinH
            Ui.Find<TextBox>(f, "txt_maxFill").Text = "5";      // MaxH
            Ui.Find<TextBox>(f, "txt_maxH").Text = "1.2";       // MaxV: the faster rows are marked
            // Row 11 is faster than 1.2, so its ErrorText is set.
            marked = g.Rows[11].ErrorText;
            Ui.Find<TextBox>(f, "txt_maxH").Text = "3";
            // Zero is refused with a message box, the third one seen.
            Ui.Type(g, 2, 1, "0");                               // refused with the form's message
            Ui.Type(g, 2, 1, "0.004");
            // At 0.004 the D300 row shows 0.928 and 41.089, the same capacity that HydraulicTests
            // reads as 41.09.
            v = (string)g[4, 1].Value; q = (string)g[5, 1].Value;
            // Unticking the first row leaves it out of the returned list, which then starts at
            // D300. SizeLst still holds all 12 rows.
            g[0, 0].Value = false;
            Ui.Click(f, "btn_OK");
        });
        // The first box is answered OK and the next with the default.
        Ui.OnMessageBox("OK"); Ui.OnMessageBox();
        string r = Host.Run("(InitPara4SewerAnl \"lspstr\")");
        Assert.Equal("10 0.0033", reset);
        Assert.Equal("exceeds limit", marked);
        Assert.Contains("Value cannot be zero.", Ui.Seen[2]);
        Assert.Equal(("0.928", "41.089"), (v, q));
        Assert.StartsWith("((0.7 5.0 3.0 0.013) (\"D300\" 0.004 0.6) (\"D400\" 0.0025 0.7)", r);
        Assert.Equal(12, fSetupSForm.SizeLst.Count);
        // MinH is a static value that OK writes.
        Assert.Equal(0.7, Hydraulic.MinH);
    }

    [Fact]
    public void CallMulAnlFormReturnsTheChoicesOrTheCancel()
    {
        Load();
        // Cancel still returns the current settings.
        Ui.On<fHydSFormMul>(f => Ui.Click(f, "bCancel"));
        string cancelled = Host.Run("(CallMulAnlForm \"lspstr\")");
        Ui.On<fHydSFormMul>(f =>
        {
            Raise(Ui.Find<PictureBox>(f, "pbHydroSet"), "OnClick", EventArgs.Empty);   // reloads the sewer settings
            Ui.Find<RadioButton>(f, "rDriven").Checked = true;
            Ui.Find<ComboBox>(f, "cbSize").Text = "500";
            Ui.Find<CheckBox>(f, "rDeScote").Checked = false;
            Ui.Find<CheckBox>(f, "cbColor").Checked = true;
            Ui.Find<TextBox>(f, "tbDiff").Text = "0.5";
            // 0.5 is refused with the invalid-input message, the fourth box.
            Ui.Click(f, "bOK");                                  // refused
            Ui.Find<TextBox>(f, "tbDiff").Text = "1.2";
            Ui.Click(f, "bOK");
        });
        Ui.On<fSetupSForm>(f => Ui.Click(f, "btn_OK"));
        Ui.OnMessageBox();
        string r = Host.Run("(CallMulAnlForm \"lspstr\")");
        // The sixth element is 1 after Cancel and 0 after OK.
        Assert.Matches(@"^\(\d+ \d+ \d+ [01] [01] 1 [\d.]+\)$", cancelled);
        Assert.Equal($"(2 500 {Hydraulic.SwitchSize} 0 1 0 1.2)", r);
        // The settings reload stored HYDA_ALGR as a list of lists.
        Assert.StartsWith("((", Host.Format(Host.GetLispSymbol("HYDA_ALGR")));
        Assert.Equal(DorveLia.Properties.Resources.mdInvalidInputTitle + " | " + DorveLia.Properties.Resources.mdErrInvalidInput, Ui.Seen[3]);
    }

    [Fact]
    public void RainMulAnlFormReturnsTheChoicesOrTheCancel()
    {
        Load();
        // Closing the window is treated like a cancel.
        Ui.On<fHydFmMul>(f => f.Close());
        string closed = Host.Run("(RainMulAnlForm \"lspstr\")");
        Ui.On<fHydFmMul>(f =>
        {
            Ui.Find<RadioButton>(f, "rbManningGnck").Checked = true;
            Ui.Find<ComboBox>(f, "cbSortIntoFi").Text = "600";
            Ui.Find<ComboBox>(f, "cbSortIntoDn").Text = "1500";
            Ui.Find<CheckBox>(f, "chDsgCote").Checked = true;
            Ui.Find<CheckBox>(f, "chColorPipes").Checked = false;
            // A non-number is refused, which shows the third box.
            Ui.Find<TextBox>(f, "tbSortByPercent").Text = "x";
            Ui.Click(f, "btnOk");                                // refused
            Ui.Find<TextBox>(f, "tbSortByPercent").Text = "1.1";
            Ui.Click(f, "btnOk");
        });
        Ui.OnMessageBox();
        string r = Host.Run("(RainMulAnlForm \"lspstr\")");
        Assert.Matches(@"^\(\d+ \d+ \d+ [01] [01] 1 [\d.]+\)$", closed);
        Assert.Equal("(2 600 1500 1 0 0 1.1)", r);
        Assert.Equal(DorveLia.Properties.Resources.ErrorWithSortByPercent + " | " + DorveLia.Properties.Resources.ErrorMsg, Ui.Seen[2]);
    }

    [Fact]
    public void InitPara4StormAnlStoresWhatTheDialogShows()
    {
        Load();
        bool stayed = false;
        Ui.On<fSetupFm>(f =>
        {
            Ui.Find<TextBox>(f, "txtA").Text = "12000";
            Ui.Find<TextBox>(f, "txtN").Text = "0.8";
            Ui.Find<TextBox>(f, "txtT1").Text = "5a";         // marked, Apply keeps the form open
            Ui.Click(f, "btnApply");
            // Read before the valid Apply closes the form.
            stayed = f.Visible;
            Ui.Find<TextBox>(f, "txtT1").Text = "5";
            Ui.Find<TextBox>(f, "txtMaxDepthVol").Text = "6.5";
            Ui.Click(f, "btnApply");
        });
        // Read before the run; the dialog must leave C and paraC as they were.
        double c = Hydraulic.WeatherPara.C, paraC = Hydraulic.paraC;
        // The function returns nil; its values go to Hydraulic's static fields.
        Assert.Equal("nil", Host.Run("(InitPara4StormAnl \"lspstr\")"));
        Assert.True(stayed);
        Assert.Equal((12000, 0.8, 5.0, 6.5), (Hydraulic.WeatherPara.A, Hydraulic.WeatherPara.n, Hydraulic.StormT1, Hydraulic.MaxVstorm));
        Assert.Equal((c, paraC), (Hydraulic.WeatherPara.C, Hydraulic.paraC));
    }

    /// <summary>
    /// Only digits, one point and one leading minus are kept. A trailing point gets a 0, and no
    /// digits give "0" after any minus.
    /// </summary>
    [Theory]
    [InlineData("12.5m", "12.5")]   // not a digit, point or minus: dropped
    [InlineData("1.2.3", "1.23")]   // a second point: dropped
    [InlineData("5.", "5.0")]
    [InlineData("-3-4", "-34")]     // a minus after the first: dropped
    [InlineData("3-4", "34")]       // a minus not in front: dropped
    [InlineData("abc", "0")]
    [InlineData("-", "-0")]
    public void Str2NumKeepsTheNumber(string input, string expected) => Assert.Equal(expected, Utls.Str2Num(input));
}
