namespace App.Export
{
    public class CableData
    {
    }
}
