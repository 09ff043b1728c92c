// AnlSglPipe and HydraulicStats (Hydraulic.cs, fHydSFormSgl) on the example drawing's hydraulics section.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using DorveLia;
using Xunit;
using static BlockRefs;

public class HydraulicTests
{
    /// <summary>
    /// Loads a copy of the example and returns its path, which Tables reads back after saving.
    /// </summary>
    internal static string Open(string example, string extra = "")
    {
        var path = ExampleDrawing.Load(example, extra);
        Ui.Reset(); Ui.Start();
        Host.NetLoad(typeof(Initializing).Assembly);
        return path;
    }
    internal static string T(Control f, string name) => Ui.Find<Control>(f, name).Text;
    /// <summary>
    /// Handles the single-pipe dialog when it opens.
    /// </summary>
    static void Sgl(Action<fHydSFormSgl> act) => Ui.On(act);

    [Fact]
    public void AnlSglPipeWritesTheDialogsFiguresToTheManholesAndThePipe()
    {
        Open("001_DorveLia/example/DorveLia-example.txt");
        string[] seen = null;
        Sgl(f =>
        {
            seen = new[] { T(f, "tbxYXP"), T(f, "lblDesignFlow"), T(f, "lblYXQ"), T(f, "tbxStartCoteT"), T(f, "tbxEndCoteT") };
            Ui.Click(f, "btnGetMHBottom");          // back-calculates the slope from the design flow
            Ui.Click(f, "btnOK");
        });
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        // Every queued handler was used, so no dialog or box was left unanswered.
        Assert.Equal(0, Ui.Pending);
        // average flow 2*6+3 = 15 -> peak factor 2.0 (between 10:2.1 and 20:1.9); design flow 15*2 + (9+1) = 40;
        // capacity of D300 at 0.004, fill 0.6, n 0.013 = 41.09 L/s; start invert 10.00-0.6-0.3 = 9.100
        Assert.Equal(new[] { "2", "40.00", "41.09", "9.100", "8.900" }, seen);
        var db = Host.Database;
        // Bottom 9.100 - 0.3 = 8.8.
        Assert.Equal(new[] { "10.00", "8.8", "D300", "9.100" }, new[] { "工程名字", "井底标高", "工号2", "进水管数量2" }.Select(t => Att(db, "6B1", t)));
        // The back-calculated end of 8.910 gives a slope of (9.100 - 8.910) / 50 = 0.0038, and a
        // bottom of 8.910 - 0.3 = 8.61.
        Assert.Equal(new[] { "9.80", "8.61", "D300", "8.910" }, new[] { "工程名字", "井底标高", "工号1", "进水管数量1" }.Select(t => Att(db, "6B2", t)));
        // At 0.0038 the capacity is 41.09 * sqrt(0.0038 / 0.004) = 40.05, and the velocity is
        // 0.928 * 0.975 = 0.90.
        Assert.Equal(new[] { "D300", "50", "0.0038", "15.00", "2", "30.00", "9", "40.00", "40.05", "0.90", "0.60" },
            new[] { "SEWERTYPE", "SEWERLENGTH", "SEWERSLOPE", "SEWERGLMJ", "SEWERYXP", "SEWERYXJ", "SEWERCDPDT", "SEWERDESIGNFLOW",
                    "SEWERCAPACITY", "SEWERVELOCITY", "SEWERMAXFILL" }.Select(t => Att(db, "6A1", t)));
    }

    // The pipe type that the dialog makes (none on the pipe, or a wrong one typed) and a manual peak factor (H and the
    // factor, typed) are texts that it reads back: D and the diameter, H and the factor; OK writes them.
    [Theory]
    [InlineData("D0", null, null, "SEWERTYPE", "D300")]
    [InlineData("D300", "tbxPip", "DN0", "SEWERTYPE", "D300")]
    [InlineData("D300", "tbxPip", "DN400", "SEWERTYPE", "D400")]
    [InlineData("D300", "tbxYXP", "H1.5", "SEWERYXP|SEWERYXJ", "H1.5|22.50")]   // 15 x 1.5
    public void AnlSglPipeWritesThePipeTypeAndFactorItReads(string onPipe, string field, string typed, string tags, string expected)
    {
        // Swaps 6A1's SEWERTYPE. Including SEWERLENGTH in the pattern keeps the replace to that
        // record.
        ExampleDrawing.Open(ExampleDrawing.Text("001_DorveLia/example/DorveLia-example.txt")
            .Replace("SEWERTYPE D300\n  ATT SEWERLENGTH 50", "SEWERTYPE " + onPipe + "\n  ATT SEWERLENGTH 50"));
        Ui.Reset(); Ui.Start(); Host.NetLoad(typeof(Initializing).Assembly);
        Sgl(f =>
        {
            // The value is typed rather than set, so the box's input events run.
            if (field != null) Ui.Type(Ui.Find<TextBox>(f, field), typed);
            Ui.Click(f, "btnOK");
        });
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        Assert.Equal(0, Ui.Pending);
        Assert.Equal(expected, string.Join("|", tags.Split('|').Select(t => Att(Host.Database, "6A1", t))));
    }

