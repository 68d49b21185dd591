using System;
using Xunit;

public class RibbonButtonDataTests
{
    /// <summary>
    /// Under the ResourceStrings stub each id reads as "ResourceStrings:" plus the id. Expectations
    /// built with L therefore compare exact strings without relying on any text.
    /// </summary>
    private static string L(int id)
    {
        return ResourceStrings.LookupString(id);
    }

    /// <summary>
    /// Returns the small, large and help icon names in that order, which is the order AddImage in
    /// PackageLoader uses them.
    /// </summary>
    private static string[] Icons(params string[] values)
    {
        RibbonButtonData data = new RibbonButtonData(values);
        return new[] { data.SmallIconName(), data.LargeIconName(), data.HelpIconName() };
    }

    [Fact]
    public void ZeroFourAndMoreThanEightValuesThrowAndUseUpNoId()
    {
        // Ids come from a running counter. Three constructions fail in between, yet the next id is
        // only one higher, so a failed construction takes no id.
        int before = new RibbonButtonData("k").Id();

        Assert.Equal(L(1186689425), Assert.Throws<Exception>(() => new RibbonButtonData(new string[0])).Message);
        Assert.Throws<Exception>(() => new RibbonButtonData("k", "l", "t", "s"));
        Assert.Throws<Exception>(() => new RibbonButtonData("1", "2", "3", "4", "5", "6", "7", "8", "9"));

        Assert.Equal(before + 1, new RibbonButtonData("k").Id());
    }

    [Fact]
    public void IconNamesFollowTheNumberOfValuesAndTheExtension()
    {
        // With six values the sixth is lower-cased ("Save" to "save") and each size gets its own
        // suffix. A seventh value equal to L(1186689434) gives all three the same name. A seventh
        // ".png" goes after the suffixes. With eight values, the last three are the names
        // themselves, lower-cased ("Klein.PNG" to "klein.png").
        Assert.Equal(new[] { "save" + L(1186689512), "save" + L(1186689509), "save" + L(1186689494) }, Icons("k", "l", "t", "s", "g", "Save"));
        Assert.Equal(new[] { "save" + L(1186689434), "save" + L(1186689434), "save" + L(1186689434) }, Icons("k", "l", "t", "s", "g", "Save", L(1186689434)));
        Assert.Equal(new[] { "save" + L(1186689485) + ".png", "save" + L(1186689338) + ".png", "save.png" }, Icons("k", "l", "t", "s", "g", "Save", ".png"));
        Assert.Equal(new[] { "klein.png", "groot.png", "hulp.png" }, Icons("k", "l", "t", "s", "g", "Klein.PNG", "Groot.PNG", "Hulp.PNG"));
    }

    [Fact]
    public void BlankTooltipIsMadeFromTheLabel()
    {
        // The tooltip is only a space, so it is built from the label: the newline becomes a space,
        // and L(1186689523) becomes L(1186689060).
        RibbonButtonData data = new RibbonButtonData("k", "twee\nregels" + L(1186689523) + "x", " ");

        Assert.Equal("twee regels" + L(1186689060) + "x", data.Tooltip());
    }

    [Fact]
    public void EscapedSeparatorStaysInsideItsField()
    {
        // Parse splits on "|". The escaped form L(1186689331) stays in the label and is read back
        // as L(1186689074).
        RibbonButtonData data = RibbonButtonData.Parse("k|a" + L(1186689331) + "b|t");

        Assert.Equal("k", data.Key());
        Assert.Equal("a" + L(1186689074) + "b", data.Label());
        Assert.Equal("t", data.Tooltip());
    }

    [Fact]
    public void ToStringWritesTheFieldsInOrderWithTheLineMarkerBack()
    {
        string separator = L(1186689074);
        RibbonButtonData data = new RibbonButtonData("k", "a" + L(1186689309) + "b", "t");

        // StartsWith is used because only the start of the written line is checked: the three
        // fields in order, with L(1186689309) in the label written back as L(1186689316).
        Assert.StartsWith("k" + separator + "a" + L(1186689316) + "b" + separator + "t", data.ToString());
    }

    [Fact]
    public void MenuEntryIsLabelledByTheButtonIdAndDetailsTheCommandFields()
    {
        RibbonButtonData data = new RibbonButtonData("k", "l", "t", "klein", "groot");

        MenuEntry entry = new MenuEntry(data);

        // Creating the entry adds it to MenuEntry.AllEntries. RibbonCommand.GetCommandParameter
        // looks entries up there by this label, which is L(1186689223) plus the button id. The
        // details hold the fourth and fifth values.
        Assert.Equal(L(1186689223) + data.Id(), entry.label);
        Assert.Equal("klein" + L(1186689074) + "groot", entry.details);
        Assert.Contains(entry, MenuEntry.AllEntries);
    }
}
