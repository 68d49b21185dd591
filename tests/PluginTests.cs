using System;
using System.IO;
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
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Assert.Empty(Dialogs.Answer(plugin.Initialize));
        }
        finally
        {
            Console.SetOut(console);
            plugin.Terminate();
        }

        string version = typeof(RibbonHost).Assembly.GetName().Version.ToString();
        Assert.Contains(ResourceStrings.LookupString(1186689147) + version + ResourceStrings.LookupString(1186689112), output.ToString());
    }
}
