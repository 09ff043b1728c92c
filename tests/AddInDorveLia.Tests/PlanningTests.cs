// 002's planning commands nRAIHOGA, nUPD, nCP, nDMB on the example drawing's planning section, through the host,
// and the 002 Utls rules they rest on (ChkBlkCase, SpecifyAngle, GetInputData, ChkBlkData, ShowCote).
using System;
using System.IO;
using System.Linq;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DorveLia;
using Xunit;
using static BlockRefs;

public class PlanningTests
{
    /// <summary>
    /// Each Start swaps in a new writer, so a test reads only what its own run printed. The field
    /// is shared by every test in the class.
    /// </summary>
    static StringWriter output;

    // The example drawing (a copy, with extra records), the plug-in loaded, 5G set as the user does (unless setq is null).
    static void Start(bool example = true, string extra = "", string setq = "(setq 5G 0.3)")
    {
        // With example false the drawing is empty and has no block definitions, which is what the
        // missing-block test needs.
        if (example) ExampleDrawing.Load("002_AddInDorveLia/example/AddInDorveLia-example.txt", extra); else Host.Reset();
        // Output is redirected before NetLoad, so anything printed while loading is caught too.
        Host.Out = output = new StringWriter();
        Ui.Reset(); Ui.Start();
        Host.NetLoad(typeof(Planning).Assembly);
        // A null setq leaves 5G unset, so the command falls back to its own elevation difference.
        if (setq != null) Host.Run(setq);
    }
    static Polyline Pipe(string handle) => (Polyline)Host.Database.GetObjectIdByHandle(handle).GetObject(OpenMode.ForRead);
    /// <summary>
    /// Answers the pipe selection with handles 100 and 200, then the interval prompt with 20.
    /// </summary>
    static void Raihoga() { Host.Feed("100 200", "20"); Host.Run("nRAIHOGA"); }

