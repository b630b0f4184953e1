/*
 * Produces the strings for PolyWorks value lookups by pulling named fields out of a positional
 * parameter list. Each list-based method casts a UDFEnums value to an int and uses it as an index
 * into the list. It then passes the fields, unchanged, to the matching PW_* type's
 * ToStringMacroIfError together with the on-error value. The list must have an entry at every
 * index the enum uses, or the indexer throws ArgumentOutOfRangeException. ControlProperty takes
 * its values as separate arguments instead.
 */
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class UDFBuilder : IUDFBuilder
    {
        public string ProjectProperty(List<string> parameters, object onErrorValue = null)
        {
            // Each enum member names a position in parameters, so the order of the list must
            // follow the PROJECT_PROPERTY enum.
            string workspace = parameters[(int)UDFEnums.PROJECT_PROPERTY.FILE_POLYWORKS];
            string projectId = parameters[(int)UDFEnums.PROJECT_PROPERTY.PROJECT_ID];
            string propId = parameters[(int)UDFEnums.PROJECT_PROPERTY.PROPERTY_ID];
            
            // onErrorValue defaults to null and is forwarded as is.
            return PW_ProjectProperty.ToStringMacroIfError(workspace, projectId, propId, onErrorValue);
        }

        public string PieceProperty(List<string> parameters, object onErrorValue = null)
        {
            // Uses the PIECE_PROPERTY enum, which adds a piece id between the project and the
            // property.
            string workspace = parameters[(int)UDFEnums.PIECE_PROPERTY.FILE_POLYWORKS];
            string projectId = parameters[(int)UDFEnums.PIECE_PROPERTY.PROJECT_ID];
            string pieceId = parameters[(int)UDFEnums.PIECE_PROPERTY.PIECE_ID];
            string propId = parameters[(int)UDFEnums.PIECE_PROPERTY.PROPERTY_ID];
            return PW_PieceProperty.ToStringMacroIfError(workspace, projectId, pieceId, propId, onErrorValue);
        }

        public string MeasurementCVProperty(List<string> parameters, object onerrorvalue = null)
        {
            string workspace = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.FILE_POLYWORKS];
            string projectId = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.PROJECT_ID];
            string pieceId = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.PIECE_ID];
            string controlviewId = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.CONTROLVIEW_ID];
            // The measurement path arrives as a single string and is not split here.
            string measurementPath = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.MEASUREMENT_PATH];
            string propId = parameters[(int)UDFEnums.MEASUREMENT_PROPERTY.PROPERTY_ID];

            return PW_ControlPropertyFromControlView.ToStringMacroIfError(workspace, projectId, pieceId, controlviewId, measurementPath, propId,onerrorvalue);
        }

        public string ObjectProperty(List<string> parameters, object onerrorvalue = null)
        {
            string workspace = parameters[(int)UDFEnums.OBJECT_PROPERTY.FILE_POLYWORKS];
            string projectId = parameters[(int)UDFEnums.OBJECT_PROPERTY.PROJECT_ID];
            string pieceId = parameters[(int)UDFEnums.OBJECT_PROPERTY.PIECE_ID];
            string objectId = parameters[(int)UDFEnums.OBJECT_PROPERTY.OBJECT_ID];
            string propId = parameters[(int)UDFEnums.OBJECT_PROPERTY.PROPERTY_ID];
            return PW_ObjectProperty.ToStringMacroIfError(workspace, projectId, pieceId, objectId, propId, onerrorvalue);
        }

        /// <summary>
        /// No list is involved, so no index lookup can fail here; the caller supplies each id
        /// directly.
        /// </summary>
        public string ControlProperty(string workspace, string project, string piece, string object_, string control, string property, object defaultValue = null)
        {
            return PW_ControlPropertyFromObject.ToStringMacroIfError(workspace, project, piece, object_, control, property, defaultValue);
        }

        public string ReportItemElement(List<string> parameters, object onerrorvalue = null)
        {
            string workspace = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.FILE_POLYWORKS];
            string project = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.PROJECT_ID];
            string piece = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.PIECE_ID];
            string report = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.REPORT_ID];
            // The sheet and cell references are passed on as plain strings, with no parsing.
            string sheetref = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.REPORT_SHEETREF];
            string cellref = parameters[(int)UDFEnums.REPORT_ITEM_ELEMENT.REPORT_CELLREF];

            return PW_ReportTableValue.ToStringMacroIfError(workspace, project, piece, report, sheetref, cellref, onerrorvalue);
        }

        /// <summary>
        /// Doubles every double quote, so a"b becomes a""b; param must not be null, because Replace
        /// is called on it.
        /// </summary>
        private string ScapeDoubleQuotes(string param)
        {
            return param.Replace("\"", "\"\"");
        }


    }
}
