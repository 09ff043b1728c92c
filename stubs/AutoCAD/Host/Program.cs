// Stand-in for AutoCAD: the console program that plays AutoCAD for a plug-in, written for DorveLia's stand-in.
//   mono AcadHost.exe PLUGIN.dll DRAWING.txt [OUT.txt]
// Loads the drawing (an empty one if the file does not exist), NETLOADs the plug-in ("-" for none), runs the lines of
// standard input as AutoCAD's command line (commands, (LispFunction ...), (setq NAME value), NEW; prompts read their
// answers from the following lines) and at the end of input saves the drawing to DRAWING.txt or OUT.txt.
using System;
using System.IO;
using System.Text;
using AcadStandIn;

namespace AcadHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: mono AcadHost.exe PLUGIN.dll|- DRAWING.txt [OUT.txt]"); return 2; }
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            Host.Out = Console.Out;
            Host.Input = Console.In;
            Host.EchoInput = Console.IsInputRedirected;
            try { Host.Reset(args[1]); }
            catch (Exception e) { Console.Error.WriteLine(e.Message); return 1; }
            Console.Out.WriteLine("AutoCAD stand-in: drawing " + args[1] + (File.Exists(args[1]) ? "" : " (new)"));
            if (args[0] != "-")
            {
                Console.Out.WriteLine("Command: NETLOAD " + args[0]);
                try { Host.NetLoad(args[0]); }
                catch (Exception e) { Console.Error.WriteLine("NETLOAD failed: " + e); return 1; }
            }
            Host.RunAll();
            Host.Terminate();
            var outPath = args.Length > 2 ? args[2] : args[1];
            Host.Save(outPath);
            Console.Out.WriteLine("Saved " + outPath);
            return 0;
        }
    }
}