    [Fact]
    public void NRaihogaPlacesNumberedManholesAtCrossingsVerticesAndEveryDelta()
    {
        Start();
        Raihoga();
        // pipe A (0,0)-(100,0)-(140,30): 20,40 | crossing 50 | 70,90 | vertex 100 | 120,140; pipe B: 20 | crossing | 50
        Assert.Equal(10, Blocks("MH_4D").Length - 1);
        // 12.50 + (1 - 12.50) * 20 / 50 = 7.90 and 10.00 + (1 - 10.00) * 20 / 50 = 6.40; the
        // bottom is 6.40 - 0.3 = 6.10.
        var m = At("MH_4D", 20, 0);
        // between the band (grade 12.50, level 10.00) and the crossing block (defaults 1, 1), 20 of 50 along
        Assert.Equal(new[] { "MH-A_2", "20.00", "7.90", "6.10", "D300", "6.40" },
            new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL", "SUPPLY_PIPE_IDENTIFIER", "SUPPLY_BOTTOM_LEVEL", "SUPPLY_POINT_1", "SUPPLY_INVERTED_LEVEL_1" }.Select(t => Att(m, t)));
        Assert.Equal("MH-A_8", Att(At("MH_4D", 116, 12), "SUPPLY_FACILITY_IDENTIFIER"));
        // The second leg rises 30 over 40, so atan(30 / 40) = 36.87 degrees; 116,12 is 20 along
        // that leg.
        Assert.Equal(36.87, At("MH_4D", 116, 12).Rotation * 180 / Math.PI, 2);
        Assert.Equal("MH-A_7", Att(At("MH_4D", 100, 0), "SUPPLY_FACILITY_IDENTIFIER"));
        // The end band's chainage is the pipe's length, 100 + 50 = 150.
        Assert.Equal(new[] { "MH-A_10", "150.00" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL" }.Select(t => Att(At("MH_7D", 140, 30), t)));
        // the crossing keeps pipe A's number; pipe B sees it on sides 3 and 4
        var x = At("MH_4D", 50, 0);
        Assert.Equal(new[] { "MH-A_4", "D200", "D200" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_POINT_3", "SUPPLY_POINT_4" }.Select(t => Att(x, t)));
        // Pipe B's numbers still advance past the crossing: B_2 at 20 along, B_5 at the end.
        Assert.Equal("MH-B_2", Att(At("MH_4D", 50, -10), "SUPPLY_FACILITY_IDENTIFIER"));
        Assert.Equal("MH-B_5", Att(At("MH_7D", 50, 30), "SUPPLY_FACILITY_IDENTIFIER"));
    }

    // Without the 5G symbol the elevation difference is 0.3, as nUPD takes it; Enter takes the offered interval (25)
    [Fact]
    public void NRaihogaWithout5GAndWithTheDefaultInterval()
    {
        Start(setq: null);
        // The empty answer is Enter at the interval prompt.
        Host.Feed("100 200", "");
        Host.Run("nRAIHOGA");
        // 10.00 + (1 - 10.00) * 25 / 50 = 5.50, less 0.3 gives 5.20.
        Assert.Equal(new[] { "MH-A_2", "25.00", "5.20" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL", "SUPPLY_BOTTOM_LEVEL" }.Select(t => Att(At("MH_4D", 25, 0), t)));
    }

    // A line and a polyline of another layer are no pipes; the commands take the lightweight polylines on the pipe layer
    [Theory]
    [InlineData("nRAIHOGA", "MH_4D", 13)]
    [InlineData("nUPD", "MH_7D", 6)]
    [InlineData("nDMB", "SEAL_9D", 7)]
    public void ThePipeSelectionTakesOnlyPipes(string cmd, string block, int count)
    {
        // One record is a LINE on the pipe layer and one a polyline on layer 0; neither may be
        // taken.
        Start(extra: "LINE - Ippdk_Planning_Pipe 0,100 50,100\nPLINE - 0 0,110 50,110\n");
        Host.Feed("ALL", "20");
        Host.Run(cmd);
        // A failure is printed rather than thrown, so the output is searched for it.
        Assert.DoesNotContain("Exception", output.ToString());
        Assert.Equal(count, Blocks(block).Length);
    }

    [Fact]
    public void NUpdInterpolatesTheManholesBetweenTheBandBlocks()
    {
        Start();
        Raihoga();
        Host.Feed("100");
        // Only pipe 100 is given to nUPD.
        Host.Run("nUPD");
        // band 0: grade 12.50 level 10.00; band 150: grade 11.30 level 8.40
        var m = At("MH_4D", 20, 0);
        Assert.Equal(new[] { "MH-A_2", "20.00", "12.34", "9.49", "9.79", "9.79" },
            new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL", "SUPPLY_PIPE_IDENTIFIER", "SUPPLY_BOTTOM_LEVEL", "SUPPLY_INVERTED_LEVEL_1", "SUPPLY_INVERTED_LEVEL_2" }.Select(t => Att(m, t)));
        // 140 along: 10.00 - 1.60 * 140 / 150 = 8.51.
        Assert.Equal("8.51", Att(At("MH_4D", 132, 24), "SUPPLY_INVERTED_LEVEL_2"));
        // the crossing's invert is the lowest of its levels (pipe B's sides still hold 1)
        Assert.Equal("0.70", Att(At("MH_4D", 50, 0), "SUPPLY_BOTTOM_LEVEL"));
        Assert.Equal("MH-A_10", Att(At("MH_7D", 140, 30), "SUPPLY_FACILITY_IDENTIFIER"));
        // The 11 MH_4D are the 10 from nRAIHOGA and the one on pipe 300, so nUPD inserted none of
        // that kind.
        Assert.Equal(new[] { 6, 11 }, new[] { Blocks("MH_7D").Length, Blocks("MH_4D").Length });
        // No message box was shown.
        Assert.Empty(Ui.Seen);
    }

    [Fact]
    public void NUpdMarksABandWithoutPipeType()
    {
        Start();
        // Answers the box that the missing pipe type raises.
        Ui.OnMessageBox("OK");
        // Clears the pipe type on the band at 0,0; this is what nUPD has to mark.
        Utls.UpdAtt(At("MH_7D", 0, 0), new[] { "SUPPLY_POINT_2" }, new[] { "" });
        Host.Feed("100");
        Host.Run("nUPD");
        var e = Blocks("PLINE-info").Single();
        // The mark sits at the band's insertion point on the error layer.
        Assert.Equal(new object[] { "Ippdk_Error", new Point3d(0, 0, 0), "FORCE_REASSIGN_TO_NETWORK" }, new object[] { e.Layer, e.Position, Att(e, "SUPPLY_POINT_RE_ASSIGNMENT_STATUS") });
        Assert.Contains("DorveLia", Ui.Seen.Single());
        // The far band is still renumbered, as the pipe's second, since no manholes were placed.
        Assert.Equal("MH-A_2", Att(At("MH_7D", 140, 30), "SUPPLY_FACILITY_IDENTIFIER"));
    }

    // A later pipe without band blocks is reported and skipped; what was done on the earlier ones stays
    [Fact]
    public void NUpdKeepsTheMarksOfEarlierPipesWhenALaterOneHasNoBandBlocks()
    {
        // Pipe 400 is added with no band blocks on it.
        Start(extra: "PLINE 400 Ippdk_Planning_Pipe 0,-90 50,-90\n");
        Ui.OnMessageBox("OK");
        Utls.UpdAtt(At("MH_7D", 0, 0), new[] { "SUPPLY_POINT_2" }, new[] { "" });
        Host.Feed("100 400");
        Host.Run("nUPD");
        // There is still one mark, from pipe 100, after pipe 400 was reported.
        Assert.Equal("Ippdk_Error", Blocks("PLINE-info").Single().Layer);
        Assert.Contains("DorveLia", Ui.Seen.Single());
    }

    [Fact]
    public void NCpSwapsAManholeBlockCarryingItsAttributesAndBack()
    {
        Start();
        // 302 is the only MH_4D in the drawing, so none remains after the swap.
        Host.Feed("302");
        Host.Run("nCP");
        Assert.Empty(Blocks("MH_4D"));
        var d = At("MH_7D", 40, -60);
        // Values are carried as text, so "40" stays "40" and is not reformatted.
        Assert.Equal(new[] { "MH-C_2", "40", "12.40", "9.60" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "SUPPLY_INVERTED_LEVEL", "SUPPLY_PIPE_IDENTIFIER", "SUPPLY_INVERTED_LEVEL_2" }.Select(t => Att(d, t)));
        // The new block's handle is fed in to swap it back.
        Host.Feed(d.Handle.ToString());
        Host.Run("nCP");
        Assert.Equal("MH-C_2", Att(At("MH_4D", 40, -60), "SUPPLY_FACILITY_IDENTIFIER"));
        Assert.Equal(6, Blocks("MH_7D").Length);
    }

    [Fact]
    public void NDmbAddsPipeInfoNameBlocksAndElevationLabels()
    {
        Start();
        Host.Feed("300");
        Host.Run("nDMB");
        // 301 -> 302: D300, 40 long, 10.00 -> 9.60 = 1 %; 302 -> 303: 9.60 -> 9.00 = 1.5 % shown as 2 %
        var i1 = At("PLINE-info", 20, -50);
        Assert.Equal(new[] { "D300@40.00", "=1%" }, new[] { Att(i1, "LENGTH"), Att(i1, "INCLINATION") });
        Assert.Equal("=2%", Att(At("PLINE-info", 60, -50), "INCLINATION"));
        // The name block stands 15 above the manhole at 40,-60.
        var n = At("SEAL_9D", 40, -45);
        Assert.Equal(new[] { "MH", "C", "2" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "筆式", "綿测量音" }.Select(t => Att(n, t)));
        var c = At("COTE_VERT", 40, -60);
        // The span keeps three decimals and the value keeps two.
        Assert.Equal(new[] { "12.400", "9.60", "HT-MC-DIMEN" }, new[] { Att(c, "COTESPAN"), Att(c, "COTEVALUE"), c.Layer });
        Assert.Equal(6, Blocks("COTE_VERT").Length + Blocks("COTE_VERT_INV").Length);
    }

    // A manhole number without a dash (as nRAIHOGA writes "1_n") gives an empty name and its line and number
    [Fact]
    public void NDmbNamesAManholeNumberWithoutADash()
    {
        Start();
        // Overwrites 302's number with one that has no dash.
        Utls.UpdAtt(At("MH_4D", 40, -60), new[] { "SUPPLY_FACILITY_IDENTIFIER" }, new[] { "1_2" });
        Host.Feed("300");
        Host.Run("nDMB");
        var n = At("SEAL_9D", 40, -45);
        Assert.Equal(new[] { "", "1", "2" }, new[] { "SUPPLY_FACILITY_IDENTIFIER", "筆式", "綿测量音" }.Select(t => Att(n, t)));
    }

    [Theory]
    [InlineData("nRAIHOGA", null)]
    [InlineData("nUPD", "\n鱇笹社艀 膈綿：淕, 弱銀膈綿：淕")]
    [InlineData("nCP", "\n鱇緕ホ緕猪換素繭=緕Hc蛍銀箝継酔")]
    [InlineData("nDMB", "\n鱇笹箝継酔淕、鱇笹箝継酔淕、鱇笹箝継酔淕")]
    public void ACancelledSelectionSaysSoAndSelectRepeatsTheSettings(string cmd, string settings)
    {
        Start();
        // Select shows the settings again, so the settings line appears twice. nRAIHOGA prints
        // none.
        if (settings != null) Host.Feed("Select");
        Host.Feed("*Cancel*");
        Host.Run(cmd);
        var s = output.ToString();
        // Splitting on the settings text gives one more piece than the number of times it occurs.
        if (settings != null) Assert.Equal(2, s.Split(new[] { settings }, StringSplitOptions.None).Length - 1);
        Assert.EndsWith("\n瞰綺捧得ワ褞秘", s.TrimEnd());
    }

    [Theory]
    [InlineData("nRAIHOGA")]
    [InlineData("nUPD")]
    [InlineData("nCP")]
    [InlineData("nDMB")]
    public void MissingBlocksAreNamedInAMessageBox(string cmd)
    {
        // An empty drawing: none of the blocks is defined.
        Start(false);
        // One OK for each of the two boxes.
        Ui.OnMessageBox("OK"); Ui.OnMessageBox("OK");
        Host.Feed("ALL", "20");
        Host.Run(cmd);
        Assert.Equal(2, Ui.Seen.Count);
        // The first box lists the names one per line; the second joins them with a comma.
        Assert.Contains("MH_4D\nMH_7D", Ui.Seen[0]);
        Assert.Contains("MH_4D,MH_7D", Ui.Seen[1]);
        // The command stops before its selection prompt, so "ALL" is left unread.
        Assert.Equal("ALL", Host.ReadInputLine());
    }

    // side of a block (rotation) that a point lies on: 2 along the rotation, 1 against, 3 left of it, 4 right
    [Theory]
    [InlineData(0, 1, 0, 2)]
    [InlineData(0, -1, 0, 1)]
    [InlineData(0, 0, 1, 3)]
    [InlineData(90, 1, 0, 4)]
    public void ChkBlkCaseGivesTheSideByTheBlockRotation(double rot, double x, double y, int side)
    {
        Host.Reset();
        // The block is in no database; only its position and rotation are read.
        var b = new BlockReference(new Point3d(10, 10, 0), ObjectId.Null) { Rotation = rot * Math.PI / 180 };
        // The point lies one unit off the insertion point.
        Assert.Equal(side, Utls.ChkBlkCase(b, new Point3d(10 + x, 10 + y, 0)));
    }

    // the block angle along a pipe, turned to read from left or below: west 360, north and south 270
    [Theory]
    [InlineData(100, 0, 0, 0, 50, 360)]
    [InlineData(0, 0, 0, 100, 0, 270)]
    [InlineData(0, 100, 0, 0, 0, 270)]
    [InlineData(0, 0, 40, 30, 40, 36.87)]
    public void SpecifyAngleFollowsThePipe(double x0, double y0, double x1, double y1, double at, double deg)
    {
        Host.Reset();
        var p = new Polyline();
        p.AddVertexAt(0, new Point2d(x0, y0), 0, 0, 0);
        p.AddVertexAt(1, new Point2d(x1, y1), 0, 0, 0);
        // The point is the given distance along the pipe; the angle is compared in degrees to two
        // decimals.
        Assert.Equal(deg, Utls.SpecifyAngle(p.GetPointAtDist(at), p) * 180 / Math.PI, 2);
    }

    [Fact]
    public void GetInputDataTakesTheNamedBlocksOnThePipeInOrder()
    {
        Start();
        // Handles of the named blocks on pipe 300, in their order along it.
        string[] H(string name) => Utls.GetInputData(Pipe("300"), name).GetObjectIds().Select(i => i.Handle.ToString()).ToArray();
        Assert.Equal(new[] { "301", "303" }, H("MH_7D"));
        Assert.Equal(new[] { "302" }, H("MH_4D"));
        // "*" takes every block name.
        Assert.Equal(new[] { "301", "302", "303" }, H("*"));
    }

    [Fact]
    public void ChkBlkDataNeedsALevelOnEveryBlockAndMarksTheOneWithout()
    {
        Start();
        // False means every block on the pipe has a readable level.
        Assert.False(Utls.ChkBlkData(Utls.GetInputData(Pipe("300"), "*")));
        // Clearing IDSIZE07 on 302 leaves that block without a level.
        Utls.UpdAtt(At("MH_4D", 40, -60), new[] { "IDSIZE07" }, new[] { "" });
        Assert.True(Utls.ChkBlkData(Utls.GetInputData(Pipe("300"), "*")));
        var w = Blocks("DorveLia_Warning").Single();
        // The warning is placed at that block's insertion point.
        Assert.Equal(new object[] { new Point3d(40, -60, 0), "RedLine" }, new object[] { w.Position, Att(w, "IDREMARK") });
    }

    // An elevation behind the %% control prefix is read as a number
    [Fact]
    public void ChkBlkDataReadsAnElevationAfterTheControlPrefix()
    {
        // Block 304 carries "%%120" as IDELEV and 9.80 as IDSIZE07, and lies on pipe 300.
        Start(extra: "BLOCK EL 0,0\n  ATTDEF IDELEV \"\"\n  ATTDEF IDSIZE07 \"\"\nENDBLOCK\nINSERT 304 EL 0 20,-60 0\n  ATT IDELEV %%120\n  ATT IDSIZE07 9.80\n");
        Assert.False(Utls.ChkBlkData(Utls.GetInputData(Pipe("300"), "*")));
        // Nothing was marked.
        Assert.Empty(Blocks("DorveLia_Warning"));
    }

    // levels by side unequal: a label on each side (1 left, 2 right, 3 up, 4 down), a block's scale away
    [Fact]
    public void ShowCoteLabelsEachSideWhenTheLevelsDiffer()
    {
        Start();
        var b = At("MH_4D", 40, -60);
        // Unequal levels on opposite sides make ShowCote label each side.
        Utls.UpdAtt(b, new[] { "IDSIZE04", "IDSIZE06" }, new[] { "9.65", "9.35" });
        Utls.ShowCote(b);
        string L(string name, double x, double y) => Att(At(name, x, y), "COTEVALUE");
        Assert.Equal(new[] { "9.65", "9.60", "9.35", "9.30" },
            new[] { L("COTE_VERT", 39, -60), L("COTE_VERT_INV", 41, -60), L("COTE_VERT_INV", 40, -59), L("COTE_VERT", 40, -61) });
        // A block without the level attributes: the failure is said
        Utls.ShowCote((BlockReference)Host.Database.GetObjectIdByHandle("6B1").GetObject(OpenMode.ForRead));
        Assert.Contains("Exception", output.ToString());
    }
}
