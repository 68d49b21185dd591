// Stand-in for the CAD host's part that loads an add-in: it starts the add-in, brings up the ribbon,
// prints what the ribbon holds, and stops the add-in at Enter or at the end of input.
using System;
using System.Reflection;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("Usage: AutocadHost <add-in dll>");
            return 1;
        }

        Assembly addin = Assembly.LoadFrom(args[0]);
        ExtensionApplicationAttribute attribute = (ExtensionApplicationAttribute)Attribute.GetCustomAttribute(addin, typeof(ExtensionApplicationAttribute));
        IExtensionApplication application = (IExtensionApplication)Activator.CreateInstance(attribute.Type);
        Run(application.Initialize);
        Run(RibbonServices.CreateRibbonPaletteSet);

        RibbonControl ribbon = RibbonServices.RibbonPaletteSet.RibbonControl;
        Console.WriteLine("Ribbon: " + ribbon.Tabs.Count + " tab(s)");
        foreach (RibbonTab tab in ribbon.Tabs)
        {
            Console.WriteLine("Tab " + tab.Id + ": " + tab.Title);
            foreach (RibbonPanel panel in tab.Panels)
            {
                Console.WriteLine("  Panel " + panel.Source.Id + ": " + panel.Source.Title);
                foreach (RibbonItem item in panel.Source.Items)
                    Console.WriteLine("    " + item.GetType().Name + " " + item.Id + ": " + item.Text);
            }
        }

        Console.WriteLine("Press Enter to close the host.");
        Console.ReadLine();
        Run(application.Terminate);
        return 0;
    }

    /// <summary>
    /// Reports what the add-in throws into the host, and goes on.
    /// </summary>
    private static void Run(Action step)
    {
        try
        {
            step();
        }
        catch (System.Exception ex)
        {
            Console.WriteLine("Unhandled exception in the add-in: " + ex);
        }
    }
}
