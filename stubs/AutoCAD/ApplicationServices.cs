// Stand-in for AutoCAD: Autodesk.AutoCAD.ApplicationServices (and .Core for the 2013 part) and Autodesk.AutoCAD.Windows,
// written from DorveLia's callers. The documents, the system variables and the main window belong to AcadStandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AcadStandIn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public sealed class Document
    {
        internal Document(Database db, string name) { Database = db; Name = name; Editor = new Editor(this); TransactionManager = new TransactionManager(db); }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; internal set; }
        public TransactionManager TransactionManager { get; }
        // AutoCAD runs the string once the current command is done: the host queues its lines (\n or ; end a line).
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) => Host.Queue(command);
        /// <summary>
        /// Nothing is locked: Dispose is empty, while AutoCAD holds the document lock until it is
        /// disposed.
        /// </summary>
        public DocumentLock LockDocument() => new DocumentLock();
        public override string ToString() => "Document " + Name;
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public sealed class TransactionManager : DatabaseServices.TransactionManager
    {
        internal TransactionManager(Database db) : base(db) { }
    }

    public sealed class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document d) { Document = d; }
        public Document Document { get; }
    }
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public sealed class DocumentCollection : IEnumerable
    {
        internal readonly List<Document> Docs = new List<Document>();
        public Document MdiActiveDocument { get; set; }
        public event DocumentCollectionEventHandler DocumentCreated;
        public IEnumerator GetEnumerator() => Docs.ToList().GetEnumerator();
        // Opens a document on the database (a new empty one if null), makes it active and raises DocumentCreated.
        internal Document Open(Database db, string name, bool raise)
        {
            var d = new Document(db ?? new Database(), name ?? "Drawing" + (Docs.Count + 1) + ".dwg");
            Docs.Add(d); MdiActiveDocument = d;
            if (raise) DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(d));
            return d;
        }
    }

    public sealed class Application
    {
        Application() { }
        public static DocumentCollection DocumentManager => Host.Documents;
        public static Windows.Window MainWindow => Host.MainWindow;
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
        // AutoCAD's message loop paints the form: the stand-in pumps the pending messages once it is shown.
        public static void ShowModelessDialog(IntPtr owner, Form formToShow, bool persist) { formToShow.Show(); System.Windows.Forms.Application.DoEvents(); }
        public static object GetSystemVariable(string name) => Host.GetVar(name);
        public static void SetSystemVariable(string name, object value) => Host.SetVar(name, value);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Host.Documents;
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public class Window
    {
        readonly Form form;
        internal Window(Form f) { form = f; }
        public IntPtr Handle => form.Handle;
    }
}
