namespace App.Export
{
    public class AnlageNameResolver
    {
    }
}
