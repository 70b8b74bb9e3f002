/*
 * Contract for copying values from a source object into an existing target.
 */
namespace Dravinex.ComponentModel
{
    public interface IModelConverter<TSource, TTarget>
        where TSource : class
        where TTarget : class
    {
        void Convert(TSource source, TTarget target);
    }
}
