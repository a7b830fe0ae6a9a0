namespace App.Export
{
    public class FolderEntry
    {
    }
}
