using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using DorveLia;
using Xunit;
using static BlockRefs;

// The planning commands nRAIHOGA, nUPD, nCP, nDMB of DorveLia (001) on the example drawing's planning section
// (pipes 301 = (0,0)-(70,0)-(110,30), 302 = (30,-30)-(30,50), 303 = (110,30)-(150,30); band blocks HC_B 311-315 at the ends).
public class PlanningTests
{
    /// <summary>
    /// Read anew each time, so edits and appended records do not carry over between tests.
    /// </summary>
    static string Example() => ExampleDrawing.Text("001_DorveLia/example/DorveLia-example.txt");
    /// <summary>
    /// With netload false only the drawing is opened: no plug-in, no elevation difference and no
    /// queued boxes.
    /// </summary>
    static void Open(string drawing, bool netload = true)
    {
        ExampleDrawing.Open(drawing);
        if (!netload) return;
        Host.NetLoad(typeof(Planning).Assembly);
        // Sets the elevation difference the way a user would.
        Host.Run("(setq RAIHOGADataElevDif 0.3)");
        Ui.Reset(); Ui.Start();
        for (int i = 0; i < 6; i++) Ui.OnMessageBox("OK");   // a person closes what shows; Ui.Seen tells what did
    }
    // Types a command and its answers; returns what it printed.
    static string Run(string command, params string[] answers)
    {
        var sw = new StringWriter();
        Host.Out = sw;
        // Output goes back to the console even when the command throws.
        try { Host.Feed(answers); Host.Run(command); } finally { Host.Out = Console.Out; }
        return sw.ToString();
    }
    /// <summary>
    /// The values come in the block's attribute order.
    /// </summary>
    static List<string> Atts(BlockReference b) =>
        b.AttributeCollection.Cast<ObjectId>().Select(id => ((AttributeReference)id.GetObject(OpenMode.ForRead)).TextString).ToList();

    [Fact]
    public void NRaihogaPlacesManholesAtTheCrossingTheVertexAndEveryDelta()
    {
        Open(Example());
        // Read before the command, which must leave the view where it was.
        Point2d center = Host.ActiveDocument.Editor.GetCurrentView().CenterPoint;
        Run("nRAIHOGA", "301 302 303", "20");
        Assert.Empty(Ui.Seen);
        Assert.Equal(11, Blocks("HC_A").Count());
        Assert.Equal("HC-9999", Att(At("HC_A", 30, 0), "SUPPLY_FACILITY_IDENTIFIER"));
        Assert.Equal("HC-9999", Att(At("HC_A", 70, 0), "SUPPLY_FACILITY_IDENTIFIER"));
        // 20 along 301 from band 311 (HC-1, chainage 100, grade 6.00, level 3.00) to 312 (grade 5.28, level 2.40, 120 on):
        // grade 6.00 - 0.72 * 20 / 120 = 5.88, level 3.00 - 0.60 * 20 / 120 = 2.90, bottom 2.90 - 0.3
        Assert.Equal(new[] { "HC-2", "120.00", "5.88", "2.60", "D300", "D300", "2.90", "2.90" }, Atts(At("HC_A", 20, 0)).Take(8));
        Assert.Equal("HC-6", Att(At("HC_A", 94, 18), "SUPPLY_FACILITY_IDENTIFIER"));
        Assert.Equal(new[] { "HC-7", "220.00" }, Atts(At("HC_B", 110, 30)).Take(2));
        // 303 goes on from 312 (HC-7, 220): 20 on, 5.28 - 0.28 / 2 = 5.14, 2.35 - 0.20 / 2 = 2.25
        Assert.Equal(new[] { "HC-8", "240.00", "5.14", "1.95", "D400", "D400", "2.25", "2.25" }, Atts(At("HC_A", 130, 30)).Take(8));
        // 40 along 302 from its start at 30,-30.
        Assert.Equal(new[] { "T2-3", "40.00", "6.20", "3.00", "D400" }, Atts(At("HC_A", 30, 10)).Take(5));
        Assert.Equal(new[] { "T2-5", "80.00" }, Atts(At("HC_B", 30, 50)).Take(2));
        Assert.True(center.GetDistanceTo(Host.ActiveDocument.Editor.GetCurrentView().CenterPoint) < 1e-9);
    }

