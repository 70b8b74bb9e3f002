/*
 * Copies the values of same-named public instance properties from one object to another. The
 * constructor does the reflection once: it pairs each readable source property with the first
 * writable target property whose name matches exactly (case-sensitive). A subclass can veto a pair
 * through IgnoreConvert. Convert then reads each paired source property and writes the value to
 * the target, in source property order. Property types are not compared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dravinex.Reflection;

namespace Dravinex.ComponentModel
{
    public class ModelConverter<TSource, TTarget> : IModelConverter<TSource, TTarget>
        where TSource : class
        where TTarget : class
    {
        private readonly List<ORM> sourceToTargetList = new List<ORM>();

        public ModelConverter()
        {
            var sourceProperties = typeof(TSource).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var targetProperties = typeof(TTarget).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (var sourceProperty in sourceProperties)
            {
                // Source properties with no same-named target property, or whose target has no
                // setter, are dropped silently.
                var targetProperty = targetProperties.FirstOrDefault(m => m.Name == sourceProperty.Name);

                if (sourceProperty.CanRead
                    && targetProperty != null
                    && targetProperty.CanWrite
                    && !IgnoreConvert(sourceProperty, targetProperty))
                {
                    sourceToTargetList.Add(new ORM(sourceProperty, targetProperty));
                }
            }
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived constructor's
        /// body and cannot rely on fields that body sets.
        /// </summary>
        protected virtual bool IgnoreConvert(PropertyInfo source, PropertyInfo target)
        {
            return false;
        }

        public virtual void Convert(TSource source, TTarget target)
        {
            foreach (var orm in sourceToTargetList)
            {
                var sourceValue = orm.SourcePropertyReflector.GetValue(source);
                orm.TargetPropertyReflector.SetValue(target, sourceValue);
            }
        }

        /// <summary>
        /// Holds the two reflectors for one property pair, so each Convert call reuses them.
        /// </summary>
        private class ORM
        {
            public PropertyReflector SourcePropertyReflector { get; private set; }

            public PropertyReflector TargetPropertyReflector { get; private set; }

            public ORM(PropertyInfo sourceGetterPropertyInfo, PropertyInfo targetSetterPropertyInfo)
            {
                SourcePropertyReflector = sourceGetterPropertyInfo.GetReflector();
                TargetPropertyReflector = targetSetterPropertyInfo.GetReflector();
            }
        }
    }
}
