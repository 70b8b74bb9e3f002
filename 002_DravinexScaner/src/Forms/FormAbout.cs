/*
 * Fills the version label, which InitializeComponent creates, with the version of the assembly
 * this code runs in.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    /// <summary>
    /// 关于：程序名称与版本
    /// </summary>
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            lblVersion.Text = "版本 " + Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
