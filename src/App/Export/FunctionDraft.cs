namespace App.Export
{
    public class FunctionDraft
    {
    }
}
