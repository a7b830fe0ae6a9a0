/*
 * Holds, as plain flags and one text, which signal attributes are taken over: two named switches,
 * seven numbered options written through SetOption1 to SetOption7, and the preset function text.
 * Every value keeps its default, false or null, until set.
 */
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

        /// <summary>
        /// Each SetOptionN stores its value in the field with the same number and does nothing
        /// else.
        /// </summary>
        public void SetOption1(bool value)
        {
            option1 = value;
        }

        public void SetOption2(bool value)
        {
            option2 = value;
        }

        public void SetOption3(bool value)
        {
            option3 = value;
        }

        public void SetOption4(bool value)
        {
            option4 = value;
        }

        public void SetOption5(bool value)
        {
            option5 = value;
        }

        public void SetOption6(bool value)
        {
            option6 = value;
        }

        public void SetOption7(bool value)
        {
            option7 = value;
        }
    }
}
