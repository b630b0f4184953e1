/*
 * Connects the add-in to Excel's lifecycle. AutoOpen loads MyCom as a COM add-in; its OnConnection
 * stores the Excel Application and starts ObmeVoApp with it. OnDisconnection finishes ObmeVoApp
 * and then releases that Application reference. A second COM add-in, the server, is loaded
 * alongside it.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.UI.Forms;
using System;
using System.Runtime.InteropServices;

namespace PolyWorksObmeVo.UI.Ribbon
{
    [ComVisible(true)]
    public class MyCom : ExcelComAddIn
    {
        /// <summary>
        /// Set in StartPlugin and cleared in ReleaseDNAObjects. The null check there makes a second
        /// release do nothing.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application MyExcelApp;
        public override void OnAddInsUpdate(ref Array custom)
        {
        }

        public override void OnBeginShutdown(ref Array custom)
        {
        }

        public override void OnConnection(object Application, ExcelDna.Integration.Extensibility.ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            StartPlugin();
        }

        public override void OnDisconnection(ExcelDna.Integration.Extensibility.ext_DisconnectMode RemoveMode, ref Array custom)
        {
            FinishPlugin();
        }

        public override void OnStartupComplete(ref Array custom)
        {
        }

        private void StartPlugin()
        {

            MyExcelApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;

            ObmeVoApp.Start(new ViewFactory(), MyExcelApp);

        }
        private void FinishPlugin()
        {
            ObmeVoApp.Finish();
            // Runs after ObmeVoApp.Finish so the application is shut down before its Excel
            // object is released.
            this.ReleaseDNAObjects();
        }


        private void ReleaseDNAObjects()
        {
            if (MyExcelApp == null) return;

            // FinalReleaseComObject drops all of the wrapper's reference counts at once, not just
            // one.
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(MyExcelApp);
            MyExcelApp = null;

            // Collecting twice, with a finalizer wait before each collection, lets the second
            // collection reclaim objects that were freed only by finalizers run after the first.
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }

    public class PWAddin : IExcelAddIn
    {
        private ExcelComAddIn com_addin;
        
        public void AutoOpen()
        {           
            com_addin = new MyCom();
            ExcelComAddInHelper.LoadComAddIn(com_addin);   
            // The named-pipe server is a COM add-in of its own, loaded the same way.
            ExcelComAddInHelper.LoadComAddIn(new PolyWorksObmeVo.Server.ServerAddin());
        }

        public void AutoClose()
        {
        }
    }
}
