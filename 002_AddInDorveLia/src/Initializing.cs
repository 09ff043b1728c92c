/*
 * Sets up the DorveLia add-in when AutoCAD loads it. Initialize prepares the active drawing: it
 * adds any missing layers, the text style named by Utls.tsName and the 配管情報 block. It then records
 * the add-in folder in PathName and in a LISP symbol, queues the menu load and briefly shows a
 * splash form. When no drawing is open yet, it only subscribes to DocumentCreated, whose handler
 * later adds the same text style and block to each new drawing. InformStatus is a small fixed tool
 * window holding a status label and an image.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
namespace DorveLia
{
    /// <summary>
    /// Designer-built status window: a label followed by a 25x25 picture box showing the Cyclone
    /// resource image, centered on screen.
    /// </summary>
    public class InformStatus : Form
    {

        private System.ComponentModel.IContainer components = null;

        private Label InfoText;
        private PictureBox pictureBox1;

        public InformStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true。それ以外の場合は false で</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            this.InfoText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            this.InfoText.AutoSize = true;
            this.InfoText.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InfoText.Location = new System.Drawing.Point(12, 15);
            this.InfoText.Name = "InfoText";
            this.InfoText.Size = new System.Drawing.Size(112, 13);
            this.InfoText.TabIndex = 0;
            this.InfoText.Text = "接続確認 、しばらくお待ちください";
            this.pictureBox1.Image = global::DorveLia.Properties.Resources.Cyclone;
            this.pictureBox1.Location = new System.Drawing.Point(130, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 25);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(174, 46);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.InfoText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InformStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "接続確認";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    public class Initializing : IExtensionApplication
    {
        /// <summary>
        /// Folder of the add-in assembly, ending in a backslash. It stays null until Initialize
        /// runs with an active document, and the DocumentCreated handler appends file names to it
        /// directly.
        /// </summary>
        public static string PathName = null;
        public static string Announcement = "DorveLia Ac2013 (Ver6.0) を開始します\n";

        public Initializing()
        {

        }

        // イニシャライザ。初期化を行う
        public void Initialize()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // At load time there may be no drawing yet. The work is then left to the
            // DocumentCreated handler, and PathName keeps its current value.
            if (doc == null)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreated += Initializing_DocumentCreated;
                return;
            }
            Database db = doc.Database;
            Editor ed = doc.Editor;

            string strLocation = PathName;
            string strLocationFwd = null;

            try
            {
                using (Transaction myT = db.TransactionManager.StartTransaction())
                {
                    ed.WriteMessage("\nレイヤの確認と作成");
                    LayerTable lt = myT.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    // レイヤー
                    string[] lyrName = new string[] { "HT-PIPEINFO", "HT-PIPEINFO2", "HT-PIPEINFO3", "HT-위치정보","HT-AUTOCAD","HT-REBAR-NUM", "HT-REBAR-DIA","HT-REBAR-SPA","HT-REBAR-TOP","HT-REBAR-INF","HT-REBAR-EXT","HT-PARTS-NAME","HT-MC-DIMEN","HT-MEMBER-NUM","HT-BORDER","HT-EXCAVATION"};
                    // Colors pair with lyrName by position, 16 entries each. A name added without
                    // a color at the same index throws inside the try, and the whole transaction
                    // is then rolled back.
                    short[] lyrColor = new short[] { 7, 2, 3, 40, 1, 173, 4, 240, 7, 8, 6, 7, 111, 111, 7, 41 };
                    short idx = 0;

                    // The table was opened for read, so it must be upgraded to write before Add.
                    lt.UpgradeOpen();
                    foreach (string name in lyrName)
                    {
                        if (!lt.Has(name))
                        {
                            LayerTableRecord ltr = new LayerTableRecord();
                            ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, lyrColor[idx]);
                            ltr.Name = name;
                            lt.Add(ltr);
                            myT.AddNewlyCreatedDBObject(ltr, true);
                        }
                        // The index advances for every name, including layers that already exist,
                        // so each name keeps its own color.
                        idx++;
                    }

                    //文字スタイルの作成
                    TextStyleTable tsTable = myT.GetObject(db.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;

                    if (!tsTable.Has(Utls.tsName))
                        {
                            TextStyleTableRecord acad_Txt = new TextStyleTableRecord();
                            acad_Txt.Name = Utls.tsName;
                            string ff = Utls.fontName;
                            System.Drawing.Font ft = new System.Drawing.Font(ff, 12, System.Drawing.GraphicsUnit.Pixel);
                            // When the requested family is not installed, GDI+ substitutes another
                            // family and Name no longer matches. That mismatch is used to fall
                            // back to Utls.fontNameMS.
                            if (ft.Name != ff)
                            {
                                ff = Utls.fontNameMS;
                            }
                            ft.Dispose();
                            FontDescriptor fd = new FontDescriptor(ff, false, false, 1, 0);
                            acad_Txt.Font = fd;
                            tsTable.Add(acad_Txt);
                            myT.AddNewlyCreatedDBObject(acad_Txt, true);
                        }

                        //起動フォルダ
                        strLocation = Path.GetDirectoryName((System.Reflection.Assembly.GetExecutingAssembly()).Location) + "\\";
                        ed.WriteMessage("\nPipe程序文件夹： " + strLocation);
                        // The forward-slash copy is used later inside the quoted menuload string,
                        // so the path holds no backslashes.
                        strLocationFwd = strLocation.Replace('\\', '/');

                        PathName = strLocation;

                    //ブロック/////////////////////////////

                        BlockTable blkTable = myT.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                        //ブロックの登録作成

                        //【配管座標表示】ブロック参照制定用
                        if (!blkTable.Has("配管情報"))
                        {
                            Utls.CreateBlk_PipeInfo();
                        }

                        Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("CMDECHO", "0");

                        // Subscribed here as well, so drawings opened later also get the text
                        // style and the block.
                        Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreated += Initializing_DocumentCreated;


                    //acedPutSym;
                        ResultBuffer rbe = new ResultBuffer();
                        rbe.Add(new TypedValue((int)LispDataType.Text, strLocation));
                        // Publishes the add-in folder to AutoLISP as HIPF_PATH through the
                        // buffer's unmanaged pointer. The buffer is disposed right after the call.
                        Utls.acedPutSym("HIPF_PATH", rbe.UnmanagedObject);
                        rbe.Dispose();
                    // An exception before this point disposes the transaction without committing,
                    // so none of the layers or the style are kept.
                    myT.Commit();

                }

                //mnu自動ロード
                string strm = Convert.ToString(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME"));
                // The menu is loaded only when the current menu is not acad and the .mnu file sits
                // in the add-in folder. SendStringToExecute queues the command, so it runs after
                // Initialize returns.
                if (strm != "acad" && strLocation != null && File.Exists(strLocation + "HidacsCU6.mnu"))
                {
                    string sCmd = "menuload \"" + strLocationFwd + "HidacsCU6\";";
                    doc.SendStringToExecute(sCmd, true, false, false);
                }

            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString() + "\nExceptionのエラーです");
                // Returning here also skips the splash screen.
                return;
            }

            // スプラッシュスクリーンの表示
            SplashScreen splash = new SplashScreen();

            splash.StartPosition = FormStartPosition.CenterScreen;
            splash.FormBorderStyle = FormBorderStyle.None;
            splash.Opacity = 1.00;
            splash.TopMost = true;
            splash.ShowInTaskbar = false;

            // Shown modeless with AutoCAD's main window as owner. Update forces it to paint,
            // because the thread then blocks in Sleep for one second before Close.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, splash,false);
            splash.Update();
            Thread.Sleep(1000);
            splash.Close();

        }

        public void Terminate()
        {

            System.Console.WriteLine("Personal template terminated.");
        }

        /// <summary>
        /// Saves FILEDIA and SDI, sets both to 0 and queues a LISP load of DorveLia_menuload.lsp
        /// from location, which must end with a separator. Because every string is queued in order,
        /// the restoring setvar calls run after the load. For example, saved values SDI 0 and
        /// FILEDIA 1 queue (setvar "SDI"0) and (setvar "FILEDIA"1).
        /// </summary>
        private void Initializing_DocumentCreated(string location)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            object fl = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("FILEDIA");
            object sdi = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("SDI");
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", 0);
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("SDI", 0);
            string strLoad = "(load \"" + location + "DorveLia_menuload.lsp\")\n";
            doc.SendStringToExecute(strLoad, false, false, false);

            string strsdi = "(setvar \"SDI\"" + sdi.ToString() + ")\n";
            doc.SendStringToExecute(strsdi, false, false, false);
            string strfl = "(setvar \"FILEDIA\"" + fl.ToString() + ")\n";
            doc.SendStringToExecute(strfl, false, false, false);

        }


        /// <summary>
        /// Runs for each new drawing. It works on e.Document, which need not be the active
        /// document.
        /// </summary>
        private void Initializing_DocumentCreated(object sender, Autodesk.AutoCAD.ApplicationServices.DocumentCollectionEventArgs e)
        {
            Document doc = e.Document;
            Database db = doc.Database;
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("CMDECHO", "0");
            // The warning appears whenever the menu file exists in PathName, each time a drawing
            // is created.
            if (File.Exists(PathName + "HidacsCU6.mnu"))
            {
                MessageBox.Show("請將ACAD 的啟動程序修改成 acad.exe /b " + PathName.Replace('\\', '/') + "HidacsCU6.mnu", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The document is locked because this event runs outside a command, and the database
            // must be locked before it is written.
            using (doc.LockDocument())
            using (Transaction myT = db.TransactionManager.StartTransaction())
            {
                //文字スタイルの作成
                TextStyleTable tsTable = myT.GetObject(db.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;

                // Same text style creation as in Initialize, including the font fallback, so the
                // style is present in every drawing.
                if (!tsTable.Has(Utls.tsName))
                {
                    TextStyleTableRecord acad_Txt = new TextStyleTableRecord();
                    acad_Txt.Name = Utls.tsName;
                    string ff = Utls.fontName;
                    System.Drawing.Font ft = new System.Drawing.Font(ff, 12, System.Drawing.GraphicsUnit.Pixel);
                    if (ft.Name != ff)
                    {
                        ff = Utls.fontNameMS;
                    }
                    ft.Dispose();
                    FontDescriptor fd = new FontDescriptor(ff, false, false, 1, 0);
                    acad_Txt.Font = fd;
                    tsTable.Add(acad_Txt);
                    myT.AddNewlyCreatedDBObject(acad_Txt, true);
                }

                BlockTable blkTable = (BlockTable)myT.GetObject(db.BlockTableId, OpenMode.ForRead);

                    //ブロックの登録作成

                //【配管座標表示】ブロック参照制定用
                if (!blkTable.Has("配管情報"))
                {
                    Utls.CreateBlk_PipeInfo();
                }

                myT.Commit();

            }
        }
    }
}
