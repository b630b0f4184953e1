/*
 * The two answers an IMigrationErrorHandler returns after a migration error.
 */
namespace PolyWorksObmeVo.Controller {
	public enum MigrationErrorUserResponse {
		ContinueAnyWay,
		Cancel
	}
}
