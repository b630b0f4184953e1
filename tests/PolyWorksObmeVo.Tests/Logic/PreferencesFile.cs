using System;
using System.IO;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Tests.Logic
{
    /// <summary>
    /// The add-in's preferences file of whoever runs the tests: what a test writes there is undone
    /// when it ends.
    /// </summary>
    internal sealed class PreferencesFile : IDisposable
    {
        private readonly string path = new Config().PreferencesFilePath + "RLPreferences.json";
        private readonly string saved;

        public PreferencesFile()
        {
            saved = File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void Dispose()
        {
            if (saved == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, saved);
            }
        }
    }
}
