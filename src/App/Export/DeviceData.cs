namespace App.Export
{
    public class DeviceData
    {
    }
}
