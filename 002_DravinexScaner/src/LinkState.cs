/*
 * Link states of this program with a phone, by name only.
 */
namespace Dravinex.Scaner
{
    /// <summary>
    /// 与手机的关联状态
    /// </summary>
    public enum LinkState
    {
        UnLink,
        PendingLink,
        Linked,
        Timeout
    }
}
