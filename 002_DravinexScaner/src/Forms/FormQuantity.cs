using System;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    /// <summary>
    /// 显示条码携带的数量，UserSettings.CheckQtyShowSeconds 秒后自动关闭
    /// </summary>
    public partial class FormQuantity : Form
    {
        public FormQuantity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在最前端显示数量
        /// </summary>
        public static void ShowQuantity(decimal quantity)
        {
            var form = new FormQuantity();
            form.lblQuantity.Text = quantity.ToString();
            form.timerClose.Interval = Math.Max(1, UserSettings.Instance.CheckQtyShowSeconds) * 1000;
            form.timerClose.Start();
            form.Show();
        }

        /// <summary>
        /// The window shows without taking the input focus that barcodes are typed into.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            timerClose.Stop();
            Close();
        }
    }
}
