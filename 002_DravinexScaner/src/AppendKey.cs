/*
 * Names the key, if any, that is sent after a barcode's text.
 */
namespace Dravinex.Scaner
{
    /// <summary>
    /// 条码之后追加的控制符
    /// </summary>
    public enum AppendKey
    {
        None,
        Enter,
        CtrlEnter,
        ShiftEnter,
        Tab,
        ShiftTab
    }
}
