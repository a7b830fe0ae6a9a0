namespace App.Export
{
    public class BrowseResult
    {
    }
}
