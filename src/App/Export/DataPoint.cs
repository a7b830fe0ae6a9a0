namespace App.Export
{
    public class DataPoint
    {
    }
}
