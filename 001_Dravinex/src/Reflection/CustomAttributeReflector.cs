namespace Dravinex.Reflection
{
    /// <summary>
    /// A custom attribute reflector, as handed out by an <see cref="ICustomAttributeReflectorProvider"/>
    /// that a library caller implements.
    /// </summary>
    public class CustomAttributeReflector
    {
    }
}
