/*
 * Loads an add-in's ribbon package and runs its update check. AddRibbonTab asks LoadRibbon to find
 * a package and build the ribbon from it, and shows a message box when none loads. InstallOrUpdate
 * points the registry store at the product key, widens the allowed TLS protocols, loads the
 * embedded icon, initializes Settings and starts the update check. The three constructor values
 * supply the package path and name, the registry key suffix and the product code.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

internal sealed class AddinUpdater
{
    private string productCode;
    private string addinName;
    private string releaseTag;

    public AddinUpdater(string addinName, string productCode, string releaseTag)
    {
        this.productCode = productCode;
        this.addinName = addinName;
        this.releaseTag = releaseTag;
    }

    private static string assemblyLocation = typeof(AddinUpdater).Assembly.Location;

    internal void AddRibbonTab(Autodesk.Windows.RibbonControl ribbon)
    {
        // Passing true skips the one-argument lookup of the local package path, so only the
        // three-argument PackageLoader.Load is tried, with the name built from the release tag.
        if (LoadRibbon(true))
            return;

        string message = ResourceStrings.LookupString(1186692689);
        System.Windows.Forms.MessageBox.Show(message, addinName + ResourceStrings.LookupString(1186692830));
    }

    /// <summary>
    /// Order matters: the registry key must be set before CheckForUpdates reads settings, and TLS
    /// before any download starts.
    /// </summary>
    internal void InstallOrUpdate()
    {
        RegistryStore.SetProductRegistryKey(addinName + ResourceStrings.LookupString(1186693080));
        SystemDiagnostics.EnableModernTls();
        Icon icon = LoadAppIcon();
        Settings.InitializeWithIcon(productCode, addinName + ResourceStrings.LookupString(1186693060), Assembly.GetExecutingAssembly().GetName().Version.ToString(), null, icon);
        Settings.CheckForUpdates(productCode, false);
    }

    private static Icon LoadAppIcon()
    {
        Icon icon = null;
        Assembly assembly = Assembly.GetExecutingAssembly();
        Stream stream = assembly.GetManifestResourceStream(ResourceStrings.LookupString(1186692896));
        // A missing embedded resource leaves the icon null, and Settings stores that null as the
        // app icon.
        if (stream != null)
            using (stream)
                icon = new Icon(stream);
        return icon;
    }

    private bool LoadRibbon(bool skipLocalPackage)
    {
        // The package path sits in the folder of this add-in's assembly, and the package name
        // joins the add-in name and the release tag between fixed resource strings.
        string packagePath = Path.Combine(Path.GetDirectoryName(assemblyLocation), addinName + ResourceStrings.LookupString(1186692877));
        string packageName = addinName + ResourceStrings.LookupString(1186692978) + releaseTag + ResourceStrings.LookupString(1186692960);

        PackageInfo package = null;
        if (!skipLocalPackage)
            package = PackageLoader.Load(packagePath, null);
        if (package == null)
            package = PackageLoader.Load(addinName, packagePath, packageName);

        if (package != null)
        {
            RibbonBuilder.BuildRibbon(null, null, package, addinName);
            return true;
        }
        return false;
    }
}
