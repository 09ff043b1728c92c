using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using DorveLia;
using Xunit;

// The load job (NETLOAD calls Initializing.Initialize), NEW (DocumentCreated) and hShowInfo of AddInDorveLia (002).
public class LoadTests
{
    static string Load()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "STYLE Standard txt\n");
        Host.Reset(path);
        Host.NetLoad(typeof(Initializing).Assembly);
        Host.Save();
        return File.ReadAllText(path);
    }

    [Fact]
    public void LoadCreatesLayersStyleBlockAndLispSymbol()
    {
        string saved = Load();
        Assert.Contains("LAYER HT-PIPEINFO 7\n", saved);
        Assert.Contains("LAYER HT-EXCAVATION 41\n", saved);
        Assert.Equal(17, saved.Split('\n').Count(l => l.StartsWith("LAYER ")));
        Assert.Matches("STYLE 通用 (宋体|SimSun)\n", saved);
        Assert.Contains("BLOCK 配管情報", saved);
        string dir = Path.GetDirectoryName(typeof(Initializing).Assembly.Location);
        Assert.Equal("\"" + dir + "\\\\\"", Host.Format(Host.GetLispSymbol("HIPF_PATH")));
        Assert.Contains("SETQ HIPF_PATH", saved);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashScreen);
    }

    [Fact]
    public void NewDrawingGetsTextStyleAndPipeInfoBlock()
    {
        Load();
        Database db = Host.NewDocument().Database;
        Assert.NotSame(Host.Drawing.Database, db);
        using (Transaction tr = db.TransactionManager.StartTransaction())
        {
            Assert.True(((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead)).Has(Utls.tsName));
            Assert.True(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead)).Has("配管情報"));
        }
    }

    [Fact]
    public void HShowInfoOpensTheAboutBox()
    {
        Load();
        Ui.Reset(); Ui.Start();
        Ui.On<AboutForm>(f => Ui.Click(f, "ButtonClose"));
        Host.Run("hShowInfo");
        Assert.Equal(0, Ui.Pending);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AboutForm);
    }
}
