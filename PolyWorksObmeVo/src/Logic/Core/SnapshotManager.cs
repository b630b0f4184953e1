/*
 * Keeps the pictures on one report worksheet in step with the sheet's ListSnap records, matching a
 * picture to a snap when the picture name equals the snap's Id. New pictures are named
 * PWSNAP_<snapshot id>_<guid>, and AsociateSnaps later compares the middle part with a snap's
 * context. Images come from DataSource, which must be assigned before Update or GetOnlyImage is
 * called. They are written as PNG to a temp file and inserted with AddPicture, and the static lock
 * keeps two callers from using that file and inserting at the same time. CleanErased drops records
 * whose picture is gone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using DrawingObjects = Microsoft.Office.Interop.Excel.DrawingObjects;
using Picture = Microsoft.Office.Interop.Excel.Picture;

namespace PolyWorksObmeVo.Logic.Core
{
	internal class SnapshotManager : ISnapshotUpdater, ISnapshotManager
	{
		/// <summary>
		/// Static, so the lock is shared by every manager instance, not only the one for this
		/// sheet.
		/// </summary>
		private static object _object = new object();
		public IReportSheet ReportSheet { get; set; }
		public IPolyworksDataSource DataSource { get; set; }
		private string TempImage { get; set; }

		public SnapshotManager(IReportSheet reportSheet)
		{
			Config conf = new Config();
			TempImage = conf.SnapTmp;
			ReportSheet = reportSheet;
		}

		/// <summary>
		/// Inserts the picture at the sheet origin with the image's own width and height, then
		/// names it through LinkSnapshotInSpecificSheet with an empty id.
		/// </summary>
		public void InsertSnapshot(PWSnap tempPW, Image image)
		{
			var reportSheet = ReportSheet;
			Config conf = new Config();
			string tempImage = conf.SnapTmp;

			lock (_object)
			{
				// The image goes through one shared temp file, which is why saving and inserting
				// stay inside the static lock. It is written through a file stream, whose path
				// mapping also holds where the graphics library writes files itself (Mono).
				using (var file = System.IO.File.Create(tempImage)) image.Save(file, ImageFormat.Png);
				reportSheet.Worksheet.Shapes.AddPicture(tempImage, MsoTriState.msoFalse, MsoTriState.msoCTrue, 0, 0, image.Width, image.Height);
				LinkSnapshotInSpecificSheet(reportSheet, tempPW, "");
			};
		}

		/// <summary>
		/// Places the copy at the original's recorded position and size, or at the 10 by 10 default
		/// at the origin if none was recorded. Because no id is passed, linking gives the new
		/// picture a fresh name and adds a new snap.
		/// </summary>
		public async Task InsertDuplicatedSnapshot(PWSnap original, Image image)
		{
			var reportSheet = ReportSheet;
			PWSnap newSnap = original;
			original.SnapData = original.SnapData ?? new SnapData();
			lock (_object)
			{
				using (var file = System.IO.File.Create(TempImage)) image.Save(file, ImageFormat.Png);
				reportSheet.Worksheet.Shapes.AddPicture(TempImage, MsoTriState.msoFalse, MsoTriState.msoCTrue, Convert.ToSingle(original.SnapData.Left), Convert.ToSingle(original.SnapData.Top), Convert.ToSingle(original.SnapData.Width), Convert.ToSingle(original.SnapData.Height));
				LinkSnapshotInSpecificSheet(reportSheet, newSnap);
			};
			await Task.Delay(0);
		}

		/// <summary>
		/// Does nothing when no picture carries the snap's exact Id. The image is fetched before
		/// the lock is taken, so the lock is held only while the sheet changes.
		/// </summary>
		public async Task Update(PWSnap localPWSnap)
		{
			try
			{
				var localPic = FindImageInSheet(localPWSnap.Id);
				if (localPic != null)
				{
					Image newImageAsync = await GetImage(localPWSnap);
					lock (_object)
					{
						UpdateImageInSpecificSheetAsync(localPWSnap, localPic, newImageAsync);
					}
				}
			}
			catch (Exception e)
			{
				Log.LogEntry(e);
				throw;
			}
		}

		/// <summary>
		/// Swaps in the image already held in Source instead of fetching one.
		/// </summary>
		public void UpdateClonedSnap(PWSnap localPWSnap)
		{
			try
			{
				var localPic = FindImageInSheet(localPWSnap.Id);

				if (localPic != null)
				{
					lock (_object)
					{
						UpdateImage(localPWSnap, localPic, localPWSnap.Source);
					}
				}
			}
			catch (Exception e)
			{
				Log.LogEntry(e);
				throw;
			}
		}


		public async Task<Image> GetOnlyImage(PWSnap localPWSnap)
		{
			return await GetImage(localPWSnap);
		}

		public Picture FindImageInSheet(string id)
		{
			try
			{
				var worksheet = (_Worksheet)ReportSheet.Worksheet;
				// Matches the exact name; FindPicture below matches by substring instead.
				foreach (var shape in worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures)
				{
					var pic = shape as Microsoft.Office.Interop.Excel.Picture;
					if (pic != null && pic.Name == id)
					{
						return pic;
					}
				}
			}
			catch (Exception e)
			{
				Log.LogEntry(e);
				throw;
			}

			return null;
		}

		/// <summary>
		/// Keeps only records whose Id equals the name of a picture still on the sheet, and
		/// replaces ListSnap with that new list.
		/// </summary>
		public void CleanErased()
		{
			var reportSheet = ReportSheet;
			var listIds = AllSnapshotsIds();
			var cleaned = new List<PWSnap>();
			foreach (var PWSnap in reportSheet.ListSnap)
			{
				if (ImageExist(PWSnap.Id, listIds))
				{
					cleaned.Add(PWSnap);
				}
			}
			reportSheet.ListSnap = cleaned;
		}

		/// <summary>
		/// Rebuilds ListSnap from the sheet's pictures in sheet order, leaving out pictures that
		/// match no snap. On any error the list is emptied and the error is logged, not thrown.
		/// </summary>
		public void AsociateSnaps(List<PWSnap> listSnap)
		{
			var reportSheet = ReportSheet;
			try
			{
				var snaps = new List<PWSnap>();
				var pictures = reportSheet.Worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures;
				var emptySnaps = EmptySnapsId(listSnap);
				foreach (object picture in pictures)
				{
					var shape = picture as Microsoft.Office.Interop.Excel.Picture;
					if (shape != null)
					{
						var snap = AssociateSnap(shape, listSnap, emptySnaps);
						if (snap != null)
						{
							AddSnapData(snap, shape);
							snaps.Add(snap);
						}
					}
				}
				reportSheet.ListSnap = snaps;
			}
			catch (Exception e)
			{
				reportSheet.ListSnap = new List<PWSnap>();
				Log.LogEntry("Error when associating snapshots", e);
			}
		}

		/// <summary>
		/// Maps the selected shapes to listed snaps by exact picture name, skipping other shapes
		/// and unlisted pictures, and refreshes the geometry of each match.
		/// </summary>
		public List<PWSnap> GetSnaps(DrawingObjects selection)
		{
			var reportSheet = ReportSheet;
			List<PWSnap> snapToSend = new List<PWSnap>();
			foreach (var shape in selection)
			{
				if (shape is Picture)
				{
					Picture p = (Picture)shape;
					var snap = reportSheet.ListSnap.FirstOrDefault(e => e.Id == p.Name);
					if (snap != null)
					{
						AddSnapData(snap, p);
						snapToSend.Add(snap);
					}
				}
			}
			return snapToSend;
		}

		public List<PWSnap> GetSnaps(Pictures selection)
		{
			var reportSheet = ReportSheet;
			List<PWSnap> snapToSend = new List<PWSnap>();
			foreach (Picture localPic in selection)
			{
				var snap = reportSheet.ListSnap.FirstOrDefault(t => localPic.Name == t.Id);
				if (snap != null)
				{
					AddSnapData(snap, localPic);
					snapToSend.Add(snap);
				}
			}

			return snapToSend;
		}

		public List<PWSnap> GetSnaps(Picture selection)
		{
			var reportSheet = ReportSheet;
			List<PWSnap> snapToSend = new List<PWSnap>();

			var snap = reportSheet.ListSnap.FirstOrDefault(t =>
				selection.Name == t.Id);
			if (snap != null)
			{
				AddSnapData(snap, selection);
				snapToSend.Add(snap);
			}

			return snapToSend;
		}

		/// <summary>
		/// True when every snap lacks an Id, and also for an empty list.
		/// </summary>
		private bool EmptySnapsId(List<PWSnap> snaps)
		{
			foreach (var snap in snaps)
			{
				if (!string.IsNullOrEmpty(snap.Id))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// When Ids are present, a snap is found by exact picture name, and RI is set by which
		/// context id equals the middle part of the name; RI stays unchanged if neither does. When
		/// no Ids are present, the first snap whose report-item or control-view id equals the
		/// middle part takes the picture name as its Id, with report-item checked first. A name
		/// without an underscore throws on the split, which is logged and yields null.
		/// </summary>
		private PWSnap AssociateSnap(Picture picture, List<PWSnap> snaps, bool emptySnaps)
		{
			PWSnap snap = null;
			try
			{
				var pictureName = picture.Name;
				var imageId = picture.Name.Split('_')[1];
				if (!emptySnaps)
				{
					snap = snaps.FirstOrDefault(e => e.Id == pictureName);
					if (snap != null)
					{
						if (imageId == snap.Context.ControlViewSnapshot)
						{
							snap.RI = false;
						}
						else if (imageId == snap.Context.ReportItemSnapshot)
						{
							snap.RI = true;
						}
						snap.Updater = this;
					}
				}
				else
				{
					foreach (var PWSnap in snaps)
					{
						if (imageId == PWSnap.Context.ReportItemSnapshot)
						{
							PWSnap.Id = pictureName;
							PWSnap.RI = true;
							PWSnap.Updater = this;
							return PWSnap;
						}
						else if (imageId == PWSnap.Context.ControlViewSnapshot)
						{
							PWSnap.Id = pictureName;
							PWSnap.RI = false;
							PWSnap.Updater = this;
							return PWSnap;
						}
					}
				}
			}
			catch (Exception e)
			{
				snap = null;
				Log.LogEntry("Error when associating snapshots", e);
			}

			return snap;
		}

		private List<string> AllSnapshotsIds()
		{
			List<string> listIds = new List<string>();
			var worksheet = (_Worksheet)ReportSheet.Worksheet;
			foreach (var shape in worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures)
			{
				var pic = shape as Microsoft.Office.Interop.Excel.Picture;
				if (pic != null)
				{
					listIds.Add(pic.Name);
				}
			}
			return listIds;
		}

		private bool ImageExist(string idToFind, List<string> listIds)
		{
			for (int i = 0; i < listIds.Count; i++)
			{
				if (idToFind == listIds[i])
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the first picture whose name contains the id, then drops records left without a
		/// picture.
		/// </summary>
		public void RemoveSnap(string id)
		{
			var picture = FindPicture(id);
			if (picture != null)
			{
				picture.Delete();
				CleanErased();
			}
		}

		public void UpdateSnapContext(string idSnap, Context ctx)
		{
			// Cleaning first means only snaps that still have a picture can receive the new
			// context; the existing Context object is changed through Copy.
			CleanErased();
			var matchingSnap = ReportSheet.ListSnap.FirstOrDefault(e => e.Id == idSnap);
			if (matchingSnap != null)
			{
				matchingSnap.Context.Copy(ctx);
			}
		}

		/// <summary>
		/// Renames the picture so it carries the snap's current snapshot id, then UpdateClonedSnap
		/// looks it up by the snap's Id and replaces its image with Source.
		/// </summary>
		public void UpdateSnap(string id, PWSnap snap)
		{
			var localPic = FindPicture(id);
			if (localPic != null)
			{
				localPic.Name = snap.RenamePicture(localPic.Name);
				UpdateClonedSnap(snap);
				CleanErased();
			}
		}

		private Picture FindPicture(string name)
		{
			var worksheet = (_Worksheet)ReportSheet.Worksheet;
			foreach (var shape in worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures)
			{
				var pic = shape as Microsoft.Office.Interop.Excel.Picture;
				// Matches by substring, so a short id can match a longer name; the first such
				// picture in sheet order wins.
				if (pic != null && pic.Name.Contains(name))
				{
					return pic;
				}
			}
			return null;
		}

		private void LinkSnapshotInSpecificSheet(IReportSheet sheet, PWSnap tempPW, string id = "")
		{
			try
			{
				var worksheet = (_Worksheet)sheet.Worksheet;

				var snapshots = sheet.ListSnap;
				var pictures = worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures;
				// Takes the last item of the 1-based Pictures collection to be the picture just
				// added.
				var pic = pictures.Item(pictures.Count) as Microsoft.Office.Interop.Excel.Picture;
				int i = 0;
				bool found = false;

				// Buscar el snap con id en la colección
				while (!found && i < snapshots.Count)
				{
					if (snapshots[i].Id == id)
					{
						found = true;
					}
					i++;
				}

				// An id that is not in ListSnap gets a new name such as
				// PWSNAP_<ControlViewSnapshot>_<guid> and a new record built from CreateCopy of
				// the context. This includes the default empty id, unless some snap has an empty
				// Id. A known id only renames the picture.
				if (!found)
				{
					string namePic = "";
					var guid = Guid.NewGuid().ToString();
					if (tempPW.RI)
					{
						namePic = "PWSNAP_" + tempPW.Context.ReportItemSnapshot + "_" + guid;
					}
					else
					{
						namePic = "PWSNAP_" + tempPW.Context.ControlViewSnapshot + "_" + guid;
					}

					var context = tempPW.Context.CreateCopy();

					snapshots.Add(new PWSnap(namePic, context, tempPW.RI) { Updater = this });

					if (pic != null)
					{
						pic.Name = namePic;
					}
				}
				else if (pic != null)
				{
					pic.Name = id;
				}
			}
			catch (Exception e)
			{
				Log.LogEntry("Error Inserting image in sheet", e);
				throw;
			}
		}

		/// <summary>
		/// RI selects the report-item snapshot call, which needs no control view; otherwise the
		/// control view and its snapshot id are passed.
		/// </summary>
		private async Task<Image> GetImage(PWSnap localPWSnap, bool newImage = false)
		{
			if (localPWSnap.RI)
			{
				return await DataSource.GetReportItemSnapshotImage(localPWSnap.Context.Workspace, localPWSnap.Context.Project, localPWSnap.Context.Piece, localPWSnap.Context.ReportItemSnapshot);
			}

			return await DataSource.GetControlViewSnapshotImage(
				localPWSnap.Context.Workspace,
				localPWSnap.Context.Project,
				localPWSnap.Context.Piece,
				localPWSnap.Context.ControlView,
				localPWSnap.Context.ControlViewSnapshot);
		}

		/// <summary>
		/// Records the old picture's geometry on the snap, deletes that picture and inserts the new
		/// image. It then sets the size, position and the snap's Id on the last picture in the
		/// collection, which is taken to be the one just inserted.
		/// </summary>
		private void UpdateImage(PWSnap localPWSnap, Picture localPic, Image img)
		{
			try
			{
				var worksheet = (_Worksheet)ReportSheet.Worksheet;

				double width = localPic.Width;
				double height = localPic.Height;

				double top = localPic.Top;
				double left = localPic.Left;
				localPWSnap.SnapData = new SnapData(width, height, top, left);

				localPic.Delete();

				using (var file = System.IO.File.Create(TempImage)) img.Save(file, ImageFormat.Png);
				worksheet.Shapes.AddPicture(TempImage, MsoTriState.msoFalse, MsoTriState.msoCTrue, Convert.ToSingle(top), Convert.ToSingle(left), Convert.ToSingle(width),
					Convert.ToSingle(height));

				var pictures = worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures;
				var pic = pictures.Item(pictures.Count) as Microsoft.Office.Interop.Excel.Picture;

				if (pic != null)
				{
					pic.Width = width;
					pic.Height = height;
					pic.Top = top;
					pic.Left = left;
					pic.Name = localPWSnap.Id;
				}
			}
			catch (Exception e)
			{
				Log.LogEntry(e);
				throw;
			}
		}

		private void UpdateImageInSpecificSheetAsync(PWSnap localPWSnap, Picture localPic, Image img)
		{
			try
			{
				UpdateImage(localPWSnap, localPic, img);
				LinkSnapshotInSpecificSheet(ReportSheet, localPWSnap, localPWSnap.Id);
			}
			catch (Exception e)
			{
				Log.LogEntry(e);
				throw;
			}
		}

		/// <summary>
		/// Reuses the snap's existing SnapData object when there is one, so any other holder of
		/// that object sees the new geometry.
		/// </summary>
		public void AddSnapData(PWSnap snap, Picture pic)
		{
			SnapData data = snap.SnapData != null ? snap.SnapData : new SnapData();
			data.Top = (float)pic.Top;
			data.Left = (float)pic.Left;
			data.Height = (float)pic.Height;
			data.Width = (float)pic.Width;
			snap.SnapData = data;
		}

		/// <summary>
		/// Returns null when no picture has exactly this name.
		/// </summary>
		public SnapData GetSnapData(string snap)
		{
			SnapData data = new SnapData();
			var worksheet = (_Worksheet)ReportSheet.Worksheet;
			foreach (var shape in worksheet.Pictures(Missing.Value) as Microsoft.Office.Interop.Excel.Pictures)
			{
				var pic = shape as Microsoft.Office.Interop.Excel.Picture;
				if (pic != null && pic.Name == snap)
				{
					data.Top = (float)pic.Top;
					data.Left = (float)pic.Left;
					data.Height = (float)pic.Height;
					data.Width = (float)pic.Width;
					return data;
				}
			}
			return null;
		}
	}
}
