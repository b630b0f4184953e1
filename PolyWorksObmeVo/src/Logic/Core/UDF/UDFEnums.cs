namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Positions of the worksheet function arguments in the parameter lists that UDFBuilder
    /// reads, in the order the functions take them.
    /// </summary>
    public static class UDFEnums
    {
        public enum PROJECT_PROPERTY { FILE_POLYWORKS, PROJECT_ID, PROPERTY_ID }

        public enum PIECE_PROPERTY { FILE_POLYWORKS, PROJECT_ID, PIECE_ID, PROPERTY_ID }

        public enum MEASUREMENT_PROPERTY { FILE_POLYWORKS, PROJECT_ID, PIECE_ID, CONTROLVIEW_ID, MEASUREMENT_PATH, PROPERTY_ID }

        public enum OBJECT_PROPERTY { FILE_POLYWORKS, PROJECT_ID, PIECE_ID, OBJECT_ID, PROPERTY_ID }

        public enum REPORT_ITEM_ELEMENT { FILE_POLYWORKS, PROJECT_ID, PIECE_ID, REPORT_ID, REPORT_SHEETREF, REPORT_CELLREF }
    }
}
