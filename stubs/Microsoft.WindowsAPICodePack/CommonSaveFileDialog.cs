// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog: WPF's SaveFileDialog.
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonSaveFileDialog : CommonFileDialog
    {
        public bool AlwaysAppendDefaultExtension { get; set; }

        protected override bool Show()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            Apply(dialog);
            // A name typed without an extension gets the default one.
            dialog.AddExtension = true;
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
