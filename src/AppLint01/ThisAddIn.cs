/*
 * Keeps the Word Application, publishes the factory and itself through Globals when Word
 * constructs it, and gives Word a single spRibbon from CreateRibbonObjects.
 */
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01
{
    /// <summary>
    /// アドイン本体（VSTO が生成する形を最小にしたもの）。
    /// Word がファクトリと Application を渡して作り、リボンを受け取る。
    /// </summary>
    public sealed partial class ThisAddIn
    {
        internal Word.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, Word.Application application)
        {
            // Globals is filled only here, so code that reads Globals.ThisAddIn or Globals.Factory
            // must run after construction.
            Globals.Factory = factory;
            this.Application = application;
            Globals.ThisAddIn = this;
        }

        /// <summary>
        /// Word に渡すリボン
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.RibbonBase[] CreateRibbonObjects()
        {
            // Each call builds a new ribbon instance.
            return new Microsoft.Office.Tools.Ribbon.RibbonBase[] { new spRibbon() };
        }
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }
    }
}
