namespace App.Export
{
    public class FunctionData
    {
    }
}
