/*
 * Gathers plain types: an exception that carries a ManagedException code and optional Content, a
 * snapshot record, shapes for error content with nested sub-results, and a hierarchy in which
 * PWProjectData holds workspaces that hold projects. The constructors create empty lists, so
 * callers can add items straight away. None of these types use JsonProperty attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LanroVel.Inspector
{
  public class CustomException : Exception
  {
    public enum ManagedException
    {
      CV_NoControl,
      CV_NoItems,
      CV_NoItemsNoSnaps
    }

    public ManagedException type;

    /// <summary>
    /// No message is passed to the base Exception, so Message holds the default text and the code
    /// is kept only in type.
    /// </summary>
    public CustomException(ManagedException type)
    {
      this.type = type;
    }

    public string Content { get; set; }
  }

  public class Snapshot
  {
    public string Content { get; set; }

    public string Name { get; set; }

    public string Id { get; set; }
  }

  public class ExceptionSubResults
  {
    public string id;
    public string message;
    public string type;
  }

  public class ExceptionContent
  {
    public string id;
    public string message;
    public List<ExceptionSubResults> subResults;
  }

  public class PWProject
  {
    public PWProject() { }

    public PWProject(string projectName, string projectId, string sourceversion)
    {
      this.Name = projectName;
      this.Id = projectId;
      this.SourceVersion = sourceversion;
    }
    public string Name { get; set; }
    public string Id { get; set; }
    public string SourceVersion { get; set; }
  }

  public class PWWorkspace
  {
    public PWWorkspace()
    {
      this.Project = new List<PWProject>();
    }
    /// <summary>
    /// Removes the directory and the extension from Fullpath, so "a/b/Main.ws" gives "Main"; a null
    /// Fullpath gives null.
    /// </summary>
    public string GetWorkspaceName()
    {
      return Path.GetFileNameWithoutExtension(this.Fullpath);
    }
    public string Fullpath { get; set; }
    public string Id { get; set; }
    public List<PWProject> Project { get; set; }

  }
    public class PWProjectData
    {
        /// <summary>
        /// Workspaces starts empty, and each PWWorkspace in it creates its own empty Project list.
        /// </summary>
        public PWProjectData()
        {
            Workspaces = new List<PWWorkspace>();
        }
        public string Version { get; set; }
    public List<PWWorkspace> Workspaces { get; set; }
  }

}
