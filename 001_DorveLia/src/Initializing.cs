/*
 * Prepares AutoCAD drawings for the drainage tools when the extension loads, and again for each
 * newly created document. Initialize works on the active drawing in one transaction: it adds
 * missing layers with fixed colors, the SJFonts text style and the TDPIPEINFO block, stores the
 * assembly's shx folder in PathName, turns off FILEDIA, subscribes OnDocumentCreated and passes
 * the folder under the name FontPath. After the commit it may queue a startup command, and it
 * shows a one-second splash screen only when no exception occurred. The per-document handler reads
 * PathName and repeats the style and block setup inside the new drawing's own transaction.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Drawing.Text;
using Autodesk.AutoCAD.Geometry;

namespace DorveLia
{
    #region Initialize
    /// <summary>
    /// AutoCAD calls Initialize when the assembly loads and Terminate on unload, through
    /// IExtensionApplication.
    /// </summary>
    public class Initializing : IExtensionApplication
    {
        /// <summary>
        /// Assigned inside Initialize before the DocumentCreated handler is subscribed, so by the
        /// time that handler can run it already holds the shx folder.
        /// </summary>
        public static string PathName = null;
        public static string Announcement = "DorveLia: Transverse drainage";
        public void Initialize()
        {
            Document DWG = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database dwgDataBase = DWG.Database;
            Editor ed = DWG.Editor;
            // str starts as the previous PathName, which is null on the first load, and is
            // replaced by the shx folder inside the transaction. fullPathName stays null if an
            // exception occurs before that point.
            string str = PathName;
            string fullPathName = null;
            try
            {
                using (Transaction trans = dwgDataBase.TransactionManager.StartTransaction())
                {
                    ed.WriteMessage("DorveLia..........\n");

                    LayerTable layerTable = trans.GetObject(dwgDataBase.LayerTableId, OpenMode.ForRead) as LayerTable;

                    //添加基础项目模板需要的图层
                    string[] impDXFname = new string[16] { "d排管", "d排管文字", "d排管检查井", "d排管坡度", "d排管管径", "p排管", "p排管文字", "p排管检查井", "p排管坡度", "p排管管径", "pq排管", "d-road", "road-center", "路面-line", "地坪初平线", "绿化-line" };
                    //添加dxf图层对应颜色 
                    short[] ColorIndex = new short[16] { 7, 2, 3, 40, 1, 173, 4, 240, 7, 8, 6, 7, 111, 111, 7, 41 };

                    // ciIndex advances for every name, including layers that already exist, so
                    // each name keeps the color at its own position; for example the second name
                    // always pairs with ACI 2.
                    short ciIndex = 0;
                    // The table was opened for read, so it must be upgraded to write before Add.
                    layerTable.UpgradeOpen();
                    foreach (string eachDXFName in impDXFname)
                    {
                        // An existing layer with the same name is left as it is, color included.
                        if (!layerTable.Has(eachDXFName))//判断是否已经存在同名图层
                        {
                            LayerTableRecord dxfLayerTableRecord = new LayerTableRecord();
                            dxfLayerTableRecord.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, ColorIndex[ciIndex]);//设置图层颜色
                            dxfLayerTableRecord.Name = eachDXFName;
                            layerTable.Add(dxfLayerTableRecord);
                            trans.AddNewlyCreatedDBObject(dxfLayerTableRecord, true);
                        }
                        ciIndex++;
                    }
                    {
                        //新建文字样式                
                        TextStyleTable newTextStyleTable = trans.GetObject(dwgDataBase.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                        // An existing SJFonts style keeps its own font settings.
                        if (!newTextStyleTable.Has("SJFonts"))
                        {
                            TextStyleTableRecord newTextStyleTableRecord = new TextStyleTableRecord();
                            newTextStyleTableRecord.Name = "SJFonts";
                            System.Drawing.Font f = new System.Drawing.Font("@宋体", 12, GraphicsUnit.Pixel);
                            string fontName = "@" + "宋体";
                            if (f.Name != fontName)
                            {
                                fontName = "@" + "宋体";
                            }
                            f.Dispose();
                            // The arguments are the typeface, not bold, not italic, character set
                            // 1 and pitch-and-family 0.
                            newTextStyleTableRecord.Font = new FontDescriptor(fontName, false, false, 1, 0);

                            newTextStyleTable.Add(newTextStyleTableRecord);
                            trans.AddNewlyCreatedDBObject(newTextStyleTableRecord, true);
                        }
                    }

                    //获取字体路径
                    str = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\shx";
                    ed.WriteMessage("Read font from " + str);

                    // For an assembly in folder A\B, str becomes A\B\shx and fullPathName becomes
                    // A/B/shx, the form used later in the queued command string.
                    fullPathName = str.Replace('\\', '/');
                    PathName = str;

                    //添加模板图cad块
                    BlockTable bk = (BlockTable)trans.GetObject(dwgDataBase.BlockTableId, OpenMode.ForRead);//查询块表是否已经存在块
                    // The block is created only when this drawing's block table lacks it.
                    if (!bk.Has("TDPIPEINFO"))
                    {
                        Utls.CreateBlk_PipeInfo();
                    }

                    // With FILEDIA at 0, commands that would open a file dialog prompt on the
                    // command line instead.
                    Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", "0");

                    // The handler is attached once per Initialize run and then fires for every
                    // document created in the session.
                    Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.DocumentCreated += new DocumentCollectionEventHandler(OnDocumentCreated);

                    // The buffer must stay alive until the call returns, because only its
                    // unmanaged pointer is passed; it is disposed right after.
                    ResultBuffer rb = new ResultBuffer();
                    rb.Add(new TypedValue((int)LispDataType.Text, str));
                    //将字体路径存入LISP变量
                    Utls.acedPutSym("FontPath", rb.UnmanagedObject);
                    rb.Dispose();

                    // If an exception is thrown before this point, the transaction is disposed
                    // uncommitted, and the new layers, style and block definitions made through it
                    // are discarded.
                    trans.Commit();
                }

                {
                    string VARValue = Convert.ToString(Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("DEFINPUTVALUE"));
                    // The command is queued only when DEFINPUTVALUE differs from that exact
                    // literal, the folder is known and LauncherDirectory.txt exists inside the shx
                    // folder.
                    if ((VARValue != "020003008000008007Initial") && (str != null) && File.Exists(str + @"\LauncherDirectory.txt"))
                    {
                        string _InsertBitmapFont = "Intial" + fullPathName + @"/LauncherDirectory.txt" + "\n";
                        DWG.SendStringToExecute(_InsertBitmapFont, true, false, false);
                    }

                }
            }
            catch (System.Exception ex)
            {
                // The early return skips the splash screen, so it appears only after setup
                // succeeds.
                ed.WriteMessage(ex.ToString() + "\n......Error");
                return;
            }
            {
                SplashScreen frmSplashScreen = new SplashScreen();
                frmSplashScreen.StartPosition = FormStartPosition.CenterScreen;
                frmSplashScreen.FormBorderStyle = FormBorderStyle.None;
                frmSplashScreen.Opacity = 1;
                frmSplashScreen.TopMost = true;
                frmSplashScreen.ShowInTaskbar = false;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, frmSplashScreen, false);
                // Update paints the form now, because Thread.Sleep then blocks the UI thread for
                // one second and no paint messages would be handled before Close.
                frmSplashScreen.Update();
                Thread.Sleep(1000);
                frmSplashScreen.Close();//关闭闪屏
            }
        }

        public void Terminate()
        {
            // Only writes to the console; the DocumentCreated subscription and the system
            // variables stay as Initialize left them.
            Console.WriteLine("termination");
        }



        /// <summary>
        /// Saves CMDACTIVE and GRIDMODE, zeroes them, and queues the -FillinTuyuan command for the
        /// file name. It then queues commands that put the saved values back, so the restore runs
        /// after that command in queue order.
        /// </summary>
        private void OnDocumentCreated(string filename)
        {
            //打开新图形文件时，进行环境设置
            Document DWG = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            object cmdActive = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("CMDACTIVE");
            object gridmode = Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("GRIDMODE");//保存栅格模式并关闭栅格
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("CMDACTIVE", 0);
            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("GRIDMODE", 0);
            DWG.SendStringToExecute("-FillinTuyuan " + filename + " y" + "\n", false, false, false);
            DWG.SendStringToExecute("GRIDMODE " + gridmode.ToString() + "\n", false, false, false);
            DWG.SendStringToExecute("CMDACTIVE " + cmdActive.ToString() + "\n", false, false, false);
        }
        /// <summary>
        /// Runs for every newly created document and prepares that document's database rather than
        /// the active one.
        /// </summary>
        private void OnDocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            Document DWG = e.Document;//当前图形文档对象
            Database dwgDataBase = DWG.Database;//当前图形文档对象的图形数据库     

            Autodesk.AutoCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", "0");

            // The message is shown when the launcher file exists in the shx folder; its path text
            // has forward slashes in the folder part and a backslash before the file name.
            if (File.Exists(PathName + @"\LauncherDirectory.txt"))
            {
                string Path = PathName.Replace('\\', '/') + @"\LauncherDirectory.txt";
                System.Windows.Forms.MessageBox.Show("Load error................." + Path, "DorveLia: Transverse drainage", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }


            // Mirrors the style and block steps of Initialize but skips the layer setup.
            using (Transaction trans = dwgDataBase.TransactionManager.StartTransaction())
            {

                //新建文字样式
                TextStyleTable newTextStyleTable = trans.GetObject(dwgDataBase.TextStyleTableId, OpenMode.ForWrite) as TextStyleTable;
                if (!newTextStyleTable.Has("SJFonts"))
                {
                    TextStyleTableRecord newTextStyleTableRecord = new TextStyleTableRecord();
                    newTextStyleTableRecord.Name = "SJFonts";
                    System.Drawing.Font f = new System.Drawing.Font("@宋体", 12, GraphicsUnit.Pixel);
                    string fontName = "@" + "宋体";

                    if (f.Name != fontName)
                    {
                        fontName = "@" + "宋体";
                    }
                    f.Dispose();

                    newTextStyleTableRecord.Font = new FontDescriptor(fontName, false, false, 1, 0);

                    newTextStyleTable.Add(newTextStyleTableRecord);
                    trans.AddNewlyCreatedDBObject(newTextStyleTableRecord, true);
                }

                //添加模板图cad块
                BlockTable bk = (BlockTable)trans.GetObject(dwgDataBase.BlockTableId, OpenMode.ForRead);//查询块表是否已经存在块
                if (!bk.Has("TDPIPEINFO"))
                {
                    Utls.CreateBlk_PipeInfo();
                }
                trans.Commit();
            }

        }
    }
    #endregion
}
