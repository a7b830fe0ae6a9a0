// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter: one entry of the
// file type list.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonFileDialogFilter
    {
        private readonly string displayName;
        private readonly List<string> extensions = new List<string>();

        /// <summary>The extensions may be given as "pdf", ".pdf" or "*.pdf", split by ',' or ';'.</summary>
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            this.displayName = displayName;
            foreach (string part in (extensionList ?? string.Empty).Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string extension = part.Trim().TrimStart('*').TrimStart('.');
                if (extension.Length > 0)
                {
                    extensions.Add(extension);
                }
            }
        }

        /// <summary>The filter in the form WPF's file dialogs take: "Name (*.a;*.b)|*.a;*.b".</summary>
        internal string ToFilterString()
        {
            string patterns = extensions.Count == 0 ? "*.*" : "*." + string.Join(";*.", extensions);
            return displayName + " (" + patterns + ")|" + patterns;
        }
    }
}
