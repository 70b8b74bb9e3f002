using Dravinex.Scaner;
using Dravinex.Scaner.Desktop.Api;
using Dravinex.Scaner.Forms;
using Dravinex.Scaner.Models;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Dravinex.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// One server serves all tests, and each test asks it for its own link id below.
        /// </summary>
        private readonly StandIn server = StandIn.Shared;
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DialogTests()
        {
            Directory.CreateDirectory(folder);
            // The upgrade test asserts that the download lands in this folder, which follows from
            // TEMP pointing here.
            Environment.SetEnvironmentVariable("TEMP", folder);
            AppState.ListenState = ListenBarcodeState.Stoped;
            AppState.CheckMode = false;
            AppState.SendUserCode = false;
            UserSettings.Instance.LinkId = server.NewLinkId();
        }

        private UpgradeInstaller NewerVersionOnTheServer(string setupFile)
        {
            var upgrade = new StandIn("9.1.0.0", setupFile);
            Environment.SetEnvironmentVariable("SCANER_SERVLET_URL", upgrade.Url);
            var installer = new UpgradeInstaller();
            Assert.True(installer.CheckNewestVersion());
            Assert.True(installer.Compare(VersionFragment.Major | VersionFragment.Minor));
            return installer;
        }

        [Fact]
        public void UpgradeDownloadsTheSetupFileWithProgress()
        {
            var setup = Path.Combine(folder, "server", "setup.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(setup));
            // The bytes cycle from 0 to 255 because the cast wraps (i = 300 gives 44), so a
            // truncated or shifted copy fails the content check.
            File.WriteAllBytes(setup, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            // A larger file of the same name from an earlier download is replaced whole.
            File.WriteAllBytes(Path.Combine(folder, "setup.exe"), new byte[9000]);
            var installer = NewerVersionOnTheServer(setup);
            Ui.Run(() =>
            {
                using (var form = new FormUpdate(installer))
                {
                    form.ShowDialog();
                    // The file lands in TEMP, which is the test folder, under the name the server
                    // gives it.
                    Assert.Equal(Path.Combine(folder, "setup.exe"), form.DownloadSetupFile);
                    Assert.Equal(File.ReadAllBytes(setup), File.ReadAllBytes(form.DownloadSetupFile));
                    Assert.Equal(100, ProgramTests.Item<ProgressBar>(form, "progressBar").Value);
                }
                return Task.CompletedTask;
            });
        }

        [Fact]
        public void FailedDownloadIsReportedAndGivesNoFile()
        {
            var setup = Path.Combine(folder, "gone.exe");
            File.WriteAllText(setup, "x");
            var installer = NewerVersionOnTheServer(setup);
            // The server still advertises the file but cannot read it once it is deleted, so the
            // GET answers 400 and the download fails.
            File.Delete(setup);
            Exception reported = null;
            installer.OnDownloadErrorHandle += e => reported = e;
            // A failed download gives an empty path rather than throwing, and it raises the error
            // event.
            Assert.Equal("", installer.DownloadNewestSetupFileAsync().Result);
            Assert.NotNull(reported);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            using (var form = new FormAbout())
            {
                Assert.Equal("版本 " + typeof(App).Assembly.GetName().Version, ProgramTests.Item<Label>(form, "lblVersion").Text);
            }
        }

        [Fact]
        public void CheckModeListsLogsExportsRestoresAndClears()
        {
            Ui.Run(async () =>
            {
                var linkId = UserSettings.Instance.LinkId;
                var log = Path.Combine(Application.UserAppDataPath, "logs", linkId + ".txt");
                // Each log line is comma-separated with quoted fields, and the third field is the
                // barcode, as in the line appended further down.
                Func<string[]> loggedBarcodes = () => File.ReadAllLines(log).Select(l => l.Split(',')[2].Trim('"')).ToArray();
                AppState.CheckList.Clear();
                var form = new FormCheckMode();
                form.Show();
                // Checking the box goes through the form's handler, and the assert shows that the
                // mode also reaches UserSettings.
                ProgramTests.Item<CheckBox>(form, "chkCheckMode").Checked = true;
                Assert.True(UserSettings.Instance.CheckMode);
                server.PushBarcode(linkId, "C-1", 2);
                server.PushBarcode(linkId, "C-2", 1.5m);
                AppState.ListenState = ListenBarcodeState.Idel;
                // Listening takes the queued barcodes in check mode, and the form's timer adds
                // them as rows.
                var listen = App.ListenBarcodeAsync(m => { }, r => false);
                var rows = ProgramTests.Item<ListView>(form, "lvCheckList").Items;
                await Ui.Until(() => rows.Count == 2);
                // Trimming zeros and the dot lets 2, 2.0 or 2.00 all compare as 2.
                Assert.Equal(new[] { "C-1", "2" }, new[] { rows[0].SubItems[0].Text, rows[0].SubItems[2].Text.TrimEnd('0', '.') });

                // The log is written later than the list, so the test waits for both lines.
                await Ui.Until(() => File.Exists(log) && File.ReadAllLines(log).Length == 2, 15);
                var logged = File.ReadAllLines(log)[1].Split(',');
                // The quantity sits DES-encrypted in the second field, and trailing zeros of the
                // decrypted text are dropped before comparing.
                Assert.Equal("1.5", DESProvider.Decrypt(logged[1].Trim('"')).TrimEnd('0'));

                var export = Path.Combine(folder, "check.xlsx");
                AppUtilities.ExportCheckData(export, AppState.CheckList);
                using (var stream = File.OpenRead(export))
                {
                    var sheet = new XSSFWorkbook(stream).GetSheetAt(0);
                    // Row index 2 holds the second barcode, so one row comes before the data;
                    // column 1 is the quantity and column 2 the barcode.
                    Assert.Equal("C-2", sheet.GetRow(2).GetCell(2).StringCellValue);
                    Assert.Equal(1.5, sheet.GetRow(2).GetCell(1).NumericCellValue);
                }

                CheckDataLogger.StopLogger();
                AppState.CheckList.Clear();
                // With the logger stopped and the list empty, loading the initial data refills the
                // list from the log, quantities included.
                await App.LoadInitDataAsync();
                Assert.Equal(new[] { 2m, 1.5m }, AppState.CheckList.Select(b => b.Quantity));
                // After the restore the log still holds two lines, not duplicates.
                await Ui.Until(() => File.ReadAllLines(log).Length == 2, 15);

                // Check mode switched on with an empty list, as after a start with it off: the list
                // is first restored from the log, and later barcodes are logged after it.
                var checkMode = ProgramTests.Item<CheckBox>(form, "chkCheckMode");
                checkMode.Checked = false;
                AppState.CheckList.Clear();
                // The import's backup copy of the log is named by the second.
                await Task.Delay(1100);
                checkMode.Checked = true;
                foreach (var barcode in new[] { "B1", "B2", "B3" })
                {
                    server.PushBarcode(linkId, barcode);
                }
                await Ui.Until(() => loggedBarcodes().Contains("B3"), 25);
                var all = new[] { "C-1", "C-2", "B1", "B2", "B3" };
                // The restored lines stay first and the three new barcodes follow in order, in the
                // log and in the list alike.
                Assert.Equal(all, loggedBarcodes());
                Assert.Equal(all, AppState.CheckList.Select(b => b.Barcode));

                // Switched off and on again at once for another link, whose log cannot be written at
                // first: the barcode goes to that link's log alone, once it can be written.
                checkMode.Checked = false;
                UserSettings.Instance.LinkId = server.NewLinkId();
                var nextLog = Path.Combine(Application.UserAppDataPath, "logs", UserSettings.Instance.LinkId + ".txt");
                // A directory at the log's path keeps the file from being written until the
                // directory is deleted after the 12-second wait.
                Directory.CreateDirectory(nextLog);
                checkMode.Checked = true;
                server.PushBarcode(UserSettings.Instance.LinkId, "N1");
                await Task.Delay(12000);
                Directory.Delete(nextLog);
                await Ui.Until(() => File.Exists(nextLog) && File.ReadAllText(nextLog).Contains("N1"), 15);
                // The first link's log is unchanged, so N1 went only to the new link's log.
                Assert.Equal(all, loggedBarcodes());
                await ProgramTests.StopListening(null);

                // An extra line in the old log shows that ClearLogger empties the whole file, not
                // just what this run wrote.
                File.AppendAllText(log, "\"C-3\",\"1\",\"C-3\",\"\",\"\"\n");
                AppState.CheckList.Clear();
                CheckDataLogger.ClearLogger(linkId);
                Assert.Equal("", File.ReadAllText(log));

                ProgramTests.Item<CheckBox>(form, "chkCheckMode").Checked = false;
                // Unchecking through the form turns AppState.CheckMode off.
                Assert.False(AppState.CheckMode);
                form.Dispose();
            }, 90);
        }

        [Fact]
        public void InnerCodesImportFromXlsxAndCsvAndReachTheServer()
        {
            var xlsx = Path.Combine(folder, "codes.xlsx");
            var workbook = new XSSFWorkbook();
            var sheet = workbook.CreateSheet("Sheet1");
            // A header row comes first, then two barcode and inner-code pairs; 3 rows are listed,
            // so the header is not imported.
            string[][] cells = { new[] { "条码", "内部码" }, new[] { "X-1", "IN-X1" }, new[] { "X-2", "IN-X2" } };
            for (var i = 0; i < cells.Length; i++)
            {
                sheet.CreateRow(i).CreateCell(0).SetCellValue(cells[i][0]);
                sheet.GetRow(i).CreateCell(1).SetCellValue(cells[i][1]);
            }
            // Numeric cells, such as a barcode of digits, give their number as text.
            sheet.CreateRow(3).CreateCell(0).SetCellValue(6901234567892d);
            sheet.GetRow(3).CreateCell(1).SetCellValue(1001d);
            using (var stream = File.Create(xlsx))
            {
                workbook.Write(stream);
            }
            var csv = Path.Combine(folder, "codes.csv");
            // The lines hold quoted fields, a one-field line, an empty line and a line with a
            // third field. Only Y-1 and Y-2 come through, so short lines are skipped and extra
            // fields are ignored.
            File.WriteAllLines(csv, new[] { "条码,内部码", "\"Y-1\",\"IN-Y1\"", "short", "", "Y-2,IN-Y2,extra" });

            Ui.Run(async () =>
            {
                using (var form = new FormBarcodeConvert())
                {
                    await form.ImportAsync(xlsx);
                    Assert.Equal(3, ProgramTests.Item<ListView>(form, "lvMappers").Items.Count);
                    Assert.Equal("IN-X2", App.ConvertToUserCode("X-2"));
                    Assert.Equal("1001", App.ConvertToUserCode("6901234567892"));
                    Assert.Equal("已导入3条，已上传3条", ProgramTests.Item<Label>(form, "lblMessage").Text);

                    await form.ImportAsync(csv);
                    // The csv import replaces the xlsx mappers rather than adding to them.
                    Assert.Equal(new[] { "Y-1:IN-Y1", "Y-2:IN-Y2" }, AppState.BarcodeMapperList.Select(m => m.Barcode + ":" + m.UserCode));
                    Assert.Equal("已导入2条，已上传2条", ProgramTests.Item<Label>(form, "lblMessage").Text);
                }
            });
        }

        [Fact]
        public void AnEmptyInnerCodeFileChangesNothing()
        {
            var csv = Path.Combine(folder, "empty.csv");
            File.WriteAllText(csv, "条码,内部码\n");
            Ui.Run(async () =>
            {
                var before = AppState.BarcodeMapperList;
                using (var form = new FormBarcodeConvert())
                {
                    await form.ImportAsync(csv);
                    Assert.Empty(ProgramTests.Item<ListView>(form, "lvMappers").Items);
                }
                // An empty file leaves the very same list object, not an empty replacement.
                Assert.Same(before, AppState.BarcodeMapperList);
            });
        }

        [Fact]
        public void InnerCodeSendingIsSwitchedOnAfterTheImportDialog()
        {
            Ui.Run(() =>
            {
                using (var form = new FormMain())
                {
                    Ui.Field<ToolStripMenuItem>(form, "tsmiSendInnerCode").Checked = false;
                    // This timer closes the import dialog that the click opens, so the click below
                    // can return.
                    var closer = new Timer() { Interval = 100 };
                    closer.Tick += (s, e) => Application.OpenForms.OfType<FormBarcodeConvert>().FirstOrDefault()?.Close();
                    closer.Start();
                    ProgramTests.Click(form, "tsmiImportInnerCode");
                    closer.Dispose();
                    // Sending inner codes was off before the click and is on after it, in the
                    // state and in the menu alike.
                    Assert.True(AppState.SendUserCode);
                    Assert.True(Ui.Field<ToolStripMenuItem>(form, "tsmiSendInnerCode").Checked);
                }
                return Task.CompletedTask;
            });
        }
    }
}
