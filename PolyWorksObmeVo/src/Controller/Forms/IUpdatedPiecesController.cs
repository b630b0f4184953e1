/*
 * Declares a controller that displays the pieces of an UpdatedProject.
 */
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IUpdatedPiecesController {
		void ShowUpdatedPieces(UpdatedProject updatedProject);
	}
}