    // Drawings that stopped nRAIHOGA: no elevation-difference symbol (0.3 then); the last two band blocks of 303
    // at one point; a line on the pipe layer and a polyline crossing 302 on another layer (the filter takes both type and layer).
    [Theory]
    [InlineData("", false)]
    [InlineData("INSERT - HC_B 0 150,30 0 1\n", true)]
    [InlineData("LINE - HCPL 200,0 250,0\nPLINE - 0 20,20 40,20\n", true)]
    public void NRaihogaPlacesTheManholesOnTheseDrawingsToo(string extra, bool elevDif)
    {
        Open(Example() + extra);
        // Reloads without the setq. ElevDif is cleared so that no value set earlier in the process
        // remains.
        if (!elevDif) { Host.Reset(Host.DrawingPath); Host.NetLoad(typeof(Planning).Assembly); GlobalVar.ElevDif = 0; }
        Assert.DoesNotContain("Exception", Run("nRAIHOGA", "ALL", "20"));
        Assert.Equal(11, Blocks("HC_A").Count());
        // 2.90 - 0.3 = 2.60 in every case, so 0.3 is used when the symbol is missing.
        Assert.Equal("2.60", Att(At("HC_A", 20, 0), "SUPPLY_BOTTOM_LEVEL"));
    }

    [Fact]
    public void NUpdRenumbersAndRewritesTheManholesFromTheBandBlocks()
    {
        Open(Example());
        Run("nRAIHOGA", "301 302 303", "20");
        Run("nUPD", "301 302 303");
        Assert.Empty(Ui.Seen);
        // the crossing: sides 1-2 from 301 (30 on: 130.00, level 2.85), sides 3-4 and its chainage from 302 (30 on: 3.35)
        Assert.Equal(new[] { "T2-3", "130.00", "6.25", "2.55", "D300", "D300", "2.85", "2.85", "D400", "D400", "3.35", "3.35", "30.00" },
                     Atts(At("HC_A", 30, 0)));
        Assert.Equal(new[] { "HC-6", "170.00", "5.58", "2.35", "D300", "D300", "2.65", "2.65" }, Atts(At("HC_A", 70, 0)).Take(8));
        Assert.Equal(new[] { "HC-11", "260.00" }, Atts(At("HC_B", 150, 30)).Take(2));
        // The band at 0,0 gets its level less 0.3: 3.00 - 0.3 = 2.7.
        Assert.Equal("2.7", Att(At("HC_B", 0, 0), "ELE1D"));
    }

    [Fact]
    public void NUpdMarksABandBlockWithoutPipeType()
    {
        // Drops SUPPLY_POINT_2 from the band with level 3.50, at 302's start.
        Open(Example().Replace("  ATT SUPPLY_POINT_2 D400\n  ATT SUPPLY_INVERTED_LEVEL_2 3.50\n", "  ATT SUPPLY_INVERTED_LEVEL_2 3.50\n"));
        Run("nUPD", "302");
        Assert.Equal("DorveLia | Có các HC chưa có các giá trị. Kiểm tra hệ thống ống lại !!", Ui.Seen.Single());
        // The mark is an HC_B on layer PC at that band.
        BlockReference err = Blocks("HC_B").Single(b => b.Layer == "PC");
        Assert.Equal(new Point3d(30, -30, 0), err.Position);
        Assert.Equal("VAN DE BI THIEU TUYEN OG", Att(err, "PIPE_TYP"));
        // The pipe's other band is left unnumbered.
        Assert.Equal("", Att(At("HC_B", 30, 50), "SUPPLY_FACILITY_IDENTIFIER"));
    }

    [Fact]
    public void NCpSwapsAManholeForACoverBlockAndBack()
    {
        // An HC_A at 20,0 on layer CAOTRINH, turned 15 degrees.
        Open(Example() + "INSERT - HC_A CAOTRINH 20,0 15 1\n  ATT SUPPLY_FACILITY_IDENTIFIER HC-2\n  ATT SUPPLY_INVERTED_LEVEL 120.00\n"
                       + "  ATT SUPPLY_POINT_1 D300\n  ATT SUPPLY_INVERTED_LEVEL_4 2.9\n  ATT CAOTRINH 30.00\n");
        BlockReference mh = At("HC_A", 20, 0);
        List<string> values = Atts(mh);
        Run("nCP", mh.Handle.ToString());
        Assert.True(mh.IsErased);
        BlockReference cover = At("HC_B", 20, 0);
        // The cover keeps the manhole's rotation.
        Assert.Equal(15, cover.Rotation * 180 / Math.PI, 9);
        // The cover's first 13 attributes carry the manhole's values in order.
        Assert.Equal(values, Atts(cover).Take(13));
        Run("nCP", cover.Handle.ToString());
        Assert.Empty(Ui.Seen);
        Assert.True(cover.IsErased);
        Assert.Equal(values, Atts(At("HC_A", 20, 0)));
    }

