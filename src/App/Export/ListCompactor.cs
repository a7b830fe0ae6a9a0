namespace App.Export
{
    public class ListCompactor
    {
    }
}
