// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog: WPF's OpenFileDialog,
// or its OpenFolderDialog when IsFolderPicker is set.
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonOpenFileDialog : CommonFileDialog
    {
        public CommonOpenFileDialog()
        {
            EnsureFileExists = true;
        }

        public bool IsFolderPicker { get; set; }

        public bool Multiselect { get; set; }

        protected override bool Show()
        {
            if (IsFolderPicker)
            {
                OpenFolderDialog folderDialog = new OpenFolderDialog();
                ApplyCommon(folderDialog);
                folderDialog.Multiselect = Multiselect;
                if (folderDialog.ShowDialog() != true)
                {
                    return false;
                }
                FileName = folderDialog.FolderName;
                return true;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            Apply(dialog);
            // Only an open dialog asks for an existing file; a save dialog takes a new name.
            dialog.CheckFileExists = EnsureFileExists;
            dialog.Multiselect = Multiselect;
            dialog.ReadOnlyChecked = EnsureReadOnly;
            if (dialog.ShowDialog() != true)
            {
                return false;
            }
            FileName = dialog.FileName;
            SelectedFileTypeIndex = dialog.FilterIndex;
            return true;
        }
    }
}
