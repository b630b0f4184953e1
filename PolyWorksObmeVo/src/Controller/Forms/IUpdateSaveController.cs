/*
 * Declares an asynchronous save step that takes update data and returns an UpdateSaveResponse.
 */
using PolyWorksObmeVo.Logic;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IUpdateSaveController {
		Task<UpdateSaveResponse> Start(List<UpdateData> toSave);
	}
}
