using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravinex.Scaner.Desktop.Forms
{
    /// <summary>
    /// 屏幕上 Location 周围的红色边框，Visible 时显示。边框由四个无边框的置顶窗口组成。
    /// </summary>
    public class HighlightRectangle : IDisposable
    {
        private const int Thickness = 3;
        private readonly EdgeForm[] edges = { new EdgeForm(), new EdgeForm(), new EdgeForm(), new EdgeForm() };
        private Rectangle location;
        private bool visible;

        public Rectangle Location
        {
            get { return location; }
            set
            {
                location = value;
                edges[0].Bounds = new Rectangle(value.Left - Thickness, value.Top - Thickness, value.Width + 2 * Thickness, Thickness);
                edges[1].Bounds = new Rectangle(value.Left - Thickness, value.Bottom, value.Width + 2 * Thickness, Thickness);
                edges[2].Bounds = new Rectangle(value.Left - Thickness, value.Top, Thickness, value.Height);
                edges[3].Bounds = new Rectangle(value.Right, value.Top, Thickness, value.Height);
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (var edge in edges)
                {
                    edge.Visible = value;
                }
            }
        }

        public void Dispose()
        {
            foreach (var edge in edges)
            {
                edge.Dispose();
            }
        }

        private class EdgeForm : Form
        {
            public EdgeForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                BackColor = Color.Red;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
