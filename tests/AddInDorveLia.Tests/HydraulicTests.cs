// AnlSglPipe and HydraulicStats in the 2013 part (its own Utls: ② pipe types, IDLVL0n/IDMIDSIZE0n, DorveLia_Pipe_Long).
using System;
using System.IO;
using System.Linq;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using DorveLia;
using Xunit;
using static BlockRefs;

public class HydraulicTests
{
    static string Open()
    {
        var path = ExampleDrawing.Load("002_AddInDorveLia/example/AddInDorveLia-example.txt");
        Ui.Reset(); Ui.Start();
        Host.NetLoad(typeof(Initializing).Assembly);
        return path;
    }

    [Fact]
    public void AnlSglPipeWritesTheDialogsFiguresToTheManholesAndThePipe()
    {
        Open();
        string[] seen = null;
        Ui.On<fHydSFormSgl>(f =>
        {
            string T(string name) => Ui.Find<System.Windows.Forms.Control>(f, name).Text;
            seen = new[] { T("lblMaxFillRate"), T("lblDesignFlow"), T("lblYXQ"), T("lblWarning") };
            Ui.Click(f, "btnGetMHBottom");          // raises the slope until the capacity carries the design flow
            seen = seen.Concat(new[] { T("lblYXQ"), T("lblWarning") }).ToArray();
            Ui.Click(f, "btnOK");
        });
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        Assert.Equal(0, Ui.Pending);
        // ②300 is not in fSetupSForm.PipeArr: fill 0.55 by size; capacity at 0.004 = 35.82 < 40 until the slope is 0.005066
        Assert.Equal(new[] { "0.55", "40.00", "35.82", "ManualTxt", "40.31", "" }, seen);
        var db = Host.Database;
        Assert.Equal(new[] { "10.00", "8.8", "②300", "9.100" }, new[] { "工程名字", "井底标高", "工号2", "进水管数量2" }.Select(t => Att(db, "6B1", t)));
        Assert.Equal(new[] { "9.80", "8.547", "②300", "8.847" }, new[] { "工程名字", "井底标高", "工号1", "进水管数量1" }.Select(t => Att(db, "6B2", t)));
        Assert.Equal(new[] { "②300", "0.00506", "15.00", "2", "40.00", "40.31", "1.01", "0.55" },
            new[] { "SEWERTYPE", "SEWERSLOPE", "SEWERGLMJ", "SEWERYXP", "SEWERDESIGNFLOW", "SEWERCAPACITY", "SEWERVELOCITY", "SEWERMAXFILL" }
                .Select(t => Att(db, "6A1", t)).Select(v => v.StartsWith("0.005") ? v.Substring(0, 7) : v));
    }

    [Fact]
    public void HydraulicStatsDrawsTheElevationTableAndTheSizeSummary()
    {
        var path = Open();
        Host.Feed("ALL", "0,-50");
        Host.Run("(HydraulicStats \"lspstr\")");
        Host.Save();
        var ms = (BlockTableRecord)Database.Load(path).CurrentSpaceId.GetObject(OpenMode.ForRead);
        var t = ms.Cast<ObjectId>().Select(id => id.GetObject(OpenMode.ForRead)).OfType<Table>().ToArray();
        Assert.Equal(2, t.Length);
        Assert.Equal((5, 28), (t[0].NumRows, t[0].NumColumns));
        Assert.Equal(new[] { "W3", "W2", "W1" }, new[] { 2, 3, 4 }.Select(r => t[0].Cells[r, 1].TextString));
        Assert.Equal(new[] { "②300", "4", "18.000", "取一侧管数", "0.125", "0.5" }, new[] { 2, 7, 9, 21, 26, 27 }.Select(c => t[0].Cells[3, c].TextString));
        Assert.Equal(new short[] { 60, 40, 40 }, new[] { 2, 3, 4 }.Select(r => t[0].Cells[r, 0].ContentColor.ColorIndex));
        Assert.Equal(new[] { "管径汇总", "DN300", "长度(m)", "数量(个)" }, new[] { (0, 0), (1, 2), (2, 0), (3, 0) }.Select(p => t[1].Cells[p.Item1, p.Item2].TextString));
        Assert.Equal(-95, t[1].Position.Y, 6);
    }
}
