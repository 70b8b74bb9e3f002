/*
 * Saves new stock-check entries to a per-link text log from a background task. StartLogger starts
 * a loop that, every ten seconds, turns the AppState.CheckList entries from index onward into
 * quoted comma-separated lines with the quantity encrypted. It appends them to logs\<linkId>.txt
 * and stores the new index in UserSettings.SavedIndex, so a restart resumes where writing stopped.
 * The shared stoped, running and started fields decide when a loop ends. ClearLogger empties the
 * file and resets both indexes.
 */
using Dravinex.Scaner.Models;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Dravinex.Scaner
{
    public static class CheckDataLogger
    {
        private static string linkId;
        /// <summary>
        /// This is the position in CheckList of the first entry not yet written to the file.
        /// </summary>
        private static int index = UserSettings.Instance.SavedIndex;
        private static bool stoped = false;
        private static int running = 0;
        private static int started = 0;

        public static void StartLogger(string linkId)
        {
            if (stoped)
            {
                stoped = false;
            }
            // A nonzero running means a loop already holds the slot, so the call returns. Example:
            // the first start runs loop 1. StopLogger sets running to 0, and the next start runs
            // loop 2 with running 2. Loop 1 then sees running != 1 and exits after its current
            // sleep.
            if (running > 0)
                return;
            CheckDataLogger.linkId = linkId;
            //从最后一次保存索引开始
            index = UserSettings.Instance.SavedIndex;
            //先占用，立即再次启动不会开始第二个循环；停止或被新循环取代的循环在下一轮结束
            var loop = running = ++started;
            //保存数据到本地
            Task.Factory.StartNew(() =>
            {
                do
                {
                    try
                    {
                        if (AppState.CheckList != null && AppState.CheckList.Count > index)
                        {
                            var list = new List<string>();
                            for (int i = index; i < AppState.CheckList.Count; i++)
                            {
                                BarcodeObject item = AppState.CheckList[i];
                                if (string.IsNullOrEmpty(item.InnerCode))
                                {
                                    item.InnerCode = App.ConvertToUserCode(item.Barcode);
                                }
                                // The quantity is encrypted with DESProvider, matching the Decrypt
                                // call in ImportLocalCheckDataByFileName.
                                var secQty = DESProvider.Encrypt(item.Quantity.ToString());
                                var line = string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4:yyyy-MM-dd HH:mm:ss}\"", item.InnerCode, secQty, item.Barcode, item.SendBy, item.Time);
                                list.Add(line);
                            }

                            var dirname = Path.Combine(Application.UserAppDataPath, "logs");
                            if (!Directory.Exists(dirname))
                            {
                                Directory.CreateDirectory(dirname);
                            }
                            File.AppendAllLines(Path.Combine(dirname, linkId + ".txt"), list);
                            //写入成功后才前移索引，写入失败的数据在下一轮重写
                            index += list.Count;
                            //记录最后一次保存索引
                            UserSettings.Instance.SavedIndex = index;
                        }
                    }
                    catch
                    {
                    }

                    // The first pass runs at once; the exit condition is checked only after each
                    // ten-second sleep.
                    Thread.Sleep(10000);
                } while (!stoped && running == loop);
            });
        }

        public static void StopLogger()
        {
            stoped = true;
            // Zeroing running lets the next StartLogger start a new loop at once, even before the
            // old loop notices it should end.
            running = 0;
        }

        public static void ClearLogger(string linkId)
        {
            var filename = Path.Combine(Path.Combine(Application.UserAppDataPath, "logs"), linkId + ".txt");
            if (File.Exists(filename))
            {
                // When the file doesn't exist, neither the file nor either index is touched.
                File.WriteAllText(filename, string.Empty);
                UserSettings.Instance.SavedIndex = 0;
                index = 0;
            }
        }

    }
}
