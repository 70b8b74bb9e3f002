/*
 * Holds export choices: the file format, which defaults to Xls, a file name that reads as empty
 * rather than null, a Combined flag that defaults to true, and the column header titles.
 */
using System.Collections.Generic;

namespace Dravinex.Scaner
{
    public class ExportOptions
    {
        public enum FileFormat
        {
            Xls = 1,
            Xlsx = 2,
            Csv = 3
        }

        private string _fileName;

        public FileFormat Format { get; set; } = FileFormat.Xls;
        public string FileName
        {
            get { return _fileName ?? string.Empty; }
            set { _fileName = value; }
        }
        public bool Combined { get; set; } = true;

        public IList<string> Headers { get; private set; } = new List<string>()
        {
            "货品编码(必填)",
            "数量(必填)",
            "条形码",
            "盘点人",
            "盘点时间"
        };

    }
}
