namespace App.Export
{
    public class ConnectionRecord
    {
    }
}
