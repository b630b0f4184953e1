/*
 * Runs an update over a list of UpdateData items with an optional cancellation token. It raises
 * OnUpdate or OnError with the item concerned, and OnFinish when done. UpdateType and
 * ShouldDoAutomaticSave configure the run.
 */
using System;
using PolyWorksObmeVo.Logic.Core;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
	public interface IUpdateFormLogic
	{
		UpdateType UpdateType { get; set; }
		bool ShouldDoAutomaticSave { get; set; }

		event EventHandler<UpdateData> OnError;
		event EventHandler OnFinish;
		event EventHandler<UpdateData> OnUpdate;

		Task Start(List<UpdateData> toUpdate, CancellationToken token = default(CancellationToken));
	}
}
