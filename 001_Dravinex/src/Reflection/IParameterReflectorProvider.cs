namespace Dravinex.Reflection
{
    /// <summary>
    /// 包含转换到方法参数数组的属性接口。
    /// </summary>
    public interface IParameterReflectorProvider
    {
        /// <summary>
        /// 获取方法参数描述器。
        /// <label>
        /// 设计时无限制。注意 返回的每一项都不能为空。
        /// </label>
        /// </summary>
        /// <value>
        /// The parameter descripters.
        /// </value>
        ParameterReflector[] ParameterReflectors { get; }
    }
}
