namespace App.Export
{
    public class ListingTopic
    {
    }
}
