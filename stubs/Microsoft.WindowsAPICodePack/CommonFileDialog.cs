// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog: the settings shared by the
// open and save dialogs, handed on to WPF's Microsoft.Win32 dialogs.
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public abstract class CommonFileDialog
    {
        private readonly Collection<CommonFileDialogFilter> filters = new Collection<CommonFileDialogFilter>();

        protected CommonFileDialog()
        {
            EnsurePathExists = true;
            EnsureValidNames = true;
            AddToMostRecentlyUsedList = true;
            ShowPlacesList = true;
        }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public string DefaultDirectory { get; set; }

        public string DefaultFileName { get; set; }

        public string DefaultExtension { get; set; }

        public bool AddToMostRecentlyUsedList { get; set; }

        public bool EnsureFileExists { get; set; }

        public bool EnsurePathExists { get; set; }

        public bool EnsureReadOnly { get; set; }

        public bool EnsureValidNames { get; set; }

        /// <summary>Kept only: WPF's dialogs always show the places list.</summary>
        public bool ShowPlacesList { get; set; }

        /// <summary>Kept only: WPF's dialogs list file system items alone.</summary>
        public bool AllowNonFileSystemItems { get; set; }

        public Collection<CommonFileDialogFilter> Filters
        {
            get { return filters; }
        }

        /// <summary>The chosen path, set when the dialog closes with Ok.</summary>
        public string FileName { get; protected set; }

        /// <summary>1-based index of the chosen filter, as the callers count it.</summary>
        public int SelectedFileTypeIndex { get; protected set; }

        public CommonFileDialogResult ShowDialog()
        {
            return Show() ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        /// <summary>Shows the WPF dialog and takes over its result; true when the user chose.</summary>
        protected abstract bool Show();

        /// <summary>Copies the shared settings onto a WPF file dialog.</summary>
        protected void Apply(Microsoft.Win32.FileDialog dialog)
        {
            ApplyCommon(dialog);
            dialog.FileName = DefaultFileName ?? string.Empty;
            dialog.DefaultExt = DefaultExtension ?? string.Empty;
            dialog.CheckPathExists = EnsurePathExists;
            if (filters.Count > 0)
            {
                dialog.Filter = string.Join("|", filters.Select(filter => filter.ToFilterString()));
                dialog.FilterIndex = 1;
            }
        }

        /// <summary>Copies the settings every WPF dialog has, folder picker included.</summary>
        protected void ApplyCommon(Microsoft.Win32.CommonItemDialog dialog)
        {
            if (Title != null)
            {
                dialog.Title = Title;
            }
            dialog.InitialDirectory = InitialDirectory ?? string.Empty;
            dialog.DefaultDirectory = DefaultDirectory ?? string.Empty;
            dialog.AddToRecent = AddToMostRecentlyUsedList;
            dialog.ValidateNames = EnsureValidNames;
        }
    }
}
