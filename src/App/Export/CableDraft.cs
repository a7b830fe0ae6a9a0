namespace App.Export
{
    public class CableDraft
    {
    }
}
