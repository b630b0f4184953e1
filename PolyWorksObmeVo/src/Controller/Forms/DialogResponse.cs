/*
 * Lists dialog outcomes, with NoResponse kept apart from every button answer.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public enum DialogResponse {
		OK,
		Cancel,
		NO,
		YES,
		NoResponse
	}
}
