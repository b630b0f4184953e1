/*
 * Declares a handler that asks the user about a migration exception, optionally with a
 * continue-anyway message, and returns their choice.
 */
using System;

namespace PolyWorksObmeVo.Controller {
	public interface IMigrationErrorHandler {
		MigrationErrorUserResponse AskUser(Exception error);
		MigrationErrorUserResponse AskUser(Exception error, string continueAnyWayErrorMsg);
	}
}
