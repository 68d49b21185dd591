/*
 * Describes one ribbon button: key, label, tooltip, two image names, three icon names and a
 * visibility flag. Parse splits a pipe-separated line into the positional constructor's arguments,
 * after handling escaped separators and a leading marker that hides the button. ToString writes
 * the fields back in the same order. Each instance takes the next value of a static counter as its
 * id.
 */
using System;
using System.Text;

internal sealed class RibbonButtonData
{
    /// <summary>
    /// Shared by both constructors and never reset, so ids rise by one per instance across the
    /// process unless Id(int) overwrites one.
    /// </summary>
    private static int nextId;
    private int id;
    private string key;
    private string label;
    private string tooltip;
    private string smallImage;
    private string largeImage;
    private string smallIconName;
    private string largeIconName;
    private string helpIconName;
    private bool visible;

    public RibbonButtonData()
    {
        Id(nextId++);
        Visible(true);
    }

    /// <summary>
    /// Values are positional: key, label, tooltip, small image, large image, then icon fields.
    /// Counts 1 to 3 and 5 to 8 are accepted; 0, 4 or more than 8 throw, since the two images are
    /// read only as a pair. With 6 values the last is an icon base name that gets three fixed
    /// suffixes; with 7 the last is an extension; with 8 the three icon names are given in full.
    /// </summary>
    public RibbonButtonData(params string[] values)
    {
        int count = values.Length;
        if (count == 0 || count == 4 || count > 8)
            throw new Exception(ResourceStrings.LookupString(1186689425));

        Key(values[0]);
        if (count >= 2)
            Label(values[1]);
        // A blank tooltip is taken from the label, with line breaks turned into spaces and one
        // further resource substitution applied.
        if (count >= 3)
            Tooltip(string.IsNullOrWhiteSpace(values[2])
                ? Label().Replace('\n', ' ').Replace(ResourceStrings.LookupString(1186689523), ResourceStrings.LookupString(1186689060))
                : values[2]);
        if (count >= 5)
        {
            SmallImage(values[3]);
            LargeImage(values[4]);
        }

        if (count == 6)
        {
            // Icon names are lower-cased, but the extension in the seven-value form keeps its
            // case.
            string iconBase = values[5].ToLower();
            SmallIconName(iconBase + ResourceStrings.LookupString(1186689512));
            LargeIconName(iconBase + ResourceStrings.LookupString(1186689509));
            HelpIconName(iconBase + ResourceStrings.LookupString(1186689494));
        }
        else if (count == 7)
        {
            string iconBase = values[5].ToLower();
            string extension = values[6];
            // With the special extension all three names point to the same file; any other
            // extension gets separate small and large names built from suffixes, and a help name
            // with no suffix.
            if (extension != ResourceStrings.LookupString(1186689434))
            {
                SmallIconName(iconBase + ResourceStrings.LookupString(1186689485) + extension);
                LargeIconName(iconBase + ResourceStrings.LookupString(1186689338) + extension);
                HelpIconName(iconBase + extension);
            }
            else
            {
                SmallIconName(iconBase + extension);
                LargeIconName(iconBase + extension);
                HelpIconName(iconBase + extension);
            }
        }
        else if (count == 8)
        {
            SmallIconName(values[5].ToLower());
            LargeIconName(values[6].ToLower());
            HelpIconName(values[7].ToLower());
        }

        // The id is assigned last, so a rejected count throws before using up a counter value.
        Id(nextId++);
    }

    public int Id()
    {
        return id;
    }

    public void Id(int value)
    {
        id = value;
    }

    public string Key()
    {
        return key;
    }

    public void Key(string value)
    {
        key = value;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string value)
    {
        label = value;
    }

    public string Tooltip()
    {
        return tooltip;
    }

    public void Tooltip(string value)
    {
        tooltip = value;
    }

    public string SmallImage()
    {
        return smallImage;
    }

    public void SmallImage(string value)
    {
        smallImage = value;
    }

    public string LargeImage()
    {
        return largeImage;
    }

    public void LargeImage(string value)
    {
        largeImage = value;
    }

    public string SmallIconName()
    {
        return smallIconName;
    }

    public void SmallIconName(string value)
    {
        smallIconName = value;
    }

    public string LargeIconName()
    {
        return largeIconName;
    }

    public void LargeIconName(string value)
    {
        largeIconName = value;
    }

    public string HelpIconName()
    {
        return helpIconName;
    }

    public void HelpIconName(string value)
    {
        helpIconName = value;
    }

    public bool Visible()
    {
        return visible;
    }

    public void Visible(bool value)
    {
        visible = value;
    }

    /// <summary>
    /// Escaped separators are replaced with a placeholder before the split on '|'; after the split,
    /// the placeholder in each part becomes the string that ToString uses as its separator. A
    /// leading marker is removed and hides the button. The parts must still form an accepted count,
    /// or the constructor throws.
    /// </summary>
    public static RibbonButtonData Parse(string text)
    {
        bool hasEscapedSeparator = text.Contains(ResourceStrings.LookupString(1186689331));
        if (hasEscapedSeparator)
            text = text.Replace(ResourceStrings.LookupString(1186689331), ResourceStrings.LookupString(1186689320));

        // When the first resource string appears, it and two others are all turned into one
        // replacement, which ToString turns back into the first, so label and tooltip round-trip
        // in that form.
        if (text.Contains(ResourceStrings.LookupString(1186689316)))
        {
            text = text.Replace(ResourceStrings.LookupString(1186689316), ResourceStrings.LookupString(1186689309))
                       .Replace(ResourceStrings.LookupString(1186689301), ResourceStrings.LookupString(1186689309))
                       .Replace(ResourceStrings.LookupString(1186689282), ResourceStrings.LookupString(1186689309));
        }

        bool isVisible = true;
        if (text.StartsWith(ResourceStrings.LookupString(1186689403)))
        {
            isVisible = false;
            // Substring(1) drops exactly one character, so the marker must be a single character.
            text = text.Substring(1);
        }

        string[] parts = text.Split('|');
        if (hasEscapedSeparator)
        {
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Replace(ResourceStrings.LookupString(1186689320), ResourceStrings.LookupString(1186689074));
        }

        RibbonButtonData data = new RibbonButtonData(parts);
        data.Visible(isVisible);
        return data;
    }

    /// <summary>
    /// Writes all eight text fields in constructor order, each followed by the separator, and then
    /// trims trailing '|' characters. Id and visibility are not written, so parsing the result
    /// gives a visible button with a new id.
    /// </summary>
    public override string ToString()
    {
        string separator = ResourceStrings.LookupString(1186689074);
        StringBuilder builder = new StringBuilder();
        builder.Append(Key() + separator);
        builder.Append((Label() == null ? null : Label().Replace(ResourceStrings.LookupString(1186689309), ResourceStrings.LookupString(1186689316))) + separator);
        builder.Append((Tooltip() == null ? null : Tooltip().Replace(ResourceStrings.LookupString(1186689309), ResourceStrings.LookupString(1186689316))) + separator);
        builder.Append(SmallImage() + separator);
        builder.Append(LargeImage() + separator);
        builder.Append(SmallIconName() + separator);
        builder.Append(LargeIconName() + separator);
        builder.Append(HelpIconName() + separator);
        return builder.ToString().TrimEnd('|');
    }
}
