/*
 * Holds process-wide state as static fields that the rest of the program reads and writes
 * directly. This includes the barcode mapping list, link and listening state, UI Automation
 * elements and a hook handle. It also holds the check list that CheckDataLogger appends to a file
 * and that ImportLocalCheckDataByFileName refills. CheckMode is the only member backed by
 * persisted user settings; every other field starts from its initializer on each run.
 */
using Dravinex.Scaner.Models;
using System.Collections.Generic;
using System.Windows.Automation;

namespace Dravinex.Scaner
{
    public static class AppState
    {
        public static IList<BarcodeMapper> BarcodeMapperList { get; set; }

        public static bool CheckMode
        {
            get
            {
                // CheckMode reads from UserSettings. Setting it goes through
                // UserSettings.SetValue, whose change handler saves the settings unless
                // BeginChange is in effect, so toggling it survives a restart.
                return UserSettings.Instance.CheckMode;
            }
            set
            {
                UserSettings.Instance.CheckMode = value;
            }
        }
        public static LinkState LinkState = LinkState.UnLink;
        public static ListenBarcodeState ListenState = ListenBarcodeState.Stoped;
        public static bool UserActiveCaret = false;
        public static bool CaptureFocus = false;
        public static System.IntPtr HookHandle = System.IntPtr.Zero;
        public static AutomationElement CurrentAutomationElement = AutomationElement.RootElement;
        public static AutomationElement LocationAutomationElement = null;
        public static bool SendUserCode = false;
        /// <summary>
        /// 盘点列表
        /// </summary>
        public static IList<BarcodeObject> CheckList = new List<BarcodeObject>();
        /// <summary>
        /// 保存索引
        /// </summary>
        public static int SavedCheckListIndex = 0;
        /// <summary>
        /// 缴费单号
        /// </summary>
        public static string PayOrderNo = "";
        /// <summary>
        /// 已经支付记录数
        /// </summary>
        public static int PaidRecords = 0;
    }


}
