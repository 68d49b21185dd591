using Microsoft.Win32;

/// <summary>
/// Per-user settings under HKEY_CURRENT_USER; reads tolerate a missing key, writes create it.
/// </summary>
internal sealed class RegistryStore
{
    public RegistryStore()
    {
    }

    /// <summary>
    /// Evaluated once on first use of the class, so a product code set later has no effect unless
    /// SetProductRegistryKey is called.
    /// </summary>
    private static string keyPath = ResourceStrings.LookupString(1186685895) + Settings.ProductCode();

    internal static void SetProductRegistryKey(string product)
    {
        // Replaces the key path for all later reads and writes; it must be called before the first
        // read to affect it.
        keyPath = ResourceStrings.LookupString(1186685730) + product + ResourceStrings.LookupString(1186685717);
    }

    internal static string ReadInstalledVersion()
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
        if (key == null)
            return Settings.DefaultRegistryValue();
        // A missing value yields the default; ToString throws if the default itself is null.
        return key.GetValue(ResourceStrings.LookupString(1186685819), Settings.DefaultRegistryValue()).ToString();
    }

    internal static void WriteInstalledVersion(string value)
    {
        // The key is closed once written. Keys opened for reading are left to be collected: under
        // Mono a key loses its values when another key on the same path closes, and
        // ReadSkippedVersion reads the installed version while its own key is open.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            key.SetValue(ResourceStrings.LookupString(1186685819), value);
    }

    /// <summary>
    /// Falls back to the installed version, which may itself fall back to the default, so absent
    /// values chain down to DefaultRegistryValue.
    /// </summary>
    internal static string ReadSkippedVersion()
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
        if (key == null)
            return ReadInstalledVersion();
        return key.GetValue(ResourceStrings.LookupString(1186685800), ReadInstalledVersion()).ToString();
    }

    internal static void WriteSkippedVersion(string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            key.SetValue(ResourceStrings.LookupString(1186685800), value);
    }

    /// <summary>
    /// Unlike the installed version and the backup value, this one has no default and returns an
    /// empty string when absent.
    /// </summary>
    internal static string ReadTertiarySetting()
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
        if (key == null)
            return string.Empty;
        return key.GetValue(ResourceStrings.LookupString(1186685776), string.Empty).ToString();
    }

    internal static void WriteTertiarySetting(string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            key.SetValue(ResourceStrings.LookupString(1186685776), value);
    }

    internal static string ReadBackupSetting()
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
        if (key == null)
            return Settings.DefaultRegistryValue();
        return key.GetValue(ResourceStrings.LookupString(1186685119), Settings.DefaultRegistryValue()).ToString();
    }

    internal static void WriteBackupSetting(string value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            key.SetValue(ResourceStrings.LookupString(1186685119), value);
    }

    /// <summary>
    /// Read-only here; CheckForUpdates uses it as the update address suffix.
    /// </summary>
    internal static string ReadLastSetting()
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath);
        if (key == null)
            return string.Empty;
        return key.GetValue(ResourceStrings.LookupString(1186685098), string.Empty).ToString();
    }
}
