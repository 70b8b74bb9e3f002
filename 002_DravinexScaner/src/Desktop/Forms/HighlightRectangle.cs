/*
 * Draws a red frame on screen by clipping a borderless, topmost form to a 3-pixel band just inside
 * Location. Setting Location moves the form and rebuilds its Region, and Visible shows or hides
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravinex.Scaner.Desktop.Forms
{
    /// <summary>
    /// 屏幕上 Location 内沿的红色边框，Visible 时显示。边框是一个无边框的置顶窗口，其 Region 只留下边框。
    /// </summary>
    public class HighlightRectangle : IDisposable
    {
        private const int Thickness = 3;
        private readonly FrameForm frame = new FrameForm();
        private Rectangle location;

        public Rectangle Location
        {
            get { return location; }
            set
            {
                location = value;
                // The region uses the form's own coordinates, so it starts at (0, 0). For a 100×50
                // Location, the hole is at (3, 3) and measures 94×44.
                var region = new Region(new Rectangle(Point.Empty, value.Size));
                region.Exclude(new Rectangle(Thickness, Thickness, value.Width - 2 * Thickness, value.Height - 2 * Thickness));
                frame.Bounds = value;
                frame.Region = region;
            }
        }

        public bool Visible
        {
            get { return frame.Visible; }
            set { frame.Visible = value; }
        }

        public void Dispose()
        {
            frame.Dispose();
        }

        private class FrameForm : Form
        {
            public FrameForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                BackColor = Color.Red;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
            }

            /// <summary>
            /// Showing the frame leaves the focus in the window the user is working in.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
