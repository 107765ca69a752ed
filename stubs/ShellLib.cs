// Stand-in for ShellLib, the Windows shell namespace wrapper: a shell item known by its file system path,
// and the shell's auto-complete object (only declared by the project).
using System;

namespace ShellLib
{
    public class ShellItem
    {
        public ShellItem(string path)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string Path { get; }
    }

    public class ShellAutoComplete { }
}
