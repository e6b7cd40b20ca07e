/*
 * Enums for the current view stage, translation mode and icon type. Several members are aliases
 * that share an earlier member's value.
 */
namespace Client.Service.StaticService
{
    public enum CurrentViewProcess
    {
        Basic = 1,
        BeforeLogin,
        LoginSuccessed,
        FloatWindow,
        LMWindow,
        Client,
        General,
        Lance,
        Report,
        Finance,
        Contract,
        BioMedicine,
        College,
        ProjectHyperTopic,
        ForeignTradeEBHyperTopic,
        NorleRexHyperTopic,
        /// <summary>
        /// These four aliases all equal LoginSuccessed (3), so comparisons can't tell them apart,
        /// and ToString may print any of the five names.
        /// </summary>
        Wait = LoginSuccessed,
        NoActivation = LoginSuccessed,
        DownLoading = LoginSuccessed,
        StartLogo = LoginSuccessed
    }

    public enum TranslateMode
    {
        Normal,
        Exact,
        OCR,
        Online,
        Default,
        MT,
        TM,
        PreTranslate,
        CorrectTreanslate,
        BackTranslate,
        /// <summary>
        /// Lowercase aliases let a stored name such as "exactmode" parse to Exact.
        /// </summary>
        normalmode = Normal,
        exactmode = Exact,
        ocrmode = OCR
    }

    public enum IconType
    {
        Orange,
        Ico
    }
}
