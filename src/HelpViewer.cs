using System;
using System.Collections.Generic;
using System.Windows.Forms;

using IO = System.IO;

/// <summary>
/// Holds the embedded help texts, keyed by base name, and shows them in a dialog whose link labels
/// open further documents by that key.
/// </summary>
internal sealed class HelpViewer
{
    private static string defaultTitle;

    public static Dictionary<string, byte[]> Documents = new Dictionary<string, byte[]>();

    public static string GetDefaultTitle()
    {
        return defaultTitle;
    }

    public static void SetDefaultTitle(string title)
    {
        defaultTitle = title;
    }

    // Toon de tekst van een bestand.
    public static void ShowDocument(string bestand, string naam)
    {
        // An unknown key shows nothing and raises no error.
        if (Documents.ContainsKey(bestand))
        {
            // haal de tekst op
            byte[] bytes = Documents[bestand];
            ShowDocumentContent(bytes, naam);
        }
    }

    // Toon de tekst van een byte array.
    public static void ShowDocumentContent(byte[] bytes, string naam)
    {
        // A null title falls back to the default title, which itself stays null until
        // SetDefaultTitle is called.
        naam = naam ?? GetDefaultTitle();

        string tekst = string.Empty;

        // maak van de byte een tekststream
        using (IO.StreamReader isr = new System.IO.StreamReader(new System.IO.MemoryStream(bytes)))
        {
            // en lees de gehele tekst
            tekst = isr.ReadToEnd();
            isr.Close();
        }
        // splits de tekst in regels
        string[] regels = tekst.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

        // verzamel de var-regels (bestandsnamen)
        List<string> bestandsnamen = new List<string>();
        // The link targets are the lines after the exact line "|var" up to the first line starting
        // with "le"; "##" lines and blank lines are skipped. Without a "|var" line the list stays
        // empty.
        int index = 0;
        for (; index < regels.Length && regels[index] != "|var"; ++index) { }
        ++index;
        for (; index < regels.Length && !regels[index].StartsWith("le"); ++index)
            if (!regels[index].StartsWith("##") && !string.IsNullOrWhiteSpace(regels[index]))
                bestandsnamen.Add(regels[index]);

        // verzamel de tekst
        List<string> tekstregels = new List<string>();
        index = 0;
        // The shown text starts after the marker line "!! b360101" and runs to the first line
        // starting with "le"; blank lines are kept here, unlike in the link list.
        for (; index < regels.Length && regels[index] != "!! b360101"; ++index) { }
        ++index;
        for (; index < regels.Length && !regels[index].StartsWith("le"); ++index)
            if (!regels[index].StartsWith("##"))
                tekstregels.Add(regels[index]);

        // maak er een string van
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (string regel in tekstregels)
            builder.AppendLine(regel);

        // toon wat we hebben
        HelpDialog dialog = new HelpDialog();
        dialog.Text = naam;

        LinkLabel label = dialog.GetLinkLabel();
        label.Links.Clear();
        label.Text = builder.ToString();

        int linkIndex = 0;
        while (true)
        {
            // Each pass turns the first "[[x]]" into "[x]" and links the text from the remaining
            // "[" up to the "x". For "a [[b]]": begin 2, einde 5, lengte 2, giving "a [b]" with
            // link range 2..3.
            int begin = label.Text.IndexOf("[[");
            int einde = label.Text.IndexOf("]]");
            if (begin < 0 || einde <= begin)
                break;

            int lengte = einde - begin - 1;
            // The closing bracket is removed first so that begin still points at the right place.
            label.Text = label.Text.Remove(einde, 1);
            label.Text = label.Text.Remove(begin, 1);

            // Links are matched to target names in order; more links than "|var" names throws
            // ArgumentOutOfRangeException.
            string bestand = bestandsnamen[linkIndex++];
            label.Links.Add(begin, lengte, bestand);
        }
        dialog.ShowDialog();
        dialog.Dispose();

    }

