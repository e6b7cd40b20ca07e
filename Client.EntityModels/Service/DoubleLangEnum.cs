namespace Client.EntityModels.Login
{
    public enum DoubleLangEnum
    {
        None = 1 << 0,
        CrossParagraphAndSourceFirst = 1 << 1,
        CrossParagraphAndDestinationFirst = 1 << 2,
        CrossSentenceAndSourceFirst = 1 << 3,
        CrossSentenceAndDestinationFirst = 1 << 4,
        CrossPageAndSourceFirst = 1 << 5,
        CrossPageAndDestinationFirst = 1 << 6,
        CrossRowAndSourceFirst = 1 << 7,
        CrossRowAndDestinationFirst = 1 << 8,
        CloseDL = None,
        Close = None,
        AfterParagraph = CrossParagraphAndSourceFirst,
        BeforeParagraph = CrossParagraphAndDestinationFirst,
        AfterSentence = CrossSentenceAndSourceFirst,
        BeforeSentence = CrossSentenceAndDestinationFirst,
        AfterPage = CrossPageAndSourceFirst,
        BeforePage = CrossPageAndDestinationFirst,
    }
}
