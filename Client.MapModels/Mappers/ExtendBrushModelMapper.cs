/*
 * Converts between the BrushModel entity and the bindable BrushVModel by copying Name and Value
 * each way; a null input gives null.
 */
using Client.EntityModels.Login;

namespace Client.MapModels
{
    public static class ExtendBrushModelMapper
    {
        public static BrushVModel MapEntityToVModel(BrushModel entity)
        {
            if (entity == null) return null;
            // Index is not set, so a view model built here starts with Index 0.
            return new BrushVModel { Name = entity.Name, Value = entity.Value };
        }

        public static BrushModel MapVmodelToEntity(BrushVModel vmodel)
        {
            if (vmodel == null) return null;
            return new BrushModel { Name = vmodel.Name, Value = vmodel.Value };
        }
    }
}
