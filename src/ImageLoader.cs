/*
 * Turns image files, byte arrays and streams into WPF ImageSource or System.Drawing Image objects,
 * looking files up in a resource folder beside the assembly. Each loader branches on one
 * extension. Other extensions are decoded as whole images. Files with that extension are read as
 * icons and reduced to a single frame of the requested size, mostly through DecodeIconFrame. With
 * that extension and a size of zero, nothing is decoded and null is returned.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

internal sealed class ImageLoader
{
    public ImageLoader()
    {
    }

    internal static string assemblyPath = typeof(ImageLoader).Assembly.Location;
    /// <summary>
    /// Computed once, when the class is first used, from the folder holding the assembly.
    /// </summary>
    internal static string resourceFolder = Path.Combine(Path.GetDirectoryName(assemblyPath), ResourceStrings.LookupString(1186689454));

    internal static ImageSource LoadImage(string fileName, string subFolder, int iconSize)
    {
        if (string.IsNullOrEmpty(fileName))
            return null;

        // The file is looked for first directly in the resource folder and then in the given
        // subfolder of it; null comes back if neither exists.
        string path = Path.Combine(resourceFolder, fileName);
        if (!File.Exists(path))
            path = Path.Combine(resourceFolder, subFolder, fileName);
        if (!File.Exists(path))
            return null;

        ImageSource image = null;
        string extension = Path.GetExtension(fileName).ToLower();
        if (extension != ResourceStrings.LookupString(1186689434))
            image = new BitmapImage(new Uri(path, UriKind.Absolute));
        else if (iconSize != 0)
            image = LoadIconFrame(path, iconSize);
        return image;
    }

    /// <summary>
    /// Uses the same lookup as LoadImage but returns a System.Drawing image; Bitmap(path) keeps the
    /// file open for as long as the bitmap lives.
    /// </summary>
    internal static Image LoadBitmap(string fileName, string subFolder, int iconSize)
    {
        if (string.IsNullOrEmpty(fileName))
            return null;

        string path = Path.Combine(resourceFolder, fileName);
        if (!File.Exists(path))
            path = Path.Combine(resourceFolder, subFolder, fileName);
        if (!File.Exists(path))
            return null;

        Image image = null;
        string extension = Path.GetExtension(fileName).ToLower();
        if (extension != ResourceStrings.LookupString(1186689434))
            image = new Bitmap(path);
        else if (iconSize != 0)
            image = LoadIconBitmap(path, iconSize);
        return image;
    }

    internal static ImageSource LoadIconFrame(string path, int size)
    {
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            ImageSource frame = DecodeIconFrame(stream, size);
            stream.Close();
            return frame;
        }
    }

    private static Image LoadIconBitmap(string path, int size)
    {
        using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            // Icon picks the image in the file that best fits the requested size; ToBitmap makes a
            // separate copy, so the returned image stays valid after the icon is disposed.
            Icon icon = new Icon(stream, size, size);
            stream.Close();
            using (icon)
                return icon.ToBitmap();
        }
    }

    /// <summary>
    /// Returns the frame whose width equals size if there is one, otherwise the widest frame
    /// narrower than size, otherwise the first frame. For frames 16, 32 and 48 wide, size 32 gives
    /// 32, size 40 gives 32 and size 8 gives the first frame.
    /// </summary>
    internal static ImageSource DecodeIconFrame(Stream stream, int size)
    {
        // OnLoad decodes the frames now, so callers may close the stream once this returns.
        IconBitmapDecoder decoder = new IconBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
        BitmapFrame best = null;
        foreach (BitmapFrame frame in decoder.Frames)
        {
            if (frame.Width == size)
            {
                best = frame;
                break;
            }
            if (frame.Width < size && (best == null || frame.Width > best.Width))
                best = frame;
        }
        if (best == null)
            best = decoder.Frames[0];
        return best;
    }

    internal static Image ConvertIconToBitmap(Stream stream, int size)
    {
        // The chosen frame goes through a PNG encoder so that System.Drawing can read it as an
        // ordinary Bitmap; output is not disposed, because the Bitmap is built on it.
        BitmapFrame frame = DecodeIconFrame(stream, size) as BitmapFrame;
        BitmapEncoder encoder = new PngBitmapEncoder();
        encoder.Frames.Add(frame);
        MemoryStream output = new MemoryStream();
        encoder.Save(output);
        return new Bitmap(output);
    }

    /// <summary>
    /// The bytes take the place of a file; fileName only supplies the extension that chooses the
    /// decoder.
    /// </summary>
    internal static ImageSource LoadImageFromBytes(string fileName, byte[] data, int iconSize)
    {
        if (string.IsNullOrEmpty(fileName))
            return null;

        ImageSource image = null;
        // CreateBitmapImageFromStream and DecodeIconFrame both load with OnLoad caching, so the
        // image stays usable after this stream is disposed.
        using (MemoryStream stream = new MemoryStream(data))
        {
            string extension = Path.GetExtension(fileName).ToLower();
            if (extension != ResourceStrings.LookupString(1186689434))
                image = CreateBitmapImageFromStream(stream);
            else if (iconSize != 0)
                image = DecodeIconFrame(stream, iconSize);
            stream.Close();
        }
        return image;
    }

    internal static Image LoadBitmapFromBytes(string fileName, byte[] data, int iconSize)
    {
        if (string.IsNullOrEmpty(fileName))
            return null;

        Image image = null;
        using (MemoryStream stream = new MemoryStream(data))
        {
            string extension = Path.GetExtension(fileName).ToLower();
            // A bitmap reads from its stream as long as it lives, so it gets one that is not
            // disposed here, as in ConvertIconToBitmap.
            if (extension != ResourceStrings.LookupString(1186689434))
                image = new Bitmap(new MemoryStream(data));
            else if (iconSize != 0)
                image = ConvertIconToBitmap(stream, iconSize);
            stream.Close();
        }
        return image;
    }

    /// <summary>
    /// Unlike the byte-array versions, this neither closes nor disposes the stream, so the caller
    /// keeps ownership of it.
    /// </summary>
    internal static ImageSource LoadImageFromStream(string fileName, Stream stream, int iconSize)
    {
        if (string.IsNullOrEmpty(fileName))
            return null;

        ImageSource image = null;
        string extension = Path.GetExtension(fileName).ToLower();
        if (extension != ResourceStrings.LookupString(1186689434))
            image = CreateBitmapImageFromStream(stream);
        else if (iconSize != 0)
            image = DecodeIconFrame(stream, iconSize);
        return image;
    }

    /// <summary>
    /// With OnLoad caching the image is fully read during EndInit, so it does not depend on the
    /// memory stream once this returns.
    /// </summary>
    public static BitmapImage CreateBitmapImageFromBytes(byte[] data)
    {
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = new MemoryStream(data);
        image.EndInit();
        return image;
    }

    public static BitmapImage CreateBitmapImageFromStream(Stream stream)
    {
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.StreamSource = stream;
        image.EndInit();
        return image;
    }

    public static BitmapSource CreateScaledBitmap(Stream stream)
    {
        BitmapImage image = CreateBitmapImageFromStream(stream);
        // Each axis is scaled by its DPI over 96, so an image stored at 192 DPI is scaled by 2 and
        // one at 96 DPI is left unchanged.
        return new TransformedBitmap(image, new ScaleTransform(image.DpiX / 96d, image.DpiY / 96d));
    }
}
