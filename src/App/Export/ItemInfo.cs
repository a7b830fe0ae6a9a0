namespace App.Export
{
    public class ItemInfo
    {
    }
}