    // Maak een dictionaty met files op basis van de extensie.
    internal static Dictionary<string, byte[]> FindDocuments(Dictionary<string, byte[]> source, string talen, string extensie)
    {
        List<string> bestandsnamen = new List<string>();
        List<string> gevondenTalen = new List<string>();

        // onderzoek welke talen er gebruikt worden voor de files met deze extensie
        foreach (string sleutel in source.Keys)
        {
            // we nemen alleen de files van deze extensie mee
            if (extensie == IO.Path.GetExtension(sleutel))
            {
                // bestandsnaam
                string naamZonderExtensie = IO.Path.GetFileNameWithoutExtension(sleutel);

                // bestandsnaam (alles behalve de laatste 4 tekens)
                string basisnaam = naamZonderExtensie.Substring(0, naamZonderExtensie.Length - 4).ToLower();
                // taalcode (de laatste 3 letters)
                string taalcode = naamZonderExtensie.Substring(basisnaam.Length + 1, 3).ToUpper();

                if (!bestandsnamen.Contains(basisnaam))
                    bestandsnamen.Add(basisnaam);
                if (!gevondenTalen.Contains(taalcode))
                    gevondenTalen.Add(taalcode);
            }
        }

        // nu de dictionary zelf opsporen
        Dictionary<string, byte[]> gevonden = new Dictionary<string, byte[]>();
        // For each base name the choice order is: the requested language, then "nl", then "en",
        // then the first found code that exists. A base name with none of these is left out.
        foreach (string basisnaam in bestandsnamen)
        {
            // check de standaard talen
            // The key keeps its own dot before the extension, so a leading dot of the extension is dropped:
            // "" gives "naam.taal." and ".txt" gives "naam.taal.txt".
            string naam = string.Format("{0}.{1}.{2}", basisnaam, talen, extensie.TrimStart('.')).ToLower();
            // hier is dan de gekozen taal "talen"
            if (source.ContainsKey(naam))
            {
                gevonden.Add(basisnaam, source[naam]);
                continue;
            }

            naam = string.Format("{0}.{1}.{2}", basisnaam, "nl", extensie.TrimStart('.')).ToLower();
            // hier is taal "nl"
            if (source.ContainsKey(naam))
            {
                gevonden.Add(basisnaam, source[naam]);
                continue;
            }

            naam = string.Format("{0}.{1}.{2}", basisnaam, "en", extensie.TrimStart('.')).ToLower();
            // hier is taal "en"
            if (source.ContainsKey(naam))
            {
                gevonden.Add(basisnaam, source[naam]);
                continue;
            }

            // bekijk de talen die voorkomen
            foreach (string taalcode in gevondenTalen)
            {
                naam = string.Format("{0}.{1}.{2}", basisnaam, taalcode, extensie.TrimStart('.')).ToLower();
                // dan gebruiken we die
                if (source.ContainsKey(naam))
                {
                    gevonden.Add(basisnaam, source[naam]);
                    break;
                }
            }
        }
        return gevonden;
    }

    internal static string Translate(string s)
    {
        Dictionary<string, string> engels = new Dictionary<string, string>()
        {
            {"print", "afdrukken" },
            {"plot", "plotten" },
            {"plotstyle", "lijnbreedte" },
            {"share", "delen" },
            {"layout", "indeling" },
            {"close", "sluiten" },
            {"new", "nieuw" },
            {"save", "opslaan" },
            {"save as", "opslaan als" },
            {"open", "openen" },
            {"clean", "opschonen" },
            {"copy", "kopiëren" },
            {"cut", "knippen" },
            {"paste", "plakken" },
            {"ground", "plakken" },
            {"undo", "ongedaan maken" },
            {"redo", "opnieuw" },
            {"erase", "wissen" },
            {"edit", "bewerken" },
            {"move", "verplaatsen" },
        };

        // A word not in the list comes back in upper case.
        return engels.ContainsKey(s) ? engels[s] : s.ToUpper();
    }
}
