/*
 * Shows the in-memory check list, switches check mode on and off, and exports or clears the list.
 * A timer calls RefreshCheckList, which adds only the items past shownCount, so rows appear as
 * barcodes are appended to AppState.CheckList. When the list has shrunk below shownCount, the view
 * is rebuilt from empty. Switching the mode starts or stops CheckDataLogger for the current
 * UserSettings link id, and clearing empties both the list and that link's local record.
 */
using System;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    /// <summary>
    /// 盘点模式：开关盘点模式，显示、导出与清空盘点列表
    /// </summary>
    public partial class FormCheckMode : Form
    {
        /// <summary>
        /// Rows of AppState.CheckList already in the list view; the timer adds the rest.
        /// </summary>
        private int shownCount = 0;

        public FormCheckMode()
        {
            InitializeComponent();
            chkCheckMode.Checked = AppState.CheckMode;
            RefreshCheckList();
            timerRefresh.Start();
        }

        private void chkCheckMode_CheckedChanged(object sender, EventArgs e)
        {
            // A value equal to the current mode ends here, as when the constructor copies
            // AppState.CheckMode into the box, so the import and logger calls run only on a real
            // switch.
            if (chkCheckMode.Checked == AppState.CheckMode)
            {
                return;
            }
            AppState.CheckMode = chkCheckMode.Checked;
            // The logger keeps the check list in the local log while check mode is on. An empty list
            // is first restored from the local log of the link id, as at a start in check mode.
            if (AppState.CheckMode)
            {
                if (AppState.CheckList.Count == 0)
                {
                    AppUtilities.ImportLocalCheckDataByLinkId(UserSettings.Instance.LinkId);
                }
                CheckDataLogger.StartLogger(UserSettings.Instance.LinkId);
            }
            else
            {
                CheckDataLogger.StopLogger();
            }
        }

        private void RefreshCheckList()
        {
            var list = AppState.CheckList;
            // Items are taken to be only appended or cleared. A list shorter than what is shown,
            // such as 0 items after a clear with 3 shown, resets the view, and the loop then
            // re-adds from index 0.
            if (list.Count < shownCount)
            {
                lvCheckList.Items.Clear();
                shownCount = 0;
            }
            // With 3 shown and 5 in the list, rows for indexes 3 and 4 are added and shownCount
            // ends at 5.
            for (; shownCount < list.Count; shownCount++)
            {
                var item = list[shownCount];
                lvCheckList.Items.Add(new ListViewItem(new[] { item.Barcode, item.InnerCode, item.Quantity.ToString(), item.SendBy, string.Format("{0:yyyy-MM-dd HH:mm:ss}", item.Time) }));
            }
            lblCount.Text = string.Format("共{0}条", list.Count);
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            RefreshCheckList();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                AppUtilities.ExportCheckData(saveFileDialog.FileName, AppState.CheckList);
                MessageBox.Show(this, "导出完成：" + saveFileDialog.FileName, "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "导出出错:" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "清空盘点列表与本地记录?", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            AppState.CheckList.Clear();
            // Clearing the memory list first lets the refresh below see Count below shownCount and
            // empty the view.
            CheckDataLogger.ClearLogger(UserSettings.Instance.LinkId);
            RefreshCheckList();
        }
    }
}
