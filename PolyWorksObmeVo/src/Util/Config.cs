/*
 * Builds the add-in's folder paths from the per-user and the machine-wide application-data
 * folders, and creates the shared folder and its tmp subfolder.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    public class Config
    {
        // Defaults values
        public string RootPath { get; set; }

        public string RLFolder { get; set; }

        public string SnapTmp { get; set; }

        public string UserLocalPath { get; set; }

        public string PreferencesFilePath { get; set; }

        public string DocumentationFilePath { get; set; }

        /// <summary>
        /// Each construction touches the file system. Any failure switches RootPath, RLFolder and
        /// SnapTmp to fixed paths under C:\temp.
        /// </summary>
        public Config()
        {
            try
            {
                this.UserLocalPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                this.RootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                this.PreferencesFilePath = this.UserLocalPath 
                                        + "\\WelneTra\\ObmeVo\\";

                this.RLFolder = this.RootPath + "\\WelneTra\\ObmeVo\\";
                this.DocumentationFilePath = this.RLFolder + "\\documentation\\";
                this.SnapTmp = this.RLFolder + "tmp\\tmp.png";

                // The tmp folder has to exist before anything writes SnapTmp inside it.
                if (!Directory.Exists(this.RLFolder))
                {
                    Directory.CreateDirectory(this.RLFolder);
                }

                if (!Directory.Exists(this.RLFolder + "tmp"))
                {
                    Directory.CreateDirectory(this.RLFolder + "tmp");
                }
            }
            catch (Exception)
            {
                // The fallback only reassigns paths and does not create folders. UserLocalPath,
                // PreferencesFilePath and DocumentationFilePath keep whatever values were set
                // before the failure.
                this.RootPath = "C:\\temp";
                this.RLFolder = this.RootPath + "\\ObmeVo\\";
                this.SnapTmp = this.RLFolder + "tmp\\tmp.png";
            }
        }
    }
}
