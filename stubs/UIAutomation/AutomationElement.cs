// Stand-in for System.Windows.Automation (UI Automation), which Mono does not have. Only the members
// that the program calls. Its elements are the Windows Forms controls of this process: the root
// element is the primary screen, every element belongs to this process and has keyboard focus, and
// a form is hit only where its Region (if any) holds the point.
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Automation
{
    public class AutomationElement
    {
        private readonly Control control;

        private AutomationElement(Control control)
        {
            this.control = control;
        }

        public static AutomationElement RootElement
        {
            get { return new AutomationElement(null); }
        }

        /// <summary>
        /// The focused control of the active form of this process, else the root element.
        /// </summary>
        public static AutomationElement FocusedElement
        {
            get
            {
                var form = Form.ActiveForm;
                return new AutomationElement(form == null ? null : (form.ActiveControl ?? form));
            }
        }

        /// <summary>
        /// The innermost visible control of this process under the screen point, else the root element.
        /// As Windows hit-testing does, it passes over a form whose Region does not hold the point.
        /// </summary>
        public static AutomationElement FromPoint(Point pt)
        {
            var point = new System.Drawing.Point((int)pt.X, (int)pt.Y);
            Control found = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Bounds.Contains(point)
                && (f.Region == null || f.Region.IsVisible(point.X - f.Left, point.Y - f.Top)));
            for (var child = found; child != null; child = child.GetChildAtPoint(child.PointToClient(point)))
            {
                found = child;
            }

            return new AutomationElement(found);
        }

        public AutomationElementInformation Current
        {
            get
            {
                if (this.control != null && this.control.IsDisposed)
                {
                    throw new ElementNotAvailableException();
                }

                var bounds = this.control == null ? Screen.PrimaryScreen.Bounds : this.control.RectangleToScreen(this.control.ClientRectangle);
                return new AutomationElementInformation()
                {
                    ProcessId = Process.GetCurrentProcess().Id,
                    NativeWindowHandle = this.control == null ? 0 : this.control.Handle.ToInt32(),
                    BoundingRectangle = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height),
                    IsKeyboardFocusable = true,
                    HasKeyboardFocus = true
                };
            }
        }

        public void SetFocus()
        {
            if (this.control != null)
            {
                this.control.Focus();
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as AutomationElement;
            return other != null && other.control == this.control;
        }

        public override int GetHashCode()
        {
            return this.control == null ? 0 : this.control.GetHashCode();
        }

        public struct AutomationElementInformation
        {
            public int ProcessId { get; set; }

            public int NativeWindowHandle { get; set; }

            public Rect BoundingRectangle { get; set; }

            public bool IsKeyboardFocusable { get; set; }

            public bool HasKeyboardFocus { get; set; }
        }
    }

    public class ElementNotAvailableException : Exception
    {
    }
}
