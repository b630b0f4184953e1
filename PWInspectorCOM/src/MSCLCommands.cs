/*
 * Builds macro script text for many host operations without executing anything; callers must send
 * the returned string to a command center themselves. Each method returns text that starts with
 * the version header line. The command lines that follow carry most string arguments inside double
 * quotes, in the order the method writes them.
 */
using System;

namespace PWInspectorCOM
{
    public class MSCLCommands
    {
        /// <summary>
        /// Header shared by the scripts; its trailing newline puts the commands on the following
        /// line.
        /// </summary>
        static string BaseVersion = "version \"5.0\"\n";

        internal string StartRestAPIInspector(int currentPort)
        {
            // The port is written as a bare number, so 8080 gives REST_API SERVER START( 8080,
            // output ) after declaring output.
            return BaseVersion + "DECLARE output\n REST_API SERVER START( " + currentPort.ToString() + ", output )\n";
        }

        public string LoadProject(string workspace, string project, string piece)
        {
            // Arguments are quoted and written in the order workspace, project, piece.
            return BaseVersion + "FILE OPEN_PROJECT_IN_PWK(\""
                                        + workspace + "\" , \""
                                        + project + "\",\""
                                        + piece + "\")";
        }

        public string StartInspectorModule(string workspace)
        {
            // The quoted workspace comes first, then the declared out variable, the literal "On"
            // and an empty trailing slot.
            return BaseVersion + "DECLARE out " +
                 "\nMODULE POLYWORKS_INSPECTOR START (\"" + workspace + "\" ,out ,\"On\", )";

        }



        /// <param name="prop">
        /// @"NAME" or @"PART_NUMBER"</param>
        internal string ChangeProjectProp(string prop, string value)
        {
            return BaseVersion + "PROJECT PROPERTIES STANDARD(\""
                        + prop
                        + "\",\""
                        + value + "\")";
        }

        internal string ChangePieceProp(string piece, string prop, string value)
        {
            // Writes the same header as a literal instead of BaseVersion. The piece comes first,
            // then the property and the value.
            return
                "version \"5.0\"\n"
                + "PIECE PROPERTIES STANDARD(\""
                        + piece + "\", \"" + prop + "\",\"" + value
                    + "\")";
        }

        public string ChangeActivePiece(string name)
        {
            return BaseVersion
                        + "DECLARE currentPieceName\n"
                        + "PIECE OPEN ( \""+ name + "\")\n";
        }

        public string ChangeToPieceTemplate(string name)
        {
            return BaseVersion
                        + "PIECE TEMPLATE OPEN ( \""
                        + name + "\")";

        }

        internal string Save()
        {
            return BaseVersion
                        + "FILE SAVE_PROJECT(\"\", \"\")";
        }

        internal string CVChangeCharNo(string controlNames, string newValue, string objectName)
        {
            // Argument order is control names, new value, object name; CVChangeCharName and
            // CVChangeNote use the same order.
            return BaseVersion + "MEASURE CONTROL CHARACTERISTIC_NUMBER(\""
                                                + controlNames + "\" , \""
                                                + newValue + "\",\""
                                                + objectName + "\")";
        }

        internal string UpdateCVSnapshots(string cvName, string axisPose)
        {
            // Sets the Z pose before updating the named control view, so the update runs with that
            // pose in effect.
            return BaseVersion + "VIEW POSE Z_POS(\"" + axisPose + "\")" +
                "\nMEASURE CONTROL_VIEW UPDATE(\"" + cvName + "\")";
        }

        internal string CVChangeCharName(string controlName, string newValue, string objectName)
        {
            return BaseVersion + "MEASURE CONTROL CHARACTERISTIC_NAME(\""
                                               + controlName + "\" , \""
                                               + newValue + "\",\""
                                               + objectName + "\")";
        }

        internal string CVChangeNote(string controlName, string newValue, string objectName)
        {
            return BaseVersion + "MEASURE CONTROL NOTE(\""
                                          + controlName + "\" , \""
                                          + newValue + "\",\""
                                          + objectName + "\")";
        }

        internal string SetMode()
        {
            // Returns only the header, giving a script with no commands.
            return BaseVersion;
        }


