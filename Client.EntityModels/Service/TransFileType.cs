/*
 * File kinds for translation, from Word through Htm.
 */
namespace Client.EntityModels.Enums
{
    public enum TransFileType
    {
        Word,
        PDF,
        Excel,
        PPT,
        ODT,
        Text,
        Htm
    }
}
