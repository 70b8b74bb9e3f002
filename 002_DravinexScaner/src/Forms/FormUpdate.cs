/*
 * Downloads the newest setup file while this dialog is open. The download starts when the form is
 * shown and runs on a pool thread, whose progress and error events are marshalled back to the UI
 * thread. On completion the dialog stores the path and closes itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dravinex.Scaner.Forms
{
    /// <summary>
    /// 下载新版本的安装文件，显示下载进度
    /// </summary>
    public partial class FormUpdate : Form
    {
        private readonly UpgradeInstaller installer;

        public FormUpdate(UpgradeInstaller installer)
        {
            InitializeComponent();
            this.installer = installer;
            this.installer.OnDownloadingHandle += Installer_OnDownloading;
            this.installer.OnDownloadErrorHandle += Installer_OnDownloadError;
        }

        /// <summary>
        /// 下载完成的安装文件；下载失败或用户关闭窗口时为空
        /// </summary>
        public string DownloadSetupFile { get; private set; } = string.Empty;

        private async void FormUpdate_Shown(object sender, EventArgs e)
        {
            lblMessage.Text = string.Format("正在下载新版本{0}...", installer.NewestVersion);
            var setupFile = await Task.Run(() => installer.DownloadNewestSetupFileAsync());
            // A dialog the user has closed keeps DownloadSetupFile empty.
            if (Visible)
            {
                DownloadSetupFile = setupFile;
                Close();
            }
        }

        private void Installer_OnDownloading(DownloadingPercent downloading)
        {
            // Setting ProgressBar.Value above its Maximum, which is the default 100 here, throws,
            // so a percent past 100 is clamped.
            var percent = Math.Min(100, downloading.Percent);
            BeginInvoke(new Action(() =>
            {
                progressBar.Value = percent;
                lblMessage.Text = string.Format("正在下载新版本{0}... {1}%", installer.NewestVersion, percent);
            }));
        }

        private void Installer_OnDownloadError(Exception error)
        {
            // Invoke, unlike BeginInvoke above, holds the download thread until the user dismisses
            // the error box.
            Invoke(new Action(() =>
            {
                lblMessage.Text = "下载失败:" + error.Message;
                MessageBox.Show(this, lblMessage.Text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }
    }
}