    [Fact]
    public void NDmbAddsPipeInfoArrowsNamesAndLevels()
    {
        Open(Example());
        Run("nDMB", "301 302 303");
        Assert.Empty(Ui.Seen);
        // 311 -> 312: 114.02 apart (110, 30), level 3.00 -> 2.40: 0.60 / 114.02 = 0.53 %
        var info = Blocks("TT_ONG").Select(b => string.Join(" | ", Atts(b))).OrderBy(s => s).ToList();
        Assert.Equal(new[] { "D300 : L = 114.02 | DỐC ĐƯỜNG ỐNG I = 0.53%", "D400 : L = 40.00 | DỐC ĐƯỜNG ỐNG I = 0.50%",
                             "D400 : L = 80.00 | DỐC ĐƯỜNG ỐNG I = 0.50%" }, info);
        // The three arrows are 3-vertex polylines on layer 0.
        Assert.Equal(3, Host.Database.ModelSpaceEntities.OfType<Polyline>().Count(p => p.Layer == "0" && p.NumberOfVertices == 3));
        Assert.Equal(6, Blocks("TEN_HOGA").Count());
        // 15 above the band at 0,0.
        Assert.Equal(new[] { "HG1", "TD1", "DAU" }, Atts(At("TEN_HOGA", 0, 15)));
        Assert.Equal(8, Blocks("CoteBlkA").Concat(Blocks("CoteBlkB")).Count());
        BlockReference cote = At("CoteBlkB", 29, 50);
        Assert.Equal(new[] { "6", "3.3" }, Atts(cote));
        // The dynamic property is read back as text.
        Assert.Equal("3.75", Utls.GetDynPropValue(cote, "COTE_X"));
    }

    // A band block's text without "name/route-note" gets no name block; the rest of nDMB stands.
    [Fact]
    public void NDmbSkipsTheNameOfABandBlockWithoutItsParts()
    {
        // Drops the "/TD1-CUOI" part.
        Open(Example().Replace("ATT CAOTRINH HG3/TD1-CUOI", "ATT CAOTRINH HG3"));
        Assert.DoesNotContain("Exception", Run("nDMB", "301 302 303"));
        Assert.Equal(3, Blocks("TT_ONG").Count());
        // One name block fewer than the 6.
        Assert.Equal(5, Blocks("TEN_HOGA").Count());
    }

    [Theory]
    [InlineData("nRAIHOGA", "HC_A\nHC_B\nHC_B\n")]
    [InlineData("nUPD", "HC_A\nHC_B\nHC_B\n")]
    [InlineData("nCP", "HC_A\nHC_B\n")]
    [InlineData("nDMB", "HC_A\nHC_B\nHC_B\nTEN_HOGA\nTEN_HOGA_B\n")]
    public void CommandsNameTheMissingBlocks(string command, string missing)
    {
        // A pipe, but no block definitions.
        Open("LAYER HCPL 5\nPLINE 301 HCPL 0,0 100,0\n");
        Run(command);
        Assert.Equal(new[] { "提示 | 本地不存在下列块：\n" + missing, "DorveLia | Các block chưa có tọa độ xác định. Không xài lệnh này được. Chạy RAIHOGA2 trước!" }, Ui.Seen);
    }

    [Theory]
    [InlineData("nRAIHOGA")]
    [InlineData("nUPD")]
    [InlineData("nCP")]
    [InlineData("nDMB")]
    public void CancelAtTheSelectionPromptEndsTheCommand(string command)
    {
        Open(Example());
        int count = Host.Database.ModelSpaceEntities.Count();
        // \r is stripped so the check holds whatever the line ending.
        Assert.EndsWith("*Cancel*\nCommand canceled.", Run(command, "*Cancel*").Replace("\r", ""));
        // Cancel adds nothing to the drawing.
        Assert.Equal(count, Host.Database.ModelSpaceEntities.Count());
        Assert.Empty(Ui.Seen);
    }

