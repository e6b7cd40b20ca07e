/*
 * Extension-method forms that forward to the static mappers, so a view model can be converted with
 * vmodel.MapVmodelToEntity().
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    /// <summary>
    /// 映射的扩展方法写法
    /// </summary>
    public static class ExtendMapper
    {
        public static UserConfiguration MapVmodelToEntity(this UserConfigurationVModel vmodel)
        {
            // A null receiver is allowed, as with any extension method, and the called mapper
            // returns null for it.
            return UserConfigurationMapper.MapVmodelToEntity(vmodel);
        }

        public static StyleToColor MapVmodelToEntity(this StyleToColorVModel vmodel)
        {
            return ExtendStyleToColorMapper.MapVmodelToEntity(vmodel);
        }
    }
}
