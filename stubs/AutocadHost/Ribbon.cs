// Stand-in for the CAD host's ribbon: plain classes that hold what they are given. Mono has no WPF
// and cannot load a class with a WPF-typed field, so ImageSource and Orientation stand only on
// RibbonButton and RibbonToolTip.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Ribbon
{
    public sealed class RibbonPaletteSet
    {
        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }

    public static class RibbonServices
    {
        public static RibbonPaletteSet RibbonPaletteSet { get; internal set; }

        public static event EventHandler RibbonPaletteSetCreated;

        /// <summary>
        /// The host's part: its ribbon comes up after the add-ins have loaded.
        /// </summary>
        internal static void CreateRibbonPaletteSet()
        {
            RibbonPaletteSet = new RibbonPaletteSet();
            RibbonPaletteSetCreated?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace Autodesk.Windows
{
    public enum RibbonItemSize
    {
        Standard,
        Large
    }

    public sealed class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public RibbonTab ActiveTab { get; set; }

        public RibbonTab FindTab(string id)
        {
            return Tabs.Find(tab => tab.Id == id);
        }
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsContextualTab { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public bool IsEnabled { get; set; } = true;
        public object ToolTip { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        public ImageSource Image { get; set; }
        public ImageSource LargeImage { get; set; }
        public Orientation Orientation { get; set; }
        public RibbonItemSize Size { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonSplitButton : RibbonButton
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
        public bool IsSplit { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
    }

    public class RibbonSeparator : RibbonItem
    {
    }

    public class RibbonRowBreak : RibbonItem
    {
    }

    public class RibbonPanelBreak : RibbonItem
    {
    }

    public class RibbonToolTip
    {
        public string Command { get; set; }
        public string Title { get; set; }
        public object Content { get; set; }
        public object ExpandedContent { get; set; }
        public ImageSource ExpandedImage { get; set; }
    }
}
