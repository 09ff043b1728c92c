// Utls.CalcHyd (Manning's formula) of each part, over the part's own Utls.
using DorveLia;
using Xunit;

public class CalcHydTests
{
    [Theory]
    [InlineData("D300", 0.004, 0.6, 0.92788, 41.0890)]      // round: partial circle
    [InlineData("B600xH800", 0.002, 0.5, 1.06160, 254.7837)] // rectangle: width x height times the fill
    [InlineData("X300", 0.004, 0.6, double.NaN, 0)]          // neither: no result
    public void CalcHydGivesVelocityAndFlow(string pipe, double slope, double fill, double v, double q)
    {
        var r = Utls.CalcHyd(pipe, slope, fill, 0.013);
        // An expected velocity of NaN marks a size that is neither round nor rectangular, for
        // which the result is null.
        if (double.IsNaN(v)) { Assert.Null(r); return; }
        // r holds velocity then flow. They are checked to 4 and 3 decimals.
        Assert.Equal(v, r[0], 4); Assert.Equal(q, r[1], 3);
    }

    [Theory]   // the velocity that sets the slope goes by the size: 0.7 ... 1.3 m/s
    [InlineData("D200", 0.00349919, 17.6919)]
    [InlineData("D400", 0.00181375, 80.8770)]
    [InlineData("D500", 0.00170478, 142.1667)]
    [InlineData("D800", 0.00112467, 404.3852)]
    [InlineData("D1000", 0.00110460, 726.6297)]
    [InlineData("D1500", 0.00070046, 1706.0003)]
    [InlineData("D1800", 0.00064467, 2661.3604)]
    [InlineData("B600xH800", double.NaN, 0)]
    public void CalcHydGivesTheSlopeForTheSizesVelocity(string pipe, double slope, double q)
    {
        var r = Utls.CalcHyd(pipe, 0.75, 0.013);
        // Only round sizes get a slope here; a rectangle gives null, unlike the overload above.
        if (double.IsNaN(slope)) { Assert.Null(r); return; }
        // Slopes are around 1e-3, so they are checked to 7 decimals.
        Assert.Equal(slope, r[0], 7); Assert.Equal(q, r[1], 3);
    }
}
