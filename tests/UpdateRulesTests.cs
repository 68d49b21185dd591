/*
 * Tests version parsing, and the fallback for the skipped version under a fresh product registry
 * key that is deleted afterwards.
 */
using System;
using Microsoft.Win32;
using Xunit;

public class UpdateRulesTests
{
    /// <summary>
    /// UpdateTests also calls this to clean up. Passing false means a missing key throws nothing.
    /// </summary>
    internal static void DeleteProductKey(string product)
    {
        Registry.CurrentUser.DeleteSubKeyTree(ResourceStrings.LookupString(1186685730) + product + ResourceStrings.LookupString(1186685717), false);
    }

    [Fact]
    public void ParseVersionKeepsAValidVersionAndReadsUnreadablePartsAsZero()
    {
        Assert.Equal(new Version(1, 2), FileSystemHelper.ParseVersion("1.2"));
        Assert.Equal(new Version(2, 0, 0, 0), FileSystemHelper.ParseVersion("2.x"));
    }

    [Fact]
    public void SkippedVersionFallsBackToTheInstalledOneAndThatToTheDefault()
    {
        // A new GUID for each run, so no values are left over from an earlier run.
        string product = Guid.NewGuid().ToString("N");
        RegistryStore.SetProductRegistryKey(product);
        Settings.DefaultRegistryValue("3.0.0.0");
        try
        {
            // With neither a skipped nor an installed version stored, the default is returned.
            // Once an installed version is written, that version is returned instead.
            Assert.Equal("3.0.0.0", RegistryStore.ReadSkippedVersion());

            RegistryStore.WriteInstalledVersion("3.1.0.0");
            Assert.Equal("3.1.0.0", RegistryStore.ReadSkippedVersion());
        }
        finally
        {
            DeleteProductKey(product);
        }
    }
}
