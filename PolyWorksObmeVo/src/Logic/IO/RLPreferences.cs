/*
 * Defines the user preferences stored as JSON (column filters and sort, font size, panel sizes,
 * and connect and warning options) and moves them between the session object and a file.
 * RLPreferencesHelper treats SessionManager.Preferences as the live copy: GetPreferences reads the
 * file into it, SaveSession copies an object into it, LoadFromSession copies it out, and Save
 * writes an object to the file. RLPreferencesWrapper reads the session copy and, on write, updates
 * the session and then the file. The file service is a static field shared by every helper call.
 */
using PolyWorksObmeVo.Logic.UI.Controls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using PolyWorksObmeVo.Util;
using Newtonsoft.Json;
using System;

namespace PolyWorksObmeVo.Logic.IO
{
    [ExcludeFromCodeCoverage]
    public class RLPreferences
    {
        public List<ColumnFilters> ColumnFilters { get; set; }
        public ColumnSorted ColumnSorted { get; set; }
        public int FontSize { get; set; }
        public Boundaries Boundaries { get; set; }
        public UpdateOnConnectOption UpdateOnconnect { get; set; }
        public ConfirmType InsertWarning { get; set; }

        public bool PromptFindReplaceWarning { get; set; }

        /// <summary>
        /// Defaults; when JSON is deserialized into this type, properties missing from the file
        /// keep these values.
        /// </summary>
        public RLPreferences()
        {
            ColumnFilters = new List<ColumnFilters>();
            ColumnSorted = new ColumnSorted();
            FontSize = 9;
            Boundaries = new Boundaries();
            UpdateOnconnect = UpdateOnConnectOption.Confirm;
            InsertWarning = ConfirmType.True;
            PromptFindReplaceWarning = true;
        }
    }

    [ExcludeFromCodeCoverage]
    public class ColumnFilters
    {
        public string ColumnName { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsDisplayed { get; set; }
        public int Width { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class ColumnSorted
    {
        public string ColumnName { get; set; }
        public SortOrder Sorting { get; set; }

        public ColumnSorted()
        {
            var dims = new DimensionsHeaders();
            ColumnName = dims.CharNo.Name;
            Sorting = SortOrder.None;
        }
    }

    [ExcludeFromCodeCoverage]
    public class Boundaries
    {
        public int PreviewPanelHeight { get; set; }
        public int TaskPanelWidth { get; set; }
        
        public Boundaries()
        {
            PreviewPanelHeight = 550;
            TaskPanelWidth = 350;
        }
    }

    /// <summary>
    /// Read returns the session copy rather than the file contents, so it reflects only what was
    /// last loaded or saved into the session.
    /// </summary>
    public class RLPreferencesWrapper : IRLPreferencesWrapper
    {
        public RLPreferences Read()
        {
            return RLPreferencesHelper.LoadFromSession();
        }

        public void Write(RLPreferences preferences)
        {
            RLPreferencesHelper.SaveSession(preferences);
            RLPreferencesHelper.SaveAllPreferences();
        }
    }


    public class RLPreferencesHelper
    {
        /// <summary>
        /// Static and replaced through SetFileService, so a replacement affects every later read
        /// and write.
        /// </summary>
        private static IFileService Service = new FileService();
        /// <summary>
        /// Read once from Config when the type is first used; the file name is appended directly,
        /// so this path needs a trailing separator to name a file inside the directory.
        /// </summary>
        private static readonly string FilePath = new Config().PreferencesFilePath;
        private static readonly string FileName = "RLPreferences.json";


        public static void SetFileService(IFileService service)
        {
            Service = service;
        }

        /// <summary>
        /// Creates the directory if needed, and creates the file only when it is absent, filling it
        /// with the current session preferences, so an existing file is left as it is. Errors are
        /// logged, not thrown.
        /// </summary>
        public static void VerifyPreferencesFile()
        {
            try
            {
                if (!Service.DirectoryExists(FilePath))
                    Service.CreateDirectory(FilePath);
                if (!Service.Exists(FilePath + FileName))
                {
                    Service.CreateFile(FilePath + FileName);
                    Save(SessionManager.Preferences);
                }
            }
            catch (Exception error)
            {
                Log.LogEntry("Error Verifying Preferences File. ", error);
            }
        }

        /// <summary>
        /// Reads and parses the file, then copies the result into the session. Any failure is
        /// logged and null is returned; a parse that yields null ends the same way, because
        /// SaveSession throws on it.
        /// </summary>
        public static RLPreferences GetPreferences()
        {
            RLPreferences preferences = null;
            string strJson;
            try
            {
                strJson = Service.ReadAll(FilePath + FileName);                             
                preferences = JsonConvert.DeserializeObject<RLPreferences>(strJson);
                SaveSession(preferences);
            }
            catch (Exception error)
            {
                Log.LogEntry("Error On Getting Preferences. ", error);
            }
            return preferences;

        }

        /// <summary>
        /// Zero means keep the stored width; any other value replaces TaskPanelWidth in the session
        /// before the session copy is written to the file.
        /// </summary>
        public static void SaveAllPreferences(int panelWidth = 0)
        {
            if(panelWidth != 0)
                SessionManager.Preferences.Boundaries.TaskPanelWidth = panelWidth;
            Save(LoadFromSession());
        }

        /// <summary>
        /// Assigns references, so the list and nested objects become shared between the given
        /// object and the session rather than duplicated.
        /// </summary>
        public static void SaveSession(RLPreferences preferences)
        {
            SessionManager.Preferences.ColumnFilters = preferences.ColumnFilters;
            SessionManager.Preferences.ColumnSorted = preferences.ColumnSorted;
            SessionManager.Preferences.FontSize = preferences.FontSize;
            SessionManager.Preferences.Boundaries = preferences.Boundaries;
            SessionManager.Preferences.UpdateOnconnect = preferences.UpdateOnconnect;
            SessionManager.Preferences.InsertWarning = preferences.InsertWarning;
            SessionManager.Preferences.PromptFindReplaceWarning = preferences.PromptFindReplaceWarning;
        }

        /// <summary>
        /// A shallow copy: the new object shares the session's filter list, sort and boundary
        /// objects.
        /// </summary>
        public static RLPreferences LoadFromSession()
        {
            RLPreferences tempPreference = new RLPreferences
            {
                ColumnFilters = SessionManager.Preferences.ColumnFilters,
                ColumnSorted = SessionManager.Preferences.ColumnSorted,
                FontSize = SessionManager.Preferences.FontSize,
                Boundaries = SessionManager.Preferences.Boundaries,
                UpdateOnconnect = SessionManager.Preferences.UpdateOnconnect,
                InsertWarning = SessionManager.Preferences.InsertWarning,
                PromptFindReplaceWarning = SessionManager.Preferences.PromptFindReplaceWarning
            };
            return tempPreference;
        }

        private static void Save(RLPreferences preferences)
        {
            string newJson = JsonConvert.SerializeObject(preferences);
            Service.WriteAll(FilePath + FileName, newJson);
        }

    }
}
