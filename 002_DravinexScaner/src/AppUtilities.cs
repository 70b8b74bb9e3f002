/*
 * Moves barcode and stock-check data between files and memory. The two mapper imports read an xlsx
 * sheet or a CSV file, skipping its header row, into BarcodeMapper lists. ExportCheckData writes a
 * check list to a new xlsx sheet. The local import reads back the quoted lines CheckDataLogger
 * writes, decrypts each quantity with DESProvider and appends the records to AppState.CheckList,
 * then empties the file and resets SavedIndex. The last three methods look up a process by id and
 * compare its name against fixed names.
 */
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Dravinex.Scaner.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Dravinex.Scaner
{
    public class AppUtilities
    {

        /// <summary>
        /// 导入条码映射
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static IList<BarcodeMapper> ImportBarcodeMapperXlsx(string filename)
        {
            // FileShare.Read lets other readers open the file while it is being imported.
            using (var excel = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var result = new List<BarcodeMapper>();
                var workbook = new XSSFWorkbook(excel);
                try
                {
                    var sheet = workbook.GetSheetAt(0);
                    // Starting one past FirstRowNum skips the header row, and LastRowNum is
                    // inclusive. For example, FirstRowNum 0 and LastRowNum 3 read rows 1, 2 and 3.
                    for (int row = sheet.FirstRowNum + 1; row <= sheet.LastRowNum; row++)
                    {
                        // A row that throws is dropped and the loop moves on. This covers an
                        // undefined row for which GetRow returns null, a missing cell, or a cell
                        // whose value can't be read as text.
                        try
                        {
                            var model = new BarcodeMapper();
                            var firstRow = sheet.GetRow(row);
                            model.Barcode = GetCellText(firstRow.GetCell(0));
                            model.UserCode = GetCellText(firstRow.GetCell(1));
                            result.Add(model);
                        }
                        catch { }
                    }
                }
                finally
                {
                    // Closes the workbook and the stream even when reading throws; the enclosing
                    // using disposes the stream again afterwards.
                    if (workbook != null)
                        workbook.Close();
                    if (excel != null)
                        excel.Close();
                }

                return result;
            }
        }

        /// <summary>
        /// 单元格的文本，数字单元格(如数字条码)为其数值的文本
        /// </summary>
        private static string GetCellText(ICell cell)
        {
            // Numeric cells are formatted with the invariant culture, so a numeric barcode such as
            // 6901234567890 comes back as those digits whatever the locale. Every other cell type
            // is read as its string value.
            return cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString(CultureInfo.InvariantCulture) : cell.StringCellValue;
        }

        /// <summary>
        /// 导入条码映射
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static IList<BarcodeMapper> ImportBarcodeMapperCsv(string filename)
        {
            var result = new List<BarcodeMapper>();
            // The whole file is read into memory. Fields are split at each comma and only their
            // surrounding double quotes are trimmed, so the line "123","A01" gives Barcode 123 and
            // UserCode A01.
            var lines = File.ReadAllLines(filename);
            //第一行为标题，行的前两列为条码与码值，不足两列的行跳过
            for (int row = 1; row < lines.Length; row++)
            {
                var splits = lines[row].Split(',');
                if (splits.Length > 1)
                {
                    result.Add(new BarcodeMapper() { Barcode = splits[0].Trim('"'), UserCode = splits[1].Trim('"') });
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a bold header row, then puts list[i] in row i + 1. An item with no InnerCode gets
        /// one from App.ConvertToUserCode, stored back on the item itself, before its row is
        /// written.
        /// </summary>
        public static void ExportCheckData(string filename, IList<BarcodeObject> list)
        {
            //create a new workbook
            var workbook = new XSSFWorkbook();
            //create a new sheet
            var s = workbook.CreateSheet("Sheet1");

            // One bold style object is shared by all five header cells.
            var ss = workbook.CreateCellStyle();
            XSSFFont headFont = new XSSFFont();
            headFont.IsBold = true;
            ss.SetFont(headFont);

            var headRow = s.CreateRow(0);

            var headCell1 = headRow.CreateCell(0);
            headCell1.SetCellValue("内部编码");
            headCell1.CellStyle = ss;

            var headCell2 = headRow.CreateCell(1);
            headCell2.SetCellValue("盘点数量");
            headCell2.CellStyle = ss;

            var headCell3 = headRow.CreateCell(2);
            headCell3.SetCellValue("条形码");
            headCell3.CellStyle = ss;

            var headCell4 = headRow.CreateCell(3);
            headCell4.SetCellValue("盘点人");
            headCell4.CellStyle = ss;

            var headCell5 = headRow.CreateCell(4);
            headCell5.SetCellValue("盘点时间");
            headCell5.CellStyle = ss;

            //loops through data
            for (int i = 0; i < list.Count; i++)
            {
                BarcodeObject m = list[i];
                var row = s.CreateRow(i + 1);
                var cell1 = row.CreateCell(0, CellType.String);
                if (string.IsNullOrEmpty(m.InnerCode))
                {
                    m.InnerCode = App.ConvertToUserCode(m.Barcode);
                }
                cell1.SetCellValue((m.InnerCode));

                var cell2 = row.CreateCell(1, CellType.Numeric);
                // The numeric cell holds a double, so the decimal quantity is converted; for
                // example 2.5 stays 2.5.
                cell2.SetCellValue((double)(decimal)m.Quantity);

                var cell3 = row.CreateCell(2, CellType.String);
                cell3.SetCellValue((m.Barcode));

                var cell4 = row.CreateCell(3, CellType.String);
                cell4.SetCellValue((m.SendBy));

                var cell5 = row.CreateCell(4, CellType.String);
                // Time is written as text in the same yyyy-MM-dd HH:mm:ss form the local log uses,
                // not as a date cell.
                cell5.SetCellValue(string.Format("{0:yyyy-MM-dd HH:mm:ss}", m.Time));
            }

            // FileMode.Create replaces any existing file with that name.
            using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                workbook.Write(fs);
                fs.Close();
            }
        }


        public static void ImportLocalCheckDataByLinkId(string linkId)
        {
            // This is the same logs\<linkId>.txt file under the per-user application data folder
            // that CheckDataLogger appends to; when it doesn't exist the method does nothing.
            var filename = Path.Combine(Application.UserAppDataPath, "logs", linkId + ".txt");
            //import
            if (File.Exists(filename))
            {
                ImportLocalCheckDataByFileName(filename);
            }
        }

        /// <summary>
        /// 导入本地盘点数据
        /// </summary>
        /// <param name="filename"></param>
        public static void ImportLocalCheckDataByFileName(string filename)
        {
            //备份文件
            var backupFile = string.Format("{0}.{1:yyyyMMddHHmmss}", filename, DateTime.Now);
            // The backup name adds the current time down to the second. File.Copy without
            // overwrite throws if a backup with that stamp already exists, and the import then
            // stops before any line is read.
            File.Copy(filename, backupFile);
            var lines = File.ReadAllLines(filename);
            foreach (var item in lines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    try
                    {
                        //"内部编码","TyI5FvFaB0kOfISdSY9omQ==","条形码","盘点人","2019-09-09 12:11:11" 
                        var obj = new BarcodeObject();
                        // Fields are taken by position, so a short line leaves the later
                        // properties at their defaults. A quantity or time that doesn't parse is
                        // left unset, while a Decrypt call that throws drops the whole line
                        // through the catch.
                        var splits = item.Split(',');
                        if (splits.Length > 0)
                        {
                            var innerCode = splits[0].Trim('"');
                            obj.InnerCode = innerCode;
                        }

                        if (splits.Length > 1 && decimal.TryParse(Models.DESProvider.Decrypt(splits[1].Trim('"')), out decimal qty))
                        {
                            obj.Quantity = qty;
                        }

                        if (splits.Length > 2)
                        {
                            var barcode = splits[2].Trim('"');
                            obj.Barcode = barcode;
                        }
                        if (splits.Length > 3)
                        {
                            var sendBy = splits[3].Trim('"');
                            obj.SendBy = sendBy;
                        }
                        if (splits.Length > 4 && DateTime.TryParse(splits[4].Trim('"'), out DateTime time))
                        {
                            obj.Time = time;
                        }
                        // Records are added after whatever CheckList already holds.
                        AppState.CheckList.Add(obj);
                    }
                    catch { }
                }
            }
            // The log is emptied only after every line has been read, so its lines are not
            // imported a second time; the timestamped copy still holds them.
            File.WriteAllText(filename, string.Empty);
            //清除已经上传的本地保存索引
            UserSettings.Instance.SavedIndex = 0;
        }

        public static bool IsEXCEL(int processId)
        {
            // GetProcessById throws when no running process has that id, and the exception reaches
            // the caller. The name match is exact and case-sensitive.
            var process = Process.GetProcessById(processId);
            return "EXCEL".Equals(process.ProcessName);
        }

        public static bool IsWINWORD(int processId)
        {
            var process = Process.GetProcessById(processId);
            return "WINWORD".Equals(process.ProcessName);
        }

        public static bool IsBrowser(int processId)
        {
            var process = Process.GetProcessById(processId);
            // Membership is an exact, case-sensitive match against the listed names.
            return new string[] { "chrome.exe", "chrome", "iexplore.exe", "iexplore", "MicrosoftEdgeCP.exe", "MicrosoftEdgeCP", "firefox.exe", "firefox", "360se.exe", "360se", "QQBrowser.exe", "QQBrowser" }.Contains(process.ProcessName);
        }


    }
}
