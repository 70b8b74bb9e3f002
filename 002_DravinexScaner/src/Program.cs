/*
 * Starts the desktop application: it sets DPI awareness, visual styles and global exception
 * handlers, refuses to run a second copy, and may hand control to an update installer instead of
 * opening the main form. A mandatory or accepted update downloads through FormUpdate, and a
 * downloaded setup file is started before Main returns. Otherwise saved settings are upgraded and
 * FormMain runs the message loop; an exception from any of this is shown in a message box.
 */
namespace Dravinex.Scaner
{
    using Api;
    using Desktop.Api;
    using Forms;
    using Models;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Major version 6 and later are the Windows versions that have SetProcessDPIAware.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                WindowsApi.SetProcessDPIAware();
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Exceptions on the UI thread are then delivered to Application_ThreadException
            // instead of ending the process.
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            if (CheckRunning())
            {
                MessageBox.Show("检测到您的系统中本程序已经在运行中！", "超级扫描枪", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                var needUpgrade = false;
                var installer = new UpgradeInstaller();
                if (installer.CheckNewestVersion())
                {
                    // When Compare against the major and minor parts returns true, the update is
                    // mandatory and the user is not asked.
                    if (installer.Compare(VersionFragment.Major | VersionFragment.Minor))
                    {
                        MessageBox.Show(string.Format("超级扫码枪新版本{0}已发布！请更新系统!", installer.NewestVersion), "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        needUpgrade = true;
                    }
                    else if (MessageBox.Show(string.Format("超级扫码枪新版本{0}已发布！\n您是否要更新?", installer.NewestVersion), "信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        needUpgrade = true;
                    }
                }

                if (needUpgrade)
                {
                    var setupPath = string.Empty;
                    using (var form = new FormUpdate(installer))
                    {
                        form.ShowDialog();
                        setupPath = form.DownloadSetupFile;
                    }
                    // A downloaded setup is launched and the app exits so the installer can
                    // replace it. An empty path exits silently; a path that does not exist is
                    // reported as an error.
                    if (File.Exists(setupPath))
                    {
                        Process.Start(setupPath);
                        return;
                    }
                    if (string.IsNullOrEmpty(setupPath))
                    {
                        return;
                    }
                    MessageBox.Show(setupPath + "不存在，无法升级。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                try
                {
                    // A failure to carry over settings is ignored, so the app starts with whatever
                    // settings load.
                    UserSettings.Instance.Upgrade();
                }
                catch
                { }
                System.Windows.Forms.Application.Run(new FormMain());
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static bool CheckRunning()
        {
            var current = Process.GetCurrentProcess();
            // The current process is counted too, so more than one match means another copy is
            // already running.
            return Process.GetProcessesByName(current.ProcessName).Length > 1;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // A thread without a synchronization context (a background thread) shows the message on
            // the thread pool and waits for it, since the process may end once this handler returns.
            var background = System.Threading.SynchronizationContext.Current == null;
            // The full exception text, stack included, is shown after a 500 ms delay.
            var shown = Task
                .Run(() => System.Threading.Thread.Sleep(500))
                .ContinueWith(cancel =>
                {
                    MessageBox.Show(e.ExceptionObject.ToString(), "严重错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }, background ? TaskScheduler.Default : TaskScheduler.FromCurrentSynchronizationContext());
            if (background)
            {
                shown.Wait();
            }
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Shows only the message, without the stack trace, and the application keeps running.
            MessageBox.Show(e.Exception.Message, "严重错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void TestWxPay()
        {
            var response = ServletApi.RequestNativePayAsync(new RequestPayParams()
            {
                LinkId = "Test",
                ProductDesc = "技术服务费",
                ProductId = "10002",
                TotalFee = 1,
                Coupon = "CJPDX"
            });
            // Result blocks the calling thread until the payment request completes.
            Console.WriteLine(response.Result.CodeUrl);
        }
    }
}
