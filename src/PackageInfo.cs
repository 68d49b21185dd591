/*
 * Holds the data a ribbon tab is built from: a name, a version, an ordered array of button entries
 * and three image dictionaries keyed by name, each reached through a Get/Set method pair with no
 * checks. ToString turns the whole store into a multi-line text dump. It lists the entries, then
 * each cached ImageSource and System.Drawing image with its size and resolution, then the keys of
 * the raw image dictionary. The size and resolution helpers come in overloads, and the static type
 * of each dictionary value picks which one runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;

//Store of content used to build the ribbon tab
internal sealed class PackageInfo
{
    private string name;

    private Version version;

    private RibbonButtonData[] items;

    private Dictionary<string, ImageSource> imageSources;

    private Dictionary<string, System.Drawing.Image> drawingImages;

    /// <summary>
    /// May be null; ToString prints a placeholder line in place of its keys when it is.
    /// </summary>
    private Dictionary<string, byte[]> rawImages;

    public PackageInfo()
    {
    }

    public string GetName() => this.name;

    public void SetName(string value) => this.name = value;

    public Version GetVersion() => this.version;

    public void SetVersion(Version value) => this.version = value;

    public RibbonButtonData[] GetItems() => this.items;

    public void SetItems(RibbonButtonData[] value) => this.items = value;

    public Dictionary<string, ImageSource> GetImageSources() => this.imageSources;

    public void SetImageSources(Dictionary<string, ImageSource> value) => this.imageSources = value;

    public Dictionary<string, System.Drawing.Image> GetDrawingImages() => this.drawingImages;

    public void SetDrawingImages(Dictionary<string, System.Drawing.Image> value) => this.drawingImages = value;

    public Dictionary<string, byte[]> GetRawImages() => this.rawImages;

    public void SetRawImages(Dictionary<string, byte[]> value) => this.rawImages = value;

    /// <summary>
    /// Items, image sources and drawing images must all be set before this runs, since their loops
    /// read them without a null check; only the raw image dictionary may be null.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendLine("pcRibbonData:" + this.GetVersion());
        stringBuilder.AppendLine("FilePath:" + this.GetName());
        stringBuilder.AppendLine("RibbonItems:");
        foreach (RibbonButtonData mp in this.GetItems())
            stringBuilder.AppendLine(mp.ToString());
        stringBuilder.AppendLine("Images in cache:");
        foreach (string key in this.GetImageSources().Keys)
        {
            // Apostrophes and tildes in the key are both replaced by the same looked-up string
            // before the key goes between the quotes.
            stringBuilder.Append(string.Format("IMAGES['{0}'] = '", key.Replace("'", ResourceStrings.LookupString(1186689494)).Replace("~", ResourceStrings.LookupString(1186689494))));
            stringBuilder.Append("ImageSource: ");
            // Width and height are joined with ' x ' into one argument for a looked-up format
            // string, so a 32 by 32 bitmap passes '32 x 32'.
            stringBuilder.Append(string.Format(ResourceStrings.LookupString(1186692159), this.ImageSize(this.GetImageSources()[key]) + " x " + this.ImageHeight(this.GetImageSources()[key])));
            stringBuilder.Append(ResourceStrings.LookupString(1186692129));
            stringBuilder.Append(this.ImageResolution(this.GetImageSources()[key]));
            stringBuilder.AppendLine();
        }
        stringBuilder.AppendLine(ResourceStrings.LookupString(1186692127));
        foreach (string key in this.GetDrawingImages().Keys)
        {
            stringBuilder.Append(string.Format("IMAGES['{0}'] = '", key.Replace("'", ResourceStrings.LookupString(1186689494)).Replace("~", ResourceStrings.LookupString(1186689494))));
            stringBuilder.Append("ImageSource: ");
            // The values here are System.Drawing images, so the placeholder overloads run and the
            // line shows fixed text instead of measurements.
            stringBuilder.Append(string.Format(ResourceStrings.LookupString(1186692159), this.ImageSize(this.GetDrawingImages()[key]) + " x " + this.ImageHeight(this.GetDrawingImages()[key])));
            stringBuilder.Append(ResourceStrings.LookupString(1186692129));
            stringBuilder.Append(this.ImageResolution(this.GetDrawingImages()[key]));
            stringBuilder.AppendLine();
        }
        stringBuilder.AppendLine("StringRessource in cache:");
        if (this.GetRawImages() == null)
        {
            stringBuilder.AppendLine("none (all cached)");
        }
        else
        {
            foreach (string key in this.GetRawImages().Keys)
            {
                stringBuilder.Append(key);
                stringBuilder.AppendLine();
            }
        }
        stringBuilder.AppendLine("End of text outut.");
        return stringBuilder.ToString();
    }

    /// <summary>
    /// DPI values are rounded to one decimal and printed once when equal, so 96 and 96 give '96
    /// DPI' while 96 and 72 give '96 x 72 DPI'; invariant culture keeps the decimal point a dot.
    /// </summary>
    private string ImageResolution(ImageSource source)
    {
        BitmapSource bitmapSource1 = source as BitmapSource;
        if (bitmapSource1 != null)
        {
            double num1 = Math.Round(bitmapSource1.DpiX, 1);
            double num2 = Math.Round(bitmapSource1.DpiY, 1);
            return num1 != num2 ? num1.ToString(CultureInfo.InvariantCulture) + " x " + num2.ToString(CultureInfo.InvariantCulture) + " DPI" : num1.ToString(CultureInfo.InvariantCulture) + " DPI";
        }
        return "[FORMAT OTHER THAN BMP]";
    }

    private string ImageResolution(System.Drawing.Image source) => "[FORMAT OTHER THAN BMP]";

    private string ImageHeight(ImageSource source)
    {
        BitmapSource bitmapSource = source as BitmapSource;
        // A bitmap reports its pixel height; any other ImageSource falls back to its Height in
        // device-independent units, rounded to one decimal.
        return bitmapSource != null ? bitmapSource.PixelHeight.ToString(CultureInfo.InvariantCulture) : Math.Round(source.Height, 1).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns fixed text without reading the image, as do the other System.Drawing overloads.
    /// </summary>
    private string ImageHeight(System.Drawing.Image source) => "[OUT OF RANGE]";

    private string ImageSize(ImageSource source)
    {
        BitmapSource bitmapSource = source as BitmapSource;
        return bitmapSource != null ? bitmapSource.PixelWidth.ToString(CultureInfo.InvariantCulture) : Math.Round(source.Width, 1).ToString(CultureInfo.InvariantCulture);
    }

    private string ImageSize(System.Drawing.Image source) => "[OUT OF RANGE]";
}
