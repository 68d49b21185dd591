using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Media;

/// <summary>
/// Reads a ribbon package: a zip archive whose entry ribbon.txt holds one ribbon item a line, beside
/// the icons and help texts that the items name.
/// </summary>
internal sealed class PackageLoader
{
    public PackageLoader()
    {
    }

    /// <summary>
    /// Reads the package from the stream when one is given, else from the file at packagePath;
    /// null when there is no such file.
    /// </summary>
    internal static PackageInfo Load(string packagePath, Stream stream)
    {
        if (stream == null)
        {
            if (!File.Exists(packagePath))
                return null;
            stream = File.OpenRead(packagePath);
        }

        // Every entry is kept under its name; the help viewer finds its texts among them.
        Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
        using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                using (Stream entryStream = entry.Open())
                using (MemoryStream copy = new MemoryStream())
                {
                    entryStream.CopyTo(copy);
                    entries[entry.FullName] = copy.ToArray();
                }
            }
        }

        List<RibbonButtonData> items = new List<RibbonButtonData>();
        using (StreamReader reader = new StreamReader(new MemoryStream(entries["ribbon.txt"])))
        {
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                if (!string.IsNullOrWhiteSpace(line))
                    items.Add(RibbonButtonData.Parse(line));
            }
        }

        // The keys are the ones RibbonBuilder.GetImage looks up: the size as a suffix, none for the
        // help image.
        Dictionary<string, ImageSource> imageSources = new Dictionary<string, ImageSource>();
        Dictionary<string, Image> drawingImages = new Dictionary<string, Image>();
        foreach (RibbonButtonData item in items)
        {
            AddImage(entries, item.SmallIconName(), "Icon16", 16, imageSources, drawingImages);
            AddImage(entries, item.LargeIconName(), "Icon32", 32, imageSources, drawingImages);
            AddImage(entries, item.HelpIconName(), string.Empty, 0, imageSources, drawingImages);
        }

        PackageInfo package = new PackageInfo();
        package.SetName(packagePath);
        package.SetItems(items.ToArray());
        package.SetImageSources(imageSources);
        package.SetDrawingImages(drawingImages);
        package.SetRawImages(entries);
        return package;
    }

    /// <summary>
    /// Reads the package embedded in the add-in's own assembly as the resource packageName; null
    /// when there is none. The add-in's name does not enter into it.
    /// </summary>
    internal static PackageInfo Load(string addinName, string packagePath, string packageName)
    {
        Stream stream = typeof(PackageLoader).Assembly.GetManifestResourceStream(packageName);
        if (stream == null)
            return null;
        return Load(packagePath, stream);
    }

    /// <summary>
    /// An icon the archive lacks, or one that gives no image at this size, is left out.
    /// </summary>
    private static void AddImage(Dictionary<string, byte[]> entries, string name, string suffix, int size, Dictionary<string, ImageSource> imageSources, Dictionary<string, Image> drawingImages)
    {
        if (name == null || !entries.ContainsKey(name))
            return;

        ImageSource source = ImageLoader.LoadImageFromBytes(name, entries[name], size);
        if (source != null)
            imageSources[name + suffix] = source;
        Image bitmap = ImageLoader.LoadBitmapFromBytes(name, entries[name], size);
        if (bitmap != null)
            drawingImages[name + suffix] = bitmap;
    }
}
