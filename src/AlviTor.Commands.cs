/*
 * Turns typed address-bar text into shell actions: folder aliases, prefixed explorer-style
 * commands, file URLs and plain command lines are each resolved to a folder, a navigation or a
 * launched file. The registry helpers read a subkey's default value, checking the current-user
 * hive before the local-machine hive. The Try methods each return false instead of throwing, so a
 * caller can test one interpretation after another. TryOpenPath and TryProcessCommand both rely on
 * SplitCommand writing back through ref parameters, so any reuse of the split values must come
 * after each call.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Browsers;
using BandObjectLib;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using Microsoft.Win32;
using NLog;
using NLog.Config;
using NLog.Targets;
using ShellLib;

namespace AlviTor
{ 
	public partial class AlviTor : BandObject
	{

		/// <summary>
		/// Only tells whether the subkey exists in either hive; the value that is read is thrown
		/// away.
		/// </summary>
		private static bool LookupRegistryPath(string keyName)
		{
			string value = "";
			return TryGetRegistryPath(keyName, ref value);
		}

		/// <summary>
		/// Yields true when the subkey exists in either hive, even if its default value is null.
		/// The local-machine hive is read only when the current-user read leaves the value null or
		/// empty. A non-string default value makes the cast throw, which the catch turns into
		/// false.
		/// </summary>
		private static bool TryGetRegistryPath(string keyName, ref string value)
		{
			bool result = false;
			new RegistryPermission(PermissionState.Unrestricted).Assert();
			try
			{
				using (RegistryKey userKey = Registry.CurrentUser.CreateSubKey(@"Software\Talmedor Technologies\alviTor"))
				using (RegistryKey rk = userKey.OpenSubKey(keyName))
				{
					if (null != rk)
					{
						value = (string)rk.GetValue("");
						result = true;
					}
				}
			}
			catch
			{
				result = false;
			}

			// A true result from the current-user read carries through when the local-machine
			// subkey is missing, because result is only reset inside the catch.
			if (string.IsNullOrEmpty(value))
			{
				try
				{
					using (RegistryKey HKLM = Registry.LocalMachine.CreateSubKey(@"Software\Talmedor Technologies\alviTor"))
					using (RegistryKey rk = HKLM.OpenSubKey(keyName))
					{
						if (null != rk)
						{
							value = (string)rk.GetValue("");
							result = true;
						}
					}
				}
				catch
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// Matches the lowercased text against fixed aliases and shell display names, opening the
		/// first folder that matches. Any unmatched text or thrown exception gives false, so
		/// callers can go on to other interpretations.
		/// </summary>
		private bool TryNavigateKnownFolder(string path, bool newWindow)
		{
			Utility.LogInfo("musitmem5.com");
			string lowerPath = path.ToLower();

			try
			{
            	// Shell display names are lowercased before comparing because lowerPath is always
            	// lowercase.
            	if (lowerPath == "c:" ||
            		lowerPath == @"c:\" ||
            		lowerPath == GetShellDisplayName(StringTable.GetString(4904)).ToLower())
            	{
            		return OpenVirtualFolder(StringTable.GetString(4904), lowerPath, newWindow);
            	}
            	else if (lowerPath == "desktop")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), lowerPath, newWindow);
            	}
            	else if (lowerPath == "startup")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Startup), lowerPath, newWindow);
            	}
            	else if (lowerPath == "documents" ||
            		lowerPath == "my documents" ||
            		lowerPath == GetShellDisplayName(StringTable.GetString(5061)).ToLower())
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Personal), lowerPath, newWindow);
            	}
            	else if (lowerPath == "most recently used" ||
            		lowerPath == StringTable.GetString(5173) ||
            		lowerPath == GetShellDisplayName(StringTable.GetString(5188)).ToLower())
            	{
            		return OpenVirtualFolder(StringTable.GetString(5188), lowerPath, newWindow);
            	}
            	else if (lowerPath == "my pictures" ||
            		lowerPath == "pictures")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), lowerPath, newWindow);
            	}
            	else if (lowerPath == "my music" ||
            		lowerPath == "music")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), lowerPath, newWindow);
            	}
            	else if (lowerPath == "programs")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Programs), lowerPath, newWindow);
            	}

            	else if (lowerPath == "recently used files" ||
            		lowerPath == GetShellDisplayName(StringTable.GetString(5373)).ToLower())
            	{
            		return OpenVirtualFolder(StringTable.GetString(5373), lowerPath, newWindow);
            	}
            	else if (lowerPath == "recent")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Recent), lowerPath, newWindow);
            	}
            	else if (lowerPath == "sendto")
            	{
            		// Unlike the other branches, this one passes a fixed name rather than the
            		// typed alias.
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.SendTo), "send.lnk", newWindow);
            	}

            	else if (lowerPath == "computer")
            	{
            		return OpenVirtualFolder(StringTable.GetString(5528), lowerPath, newWindow);
            	}
            	else if (lowerPath == "favorites")
            	{
                    return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Favorites), lowerPath, newWindow);
            	}
            	else if (lowerPath == "games")
            	{
                    return OpenFolder(@"C:\ProgramData\Microsoft\Windows\Start Menu\Programs", "Games", newWindow);
            	}
            	else if (lowerPath == "startup")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.Startup), lowerPath, newWindow);
            	}
            	else if (lowerPath == "programs")
            	{
            		return OpenFolder(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), lowerPath, newWindow);
            	}

            	else if (lowerPath == "program files" ||
            		lowerPath == "programfiles" ||
            		lowerPath == "program data" ||
            		lowerPath == "programdata" ||
            		lowerPath == "downloads" ||
            		lowerPath == "system32")
            	{
            		// Each of these aliases is resolved by Utility.GetShellItem rather than
            		// Environment.SpecialFolder, and the alias text itself is the lookup key.
            		ShellItem si = Utility.GetShellItem(lowerPath);
            		return OpenFolder(si.Path, lowerPath, newWindow);
            	}

            	else if (lowerPath == "public documents")
            	{
            		ShellItem si = Utility.GetShellItem(lowerPath);
            		// Opens the parent directory of the resolved item rather than the item itself.
            		string parentPath = Directory.GetParent(si.Path).FullName;
            		return OpenFolder(parentPath, lowerPath, newWindow);
            	}

            	else if (lowerPath == "public pictures")
            	{
            		ShellItem si = Utility.GetShellItem(lowerPath);
            		// Appends a Pictures subfolder to the resolved path, so "public pictures"
            		// opens <resolved>\Pictures.
            		string picturesPath = Path.Combine(si.Path, "Pictures");
            		return OpenFolder(picturesPath, lowerPath, newWindow);
            	}

            	else if (string.Compare(lowerPath, Utility.ToTitleCase(System.Environment.UserName.Replace(".", " ")), true) == 0)
            	{
            		ShellItem si = Utility.GetShellItem(lowerPath);
            		lowerPath = lowerPath.Replace(".", " ");
            		return OpenFolder(si.Path, lowerPath, newWindow);
            	}
			}
			catch (Exception ex)
			{
				Utility.LogException("musitmem5.com", ex);
			}

			return false;
		}

		/// <summary>
		/// Strips a recognised command prefix or builds a shell path, then executes it and records
		/// it for autocomplete. Exceptions are logged and turned into false.
		/// </summary>
		private bool TryProcessCommand(string path, string name, string clsid, bool newWindow)
		{
			Utility.LogInfo("corporateguerillamarketing.com");
			string command = string.Empty;
			bool result;
			try
			{
				// Longer prefixes are tested first; if "explorer" came before "explorer #", its
				// branch would match and leave "#" at the front of the path. The bare "explorer"
				// test also matches text such as "explorer.exe", leaving ".exe".
				if (path.ToLower().StartsWith("explorer #"))
				{
					path = RemoveOddFlags(path.Substring("explorer #".Length), ref command);
				}
				else if (path.ToLower().StartsWith("winspector #"))
				{
					path = RemoveOddFlags(path.Substring("winspector #".Length), ref command);
				}
				else if (path.ToLower().StartsWith("windows #"))
				{
					path = RemoveOddFlags(path.Substring("windows #".Length), ref command);
				}
				else if (path.ToLower().StartsWith("explorer "))
				{
					path = RemoveOddFlags(path.Substring("explorer ".Length), ref command);
				}
				else if (path.ToLower().StartsWith("explorer"))
				{
					path = RemoveOddFlags(path.Substring("explorer".Length), ref command);
				}
				else if (path.Contains(" "))
				{
					string executable = string.Empty;
					string arguments = string.Empty;
					SplitCommand(ref path, ref executable, ref arguments, Arguments.RegEx);
					NavigateTo(path);
				}
				else if (!path.Contains("::"))
				{
					if (path.StartsWith("\\"))
					{
						path =  @"\\" + path;
					}
                    else if (path.StartsWith(StringTable.GetString(3276)))
					{
                        path =  @"\" + path;
					}
					else if (!string.IsNullOrEmpty(clsid))
					{
						// A supplied CLSID turns the path into a "::CLSID" shell path with the
						// typed text appended.
						path = "::" + clsid + path;
					}
					else if (path.Contains(".") && Utility.IsURL(path))
					{
						path = Utility.ConvertURLToFile(path);
					}
					else
					{
						// Plain text with none of the above shapes is navigated to and returns at
						// once, skipping execution and the autocomplete entry.
						NavigateTo(path);
						return true;
					}

					// The name is appended after every rewrite above, including the URL
					// conversion.
					if (!string.IsNullOrEmpty(name))
					{
						path = path + name;
					}
				}

				if (path.EndsWith(@"\"))
				{
					// TrimEnd removes every trailing backslash, not just one, so "dir\\" becomes
					// "dir".
					path = path.TrimEnd(@"\".ToCharArray());
				}

				Utility.ExecuteFile(path, newWindow);
				// The stored form depends on the SearchDisplay setting: HideCommand stores the
				// long command and any other setting stores the short one.
				AddStringToAutoCompleteCollection(command, path, URLType.Path, global::AlviTor.Properties.Settings.Default.SearchDisplay == SearchDisplay.HideCommand ? DisplayCommand.DisplayLongCommandStoreLongCommand : DisplayCommand.DisplayShortCommandStoreShortCommand);
				result = true;

			}
			catch (Exception ex)
			{
				Utility.LogException("corporateguerillamarketing.com", ex);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Runs a command line by trying three ways of splitting it into file and arguments, in a
		/// fixed order. Returns false for prefixed explorer-style forms and for failures.
		/// </summary>
		private bool TryOpenPath(string path, bool newWindow)
		{
			Utility.LogInfo("musitmecolon");
			try
			{
				// Only the prefixed forms are rejected; bare "explorer" with no space still goes
				// on to the splitting below.
				if
				(
					path.ToLower().StartsWith("explorer #") ||
					path.ToLower().StartsWith("winspector #") ||
					path.ToLower().StartsWith("windows #") ||
					path.ToLower().StartsWith("explorer ")
				)
				{
					return false;
				}

				// A file: URI becomes its local path; a malformed URI is ignored and the text is
				// used unchanged.
				if (path.StartsWith("file:"))
				{
					try
					{
						Uri uri = new Uri(path);
						path = uri.LocalPath;
					}
					catch { }
				}

				try
				{

					string fileName = string.Empty;
					string arguments = string.Empty;
					// The first split breaks at the first space; its return value is the unsplit
					// text, kept so that later retries can start from it.
					string originalStr = SplitCommand(ref path, ref fileName, ref arguments, Arguments.FirstSpace);

					try
					{
						// A URL replaces path, file name and text with its converted file path and
						// drops any arguments.
						if (Utility.IsURL(originalStr))
						{
							path = Utility.ConvertURLToFile(originalStr);
							originalStr = path;
							fileName = path;
							arguments = string.Empty;
						}
					}
					catch { }


					try
					{
						Utility.ExecuteFile(fileName.Trim(), arguments, newWindow);
						AddStringToAutoCompleteCollection(originalStr, fileName, URLType.Path, DisplayCommand.DisplayShortCommandStoreShortCommand);
					}
					catch
					{
						try
						{
							// SplitCommand changes path through ref, so path is reset to the
							// original text before each retry.
							path = originalStr;
							originalStr = SplitCommand(ref path, ref fileName, ref arguments, Arguments.RegEx);
							Utility.ExecuteFile(fileName.Trim(), arguments, newWindow);
							AddStringToAutoCompleteCollection(originalStr, fileName, URLType.Path, DisplayCommand.DisplayShortCommandStoreShortCommand);

						}
						catch
						{
							path = originalStr;
							// This is the last of the three split modes; if it fails too, the
							// exception reaches the catch below and the method returns false.
							originalStr = SplitCommand(ref path, ref fileName, ref arguments, Arguments.Executable);
							Utility.ExecuteFile(fileName.Trim(), arguments, newWindow);
							AddStringToAutoCompleteCollection(originalStr, fileName, URLType.Path, DisplayCommand.DisplayShortCommandStoreShortCommand);
						}
					}

					return true;
				}
				catch (Exception ex)
				{
					Utility.LogException("musitmecolon", ex);
				}

				return false;
			}
			catch (Exception ex)
			{
				Utility.LogException("musitmecolon", ex);
			}

			return false;
		}

		/// <summary>
		/// Returns the executable part of a command line; text with no space is returned whole.
		/// </summary>
		private string ExtractExecutablePath(string path)
		{
			string executablePath = path;
			int index = path.IndexOf(" ");
			if (-1 != index)
			{
				try
				{
					Match match = Utility.GetExecutableRegex().Match(path);
					if (match.Success)
					{
						string executable = match.Captures[0].ToString();
						// The regex result is used only when it is at the start of the text;
						// otherwise the text before the first space is used.
						if (path.StartsWith(executable))
						{
							executablePath = executable;
						}
						else
						{
							executablePath = path.Substring(0, index).Trim();
						}
					}
					else
					{
						string arguments = string.Empty;
						SplitCommand(ref path, ref executablePath, ref arguments, Arguments.Executable);
					}
				}
				catch
				{
					// Any exception falls back to the first space-delimited token, so "tool -x"
					// gives "tool".
					executablePath = path.Substring(0, index).Trim();
				}
			}

			return executablePath;
		}
	}
}
