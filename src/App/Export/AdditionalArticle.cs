namespace App.Export
{
    public class AdditionalArticle
    {
    }
}
