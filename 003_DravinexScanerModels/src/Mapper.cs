/*
 * Abstract base type from which the mapper model classes derive.
 */
namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 类型映射抽象类
    /// </summary>
    public abstract class Mapper
    {
        protected Mapper()
        {
        }
    }
}