    // What stops the dialog's load (a rectangular pipe, whose size it reads as a diameter) is said, the way the dialog says errors.
    [Fact]
    public void AnlSglPipeSaysWhatStopsTheLoad()
    {
        ExampleDrawing.Open(ExampleDrawing.Text("001_DorveLia/example/DorveLia-example.txt").Replace("SEWERTYPE D300", "SEWERTYPE B600xH600"));
        Ui.Reset(); Ui.Start(); Host.NetLoad(typeof(Initializing).Assembly);
        // One handler serves both: the dialog is closed, and a box gets OK.
        Action<Form> close = f => { if (f is fHydSFormSgl) f.Close(); else Ui.Click(f, "OK"); };
        Ui.On(close); Ui.On(close);                 // the message box shown during the load, then the dialog
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        Assert.Equal(0, Ui.Pending);
        // Any box titled Error counts; its text is not fixed here.
        Assert.Contains(Ui.Seen, s => s.StartsWith("Error | "));
    }

    // The refresh picture opens the sewer settings and loads the dialog again; OK then writes as before.
    [Fact]
    public void AnlSglPipeRefreshOpensTheSettingsAndReloads()
    {
        Open("001_DorveLia/example/DorveLia-example.txt");
        Sgl(f =>
        {
            // The refresh picture has only a non-public click handler.
            DialogTests.Raise(Ui.Find<PictureBox>(f, "picHover2"), "OnClick", EventArgs.Empty);
            Ui.Click(f, "btnOK");
        });
        // The settings form it opens is accepted unchanged.
        Ui.On<fSetupSForm>(f => Ui.Click(f, "btn_OK"));
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        Assert.Equal(0, Ui.Pending);
        // Same design flow as without the refresh.
        Assert.Equal("40.00", Att(Host.Database, "6A1", "SEWERDESIGNFLOW"));
    }

    internal static Table[] Tables(string path)
    {
        // Saves first, then reads the file into a separate database, so the tables are checked as
        // written to disk.
        Host.Save();
        var db = Database.Load(path);
        var ms = (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead);
        return ms.Cast<ObjectId>().Select(id => id.GetObject(OpenMode.ForRead)).OfType<Table>().ToArray();
    }
    internal static string Cell(Table t, int r, int c) => t.Cells[r, c].TextString;

    [Fact]
    public void HydraulicStatsDrawsTheElevationTableAndTheSizeSummary()
    {
        var path = Open("001_DorveLia/example/DorveLia-example.txt");
        // Selects all pipes, with the table placed at 0,-50.
        Host.Feed("ALL", "0,-50");
        Host.Run("(HydraulicStats \"lspstr\")");
        var t = Tables(path);
        Assert.Equal(2, t.Length);
        // A title row, a header row and one row per pipe.
        Assert.Equal((5, 28), (t[0].NumRows, t[0].NumColumns));
        Assert.Equal("管线标高高程表", Cell(t[0], 0, 0));
        // pipes W3, W2, W1 (SortIdPipeSS: numbers descending); W2: 1+3 = 4, 3*6 = 18, 45.27 > 35.59, 0.5-0.375, 0.75-0.25
        Assert.Equal(new[] { "W3", "W2", "W1" }, new[] { 2, 3, 4 }.Select(r => Cell(t[0], r, 1)));
        Assert.Equal(new[] { "2", "W2", "D300", "40", "0.003", "4", "18.000", "取一侧管数", "0.375", "0.25", "0.125", "0.5" },
            new[] { 0, 1, 2, 3, 4, 7, 9, 21, 22, 23, 26, 27 }.Select(c => Cell(t[0], 3, c)));
        // Columns 22 and 23 stay empty when the manhole is missing.
        Assert.Equal(new[] { "", "" }, new[] { 22, 23 }.Select(c => Cell(t[0], 2, c)));   // W3 has no manhole at its lower end
        Assert.Equal(new short[] { 50, 40, 40 }, new[] { 2, 3, 4 }.Select(r => t[0].Cells[r, 5].ContentColor.ColorIndex));
        // summary: D300 50+40 = 90 m with 2 manholes, D400 30 m with 1; 10 below the 45 high table
        Assert.Equal("管径汇总", Cell(t[1], 0, 0));
        Assert.Equal(new[] { "长度(m)", "0", "90", "30", "数量(个)", "0", "2", "1" },
            new[] { 2, 3 }.SelectMany(r => new[] { 0, 1, 2, 3 }.Select(c => Cell(t[1], r, c))));
        Assert.Equal(-95, t[1].Position.Y, 6);
    }

