using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Class to save all the data of the Multi piece report workbook.
    /// </summary>
    public class ReportMultiPiecesWorkbookData
    {
        /// <summary>
        /// Multi pieces report workbook list of new pieces.
        /// </summary>
        public NewPiecesData DestinationData { get; set; }
        /// <summary>
        /// Choices of pieces from te source.
        /// </summary>
        public ChoicesData ChoicesData { get; set; }
        /// <summary>
        /// List of data from pieces with different project.
        /// </summary>
        public List<IFormula> DifferentProjectData { get; set; }

        /// <summary>
        /// Constructor of ReportMultiPiecesWorkbookData.
        /// </summary>
        public ReportMultiPiecesWorkbookData()
        {
            // Both collections are created up front, so a new model never has null DestinationData
            // or ChoicesData.
            DestinationData = new NewPiecesData();
            ChoicesData = new ChoicesData();
        }
    }
}
