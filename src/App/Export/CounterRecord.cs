namespace App.Export
{
    public class CounterRecord
    {
    }
}
