/*
 * Models the snapshot images placed on a report sheet. SnapData holds a picture's width, height,
 * top and left as read from or passed to Excel pictures, and PWPicture wraps an interop Picture
 * with float geometry that starts at zero. PWSnap is one snapshot record: its Id is the name of
 * its Excel picture, its Context names the source, and RI chooses between the report-item and
 * control-view snapshot ids of that context. Refreshing is delegated to an ISnapshotUpdater, which
 * must be attached before UpdateAsync is called.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
	public class SnapData
	{
		/// <summary>
		/// Defaults to a 10 by 10 box at the top-left origin, which is used when a snap has no
		/// recorded geometry.
		/// </summary>
		public SnapData()
		{
			Width = 10;
			Height = 10;
			Top = 0;
			Left = 0;
		}

		public SnapData(double w, double h, double t, double l)
		{
			Width = w;
			Height = h;
			Top = t;
			Left = l;
		}

		public double Width { get; set; }
		public double Height { get; set; }
		public double Top { get; set; }
		public double Left { get; set; }
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PWPicture
	{
		public Microsoft.Office.Interop.Excel.Picture Pic { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float Top { get; set; }
		public float Left { get; set; }

		public PWPicture()
		{
			Width = 0;
			Height = 0;
			Top = 0;
			Left = 0;
		}
	}

	public class PWSnap : IReportObject
	{
		public string Id { get; set; }
		public PWInspector.Common.Models.Context Context { get; set; }
		public SnapData SnapData { get; set; }
		public bool RI { get; set; }
		public ISnapshotUpdater Updater { get; set; }
		public string WorkspaceNameOrId { get { return Context.Workspace; } }
		public string ProjectNameOrId { get { return Context.Project; } }
		public System.Drawing.Image Source { get; set; }

		/// <summary>
		/// SnapData and Updater start null; SnapshotManager attaches itself as the updater when it
		/// links a snap to a picture.
		/// </summary>
		public PWSnap(string id, PWInspector.Common.Models.Context ctx, bool ri = false)
		{
			Id = id;
			Context = ctx;
			SnapData = null;
			RI = ri;
			Updater = null;
		}

		public async Task UpdateAsync()
		{
			// Without an updater the snap cannot refresh itself, so the call fails with a plain
			// Exception.
			if (Updater == null)
			{
				throw new Exception("No updater given for snapshot");
			}
			else
			{
				try
				{
					await Updater.Update(this);
				}
				catch (Exception)
				{

					throw;
				}
			}
		}

		public PWInspector.Common.Models.Context GetContext()
		{
			return Context;
		}

		public string GetContextId()
		{
			if (!RI)
			{
				return Context.ControlViewSnapshot;
			}
			else
			{
				return Context.ReportItemSnapshot;
			}
		}

		/// <summary>
		/// Replaces the middle part of an underscore-separated picture name with the current
		/// snapshot id: for example, "PWSNAP_A_G" with RI true and ReportItemSnapshot "B" gives
		/// "PWSNAP_B_G". A name with fewer than three parts throws IndexOutOfRangeException, and
		/// any parts after the third are dropped.
		/// </summary>
		public string RenamePicture(string currentName)
		{
			string newName = string.Empty;
			if (RI)
			{
				newName = currentName.Split('_')[0] + "_" + Context.ReportItemSnapshot + "_" + currentName.Split('_')[2];
			}
			else
			{
				newName = currentName.Split('_')[0] + "_" + Context.ControlViewSnapshot + "_" + currentName.Split('_')[2];
			}
			return newName;
		}
	}
}
