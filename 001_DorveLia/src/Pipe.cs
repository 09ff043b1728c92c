/*
 * Holds the settings of one pipe as four plain read-write properties: its type, a numeric slope, a
 * maximum fill kept as text and an applied flag. No value is validated, and a new Pipe starts with
 * each field at its language default.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace DorveLia
{
    public class Pipe
    {
        private PipeType type;

        private double slope;

        private string maxFill;

        private bool isApplied;

        public Pipe()
        {
        }

        public PipeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public double Slope
        {
            get { return slope; }
            set { slope = value; }
        }
        
        public string MaxFill
        {
            get { return maxFill; }
            set { maxFill = value; }
        }
        public bool IsApplied
        {
            get { return isApplied; }
            set { isApplied = value; }
        }
    }
}
