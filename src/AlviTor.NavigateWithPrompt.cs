/*
 * Handles an address that could not be loaded by running a text search, running a web search, or
 * handing the text back to the address bar. ShowPromptAndNavigate takes the choice from a dialog
 * when the prompt setting is on, otherwise from the stored NotFoundPromptChoice, then opens the
 * resulting page and adds it to the owner's autocomplete list. When neither search is picked,
 * UpdateAddressBar runs through Owner.Invoke to restore the text. The two methods share urlToLoad
 * and Owner. AddressSuggestion adds one url with its icon to the same combo box.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using App.Browsers;
using ComponentFactory.Krypton.Toolkit;

namespace AlviTor
{
    public partial class AlviTor : BandObjectLib.BandObject
    {
        private sealed partial class NavigateWithPrompt
        {
            public void ShowPromptAndNavigate()
            {
                try
                {
                    // Both flags start false, so any path that sets neither falls through to
                    // restoring the address bar.
                    bool textSearch = false;
                    bool webSearch = false;

                    if (Properties.Settings.Default.ShowNotFoundPrompt)
                    {
                        Dictionary<string, string> buttons = new Dictionary<string, string>();
                        buttons.Add(StringTable.GetString(61798), StringTable.GetString(66466));
                        buttons.Add(StringTable.GetString(61811), StringTable.GetString(66481));
                        buttons.Add(StringTable.GetString(61372), StringTable.GetString(31043));
                        string message = StringTable.GetString(66514) + urlToLoad
                            + StringTable.GetString(66557) + urlToLoad
                            + StringTable.GetString(66624) + urlToLoad
                            + StringTable.GetString(66657);
                        // The default button is matched by label against the keys added above; any
                        // choice other than TextSearchWithEverything defaults to the second
                        // button.
                        string defaultButton = Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.TextSearchWithEverything
                            ? StringTable.GetString(61798)
                            : StringTable.GetString(61811);

                        DialogResult response = MessageDialog.Show(message, StringTable.GetString(66740), buttons, defaultButton, MessageBoxIcon.Question);
                        // Yes maps to text search and No to web search; every other result, such
                        // as the dialog being closed, leaves both flags false.
                        if (response == DialogResult.Yes)
                        {
                            textSearch = true;
                        }
                        else if (response == DialogResult.No)
                        {
                            webSearch = true;
                        }
                        else
                        {
                            textSearch = false;
                            webSearch = false;
                        }
                    }
                    else
                    {
                        // Without the prompt, the stored choice decides alone; a value other than
                        // the two named ones selects neither search.
                        if (Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.TextSearchWithEverything)
                        {
                            textSearch = true;
                        }
                        else if (Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.WebSearchWithGoogle)
                        {
                            webSearch = true;
                        }
                        else
                        {
                            textSearch = false;
                            webSearch = false;
                        }
                    }

                    if (textSearch)
                    {
                        string displayString = string.Empty;
                        // urlToLoad is overwritten with the built search address, while
                        // displayString receives the text kept for the autocomplete entry.
                        urlToLoad = AlviTor.BuildEverythingSearch(urlToLoad, ref displayString);
                        Utility.OpenWebpage(urlToLoad);
                        Owner.AddStringToAutoCompleteCollection(displayString, urlToLoad, URLType.TextSearch, Properties.Settings.Default.SearchDisplay == SearchDisplay.DisplayOverwriteStoreSearchCommand ? DisplayCommand.DisplayOverwriteCommandStoreSearchCommand : DisplayCommand.DisplayFullCommandStoreFullCommand);
                    }
                    else if (webSearch)
                    {
                        // The raw text is URL-encoded before being joined to the prefix, and the
                        // suffix is appended only when the unencoded text does not already end
                        // with it.
                        this.urlToLoad = StringTable.GetString(4482) + HttpUtility.UrlEncode(urlToLoad)
                            + (urlToLoad.EndsWith(StringTable.GetString(3276)) ? string.Empty : StringTable.GetString(3276));
                        Utility.OpenWebpage(urlToLoad);
                        Owner.AddStringToAutoCompleteCollection(urlToLoad, urlToLoad, URLType.Url, DisplayCommand.DisplayFullCommandStoreFullCommand);
                    }
                    else
                    {
                        // Control.Invoke runs UpdateAddressBar synchronously on the thread that
                        // owns the owner's handle, where the combo box may be touched.
                        Owner.Invoke(new MethodInvoker(this.UpdateAddressBar));
                    }
                }
                catch (Exception error)
                {
                    // Exceptions are logged and not rethrown, so a failed search returns quietly
                    // to the caller.
                    Utility.LogException(StringTable.GetString(66813), error);
                }
            }

            public void UpdateAddressBar()
            {
                try
                {
                    // Putting the text back and raising the key-press handler lets the owner react
                    // as if the user had typed it; any exception here is ignored.
                    Owner.kryptonComboBoxAddressBar.Text = urlToLoad;
                    Owner.RaiseKeyPressed();
                    Owner.clearButtonSpec.Image = Utility.LoadImageResource(StringTable.GetString(761));
                }
                catch (Exception)
                {
                }
            }
        }

        private sealed class AddressSuggestion
        {
            public string url;
            public AlviTor Owner;

            /// <summary>
            /// url and Owner must be set before this call; a null Owner throws on the icon lookup.
            /// </summary>
            public void AddComboItem()
            {
                KryptonListItem item = new KryptonListItem(url, string.Empty, Owner.GetPathIcon(url, false));
                Owner.kryptonComboBoxAddressBar.Items.Add(item);
            }
        }

        private delegate void VoidCallback();
    }
}
