namespace App.Export
{
    public class EditItemData
    {
    }
}
