/*
 * Shared base for pieces and piece templates. It holds their child lists and a filter key. The
 * constructor fills four of the child lists with empty lists and sets FilterForName to "Name";
 * derived constructors run after it and may overwrite that key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanroVel.Inspector
{
    public class PieceBase : Resource
    {
        public PieceBase()
        {
            listMeasurementObjects = new List<MeasurementObject>();
            listControlViews = new List<ControlView>();
            listReports = new List<Report>();
            listReportItemSnapshots = new List<ReportItemSnapshot>();
            // Default filter key, which Piece and PieceTemplate replace with the JSON key of their
            // own name property.
            FilterForName = "Name";
        }

        public string BaseName
        {
            get
            {
                // Piece is tested first. A piece yields PieceName, a template yields Name, and any
                // other subclass gets an empty string.
                if (this is Piece)
                {
                    return ((Piece)this).PieceName;
                }
                else if (this is PieceTemplate)
                {
                    return ((PieceTemplate)this).Name;
                }
                return string.Empty;
            }
        }

        public List<MeasurementObject> listMeasurementObjects { get; set; }
        public List<ControlView> listControlViews { get; set; }
        public List<Report> listReports { get; set; }
        public List<ReportItemSnapshot> listReportItemSnapshots { get; set; }
        public List<ReportItemTable> listReportTables { get; set; }
        public virtual string FilterForName { get; set; }
    }
}
