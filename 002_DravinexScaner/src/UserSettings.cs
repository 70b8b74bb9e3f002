/*
 * Persists user-scoped settings through ApplicationSettingsBase behind the static Instance. Every
 * property reads and writes through GetValue and SetValue on the base indexer. The indexer's
 * change event triggers an immediate Save unless BeginChange has been called. EndChanged clears
 * that flag and saves once, so a batch of changes between the two calls is written together. A
 * failed save shows an error message box instead of throwing.
 */
using Dravinex.Scaner.Models;
using System.Configuration;

namespace Dravinex.Scaner
{
    public class UserSettings : ApplicationSettingsBase
    {
        public UserSettings()
        {
            // The handler always saves Instance, whichever object raised the event.
            PropertyChanged += UserSettings_PropertyChanged;
        }

        /// <summary>
        /// While this is true, the per-property autosave is skipped.
        /// </summary>
        bool changing = false;
        public void BeginChange()
        {
            changing = true;
        }
        public void EndChanged()
        {
            changing = false;
            try
            {
                UserSettings.Instance.Save();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("保存设置出错!", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This is the shared object that AppState, CheckDataLogger and AppUtilities read and
        /// write.
        /// </summary>
        public static UserSettings Instance = new UserSettings();
        /// <summary>
        /// 立即上传?
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public bool ImmediateSend
        {
            get
            {
                return GetValue<bool>("ImmediateSend");
            }
            set
            {
                this.SetValue("ImmediateSend", value);
            }
        }
        /// <summary>
        /// 附加键
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Enter")]
        public AppendKey AppendKey
        {
            get
            {
                return GetValue<AppendKey>("AppendKey");
            }
            set
            {
                this.SetValue("AppendKey", value);
            }
        }

        /// <summary>
        /// 发声
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public bool PlayBeep
        {
            get
            {
                return GetValue<bool>("PlayBeep");
            }
            set
            {
                this.SetValue("PlayBeep", value);
            }
        }

        /// <summary>
        /// 待连接时显示的秒数
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public int PendingLinkTimeout
        {
            get
            {
                return GetValue<int>("PendingLinkTimeout");
            }
            set
            {
                this.SetValue("PendingLinkTimeout", value);
            }
        }
        /// <summary>
        /// 盘点任务ID
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LinkId
        {
            get
            {
                return GetValue<string>("LinkId");
            }
            set
            {
                // Switching to a different LinkId sets SavedIndex to 0 before the new id is
                // stored, so logging for the new link starts from the beginning. Assigning the
                // same id leaves SavedIndex alone. Outside a batch, the two assignments cause two
                // separate saves.
                if (this.GetValue<string>("LinkId") != value)
                {
                    //初始化保存索引
                    SavedIndex = 0;
                }
                this.SetValue("LinkId", value);
            }
        }

        /// <summary>
        /// 盘点模式
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("false")]
        public bool CheckMode
        {
            get
            {
                return GetValue<bool>("CheckMode");
            }
            set
            {
                this.SetValue("CheckMode", value);
            }
        }
        /// <summary>
        /// 盘点列表保存索引
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int SavedIndex
        {
            get
            {
                // CheckDataLogger writes this after each successful append, and StartLogger reads
                // it back. It returns to 0 on a new LinkId, in ClearLogger and after a local
                // import.
                return GetValue<int>("SavedIndex");
            }
            set
            {
                this.SetValue("SavedIndex", value);
            }
        }
        /// <summary>
        /// 首次启动
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("true")]
        public bool FirstStartup
        {
            get
            {
                return GetValue<bool>("FirstStartup");
            }
            set
            {
                this.SetValue("FirstStartup", value);
            }
        }
        /// <summary>
        /// 上次盘点数量显示时间
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public int CheckQtyShowSeconds
        {
            get
            {
                return GetValue<int>("CheckQtyShowSeconds");
            }
            set
            {
                this.SetValue("CheckQtyShowSeconds", value);
            }
        }

        public T GetValue<T>(string key)
        {
            // The base indexer returns object, so the value is unboxed into T; a stored value of
            // another type throws InvalidCastException.
            return (T)this[key];
        }

        /// <summary>
        /// Assigning through the base indexer raises PropertyChanged, which is what triggers the
        /// autosave below.
        /// </summary>
        public void SetValue(string key, object value)
        {
            //记录修改
            this[key] = value;
        }

        private void UserSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // During a batch the handler returns at once and leaves the save to EndChanged.
            if (changing)
                return;
            //对属性进行自动保存
            try
            {
                UserSettings.Instance.Save();
            }
            catch
            {
                // The message names the property whose save failed, while the in-memory value
                // keeps the new setting.
                System.Windows.Forms.MessageBox.Show("保存设置[" + e.PropertyName + "]出错!", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

    }

}
