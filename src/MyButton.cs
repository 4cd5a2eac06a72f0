using System.Drawing;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    /// <summary>
    /// The wizard's flat image button. With EnabledSet, a disabled button keeps its own look, its
    /// image with its text in ForeColor, faded, instead of the system's grey text.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled || !EnabledSet)
            {
                base.OnPaint(e);
                return;
            }
            if (BackgroundImage != null)
                e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
            else
                e.Graphics.Clear(BackColor);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            using (var fade = new SolidBrush(Color.FromArgb(120, Color.White)))
                e.Graphics.FillRectangle(fade, ClientRectangle);
        }
    }
}
