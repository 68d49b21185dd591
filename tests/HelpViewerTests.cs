/*
 * Tests the help viewer. A marked help text is shown in a HelpDialog together with its links, and
 * clicking a link opens the linked text from HelpViewer.Documents. FindDocuments picks one
 * language version of each document, and Translate gives Dutch words.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class HelpViewerTests
{
    private static byte[] Text(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    [Fact]
    public void ShowsTheMarkedTextWithLinksThatOpenTheirDocuments()
    {
        HelpViewer.SetDefaultTitle("Hulp");
        // The linked text is stored under "tweede", the target of the second link. HelpDialog
        // passes a null title when a link is clicked, so the linked dialog should take the default
        // title "Hulp" set just above.
        HelpViewer.Documents = new Dictionary<string, byte[]> { { "tweede", Text("!! b360101\nTweede tekst\nle") } };
        // Windows line endings here, plain ones in the linked text.
        byte[] document = Text("## kop\r\n|var\r\neerste\r\n## niet\r\ntweede\r\nle\r\n!! b360101\r\nZie [[een]] en [[twee]].\r\n## verborgen\r\nle einde\r\nna het einde");
        string title = null, text = null, linkedTitle = null, linkedText = null;
        object[] targets = null;

        // The form being shown is a HelpDialog titled "Titel". Of the whole document, only the
        // line with the doubled brackets is shown, and the brackets are made single. The link
        // targets are "eerste" and "tweede", not the words inside the brackets.
        Dialogs.Answer(() => HelpViewer.ShowDocumentContent(document, "Titel"), form =>
        {
            LinkLabel label = ((HelpDialog)form).GetLinkLabel();
            title = form.Text;
            text = label.Text;
            targets = label.Links.Cast<LinkLabel.Link>().Select(link => link.LinkData).ToArray();
            // LinkLabel.OnLinkClicked is protected, so reflection calls it to raise LinkClicked as
            // a click would. Links[1] is the second link, whose target is "tweede".
            MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            // The linked dialog opens while the first one is still shown, so its answer is nested
            // inside the first one's.
            Dialogs.Answer(() => click.Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[1]) }), linked =>
            {
                linkedTitle = linked.Text;
                linkedText = ((HelpDialog)linked).GetLinkLabel().Text;
            });
        });

        Assert.Equal("Titel", title);
        // The document uses \r\n line endings, but each shown line ends in Environment.NewLine.
        Assert.Equal("Zie [een] en [twee]." + System.Environment.NewLine, text);
        Assert.Equal(new object[] { "eerste", "tweede" }, targets);
        Assert.Equal("Hulp", linkedTitle);
        Assert.Equal("Tweede tekst" + System.Environment.NewLine, linkedText);
    }

    [Fact]
    public void FindDocumentsTakesTheLanguageAskedThenDutchThenEnglishThenTheFirstFound()
    {
        byte[] enu = Text("enu"), nl = Text("nl"), en = Text("en"), deu = Text("deu"), esp = Text("esp");
        // Keys have the form name.language.extension, and the results are keyed by the bare name
        // "a".
        Dictionary<string, byte[]> all = new Dictionary<string, byte[]> { { "a.enu.", enu }, { "a.nl.", nl }, { "a.deu.", deu } };

        // Asking for "ENU" matches the key "a.enu.", so the language is matched without regard to
        // case.
        Assert.Same(enu, HelpViewer.FindDocuments(all, "ENU", "")["a"]);
        // FRA is not there, so the Dutch version is taken. The next line has no Dutch but has
        // English, and the one after has neither, so it gets deu, the first entry in its
        // dictionary.
        Assert.Same(nl, HelpViewer.FindDocuments(all, "FRA", "")["a"]);
        Assert.Same(en, HelpViewer.FindDocuments(new Dictionary<string, byte[]> { { "a.deu.", deu }, { "a.en.", en } }, "FRA", "")["a"]);
        Assert.Same(deu, HelpViewer.FindDocuments(new Dictionary<string, byte[]> { { "a.deu.", deu }, { "a.esp.", esp } }, "FRA", "")["a"]);
        // An extension given with its dot is not doubled.
        Assert.Same(enu, HelpViewer.FindDocuments(new Dictionary<string, byte[]> { { "a.enu.txt", enu } }, "ENU", ".txt")["a"]);
    }

    [Fact]
    public void TranslateGivesTheDutchWord()
    {
        Assert.Equal("afdrukken", HelpViewer.Translate("print"));
        Assert.Equal("nieuw", HelpViewer.Translate("new"));
    }
}
