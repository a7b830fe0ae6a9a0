namespace App.Export
{
    /// <summary>
    /// The working copy of a device type: its name and which kinds of points it occupies (analog and
    /// binary inputs and outputs, counter inputs).
    /// </summary>
    public sealed class NameDialogData
    {
        string _Bezeichnung;
        bool _AnalogOutput;
        bool _AnalogInput;
        bool _BinaryOutput;
        bool _BinaryInput;
        bool _CounterInput;

        public NameDialogData()
        {

        }
        public string Bezeichnung { get { return _Bezeichnung; } set { _Bezeichnung = value; } }
        public bool AnalogOutput() { return _AnalogOutput; }
        public void AnalogOutput(bool value) { _AnalogOutput = value; }
        public bool AnalogInput() { return _AnalogInput; }
        public void AnalogInput(bool value) { _AnalogInput = value; }
        public bool BinaryOutput() { return _BinaryOutput; }
        public void BinaryOutput(bool value) { _BinaryOutput = value; }
        public bool BinaryInput() { return _BinaryInput; }
        public void BinaryInput(bool value) { _BinaryInput = value; }
        public bool CounterInput() { return _CounterInput; }
        public void CounterInput(bool value) { _CounterInput = value; }

    }
}
