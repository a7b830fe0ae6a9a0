namespace App.Export
{
    public class ColumnLabel
    {
    }
}
