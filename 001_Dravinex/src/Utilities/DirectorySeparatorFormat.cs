/*
 * Separator style choices: automatic, Unix style or Windows style.
 */
namespace Dravinex.Utilities
{
    public enum DirectorySeparatorFormat
    {
        Auto,
        Unix,
        Windows
    }
}
