namespace App.Export
{
    public class ListingEntry
    {
    }
}
