namespace App.Export
{
    public class Cable
    {
    }
}
