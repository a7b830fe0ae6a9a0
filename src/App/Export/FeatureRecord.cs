/*
 * Holds one product group record: its name and fifteen feature names, each a plain settable string
 * with no checks. The group name is stored once and read through three properties, so ID and Code
 * always equal Produktgruppe and change when it is set.
 */
namespace App.Export
{
    /// <summary>
    /// A product group with the names of its fifteen features FX1 to FX15. It is looked up
    /// by its name, which is also queried as ID and Code.
    /// </summary>
    public class FeatureRecord
    {
        /// <summary>
        /// The only key field: Produktgruppe, ID and Code all read it.
        /// </summary>
        private string _produktgruppe;
        private string _fx1;
        private string _fx2;
        private string _fx3;
        private string _fx4;
        private string _fx5;
        private string _fx6;
        private string _fx7;
        private string _fx8;
        private string _fx9;
        private string _fx10;
        private string _fx11;
        private string _fx12;
        private string _fx13;
        private string _fx14;
        private string _fx15;

        /// <summary>
        /// Sets nothing, so every field starts as null until a caller assigns it.
        /// </summary>
        public FeatureRecord()
        {
            // Empty constructor
        }

        public string Produktgruppe
        {
            get { return _produktgruppe; }
            set { _produktgruppe = value; }
        }
        /// <summary>
        /// FX1 to FX15 differ only in their backing field. Values are stored as given, null or
        /// empty included.
        /// </summary>
        public string FX1
        {
            get { return _fx1; }
            set { _fx1 = value; }
        }
        public string FX2
        {
            get { return _fx2; }
            set { _fx2 = value; }
        }
        public string FX3
        {
            get { return _fx3; }
            set { _fx3 = value; }
        }
        public string FX4
        {
            get { return _fx4; }
            set { _fx4 = value; }
        }
        public string FX5
        {
            get { return _fx5; }
            set { _fx5 = value; }
        }
        public string FX6
        {
            get { return _fx6; }
            set { _fx6 = value; }
        }
        public string FX7
        {
            get { return _fx7; }
            set { _fx7 = value; }
        }
        public string FX8
        {
            get { return _fx8; }
            set { _fx8 = value; }
        }
        public string FX9
        {
            get { return _fx9; }
            set { _fx9 = value; }
        }
        public string FX10
        {
            get { return _fx10; }
            set { _fx10 = value; }
        }
        public string FX11
        {
            get { return _fx11; }
            set { _fx11 = value; }
        }
        public string FX12
        {
            get { return _fx12; }
            set { _fx12 = value; }
        }
        public string FX13
        {
            get { return _fx13; }
            set { _fx13 = value; }
        }
        public string FX14
        {
            get { return _fx14; }
            set { _fx14 = value; }
        }
        public string FX15
        {
            get { return _fx15; }
            set { _fx15 = value; }
        }

        /// <summary>
        /// Get-only, with no backing field of its own. Setting Produktgruppe to null makes ID and
        /// Code null too, and a lookup by ID or Code compares the group name.
        /// </summary>
        public string ID
        {
            get { return _produktgruppe; }
        }

        /// <summary>
        /// The same value as ID, read under a second name.
        /// </summary>
        public string Code
        {
            get { return _produktgruppe; }
        }
    }
}
