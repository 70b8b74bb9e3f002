/*
 * Types text and a trailing control key into whichever window has the input focus, through
 * SendKeys.SendWait, which waits until the keys are processed. Special characters are escaped so
 * they arrive as literal text.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dravinex.Scaner.Extensions
{
    /// <summary>
    /// 通过 SendKeys 向当前输入焦点发送文本与控制键
    /// </summary>
    public static class SendKeysExtensions
    {
        private static readonly Regex SpecialChars = new Regex(@"[+^%~(){}\[\]]");

        /// <summary>
        /// 原样发送文本，SendKeys 的特殊字符用 {} 转义
        /// </summary>
        public static void SendWait(this string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // $0 wraps each match in braces: "a+b(1)" becomes "a{+}b{(}1{)}", and { becomes
                // {{}.
                SendKeys.SendWait(SpecialChars.Replace(text, "{$0}"));
            }
        }

        /// <summary>
        /// 发送追加控制符，None 不发送
        /// </summary>
        public static void SendWait(this AppendKey key)
        {
            switch (key)
            {
                case AppendKey.Enter:
                    SendKeys.SendWait("{ENTER}");
                    break;
                case AppendKey.CtrlEnter:
                    // In SendKeys, ^ means Ctrl and + means Shift.
                    SendKeys.SendWait("^{ENTER}");
                    break;
                case AppendKey.ShiftEnter:
                    SendKeys.SendWait("+{ENTER}");
                    break;
                case AppendKey.Tab:
                    SendKeys.SendWait("{TAB}");
                    break;
                case AppendKey.ShiftTab:
                    SendKeys.SendWait("+{TAB}");
                    break;
                // None and any undefined value send nothing.
                default:
                    break;
            }
        }
    }
}
