namespace App.Browsers
{
    using System.Collections.Generic;

    /// <summary>
    /// The product's string table: the texts stored under each offset.
    /// </summary>
    internal static class StringTable
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 761, "EmptySheet" },
            { 780, "IsProTrialExpired" },
            { 815, "Your Pro trial has expired, so the Pro features are turned off again. Upgrade to keep using them." },
            { 1223, "Pro Trial Expired" },
            { 1300, "Pro Trial Expired" },
            { 1379, "Start Pro Trial" },
            { 1426, "Upgrade to Pro" },
            { 1497, "Activate License" },
            { 1564, "Check for Updates" },
            { 1601, "Options" },
            { 1618, "Disable Global Hotkey" },
            { 1663, "Enable Global Hotkey" },
            { 1706, "Refresh History" },
            { 1755, "-" },
            { 1758, "License" },
            { 1773, "Keyboard" },
            { 1792, "Settings" },
            { 1817, "Expired" },
            { 1834, "StartTrial" },
            { 1861, "RefreshHistory" },
            { 1896, "Update" },
            { 1923, "Upgrade" },
            { 2076, ";" },
            { 2941, "https://www.talvabex.com/addressbar/help" },
            { 3276, "?" },
            { 3636, " " },
            { 3827, "/" },
            { 4482, "https://www.google.com/search?q=" },
            { 4904, "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}" },
            { 5061, "::{450D8FBA-AD25-11D0-98A8-0800361B1103}" },
            { 5173, "recent places" },
            { 5188, "::{22877A6D-37A1-461A-91B0-DBDA5AAEBC99}" },
            { 5373, "::{4564B25E-30CD-4787-82BA-39E73A750B14}" },
            { 5528, "shell:MyComputerFolder" },
            { 10770, "TalvaBex Address Bar" },
            { 10809, "*" },
            { 10812, "<" },
            { 10815, ">" },
            { 10818, "|" },
            { 10821, "&&" },
            { 10826, "||" },
            { 10831, ">>" },
            { 10836, "The user settings file is corrupt" },
            { 10963, "The settings of the address bar could not be read and have been reset. Please restart Explorer." },
            { 11639, "Settings Error" },
            { 11722, "Unable to remove the corrupt user settings file" },
            { 11872, "Unable to start the address bar" },
            { 31043, "Return to the address bar and edit the text" },
            { 33833, "Reset all settings to their defaults?" },
            { 33942, "Reset Settings" },
            { 34141, "There are no keywords to print." },
            { 34202, "Print Keywords" },
            { 34285, "A keyword name cannot contain spaces. Remove them from the name?" },
            { 34483, "Invalid Keyword Name" },
            { 34586, "The keyword was not saved because its name contains spaces." },
            { 34796, "Keyword Not Saved" },
            { 34873, "A keyword with this name already exists. Add the new value to it?" },
            { 35235, "Keyword Exists" },
            { 35332, "Add" },
            { 35365, "Cancel" },
            { 35392, "Please enter a name for the keyword." },
            { 45956, ":" },
            { 61372, "Edit" },
            { 61798, "Text Search" },
            { 61811, "Web Search" },
            { 62718, "firefox.exe" },
            { 62739, "Mozilla Firefox" },
            { 65454, "SELECT url, title, typed" },
            { 65503, "    FROM moz_places WHERE hidden = 0" },
            { 65574, "    AND (url LIKE 'http%' OR url LIKE 'ftp%' OR url LIKE 'file:///%')" },
            { 65730, "    AND visit_count > 0" },
            { 65825, "    ORDER BY (visit_count + typed) DESC LIMIT 1000" },
            { 66003, "Firefox" },
            { 66466, "Search this computer for the text with Everything" },
            { 66481, "Search the web for the text" },
            { 66514, "\"" },
            { 66557, "\" was not found.\n\nText Search looks for \"" },
            { 66624, "\" on this computer with Everything, Web Search looks for \"" },
            { 66657, "\" on the web, and Edit returns to the address bar." },
            { 66740, "Not Found" },
            { 66813, "Showing the not found prompt" },
        };

        /// <summary>
        /// Returns the text stored under the given offset.
        /// </summary>
        /// <param name="offset">The offset of the text.</param>
        /// <returns>The text.</returns>
        internal static string GetString(int offset)
        {
            return strings[offset];
        }
    }
}
