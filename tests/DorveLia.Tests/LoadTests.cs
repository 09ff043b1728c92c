using System.Linq;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using DorveLia;
using Xunit;

public class LoadTests
{
    [Fact]
    public void HShowInfoOpensTheAboutBox()
    {
        Host.Reset();
        Ui.Reset(); Ui.Start();
        Ui.On<AboutForm>(f => f.Close());
        Host.NetLoad(typeof(Initializing).Assembly);
        Host.Run("hShowInfo");
        Assert.Equal(0, Ui.Pending);
    }
}
