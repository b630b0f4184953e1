using PolyWorksObmeVo.Controller.Factory;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// The add-in's running state: started when the add-in connects to Excel, it tracks Excel's
    /// workbooks as report workbooks (App) until Finish.
    /// </summary>
    public static class ObmeVoApp
    {
        public static ObmeVoAppImp Imp { get; private set; }

        public static IObmeVo App => Imp?.ObmeVo;

        public static void Start(IViewFactory views, Application app)
        {
            Imp = new ObmeVoAppImp(views, app);
        }

        public static void Finish()
        {
            Imp?.Finish();
            Imp = null;
        }
    }
}
