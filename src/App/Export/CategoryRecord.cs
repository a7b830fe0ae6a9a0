namespace App.Export
{
    public class CategoryRecord
    {
    }
}
