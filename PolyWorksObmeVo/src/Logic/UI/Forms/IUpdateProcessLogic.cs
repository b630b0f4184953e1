using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using Newtonsoft.Json;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
	/// <summary>
	/// Contains methods for updating process
	/// Extracted to do unit testing
	/// </summary>
	public interface IUpdateProcessLogic
	{
		/// <summary>
		/// Store a bool to finish update process
		/// flag set in RLForm while updating
		/// </summary>
		bool OutOfRangeInList { get; set; }

		/// <summary>
		/// Get a collection of UpdateData from workbook
		/// </summary>
		/// <returns>A list of UpdateData to update or a list of snaps to update as well</returns>
		Task<List<UpdateData>> FindDataToUpdate(UpdateType t, CancellationToken token = default(CancellationToken));
		
		/// <summary>
		/// PolyWorks inspector needs to update each piece in active project
		/// </summary>
		bool IsCurrentPieceUpdate(List<UpdateData> data);

		/// <summary>
		/// Launching PolyWorksReviewer is needed when there are formulas to update in PolyWorks projects
		/// or snaps inside a piece
		/// </summary>
		bool LaunchReviewerIsNeeded();

		/// <summary>
		/// Reports save status for each project being updated.
		/// </summary>
		Task<List<SaveVerificationStatus>> GetSaveStatus(List<UpdateData> dataToUpdate, CancellationToken token = default(CancellationToken));

		/// <summary>
		/// Returns a found status for projects being updated
		/// note that some projects cannot exist unless the user switch to another workspace that registered it
		/// if there are not projects it just evaluates only if any report server is connected
		/// this is a SHOULD DO because is not a funamental requirement
		/// </summary>
		/// <returns>Found status for projects being updated</returns>
		Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType t);

		/// <summary>
		/// Save each modified project not being PieceTemplates
		/// here we should set the active project to the project being saved
		/// </summary>
		/// <param name="unsavedProjects">A collection of unsaved project, it is passed to prevents an additional iteration of projectNames</param>
		/// <param name="skipWorkbookNtification">Ignore workbook notification improve performance of save loop</param>
		/// <returns>A Task</returns>
		Task SaveProjects(List<UpdateData> unsavedProjects, bool skipWorkbookNtification = false, CancellationToken token = default(CancellationToken));

		/// <summary>
		/// The workbook that every method works on; it must be set before any method is called.
		/// </summary>
		IReportWorkbook WorkBook { get; set; }
	}
}
