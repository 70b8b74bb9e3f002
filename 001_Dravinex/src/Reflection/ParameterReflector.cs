namespace Dravinex.Reflection
{
    /// <summary>
    /// A method parameter reflector, as handed out by an <see cref="IParameterReflectorProvider"/>
    /// that a library caller implements.
    /// </summary>
    public class ParameterReflector
    {
    }
}