    // ---------- the rules the commands rest on ----------
    [Theory]
    [InlineData(0, 0, 2)]
    [InlineData(0, 46, 3)]
    [InlineData(0, 135, 1)]
    [InlineData(90, 0, 4)]       // 0 - 90 < 0: 360 added
    public void ChkBlkCaseGivesTheSideOfThePoint(double rotation, double towards, int side)
    {
        Host.Reset();
        var b = new BlockReference(new Point3d(10, 10, 0), ObjectId.Null) { Rotation = Utls.DegreeToRadian(rotation) };
        // A point one unit from the insertion point, in the given direction.
        Assert.Equal(side, Utls.ChkBlkCase(b, Utls.PolarPoints(b.Position, Utls.DegreeToRadian(towards), 1)));
    }

    [Theory]
    [InlineData(0, 0, 0)]        // start, going east
    [InlineData(100, 0, 45)]     // the bend: between east and north
    [InlineData(100, 50, 270)]   // going north: read from the east side
    [InlineData(0, 100, 0)]      // end, going west: not upside down
    public void SpecifyAngleKeepsLabelsReadable(double x, double y, double degrees)
    {
        Host.Reset();
        var pl = new Polyline();
        foreach (var p in new[] { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 100), new Point2d(0, 100) }) pl.AddVertexAt(pl.NumberOfVertices, p, 0, 0, 0);
        // % 360 makes 360 compare as 0.
        Assert.Equal(degrees, Math.Round(Utls.RadianToDegree(Utls.SpecifyAngle(new Point3d(x, y, 0), pl)), 6) % 360);
    }

    [Fact]
    public void GetInputDataTakesTheBlocksAlongThePipeAndSnapsThem()
    {
        // 315 is 0.0005 off the pipe, 316 is 5 away, and 313 has another block name.
        Open("BLOCK HC_B\nENDBLOCK\nBLOCK HC_A\nENDBLOCK\nPLINE 301 HCPL 0,0 100,0 100,50\nPLINE 302 HCPL 0,90 50,90\n"
           + "INSERT 311 HC_B 0 100,30\nINSERT 312 HC_B 0 60,0\nINSERT 313 HC_A 0 40,0\nINSERT 314 HC_B 0 0,0\nINSERT 315 HC_B 0 20,0.0005\nINSERT 316 HC_B 0 50,5\n", false);
        Polyline pipe(string h) => (Polyline)Host.Database.GetObjectIdByHandle(h).GetObject(OpenMode.ForRead);
        SelectionSet set = Utls.GetInputData(pipe("301"), "HC_B");
        // Ordered by distance along the pipe, with 311 on the second leg last.
        Assert.Equal(new[] { "314", "315", "312", "311" }, set.GetObjectIds().Select(id => id.Handle.ToString()));
        // 315 was moved onto the pipe.
        Assert.Equal(new Point3d(20, 0, 0), At("HC_B", 20, 0).Position);
        // A pipe with no such block gives null, not an empty set.
        Assert.Null(Utls.GetInputData(pipe("302"), "HC_B"));
    }

    [Theory]
    [InlineData("K0+100", "6.00", "0", "3.00", "2.80", false)]
    [InlineData("K0+1a0", "6.00", "0", "3.00", "2.80", true)]
    [InlineData("K0+100", "x", "0", "3.00", "2.80", true)]
    [InlineData("K0+100", "6.00", "0", "", "", true)]
    public void ChkBlkDataMarksBandBlocksWithoutLevels(string start, string ele1, string ele1d, string ele2, string ele3, bool marked)
    {
        // ELE2 and ELE3 are quoted so they can be empty. The plug-in is not loaded.
        Open(Example() + $"INSERT - HC_B 0 5,5\n  ATT START {start}\n  ATT ELE1 {ele1}\n  ATT ELE1D {ele1d}\n  ATT ELE2 \"{ele2}\"\n  ATT ELE3 \"{ele3}\"\n", false);
        // Set directly, since no setq ran.
        GlobalVar.ElevDif = 0.3;
        BlockReference band = At("HC_B", 5, 5);
        Assert.Equal(marked, Utls.ChkBlkData(SelectionSet.FromObjectIds(new[] { band.ObjectId })));
        // The mark is a CrtL at the band with MARK set.
        Assert.Equal(marked ? new[] { "检查标注数据" } : new string[0], Blocks("CrtL").Where(b => b.Position == band.Position).Select(b => Att(b, "MARK")));
        // When unmarked, ELE1D becomes ELE3 less 0.3: 2.80 - 0.3 = 2.5. A marked band keeps its
        // value.
        Assert.Equal(marked ? ele1d : "2.5", Att(band, "ELE1D"));
    }
}
