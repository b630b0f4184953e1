/*
 * Registers a PWFormula with its calling cell and returns an object for that cell; events carry
 * the IFormula registered or unregistered.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core.UDF;
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core
{
	public interface IRTDServer
	{
		object Register(PWFormula formula, CallerData cell);

		event EventHandler<IFormula> OnRegistration;
		event EventHandler<IFormula> OnUnregistration;

		List<IFormula> GetFormulas();
	}
}
