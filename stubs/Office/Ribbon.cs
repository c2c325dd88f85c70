// Stand-in for the VSTO runtime (Microsoft.Office.Tools.Ribbon, Microsoft.Office.Tools.Word),
// written for this project: the ribbon the add-in builds, and the host's side of it
// (PerformLoad, PerformClick). Not Microsoft's code.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }
    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    public class RibbonCollectionBase
    {
        protected RibbonCollectionBase(RibbonFactory factory) { }
    }

    public class RibbonBase : IDisposable
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }
        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;

        /// <summary>ホストがリボンを読み込んだときに呼ぶ。</summary>
        public void PerformLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
        /// <summary>
        /// The three layout calls do nothing in this stub; in VSTO they suspend and resume ribbon
        /// layout while designer code builds the controls.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    public class RibbonControl
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonTab : RibbonControl
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonControl
    {
        public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public class RibbonButton : RibbonControl
    {
        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public string ScreenTip { get; set; }
        public bool ShowImage { get; set; }
        public string OfficeImageId { get; set; }
        public event RibbonControlEventHandler Click;

        /// <summary>ホストがボタンを押したときに呼ぶ。</summary>
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory m_ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() => m_ribbonFactory;
    }
}
