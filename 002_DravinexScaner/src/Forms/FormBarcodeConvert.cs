/*
 * Lets the user pick an .xlsx or .csv file of barcode and internal-code pairs, then shows the
 * pairs, stores them in AppState and uploads them for the saved link ID. ImportAsync reports
 * progress and errors in lblMessage rather than throwing.
 */
using Dravinex.Scaner.Desktop.Api;
using Dravinex.Scaner.Models;
using Dravinex.Scaner.Models.Params;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    /// <summary>
    /// 上传内部码：从 .xlsx 或 .csv 文件导入条码与内部码的对照表，用于转换并上传到服务器
    /// </summary>
    public partial class FormBarcodeConvert : Form
    {
        public FormBarcodeConvert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// async void fits the event handler signature. ImportAsync catches its own errors, so
        /// import failures stay inside the form.
        /// </summary>
        private async void btnImport_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                await ImportAsync(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// 读取文件(第一行为标题)，显示并保存到 AppState.BarcodeMapperList，再上传到服务器。
        /// 没有数据的文件不改变任何内容。
        /// </summary>
        public async Task ImportAsync(string fileName)
        {
            try
            {
                // Only a .csv extension, in any letter case, picks the CSV reader: "a.CSV" is read
                // as CSV, and "a.txt" goes to the xlsx reader.
                IList<BarcodeMapper> list = ".csv".Equals(Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase)
                    ? AppUtilities.ImportBarcodeMapperCsv(fileName)
                    : AppUtilities.ImportBarcodeMapperXlsx(fileName);
                // Returning before the list is cleared leaves the shown list and AppState from the
                // last import unchanged.
                if (list.Count == 0)
                {
                    lblMessage.Text = "文件中没有条码与内部码";
                    return;
                }

                lvMappers.Items.Clear();
                var mappers = new BarcodeMapperParams() { LinkId = UserSettings.Instance.LinkId };
                foreach (var mapper in list)
                {
                    lvMappers.Items.Add(new ListViewItem(new[] { mapper.Barcode, mapper.UserCode }));
                    mappers.BarcodeMapperList.Add(mapper);
                }
                // The list is saved before uploading, so a failed upload still leaves the new list
                // in AppState.
                AppState.BarcodeMapperList = list;
                lblMessage.Text = string.Format("已导入{0}条，正在上传...", list.Count);
                var count = await ServletApi.UploadBarcodeMapperAsync(mappers);
                lblMessage.Text = string.Format("已导入{0}条，已上传{1}条", list.Count, count);
            }
            catch (Exception ex)
            {
                lblMessage.Text = "导入出错:" + ex.Message;
            }
        }
    }
}
