using System;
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
    }
}
