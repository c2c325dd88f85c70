// Stand-in for Microsoft Word's enumerations (Microsoft.Office.Interop.Word), written for this
// project: the members AppLint uses, with Word's documented values. Not Microsoft's code.
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Only a handful of Word's WdColor members exist here; the other enumerations are likewise cut
    /// down.
    /// </summary>
    public enum WdColor
    {
        wdColorAutomatic = -16777216,
        wdColorGray10 = 15132390,
        wdColorGray15 = 14277081,
        wdColorLightGreen = 13434828,
        wdColorLightTurquoise = 16777164,
        wdColorLightYellow = 10092543,
    }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdTriState { wdTrue = -1, wdFalse = 0 }
    public enum WdTextOrientation { wdTextOrientationHorizontal = 0 }
    public enum WdTextureIndex { wdTextureNone = 0 }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpaceExactly = 4 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphJustify = 3 }
    public enum WdOutlineLevel { wdOutlineLevelBodyText = 10 }
    public enum WdBaselineAlignment { wdBaselineAlignBaseline = 2, wdBaselineAlignAuto = 4 }
    public enum WdOrientation { wdOrientPortrait = 0 }
    public enum WdPaperSize { wdPaperLetter = 2, wdPaperA4 = 7 }
    public enum WdLayoutMode { wdLayoutModeDefault = 0, wdLayoutModeGrid = 1 }
}
