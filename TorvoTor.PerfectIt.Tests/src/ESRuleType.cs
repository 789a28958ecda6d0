namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Paragraph kinds that TableSort assigns. Where a kind matches one of ParagraphTypes, it takes
    /// that code; headings are above 100 ("defined"), and the misc heading is at or below 110, since
    /// TableSort treats confirmed types above 110 as defined non-misc paragraphs.
    /// </summary>
    public enum ESRuleType
    {
        esrtBlock = ParagraphTypes.intExpectedParagraph,
        esrtTableTOC = ParagraphTypes.intExpectedTableOfContents,
        esrtFigure = ParagraphTypes.intExpectedFigure,
        esrtTableOrBoxParagraph = ParagraphTypes.intExpectedParaInTable,
        esrtEmptyTableParagraph = ParagraphTypes.intExpectedBlankInTable,
        esrtTableUndocNumbers = ParagraphTypes.intExpectedNumberInTable,
        esrtFigureSpace = 42,
        esrtTableFigureNoSpace = 43,
        esrtTableFigureRomanStart = 44,
        esrtTableFigureSpace = 45,
        esrtTableUndocNumbersSpace = 46,
        esrtInlineParagraph = 47,
        esrtHeadingMisc = 101,
        esrtUndocTableHeading = 111,
        esrtTableIndentedParaLikeHeading = 112,
        esrtTableIndentedParaLikeAsteriskHeading = 113,
        esrtIndentedTableHeadingInsetCaps = 114,
        esrtHeadingInTable = 115,
        esrtBlockHeading = 116
    }

    /// <summary>
    /// Columns of arrByteConditions that TableSort reads.
    /// </summary>
    public enum ESByteOptions
    {
        esboNumberedItem = 1,
        esboIsStart = 6,
        esboEqTextPresent = 10
    }
}
