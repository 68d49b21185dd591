/*
 * Builds a data file's folder, base name and full path once, in the constructor, under the user's
 * roaming application-data folder; the setters are private, so the three values stay fixed
 * afterwards.
 */
using System;
using System.IO;

internal sealed class DataFileLocator
{
    /// <summary>
    /// Static, so each new locator overwrites the instance name shared by all locators, while
    /// existing locators keep the paths they already built.
    /// </summary>
    private static string instanceName;
    private string dataFolder;
    private string dataFilePath;
    private string dataName;

    public DataFileLocator(string instance, string name)
    {
        instanceName = instance;
        DataFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ResourceStrings.LookupString(1186689066) + name));
        DataName(name.Replace(ResourceStrings.LookupString(1186689060), string.Empty) + ResourceStrings.LookupString(1186689052) + instanceName);
        // Reads the folder and name set just above, so those two calls must run first.
        DataFilePath(Path.Combine(DataFolder(), DataName() + ResourceStrings.LookupString(1186689036)));
    }

    public string DataFolder()
    {
        return dataFolder;
    }

    private void DataFolder(string value)
    {
        dataFolder = value;
    }

    public string DataFilePath()
    {
        return dataFilePath;
    }

    private void DataFilePath(string value)
    {
        dataFilePath = value;
    }

    public string DataName()
    {
        return dataName;
    }

    private void DataName(string value)
    {
        dataName = value;
    }
}
