/*
 * Process-wide static store for the product code, name, title, icon, URLs, temp file path and
 * registry default. It is filled by one of two initializers and read by the updater, the registry
 * store and the forms. CheckForUpdates builds the update address from these values and hands it,
 * the temp file and the main form to an UpdateDownloader.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class Settings
{
    private static Form mainForm;
    private static string appId = string.Empty;
    /// <summary>
    /// Starts null; CheckForUpdates builds a default from the product code whenever it is still
    /// null or empty.
    /// </summary>
    private static string updateUrl = null;
    private static string productCode;
    private static Icon appIcon;
    private static string title;
    private static string productName;
    private static string defaultRegistryValue;
    private static string helpUrl;
    private static string tempFilePath;

    /// <summary>
    /// Gives the registry default a value before any reader can ask for it; InitializeWithIcon
    /// replaces it with the value it is passed.
    /// </summary>
    static Settings()
    {
        DefaultRegistryValue(ResourceStrings.LookupString(1186685516));
    }

    public Settings()
    {
    }

    internal static string ProductCode()
    {
        return productCode;
    }

    internal static void ProductCode(string value)
    {
        productCode = value;
    }

    public static Icon AppIcon()
    {
        return appIcon;
    }

    public static void AppIcon(Icon value)
    {
        appIcon = value;
    }

    internal static string Title()
    {
        return title;
    }

    internal static void Title(string value)
    {
        title = value;
    }

    internal static string ProductName()
    {
        return productName;
    }

    internal static void ProductName(string value)
    {
        productName = value;
    }

    public static string DefaultRegistryValue()
    {
        return defaultRegistryValue;
    }

    public static void DefaultRegistryValue(string value)
    {
        defaultRegistryValue = value;
    }

    internal static string HelpUrl()
    {
        return helpUrl;
    }

    internal static void HelpUrl(string value)
    {
        helpUrl = value;
    }

    internal static string UpdateUrl()
    {
        return updateUrl;
    }

    internal static void UpdateUrl(string value)
    {
        updateUrl = value;
    }

    internal static string TempFilePath()
    {
        return tempFilePath;
    }

    internal static void TempFilePath(string value)
    {
        tempFilePath = value;
    }

    /// <summary>
    /// The shorter overloads pass empty strings, which the full overload replaces with its
    /// defaults.
    /// </summary>
    public static void Initialize(Form form, string id, string code)
    {
        Initialize(form, id, code, string.Empty, string.Empty, string.Empty);
    }

    public static void Initialize(Form form, string id, string code, string name)
    {
        Initialize(form, id, code, name, string.Empty, string.Empty);
    }

    public static void Initialize(Form form, string id, string code, string name, string help, string update)
    {
        // An empty or null name falls back to Application.ProductName, and empty help and update
        // addresses are built by appending the product code to fixed resource prefixes.
        if (string.IsNullOrEmpty(name))
            name = Application.ProductName;
        if (string.IsNullOrEmpty(help))
            help = ResourceStrings.LookupString(1186685508) + code;
        if (string.IsNullOrEmpty(update))
            update = ResourceStrings.LookupString(1186685868) + code;

        ProductName(name);
        HelpUrl(help);
        UpdateUrl(update);
        // Path.GetTempFileName creates a new empty file on each call, so each initialization adds
        // another temp file.
        TempFilePath(Path.GetTempFileName());
        mainForm = form;
        appId = id;
        ProductCode(code);
    }

    /// <summary>
    /// Unlike Initialize, this sets the title and icon but leaves mainForm and appId untouched, so
    /// CheckForUpdates then hands a null form to the downloader unless Initialize ran earlier.
    /// </summary>
    internal static void InitializeWithIcon(string code, string name, string defaultValue, string update, Icon icon)
    {
        if (string.IsNullOrEmpty(name))
            name = Application.ProductName;
        if (string.IsNullOrEmpty(update))
            update = ResourceStrings.LookupString(1186685946) + code;

        ProductName(name);
        // The title is the name with one resource string replaced by another; Initialize never
        // sets a title.
        Title(name.Replace(ResourceStrings.LookupString(1186685918), ResourceStrings.LookupString(1186685898)));
        UpdateUrl(update);
        TempFilePath(Path.GetTempFileName());
        ProductCode(code);
        AppIcon(icon);
        DefaultRegistryValue(defaultValue);
    }

    public static void CheckForUpdates(string code, bool fromPalette)
    {
        ProductCode(code);
        UpdateDownloader downloader = new UpdateDownloader();
        downloader.MainForm = mainForm;
        string tempFile = TempFilePath();
        RegistryStore.ReadInstalledVersion();
        // This fallback uses the same prefix as Initialize, not the one InitializeWithIcon uses.
        if (string.IsNullOrEmpty(UpdateUrl()))
            UpdateUrl(ResourceStrings.LookupString(1186685868) + ProductCode());

        // A non-blank stored value is appended after a fixed resource prefix; a blank one adds
        // nothing, and the base address is used as is.
        string suffix = RegistryStore.ReadLastSetting();
        if (!string.IsNullOrWhiteSpace(suffix))
            suffix = ResourceStrings.LookupString(1186689403) + suffix;

        downloader.StartDownload(UpdateUrl() + suffix, tempFile, fromPalette);
    }
}
