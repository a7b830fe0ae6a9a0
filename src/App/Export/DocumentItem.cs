namespace App.Export
{
    public class DocumentItem
    {
    }
}
