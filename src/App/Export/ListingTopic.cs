namespace App.Export
{
    /// <summary>
    /// One row of the topic table of DataGridPage, in the column order Label, Value, Detail, Status, Remark.
    /// </summary>
    public sealed class ListingTopic
    {
        string _Label;
        string _Value;
        string _Detail;
        string _Status;
        string _Remark;

        public ListingTopic()
        {

        }
        public string Label { get { return _Label; } set { _Label = value; } }
        public string Value { get { return _Value; } set { _Value = value; } }
        public string Detail { get { return _Detail; } set { _Detail = value; } }
        public string Status { get { return _Status; } set { _Status = value; } }
        public string Remark { get { return _Remark; } set { _Remark = value; } }

    }
}
