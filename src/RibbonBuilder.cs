/*
 * Turns the ordered entries of a PackageInfo into an AutoCAD ribbon tab. BuildRibbon walks the
 * entries once and compares each entry's Key with looked-up strings. Between entries it keeps
 * running state: the current tab, the current panel, a pending wrap group with its target size,
 * and an open split button that later buttons fall into. CreateButton and CreateSplitButton fill
 * in each control, and GetImage finds its icons in the package's ImageSource dictionary by name
 * and size. Once the entries are done, the tab is added and made active, and the help viewer gets
 * a title and the documents found in the raw image dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Windows;

//Builds the ribbon tab from the package data
internal sealed class RibbonBuilder
{
    public RibbonBuilder()
    {
    }

    //Create the ribbon tab
    internal static void BuildRibbon(Autodesk.AutoCAD.ApplicationServices.Application application, DataFileLocator locator, PackageInfo data, string TabId)
    {
        //Capture Ribbon Control
        RibbonControl ribbonControl = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl;
        RibbonTab ribbonTab = null;
        RibbonPanel ribbonPanel = null;

        //For Wrapper
        List<RibbonItem> ListWrap = null;
        // Zero means no wrap group is pending; 2 or 3 is the number of buttons the group collects
        // before it is written to the panel.
        int sizeWrap = 0;

        //If last menu item was split
        RibbonSplitButton previousSplitButton = null;

        // Items are processed strictly in order: a tab entry must come before any panel entry, and
        // a panel entry before any button, separator or wrap entry, because those use ribbonTab
        // and ribbonPanel unguarded.
        // One pass more than there are items, with no item, flushes a wrap group still pending.
        for (int i = 0; i <= data.GetItems().Length; i++)
        {
            RibbonButtonData oDataItem = i < data.GetItems().Length ? data.GetItems()[i] : null;

            // A pending wrap group is flushed once it holds sizeWrap buttons and the next item is
            // read, and with the buttons it has when a new panel or wrap group starts or the items
            // end.
            if (sizeWrap != 0 && (ListWrap.Count == sizeWrap || oDataItem == null || oDataItem.Key() == ResourceStrings.LookupString(1186689380)
                || oDataItem.Key() == ResourceStrings.LookupString(1186692782) || oDataItem.Key() == ResourceStrings.LookupString(1186692763)))
            {
                // Buttons are stacked with a row break between each pair, so a group of three
                // becomes button, break, button, break, button; an empty group adds nothing.
                if (ListWrap.Count == 1)
                {
                    ribbonPanel.Source.Items.Add(ListWrap[0]);
                }
                else if (ListWrap.Count == 2)
                {
                    ribbonPanel.Source.Items.Add(ListWrap[0]);
                    ribbonPanel.Source.Items.Add(new RibbonRowBreak());
                    ribbonPanel.Source.Items.Add(ListWrap[1]);
                }
                else if (ListWrap.Count == 3)
                {
                    ribbonPanel.Source.Items.Add(ListWrap[0]);
                    ribbonPanel.Source.Items.Add(new RibbonRowBreak());
                    ribbonPanel.Source.Items.Add(ListWrap[1]);
                    ribbonPanel.Source.Items.Add(new RibbonRowBreak());
                    ribbonPanel.Source.Items.Add(ListWrap[2]);
                }
                ListWrap = null;
                sizeWrap = 0;
            }
            if (oDataItem == null)
                break;

            if (oDataItem.Key() == ResourceStrings.LookupString(1186689395))
            {
                //Add new Tab

                string tabStr = TabId + "TAB";
                // An earlier tab with the same id is taken off the control so that rebuilding does
                // not leave two copies; for TabId 'ABC' the id is 'ABCTAB'.
                var currTab = ribbonControl.FindTab(tabStr);
                if (currTab != null)
                {
                    ribbonControl.Tabs.Remove(currTab);
                }
                currTab = new RibbonTab();
                currTab.Title = oDataItem.Label();
                currTab.Id = tabStr;
                currTab.IsContextualTab = false;

                // The tab is only added to the control after the loop, and a later tab entry
                // replaces it here, so only the last tab read is shown.
                ribbonTab = currTab;
                previousSplitButton = null;

            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186689380))
            {
                //Add new Panel

                var panelSrc = new RibbonPanelSource();
                panelSrc.Title = oDataItem.Label();
                // Panel ids are the tab id, 'PANEL' and the entry id, so entry 5 on tab 'ABCTAB'
                // gives 'ABCTABPANEL5'.
                panelSrc.Id = ribbonTab.Id + "PANEL" + oDataItem.Id();

                ribbonPanel = new RibbonPanel();
                ribbonPanel.Source = panelSrc;
                previousSplitButton = null;

                ribbonTab.Panels.Add(ribbonPanel);
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186689352))
            {
                // This entry adds nothing; it only ends an open split button so that following
                // buttons go to the panel again.
                previousSplitButton = null;
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692799))
            {
                //Insert page separator

                ribbonPanel.Source.Items.Add(new RibbonPanelBreak());
                previousSplitButton = null;
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692782))
            {
                //Set wrapping to 3 buttons

                ListWrap = new List<RibbonItem>();
                // A pending group has already been flushed by the check at the top of the loop, so
                // starting a new one never discards collected buttons.
                sizeWrap = 3;
                previousSplitButton = null;
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692763))
            {
                //Set wrapping to 2 buttons

                ListWrap = new List<RibbonItem>();
                sizeWrap = 2;
                previousSplitButton = null;
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692756))
            {
                //Add separator

                if (previousSplitButton != null)
                {
                    previousSplitButton.Items.Add(new RibbonSeparator());
                }
                else if (ListWrap == null)
                {
                    ribbonPanel.Source.Items.Add(new RibbonSeparator());
                }
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692740))
            {
                //Add regular button

                Autodesk.Windows.RibbonButton tempButton = CreateButton(null, oDataItem, data);

                if (previousSplitButton == null)
                {
                    if (ListWrap == null)
                    {
                        tempButton.Orientation = System.Windows.Controls.Orientation.Vertical;
                        tempButton.Size = RibbonItemSize.Large;
                        ribbonPanel.Source.Items.Add(tempButton);
                    }
                    else if (ListWrap.Count < sizeWrap)
                    {
                        ListWrap.Add(tempButton);
                    }
                }
                else if (previousSplitButton != null)
                {
                    previousSplitButton.Items.Add(tempButton);
                }
            }
            else if (oDataItem.Key() == ResourceStrings.LookupString(1186692853))
            {
                //Add split button

                Autodesk.Windows.RibbonSplitButton tempSplit = CreateSplitButton(oDataItem, data);

                // The split button goes on the panel directly, even while a wrap group is pending,
                // and collects buttons and separators until an entry of another kind resets or
                // replaces previousSplitButton.
                ribbonPanel.Source.Items.Add(tempSplit);
                previousSplitButton = tempSplit;

            }

        }

        // Null when no tab entry was read; then nothing is added to the control, but the help
        // setup below still runs.
        if (ribbonTab != null)
        {

            // Add new tab to Tabs

            ribbonControl.Tabs.Add(ribbonTab);
            ribbonControl.ActiveTab = ribbonTab;

        }

        // Obtain LCID language and three-letter language name
        CultureInfo culture = new CultureInfo(SystemObjects.DynamicLinker.ProductLcid);
        string languageName = culture.ThreeLetterWindowsLanguageName;
        HelpViewer.SetDefaultTitle(TabId + "REMOVERIBOTTONTAG");
        HelpViewer.Documents = HelpViewer.FindDocuments(data.GetRawImages(), languageName, "");
    }

    // Create a RibbonTool
    internal static RibbonButton CreateButton(string rowName, RibbonButtonData oItem, PackageInfo oData)
    {
        // The MenuEntry built from the entry supplies the details that become the button's command
        // handler.
        MenuEntry oBtn = new MenuEntry(oItem);

        // Details of the button
        RibbonButton button = new RibbonButton();
        button.Text = oItem.Label();
        button.Image = GetImage(oItem.SmallIconName(), oData, 16);
        button.LargeImage = GetImage(oItem.LargeIconName(), oData, 32);
        button.Orientation = System.Windows.Controls.Orientation.Horizontal;
        button.Size = RibbonItemSize.Standard;
        button.ShowText = true;
        button.ShowImage = true;
        button.Id = "RIB_BTN" + oItem.Id();
        button.CommandHandler = new RibbonCommand(oBtn.details);
        button.IsEnabled = oItem.Visible();

        // Additional logic for tooltip
        ImageSource imgSourceHelpImage = GetImage(oItem.HelpIconName(), oData, 0);
        // The tooltip text is dropped when it equals the label under a culture-sensitive
        // CompareTo, and a tooltip is built only if a help image or distinct text remains.
        string tooltipText = oItem.Label().CompareTo(oItem.Tooltip()) == 0 ? null : oItem.Tooltip();
        if (imgSourceHelpImage != null || tooltipText != null)
        {
            RibbonToolTip toolTip = new RibbonToolTip();
            toolTip.Command = "";
            toolTip.Title = oItem.Label();
            toolTip.Content = tooltipText;
            toolTip.ExpandedContent = null;
            toolTip.ExpandedImage = imgSourceHelpImage;
            button.ToolTip = toolTip;

        }

        return button;

    }

    internal static RibbonSplitButton CreateSplitButton(RibbonButtonData oItem, PackageInfo oData)
    {
        RibbonSplitButton tempSplit = new RibbonSplitButton();

        tempSplit.Text = oItem.Label();
        tempSplit.Image = GetImage(oItem.SmallIconName(), oData, 16);
        tempSplit.LargeImage = GetImage(oItem.LargeIconName(), oData, 32);
        tempSplit.Orientation = System.Windows.Controls.Orientation.Vertical;
        tempSplit.Size = RibbonItemSize.Large;
        tempSplit.ShowText = true;
        tempSplit.ShowImage = true;
        tempSplit.Id = "RIB_BTN" + oItem.Id();
        tempSplit.IsSynchronizedWithCurrentItem = false;
        tempSplit.IsSplit = false;

        return tempSplit;
    }

    //Retrieves an image based on its name and the icon size
    private static ImageSource GetImage(string imageName, PackageInfo oData, int iconsize)
    {
        // Sizes above zero append 'Icon' and the size, so 'Save' at 16 looks up 'SaveIcon16' while
        // size 0 looks up 'Save'; a missing key gives null and the control shows no image there.
        string searchString = imageName + (iconsize > 0 ? string.Format("Icon{0}", iconsize) : string.Empty);

        if (oData.GetImageSources().ContainsKey(searchString))
        {
            return oData.GetImageSources()[searchString];
        }

        return null;
    }
}
