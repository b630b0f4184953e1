/*
 * Identifies a project by its project and workspace names, together with a list of its pieces.
 */
using System.Collections.Generic;


namespace PolyWorksObmeVo.Logic.Core
{
	public class UpdatedProject
	{
		public string ProjectName { get; set; }
		public string WorkspaceName { get; set; }
		public List<string> Pieces { get; set; }
	}
}
