using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.Runtime;
using Xunit;

public class PluginTests
{
    [Fact]
    public void InitializeWritesTheBannerAndOpensNoErrorBox()
    {
        // Created as the host does: from the class that the assembly's attribute names.
        ExtensionApplicationAttribute attribute = (ExtensionApplicationAttribute)Attribute.GetCustomAttribute(typeof(RibbonHost).Assembly, typeof(ExtensionApplicationAttribute));
        IExtensionApplication plugin = (IExtensionApplication)Activator.CreateInstance(attribute.Type);
        string output;
        try
        {
            output = Dialogs.ConsoleOutput(() => Assert.Empty(Dialogs.Answer(plugin.Initialize)));
        }
        finally
        {
            plugin.Terminate();
        }

        string version = typeof(RibbonHost).Assembly.GetName().Version.ToString();
        Assert.Contains(ResourceStrings.LookupString(1186689147) + version + ResourceStrings.LookupString(1186689112), output);

        // With no drawing open the add-in is set up all the same: when the ribbon comes up it looks
        // for its package, and finding none, says so.
        DocumentCollection documents = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;
        Document document = documents.MdiActiveDocument;
        documents.MdiActiveDocument = null;
        try
        {
            Assert.Empty(Dialogs.Answer(plugin.Initialize));
            Assert.Single(Dialogs.Answer(RibbonServices.CreateRibbonPaletteSet));
        }
        finally
        {
            documents.MdiActiveDocument = document;
            RibbonServices.RibbonPaletteSet = null;
            plugin.Terminate();
        }
    }
}
