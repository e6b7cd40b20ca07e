/*
 * Copies the user's local settings between the UserConfiguration entity and
 * UserConfigurationVModel, one property at a time in each direction, and gives null for null
 * input. ExtendMapper forwards its UserConfigurationVModel extension method to the reverse method
 * here.
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public static class UserConfigurationMapper
    {
        public static UserConfigurationVModel MapEntityToVModel(UserConfiguration entity)
        {
            if (entity == null) return null;
            // Flags, Themes and Colors are assigned by reference, so after mapping the view model
            // and entity share the same list and dictionary objects and a change to their contents
            // shows on both sides.
            return new UserConfigurationVModel
            {
                UserName = entity.UserName,
                DesPassword = entity.DesPassword,
                IsRemenbered = entity.IsRemenbered,
                RecentLogin = entity.RecentLogin,
                UILang = entity.UILang,
                DomainType = entity.DomainType,
                MemoryDomainTypeID = entity.MemoryDomainTypeID,
                Flags = entity.Flags,
                SoureLangCode = entity.SoureLangCode,
                TargetLangCode = entity.TargetLangCode,
                ThemeName = entity.ThemeName,
                Themes = entity.Themes,
                ColorName = entity.ColorName,
                Colors = entity.Colors,
                ImageOpacity = entity.ImageOpacity,
                EnableTransImage = entity.EnableTransImage,
                BigImagePath = entity.BigImagePath,
                TranslateFilePath = entity.TranslateFilePath,
                DoubleLang = entity.DoubleLang,
                EffectType = entity.EffectType,
                StartLocation = entity.StartLocation,
                ExtendInfo = entity.ExtendInfo
            };
        }

        public static UserConfiguration MapVmodelToEntity(UserConfigurationVModel vmodel)
        {
            if (vmodel == null) return null;
            // Both methods list the same 22 properties; a property added to either class has to be
            // added in both methods or it is lost on a round trip. DesPassword is copied as it
            // stands, with no encoding or decoding in this mapper.
            return new UserConfiguration
            {
                UserName = vmodel.UserName,
                DesPassword = vmodel.DesPassword,
                IsRemenbered = vmodel.IsRemenbered,
                RecentLogin = vmodel.RecentLogin,
                UILang = vmodel.UILang,
                DomainType = vmodel.DomainType,
                MemoryDomainTypeID = vmodel.MemoryDomainTypeID,
                Flags = vmodel.Flags,
                SoureLangCode = vmodel.SoureLangCode,
                TargetLangCode = vmodel.TargetLangCode,
                ThemeName = vmodel.ThemeName,
                Themes = vmodel.Themes,
                ColorName = vmodel.ColorName,
                Colors = vmodel.Colors,
                ImageOpacity = vmodel.ImageOpacity,
                EnableTransImage = vmodel.EnableTransImage,
                BigImagePath = vmodel.BigImagePath,
                TranslateFilePath = vmodel.TranslateFilePath,
                DoubleLang = vmodel.DoubleLang,
                EffectType = vmodel.EffectType,
                StartLocation = vmodel.StartLocation,
                ExtendInfo = vmodel.ExtendInfo
            };
        }
    }
}
