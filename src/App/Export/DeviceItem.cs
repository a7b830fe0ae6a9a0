namespace App.Export
{
    public class DeviceItem
    {
    }
}
