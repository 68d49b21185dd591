using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;

/// <summary>
/// Runs actions on the host's ribbon: at once when it exists, else as soon as the host creates it.
/// </summary>
internal sealed class RibbonHost
{
    /// <summary>
    /// Kept by name, so each runs again whenever the host creates its ribbon anew.
    /// </summary>
    private static Dictionary<string, Action<RibbonControl>> actions = new Dictionary<string, Action<RibbonControl>>();

    public RibbonHost()
    {
    }

    internal static void Initialize()
    {
        RibbonServices.RibbonPaletteSetCreated += new EventHandler(OnRibbonPaletteSetCreated);
    }

    internal static void RunOnRibbon(Action<RibbonControl> action, string name)
    {
        actions[name] = action;
        if (RibbonServices.RibbonPaletteSet != null)
            action(RibbonServices.RibbonPaletteSet.RibbonControl);
    }

    internal static void StopInitialize()
    {
        RibbonServices.RibbonPaletteSetCreated -= new EventHandler(OnRibbonPaletteSetCreated);
        actions.Clear();
    }

    private static void OnRibbonPaletteSetCreated(object sender, EventArgs e)
    {
        foreach (Action<RibbonControl> action in actions.Values)
            action(RibbonServices.RibbonPaletteSet.RibbonControl);
    }
}
