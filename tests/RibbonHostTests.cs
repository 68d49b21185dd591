/*
 * Tests RibbonHost with the stub ribbon. An action registered before the ribbon exists runs when
 * the ribbon is created. One registered afterwards runs at once on that same control. Once
 * StopInitialize has run, creating a ribbon runs nothing.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using Xunit;

public class RibbonHostTests
{
    [Fact]
    public void RunsActionsOnTheRibbonOnceItExistsAndNoLongerAfterStop()
    {
        List<string> runs = new List<string>();
        RibbonHost.Initialize();
        try
        {
            RibbonHost.RunOnRibbon(ribbon => runs.Add("early"), "early");
            // The palette set is still null, so the action is only stored.
            Assert.Empty(runs);

            RibbonServices.CreateRibbonPaletteSet();
            RibbonControl created = RibbonServices.RibbonPaletteSet.RibbonControl;
            Assert.Equal(new[] { "early" }, runs);

            RibbonControl seen = null;
            RibbonHost.RunOnRibbon(ribbon => seen = ribbon, "late");
            // The palette set now exists, so RunOnRibbon runs the action at once on the current
            // control.
            Assert.Same(created, seen);
        }
        finally
        {
            RibbonHost.StopInitialize();
        }

        try
        {
            RibbonServices.CreateRibbonPaletteSet();
            // StopInitialize removed the handler and cleared the actions, so "early" has still run
            // only once.
            Assert.Equal(new[] { "early" }, runs);
        }
        finally
        {
            // Other tests start the add-in as the host does, before its ribbon exists.
            RibbonServices.RibbonPaletteSet = null;
        }
    }
}
