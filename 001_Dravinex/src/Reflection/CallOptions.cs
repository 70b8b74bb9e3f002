/*
 * Two call kinds, named after the IL call and callvirt instructions.
 */
namespace Dravinex.Reflection
{
    public enum CallOptions
    {
        Call = 0x00,
        Callvirt = 0x01
    }
}
