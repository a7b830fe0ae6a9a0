namespace App.Export
{
    public class ComponentDraft
    {
    }
}
