namespace Updater.Manager.Classes
{
    /// <summary>
    /// A password alias in the password combo; the combo shows its text.
    /// </summary>
    public class ComboItem
    {
        private readonly string text;
        private readonly string password;

        public ComboItem(string text, string password)
        {
            this.text = text;
            this.password = password;
        }

        public string Text
        {
            get { return text; }
        }

        public string Password
        {
            get { return password; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
