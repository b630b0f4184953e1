/*
 * Wraps System.IO file and directory calls, plus shell opening, behind IFileService so that
 * callers can substitute it.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    [ExcludeFromCodeCoverage]
    public class FileService : IFileService
    {
        public char DirectorySeparator { get { return Path.DirectorySeparatorChar; } private set { } }

        public bool Exists(string d)
        {
            return File.Exists(d);
        }

        public bool DirectoryExists(string d)
        {
            return Directory.Exists(d);
        }

        /// <summary>
        /// Directory.CreateDirectory returns an object on success and throws on failure, so this
        /// returns true or throws.
        /// </summary>
        public bool CreateDirectory(string d)
        {
            if (Directory.CreateDirectory(d) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the file, or truncates an existing one, to empty content.
        /// </summary>
        public bool CreateFile(string d)
        {
            File.WriteAllText(d, "");
            return true;
        }

        public bool WriteAll(string path, string contents)
        {
            File.WriteAllText(path, contents);
            return true;
        }

        public string ReadAll(string path)
        {
            return File.ReadAllText(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        public Stream Open(string path)
        {
            return File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Opening for read-write with no sharing fails while another handle is open. Any
        /// IOException counts as in use, including a missing file, so callers check Exists first.
        /// </summary>
        public bool IsInUse(string file)
        {
            try
            {
                using (Open(file))
                {
                }
            }
            catch (IOException)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the text before the first space of the first informational-version attribute.
        /// </summary>
        public string GetVersionYear()
        {
            var version = ((AssemblyInformationalVersionAttribute[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false))[0].InformationalVersion.ToString();
            return version.Split(' ')[0];
        }

        /// <summary>
        /// Process.Start opens the path with its associated program; any exception yields false.
        /// </summary>
        public bool OpenFile(string path)
        {
            try
            {
                Process.Start(path);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
