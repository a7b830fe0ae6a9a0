namespace App.Export
{
    public class FileAction
    {
    }
}