        internal string ChangeObjFeatProperty(string objectName, string newValue, int option)
        {
            // Option 0 clears the selection, selects objectName, sets its datum label to newValue
            // and then issues the name command with objectName. Any other option renames
            // objectName to newValue in one line.
            if (option == 0)
            {
                return BaseVersion
                    + "TREEVIEW OBJECT SELECT NONE "
                    + "\nTREEVIEW OBJECT SELECT ( \"" + objectName + "\", \"On\")"
                    + "\nTREEVIEW FEATURE PROPERTIES DATUM_LABEL( \"" + newValue + "\")"
                    + "\nTREEVIEW OBJECT PROPERTIES NAME( \"" + objectName + "\")";
            }
            else
            {
                return BaseVersion + "TREEVIEW OBJECT PROPERTIES NAME( \""
                                        + newValue + "\",\"" + objectName + "\")";
            }
        }
        internal string ChangeFeatureProperty(string objectName, string property, string newValue)
        {
            // Uppercasing turns "name" into NAME( "v","obj") in the command; a null property
            // throws NullReferenceException here.
            property = property.ToUpper();
            return BaseVersion + "TREEVIEW OBJECT PROPERTIES " + property + "( \""
                                + newValue + "\",\"" + objectName + "\")";

        }
        internal string ChangeObjectCustomProperty(string customProperty, string newValue, string objectName)
        {
            return BaseVersion + "TREEVIEW OBJECT PROPERTIES CUSTOM " +
                         "(\"" + customProperty + "\",\"" + newValue + "\",\"" + objectName + "\")";
        }
        internal string ChangePieceCustomProperty(string customProperty, string newValue, string pieceName)
        {
            // The piece name comes first in the script even though it is the last parameter.
            return BaseVersion + "PIECE PROPERTIES CUSTOM " +
                         "(\"" + pieceName + "\",\"" + customProperty + "\",\"" + newValue + "\")";
        }
        internal string ChangeProjectCustomProperty(string customProperty, string newValue)
        {
            // The project-level variant takes only a property and a value, since it names no
            // object or piece.
            return BaseVersion + "PROJECT PROPERTIES CUSTOM " +
                         "(\"" + customProperty + "\",\"" + newValue + "\")";
        }
        //DECLARE version  
        // HELP SOFTWARE VERSION GET(version)

        internal string GetVersion(string outParamName = "version")
        {
            // The variable name is both declared and passed unquoted as the output argument. The
            // default gives DECLARE version, then HELP SOFTWARE VERSION GET(version).
            return BaseVersion + "DECLARE " + outParamName + " " +
                "\nHELP SOFTWARE VERSION GET(" + outParamName + ")";
        }

        internal string NewPiece(string pieceName = "new piece")
        {
            return BaseVersion + "PIECE NEW (\"" + pieceName + "\")";
        }

        internal string DeletePiece(string pieceName, bool isPieceTemplate)
        {
            // Passing true selects the template command, so piece p1 gives PIECE TEMPLATE DELETE
            // ("p1").
            string command = isPieceTemplate ? "PIECE TEMPLATE DELETE" : "PIECE DELETE";
            return BaseVersion + command + " (\"" + pieceName + "\")";
        }

        public string ChangeConfig(string configFile)
        {
            // Loads configFile; ExportConfig writes to a file the same way, and
            // RestoreDefaultConfig takes no argument.
            return BaseVersion + "CONFIG LOAD(\"" + configFile + "\")";
        }

        public string ExportConfig(string configFile)
        {
            return BaseVersion + "CONFIG EXPORT(\"" + configFile + "\")";
        }

        public string RestoreDefaultConfig()
        {
            return BaseVersion + "CONFIG RESTORE_POLYWORKS_DEFAULTS()";

        }

        public string UpdateReportItemSnapshot(string snapshotName, string axisPose)
        {
            // The script walks report items from the highest index down. On a name match it reads
            // the snapshot height to confirm the item is a snapshot. A height above -1 records the
            // index and sets the counter to 0, which ends the loop. If an index was found, that
            // item is selected and deleted, the Z pose is set, and a new snapshot is captured
            // under the matched name. The two SET lines are spliced in with explicit newlines.
            string command = BaseVersion + @"
            DECLARE vReportItemSnap
            DECLARE vNumReports
            DECLARE vIndexReport
            DECLARE vFoundIndex
            DECLARE vReportNameI
            DECLARE vSnapHeight
            DECLARE vZpos

            SET vSnapHeight -1
            SET vReportItemSnap """ + snapshotName + "\"\n" + @"SET vZpos """ + axisPose + "\"\n" + @"TREEVIEW REPORT_ITEM COUNT GET(vNumReports )

            SET vIndexReport $vNumReports

            WHILE $vIndexReport
                TREEVIEW REPORT_ITEM NAME GET( $vIndexReport, vReportNameI)


                IF $vReportNameI == $vReportItemSnap
                    # get the height, just to make sure it is a snapshot
                    TREEVIEW REPORT_ITEM SNAPSHOT PROPERTIES HEIGHT GET(vSnapHeight, $vReportItemSnap)


                    IF $vSnapHeight > -1
                        SET vFoundIndex $vIndexReport
                        SET vIndexReport 0
                    ELSE
                        --vIndexReport
                    ENDIF
                ELSE
                    --vIndexReport
                ENDIF
            ENDWHILE

            IF $vFoundIndex > 0
                #remove current snapshot
                TREEVIEW REPORT_ITEM SELECT($vFoundIndex)
                EDIT OBJECT DELETE()

                # change object position
                        VIEW POSE Z_POS( $vZpos)

                # take snap
                        REPORT_ITEM SNAPSHOT CAPTURE( $vReportNameI)

            ENDIF";

            return command;
        }

        internal string GetMSLanguage(string outParamName = "")
        {
            // As in GetVersion, the caller's variable name is declared and receives the output of
            // CONFIG LANGUAGE GET.
            return BaseVersion + "DECLARE " + outParamName + " " +
               "\nCONFIG LANGUAGE GET(" + outParamName + ")";
        }
    }

}
