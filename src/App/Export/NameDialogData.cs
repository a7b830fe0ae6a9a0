namespace App.Export
{
    public class NameDialogData
    {
    }
}
