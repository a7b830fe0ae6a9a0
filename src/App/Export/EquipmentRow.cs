namespace App.Export
{
    public class EquipmentRow
    {
    }
}
