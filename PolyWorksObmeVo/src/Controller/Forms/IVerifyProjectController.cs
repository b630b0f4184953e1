/*
 * Declares asynchronous checks, per UpdateType, that the projects needed for an update were found
 * and verified.
 */
using PolyWorksObmeVo.Logic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IVerifyProjectController {
		Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType t);
		Task<VerifyProjectResponse> VerifyProjects(UpdateType t);
	}
}
