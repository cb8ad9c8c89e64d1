using AutoMapper;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 映射（按类型参数调用的通用形式）
    /// </summary>
    public static partial class DtoAndViewModelMapper
    {
        /// <summary>
        /// 把Dto映射给模型：同名属性逐个复制
        /// </summary>
        public static void MapDTOToViewModel<TViewModel, TDto>(TViewModel dst, TDto src)
        {
            // Map takes the source first and the destination second, the reverse of this method's
            // parameters.
            Mapper.Map(src, dst);
        }
    }
}