    // A manhole counts under its largest pipe size, not under its formula text (nor "D400" above "D1000").
    [Fact]
    public void HydraulicStatsCountsAManholeUnderItsPipeSize()
    {
        var path = Open("001_DorveLia/example/DorveLia-example.txt");
        // Adds a formula attribute and a second 管径 of D1000 to each record that has 管径 D400.
        File.WriteAllText(path, File.ReadAllText(path).Replace("  ATT 管径 D400\n", "  ATT 管径 D400\n  ATT 公式 Q=qF\n  ATT 管径 D1000\n"));
        // Reopens from the edited file.
        Host.Reset(path); Ui.Reset(); Host.NetLoad(typeof(Initializing).Assembly);
        Host.Feed("ALL", "0,-50");
        Host.Run("(HydraulicStats \"lspstr\")");
        Assert.Equal(new[] { "2", "0", "1" }, new[] { 2, 3, 9 }.Select(c => Cell(Tables(path)[1], 3, c)));
    }

    // The selection prompt's keyword Setup opens the sewer settings, then the prompt asks again.
    [Fact]
    public void HydraulicStatsSetupOpensTheSewerSettings()
    {
        Open("001_DorveLia/example/DorveLia-example.txt");
        Ui.On<fSetupSForm>(f => f.Close());
        // Setup first, then cancel at the prompt it asks again.
        Host.Feed("Setup", "*Cancel*");
        Host.Run("(HydraulicStats \"lspstr\")");
        Assert.Equal(0, Ui.Pending);
        // Both answers were taken.
        Assert.Null(Host.ReadInputLine());
    }

    // The mistakes the code checks for, said the way the code says them.
    [Theory]
    [InlineData("(AnlSglPipe \"lspstr\" \"6C1\")", "提示 | 未找到管道长度。")]
    [InlineData("(AnlSglPipe \"lspstr\" \"6C2\")", "提示 | 未找到管道。")]
    [InlineData("(AnlSglPipe \"lspstr\" \"6A2\")", "提示 | 选择集存在多个窖体块，请重新选择。\n窨体块在选择框左侧，请重新选择。\n")]
    [InlineData("(HydraulicStats \"lspstr\")", "提示 | 本地不存在下列块：\n管道圈管点\n", "提示 | 模块二中有【检查规范化多段线】子程序，请先执行【检查规范化多段线】。")]
    public void MistakesGetTheirMessages(string call, params string[] messages)
    {
        // Three extra inserts that the mistakes below rest on.
        var path = Open("001_DorveLia/example/DorveLia-example.txt",
            "INSERT 6C1 CrtE p排管 200,0\nINSERT 6C2 Rain-Head p排管 300,0\nINSERT 6C3 Rain-Head 检查井 90.005,500\n");
        if (call.Contains("Stats"))
        {
            // Removing the 管道圈管点 definition makes HydraulicStats report it missing.
            File.WriteAllText(path, File.ReadAllText(path).Replace("BLOCK 管道圈管点 0,0\nENDBLOCK\n", ""));
            Host.Reset(path); Ui.Reset(); Host.NetLoad(typeof(Initializing).Assembly);
        }
        // One OK for each expected box.
        foreach (var _ in messages) Ui.OnMessageBox("OK");
        Host.Run(call);
        // The boxes must come in this order, with no others.
        Assert.Equal(messages, Ui.Seen);
    }

