// Test helper: the parameter dialogs store what a person sets in static fields that the other jobs read (the plug-in
// keeps them for the AutoCAD session); a test class deriving from this puts them back after each of its tests.
using System;
using System.Collections.Generic;
using DorveLia;

public abstract class SavedParameters : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these fields take the values in force when the
    /// test starts.
    /// </summary>
    readonly double[] h = { Hydraulic.MinH, Hydraulic.MaxH, Hydraulic.MaxV, Hydraulic.ManningCoef };
    /// <summary>
    /// The clones are copies, so in-place changes a test makes do not reach them.
    /// </summary>
    readonly double[] slopes = (double[])fSetupSForm.SlopeArr.Clone(), fills = (double[])fSetupSForm.MaxFillArr.Clone();
    readonly bool[] used = (bool[])fSetupSForm.BoolArr.Clone();
    readonly List<int> sizes = new List<int>(fSetupSForm.SizeLst);

    public void Dispose()
    {
        Hydraulic.MinH = h[0]; Hydraulic.MaxH = h[1]; Hydraulic.MaxV = h[2]; Hydraulic.ManningCoef = h[3];
        fSetupSForm.SlopeArr = slopes; fSetupSForm.MaxFillArr = fills; fSetupSForm.BoolArr = used; fSetupSForm.SizeLst = sizes;
    }
}
