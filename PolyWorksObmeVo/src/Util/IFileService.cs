/*
 * Wraps file-system operations, most of which report success as bool rather than throwing.
 * Alongside them it reads a version year and opens a file by path.
 */
using System.IO;

namespace PolyWorksObmeVo.Util
{
    public interface IFileService
    {
        bool DirectoryExists(string d);
        bool Exists(string d);
        bool CreateDirectory(string d);
        bool CreateFile(string d);
        bool WriteAll(string path, string contents);
        string ReadAll(string path);
        Stream Open(string path);
        void Delete(string path);
        /// <summary>
        /// Reports as bool whether the file at this path is in use.
        /// </summary>
        bool IsInUse(string file);
        string GetVersionYear();
        bool OpenFile(string path);
    }
}
