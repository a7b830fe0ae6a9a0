namespace App.Export
{
    /// <summary>
    /// The text of one column heading of an export sheet.
    /// </summary>
    public sealed class ColumnLabel
    {
        string _Text;

        public ColumnLabel()
        {

        }
        public string Text { get { return _Text; } set { _Text = value; } }

    }
}
