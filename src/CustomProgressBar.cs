using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomProgressBar
{
    /// <summary>
    /// A flat progress bar: the done part in ProgressBarColor within a ProgressBarBorderColor
    /// frame, and, when PercentageVisible, the percentage in ProgressFont.
    /// </summary>
    public class CustomProgressBar : Control
    {
        private int minimum = 0;
        private int maximum = 100;
        private int value = 0;

        public CustomProgressBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; Invalidate(); }
        }

        /// <summary>Kept between Minimum and Maximum.</summary>
        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(minimum, Math.Min(maximum, value)); Invalidate(); }
        }

        public bool PercentageVisible { get; set; }
        public Color ProgressBarBorderColor { get; set; } = Color.Transparent;
        public Color ProgressBarColor { get; set; } = Color.Green;
        public Font ProgressFont { get; set; } = SystemFonts.DefaultFont;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int range = maximum - minimum;
            int percent = range > 0 ? (value - minimum) * 100 / range : 0;
            using (var brush = new SolidBrush(ProgressBarColor))
                e.Graphics.FillRectangle(brush, 1, 1, (Width - 2) * percent / 100, Height - 2);
            using (var pen = new Pen(ProgressBarBorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            if (PercentageVisible)
                TextRenderer.DrawText(e.Graphics, percent + "%", ProgressFont, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
