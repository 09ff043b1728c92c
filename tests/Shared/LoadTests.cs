using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using DorveLia;
using Xunit;

// The load job (NETLOAD calls Initializing.Initialize), NEW (DocumentCreated) and hShowInfo of each part, over the
// part's own names (class Part in each test project).
public class LoadTests
{
    /// <summary>
    /// Starts a fresh session on a drawing holding only the Standard style, so the saved text shows
    /// just what loading added.
    /// </summary>
    static string Load()
    {
        string path = ExampleDrawing.Open("STYLE Standard txt\n");
        Host.NetLoad(typeof(Initializing).Assembly);
        Host.Save();
        return File.ReadAllText(path);
    }

    [Fact]
    public void LoadCreatesLayersStyleBlockAndLispSymbol()
    {
        string saved = Load();
        Assert.Contains(Part.FirstLayer, saved);
        Assert.Contains(Part.LastLayer, saved);
        // The start drawing has no layers, so all 17 LAYER records come from the load.
        Assert.Equal(17, saved.Split('\n').Count(l => l.StartsWith("LAYER ")));
        Assert.Matches(Part.Style, saved);
        Assert.Contains("BLOCK " + Part.InfoBlock, saved);
        string dir = Path.GetDirectoryName(typeof(Initializing).Assembly.Location);
        // The symbol holds the assembly's folder plus the part's tail, quoted as a Lisp string.
        Assert.Equal("\"" + dir + Part.PathTail + "\"", Host.Format(Host.GetLispSymbol(Part.PathSymbol)));
        Assert.Contains("SETQ " + Part.PathSymbol, saved);
        // The splash screen must be closed by the time the load returns.
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashScreen);
    }

    [Fact]
    public void NewDrawingGetsTextStyleAndPipeInfoBlock()
    {
        Load();
        Database db = Host.NewDocument().Database;
        // A separate database; otherwise the checks below would read the loaded drawing.
        Assert.NotSame(Host.Drawing.Database, db);
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            Assert.True(((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead)).Has(Part.StyleName));
            Assert.True(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has(Part.InfoBlock));
        }
    }

    [Fact]
    public void HShowInfoOpensTheAboutBox()
    {
        Load();
        Ui.Reset(); Ui.Start();
        // The step is queued before Run, because Run does not return while the about box is open.
        Ui.On<AboutForm>(f => Ui.Click(f, Part.AboutClose));
        Host.Run("hShowInfo");
        // Zero pending shows the about box was shown and its step ran.
        Assert.Equal(0, Ui.Pending);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AboutForm);
    }
}
