/*
 * Menu items that number themselves from a shared static counter and add themselves to the static
 * AllEntries list when built; ToString gives the label, which the parameterless constructor leaves
 * null.
 */
using System.Collections.Generic;

internal sealed class MenuEntry
{
    private static int nextIndex = 0;

    public static List<MenuEntry> AllEntries = new List<MenuEntry>();

    public int index;
    public string label;
    public string details;

    public MenuEntry()
    {
        index = nextIndex++;
        AllEntries.Add(this);
    }

    public MenuEntry(RibbonButtonData data)
    {
        index = nextIndex++;
        label = ResourceStrings.LookupString(1186689223) + data.Id();
        details = data.SmallImage() + ResourceStrings.LookupString(1186689074) + data.LargeImage();
        AllEntries.Add(this);
    }

    public override string ToString()
    {
        return label;
    }
}
