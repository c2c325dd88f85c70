// Stand-in for the Office core types (Microsoft.Office.Core) that the ribbon uses, written for
// this project. Not Microsoft's code.
namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}
