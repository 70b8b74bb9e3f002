/*
 * Rounds the share of downloaded bytes to a whole percentage; for example, 256 of 1024 bytes gives
 * 25.
 */
using System;

namespace Dravinex.Scaner
{
    public class DownloadingPercent
    {
        public int TotalLength { get; set; }
        public int CurrentPosition { get; set; }

        public int Percent {
            get {
                return Convert.ToInt32(Math.Round(Convert.ToDouble(CurrentPosition) / TotalLength * 100, 0));
            }
        }
    }
}
