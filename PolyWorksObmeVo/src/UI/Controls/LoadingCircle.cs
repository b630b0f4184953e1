/*
 * Draws a busy indicator: a ring of spokes between two radii around the control's centre, with a
 * timer that moves a highlighted position and repaints. Setting Active starts or stops the timer
 * and painting together, and each tick moves the position one spoke on, wrapping at NumberSpoke.
 * OnPaint shades each spoke by how far it trails that position, so the dark spoke appears to turn.
 * The constructor applies the single preset, which fixes spoke count, thickness, radii and speed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Controls
{
    /// <summary>
    /// Busy wheel: spokes around a centre, one of them highlighted, turning while Active.
    /// </summary>
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX
        }

        private readonly Timer timer;
        private int position;
        private bool active;
        private StylePresets stylePreset;

        public Color Color { get; set; }
        public int InnerCircleRadius { get; set; }
        public int OuterCircleRadius { get; set; }
        public int NumberSpoke { get; set; }
        public int SpokeThickness { get; set; }

        /// <summary>
        /// Milliseconds between two steps of the wheel.
        /// </summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            // Clamped to at least 1 because a WinForms Timer rejects an interval of zero or less.
            set { timer.Interval = Math.Max(1, value); }
        }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // Stopping the timer also freezes the position, so the wheel resumes where it
                // stopped; Invalidate redraws or clears it at once.
                timer.Enabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting a preset sets the wheel's sizes to it.
        /// </summary>
        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                stylePreset = value;
                // These values are set whatever preset is given, since only one preset exists.
                NumberSpoke = 12;
                SpokeThickness = 2;
                InnerCircleRadius = 5;
                OuterCircleRadius = 11;
                RotationSpeed = 100;
            }
        }

        public LoadingCircle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Color = Color.DarkGray;
            timer = new Timer();
            timer.Tick += (s, e) =>
            {
                // Math.Max keeps the modulo from dividing by zero when NumberSpoke is 0.
                position = (position + 1) % Math.Max(1, NumberSpoke);
                Invalidate();
            };
            StylePreset = StylePresets.MacOSX;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!active || NumberSpoke <= 0)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                // The spoke at the current position is drawn darkest; the ones behind it fade.
                int age = (position - i + NumberSpoke) % NumberSpoke;
                // With 12 spokes and position 3, spoke 3 has age 0 and alpha 255, spoke 2 has age
                // 1 and alpha 239, and spoke 4 has age 11 and alpha 72. Alpha stays above 55, so
                // every spoke remains visible.
                int alpha = 255 - (age * 200 / NumberSpoke);
                // Spoke i sits at i/NumberSpoke of a full turn from three o'clock. Screen y grows
                // downward, so the highlight moves clockwise.
                double angle = 2 * Math.PI * i / NumberSpoke;
                using (Pen pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen,
                        centre.X + (float)(InnerCircleRadius * Math.Cos(angle)), centre.Y + (float)(InnerCircleRadius * Math.Sin(angle)),
                        centre.X + (float)(OuterCircleRadius * Math.Cos(angle)), centre.Y + (float)(OuterCircleRadius * Math.Sin(angle)));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is created by this control, so it is released here.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
