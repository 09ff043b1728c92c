// The sewer parameter dialog (002's own fSetupSForm) typed as a LISP function in the host, and 002's own Utls rules.
using System.Windows.Forms;
using AcadStandIn;
using DorveLia;
using Xunit;

public class DialogTests : SavedParameters
{
    [Fact]
    public void InitPara4SewerAnlReturnsWhatTheDialogSet()
    {
        Host.Reset(); Ui.Reset(); Ui.Start(); Host.NetLoad(typeof(Initializing).Assembly);
        string v = null, q = null, marked = null, reset = null;
        Ui.On<fSetupSForm>(f =>
        {
            var g = Ui.Find<DataGridView>(f, "DGV");
            Ui.Click(f, "buttonDefault");                        // Default, confirmed
            reset = Ui.Find<TextBox>(f, "txbMaxH").Text + " " + g[2, 1].Value;
            Ui.Find<TextBox>(f, "txbMinH").Text = "0.7";
            Ui.Find<TextBox>(f, "txbMaxH").Text = "5";
            Ui.Find<TextBox>(f, "txbMaxV").Text = "1.2";          // the faster rows are marked
            marked = g.Rows[11].ErrorText;
            Ui.Find<TextBox>(f, "txbMaxV").Text = "3";
            Ui.Find<TextBox>(f, "txbManningCoef").Text = "0.013";
            Ui.Type(g, 3, 1, "0");                                 // refused with the form's message
            Ui.Type(g, 3, 1, "0.6");
            Ui.Type(g, 2, 1, "0.004");
            v = (string)g[4, 1].Value; q = (string)g[5, 1].Value;
            g[0, 0].Value = false;
            Ui.Click(f, "OK_button");
        });
        Ui.OnMessageBox("OK"); Ui.OnMessageBox();
        string r = Host.Run("(InitPara4SewerAnl \"lspstr\")");
        Assert.Equal("0.80 0.0033", reset);
        Assert.Equal("Exceed the max velocity!", marked);
        Assert.Equal("Data Error | Value 0.00 inappropriate!", Ui.Seen[2]);
        Assert.Equal(("0.93", "41.09"), (v, q));
        Assert.StartsWith("((0.7 5.0 3.0 0.013) (\"D300\" 0.004 0.6) (\"D400\" 0.0025 0.7)", r);
        Assert.Equal(12, fSetupSForm.SizeLst.Count);
        Assert.Equal(3.0, Hydraulic.MaxV);
    }

    [Theory]
    [InlineData("12m", "12")]       // not a digit or point: dropped
    [InlineData(".5.5", ".55")]     // a leading point stays, the others go
    [InlineData("12.5.0m", "12.50")]  // The first point stays, the others and the unit go
    [InlineData(".", ".0")]
    [InlineData("abc", "0")]
    public void Str2NumKeepsTheNumber(string input, string expected) => Assert.Equal(expected, Utls.Str2Num(input));
}
