namespace App.Export
{
    /// <summary>
    /// Which signal attributes are taken over (Vorzeichen, Kabel, seven further options) and
    /// the preset function.
    /// </summary>
    public sealed class SignalSettings
    {
        private bool option1;

        private bool option2;

        private bool option3;

        private bool option4;

        private bool option5;

        private bool option6;

        private bool option7;

        public bool Vorzeichen { get; set; }

        public bool Kabel { get; set; }

        public string Funktion { get; set; }

        public void alw(bool value)
        {
            option1 = value;
        }

        public void alx(bool value)
        {
            option2 = value;
        }

        public void aly(bool value)
        {
            option3 = value;
        }

        public void alz(bool value)
        {
            option4 = value;
        }

        public void ama(bool value)
        {
            option5 = value;
        }

        public void amb(bool value)
        {
            option6 = value;
        }

        public void amc(bool value)
        {
            option7 = value;
        }
    }
}