    // A pipe end without a manhole gets a 窨井 on 悬浮平面 carrying GlobalVar.MhTagLst's first values.
    [Fact]
    public void AnlSglPipeInsertsAManholeWhereThereIsNone()
    {
        Open("001_DorveLia/example/DorveLia-example.txt");
        Sgl(f => f.Close());
        Host.Run("(AnlSglPipe \"lspstr\" \"6A3\")");
        var ms = (BlockTableRecord)Host.Database.CurrentSpaceId.GetObject(OpenMode.ForRead);
        var mh = ms.Cast<ObjectId>().Select(id => id.GetObject(OpenMode.ForRead)).OfType<BlockReference>().Single(b => b.Name == "窨井");
        // Rounded to 6 places to absorb floating-point error.
        Assert.Equal((90, 470, "悬浮平面"), (Math.Round(mh.Position.X, 6), Math.Round(mh.Position.Y, 6), mh.Layer));
        Assert.Equal("道路横坡|0", Att(Host.Database, mh.Handle.ToString(), "SUPPLY_FACILITY_IDENTIFIER") + "|" + Att(Host.Database, mh.Handle.ToString(), "SUPPLY_INVERTED_LEVEL"));
        Assert.Equal(0, Ui.Pending);
    }

    // CalcPeakFactor: 2.5 up to 5 L/s, linear between the steps, 1.44 above 5000; shown when the average flow changes.
    [Theory]
    [InlineData("3", 2.5)]
    [InlineData("5", 2.5)]
    [InlineData("5000", 1.44)]
    [InlineData("8000", 1.44)]
    public void PeakFactorInterpolatesTheFlowSteps(string avgFlow, double factor)
    {
        // 5 and 5000 are the ends of the steps: 2.5 holds up to 5, and 1.44 holds from 5000 on.
        Open("001_DorveLia/example/DorveLia-example.txt");
        string shown = null;
        Sgl(f =>
        {
            Ui.Find<TextBox>(f, "tbxXBHL").Text = "1";
            Ui.Find<TextBox>(f, "tbxXBH").Text = (double.Parse(avgFlow) - 3).ToString();   // + upstream 3 = average flow
            shown = T(f, "tbxYXP") + "|" + T(f, "lblJKGC");
            f.Close();
        });
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        var p = shown.Split('|');
        // lblJKGC shows the average flow.
        Assert.Equal(double.Parse(avgFlow), double.Parse(p[1]));
        Assert.Equal(factor, double.Parse(p[0]), 9);
    }

    // The dialog's warnings (cover 0.6..6 m at both ends, backflow, capacity, velocity, minimum slope); OK then only shows them.
    [Theory]
    [InlineData("tbxStartCoteM", "9.5", "-->高出检查井小于0.6")]
    [InlineData("tbxStartCoteM", "16", "-->高出井室大于6")]
    [InlineData("tbxEndCoteM", "9.2", "-->下游高出检查井小于0.6")]
    [InlineData("tbxEndCoteM", "15.5", "-->下游高出井室大于6")]
    [InlineData("tbxEndCoteT", "9.2", "-->倒流管道v0.1.8-开发版")]
    [InlineData("tbxCDPDT", "20", "ManualTxt")]
    [InlineData("numSlope", "-0.08", "管道流速超过最大允许流速-->4(开发版)--v0.1.9")]
    [InlineData("numSlope", "-0.0032", "管径小于设计坡度")]
    public void DialogWarningsBlockOk(string field, string value, string warning)
    {
        Open("001_DorveLia/example/DorveLia-example.txt");
        string before = null, after = null;
        Sgl(f =>
        {
            before = T(f, "lblWarning");
            var c = Ui.Find<Control>(f, field);
            // A NumericUpDown takes its Value; the other controls take text.
            if (c is NumericUpDown n) n.Value = decimal.Parse(value); else c.Text = value;
            after = T(f, "lblWarning");
            f.BeginInvoke((Action)(() => { Ui.Click(f, "btnOK"); f.Close(); }));   // its message box comes after this step
        });
        Ui.OnMessageBox("OK");
        Host.Run("(AnlSglPipe \"lspstr\" \"6A1\")");
        // The example as loaded shows no warning.
        Assert.Equal("", before);
        Assert.Contains(warning, after);
        // OK shows the warning in an Error box instead of writing.
        Assert.Equal("Error | " + after, Ui.Seen.Last());
        Assert.Equal("0.004", Att(Host.Database, "6A1", "SEWERSLOPE"));   // nothing written
    }
}
