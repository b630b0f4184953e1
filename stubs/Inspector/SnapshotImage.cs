// Stand-in for the inspection application's snapshot images (see RestServer.cs): a PNG drawn from
// the application state: the snapshot's name and piece, then one bar per control showing the share of
// its tolerance used on the active piece (green pass, red fail, grey not measured).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Newtonsoft.Json.Linq;

namespace InspectorStandIn
{
    internal static class SnapshotImage
    {
        public static byte[] Draw(JObject snapshot, string pieceName, List<JObject> controls)
        {
            int width = (int?)snapshot["Width"] ?? 640, height = (int?)snapshot["Height"] ?? 400;
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.SteelBlue, 0, 0, width, 24);
                graphics.DrawString($"{snapshot["Name"]} - {pieceName}", font, Brushes.White, 6, 5);
                int row = Math.Min(28, Math.Max(14, (height - 56) / Math.Max(1, controls.Count)));
                int y = 32, barLeft = width / 2;
                foreach (var control in controls)
                {
                    string test = (string)control["Test"];
                    var brush = test == "Pass" ? Brushes.SeaGreen : test == "Fail" ? Brushes.Firebrick : Brushes.Gray;
                    double used = Math.Min(150, Math.Abs((double?)control["% Tol"] ?? 0));
                    graphics.DrawString($"{control["Object Name"]} {control["Control"]}", font, Brushes.Black, 6, y);
                    graphics.FillRectangle(brush, barLeft, y + 2, (int)((width - barLeft - 8) * used / 150), row - 6);
                    y += row;
                }
                if (snapshot["Pose"] != null)
                {
                    graphics.DrawString($"Pose {snapshot["Pose"]}", font, Brushes.Gray, 6, height - 18);
                }
                graphics.DrawRectangle(Pens.Gray, 0, 0, width - 1, height - 1);
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }
    }
}
