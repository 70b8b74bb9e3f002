/*
 * Wraps one PropertyInfo so callers can read or write that property on whatever instance they
 * pass, and GetReflector builds the wrapper from a PropertyInfo. Both accessors pass a null index
 * array, so they fit non-indexed properties only; a static property takes a null instance.
 */
using System.Reflection;

namespace Dravinex.Reflection
{
    /// <summary>
    /// Reads and writes one property of the instances it is given.
    /// </summary>
    public class PropertyReflector
    {
        private readonly PropertyInfo propertyInfo;

        public PropertyReflector(PropertyInfo propertyInfo)
        {
            this.propertyInfo = propertyInfo;
        }

        public object GetValue(object instance)
        {
            return this.propertyInfo.GetValue(instance, null);
        }

        public void SetValue(object instance, object value)
        {
            this.propertyInfo.SetValue(instance, value, null);
        }
    }

    public static class PropertyReflectorExtensions
    {
        /// <summary>
        /// 获取属性的反射器。
        /// </summary>
        public static PropertyReflector GetReflector(this PropertyInfo propertyInfo)
        {
            return new PropertyReflector(propertyInfo);
        }
    }
}
