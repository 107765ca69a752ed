using System;
using System.Collections.Generic;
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
                    bool displayDialog = false;
                    bool showQuestionMark = false;

                    if (Properties.Settings.Default.ShowNotFoundPrompt)
                    {
                        Dictionary<string, string> buttons = new Dictionary<string, string>();
                        buttons.Add(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(61798), StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66466));
                        buttons.Add(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(61811), StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66481));
                        buttons.Add(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(61372), StringTable.cc4608aaecfba811eb5d781eb8cac60bb(31043));
                        string text = StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66514) + urlToLoad
                            + StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66557) + urlToLoad
                            + StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66624) + urlToLoad
                            + StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66657);
                        string defaultButton = Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.TextSearchWithEverything
                            ? StringTable.cc4608aaecfba811eb5d781eb8cac60bb(61798)
                            : StringTable.cc4608aaecfba811eb5d781eb8cac60bb(61811);

                        DialogResult response = MessageDialog.Show(text, StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66740), buttons, defaultButton, MessageBoxIcon.Question);
                        if (response == DialogResult.Yes)
                        {
                            displayDialog = true;
                        }
                        else if (response == DialogResult.No)
                        {
                            showQuestionMark = true;
                        }
                        else
                        {
                            displayDialog = false;
                            showQuestionMark = false;
                        }
                    }
                    else
                    {
                        if (Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.TextSearchWithEverything)
                        {
                            displayDialog = true;
                        }
                        else if (Properties.Settings.Default.NotFoundPromptChoice == NotFoundPromptChoice.WebSearchWithGoogle)
                        {
                            showQuestionMark = true;
                        }
                        else
                        {
                            displayDialog = false;
                            showQuestionMark = false;
                        }
                    }

                    if (displayDialog)
                    {
                        string displayString = string.Empty;
                        urlToLoad = AlviTor.c6d12b73aecc0a6b448e6ccc31bc3861f(urlToLoad, ref displayString);
                        Utility.cd3e6d92a579876ed45b7e1d229588d17(urlToLoad);
                        Owner.c9afe92bac7de88f5fb986833b72286a6(displayString, urlToLoad, URLType.TextSearch, Properties.Settings.Default.SearchDisplay == DataGridCommandSearch.DisplayOverwriteStoreSearchCommand ? DisplayCommand.DisplayOverwriteCommandStoreSearchCommand : DisplayCommand.DisplayFullCommandStoreFullCommand);
                    }
                    else if (showQuestionMark)
                    {
                        this.urlToLoad = StringTable.cc4608aaecfba811eb5d781eb8cac60bb(4482) + urlToLoad
                            + (urlToLoad.EndsWith(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(3276)) ? string.Empty : StringTable.cc4608aaecfba811eb5d781eb8cac60bb(3276));
                        Utility.cd3e6d92a579876ed45b7e1d229588d17(urlToLoad);
                        Owner.c9afe92bac7de88f5fb986833b72286a6(urlToLoad, urlToLoad, URLType.Url, DisplayCommand.DisplayFullCommandStoreFullCommand);
                    }
                    else
                    {
                        Owner.Invoke(new MethodInvoker(this.UpdateAddressBar));
                    }
                }
                catch (Exception error)
                {
                    Utility.LogException(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(66813), error);
                }
            }

            public void UpdateAddressBar()
            {
                try
                {
                    Owner.kryptonComboBoxAddressBar.Text = urlToLoad;
                    Owner.c7fa7aa6a2dcdde535811ed0c16889063();
                    Owner.clearButtonSpec.Image = Utility.cf18ff5420af0ba1f81b4feeff281c777(StringTable.cc4608aaecfba811eb5d781eb8cac60bb(761));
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

            public void AddComboItem()
            {
                KryptonListItem t_new_item = new KryptonListItem(url, string.Empty, Owner.GetPathIcon(url, false));
                Owner.kryptonComboBoxAddressBar.Items.Add(t_new_item);
            }
        }

        private delegate void VoidCallback();
    }
}
