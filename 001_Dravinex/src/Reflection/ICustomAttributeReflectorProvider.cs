namespace Dravinex.Reflection
{
    /// <summary>
    /// Exposes custom attribute reflectors; callers may rely on every array element being non-null.
    /// </summary>
    public interface ICustomAttributeReflectorProvider
    {
        /// <summary>
        /// 获取自定义特性集合。
        /// <label>注意 返回的每一项都不能为空</label>
        /// </summary>
        /// <value>The custom attribute reflectors.</value>
        CustomAttributeReflector[] CustomAttributeReflectors { get; }
    }
}
