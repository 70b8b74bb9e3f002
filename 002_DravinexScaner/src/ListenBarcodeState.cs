/*
 * Barcode listening states; the tests reset to Stoped and set Idel before listening.
 */
namespace Dravinex.Scaner
{
    /// <summary>
    /// 条码监听状态
    /// </summary>
    public enum ListenBarcodeState
    {
        Stoped,
        Idel,
        Connecting,
        LostInputFocus,
        Pause,
        Error
    }
}
