/*
 * Copies language flag data between the FlagInfo entity and FlagInfoVModel, one property at a
 * time, returning null for null input.
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public static class FlagInfoMapper
    {
        public static FlagInfoVModel MapEntityToVModel(FlagInfo entity)
        {
            if (entity == null) return null;
            // Index exists only on the view model and is not set here, so every mapped flag starts
            // at 0 until the caller assigns an order.
            return new FlagInfoVModel
            {
                LangCode = entity.LangCode,
                Name = entity.Name,
                ImageUrl = entity.ImageUrl,
                ImageUrlSmall = entity.ImageUrlSmall,
                ImageUrlChecked = entity.ImageUrlChecked,
                IsSourceLang = entity.IsSourceLang,
                IsTargetLang = entity.IsTargetLang,
                IsSelected = entity.IsSelected
            };
        }

        public static FlagInfo MapVmodelToEntity(FlagInfoVModel vmodel)
        {
            if (vmodel == null) return null;
            // The view model's Index is not carried back into the entity.
            return new FlagInfo
            {
                LangCode = vmodel.LangCode,
                Name = vmodel.Name,
                ImageUrl = vmodel.ImageUrl,
                ImageUrlSmall = vmodel.ImageUrlSmall,
                ImageUrlChecked = vmodel.ImageUrlChecked,
                IsSourceLang = vmodel.IsSourceLang,
                IsTargetLang = vmodel.IsTargetLang,
                IsSelected = vmodel.IsSelected
            };
        }
    }
}
