namespace NORROTO
{
    /// <summary>
    /// Item of the "Контроль получения" combo: the text shown and the DeliverTo code it stands for.
    /// </summary>
    public class DeliverType
    {
        private string text;
        private string type;

        public DeliverType(string text, string type)
        {
            this.text = text;
            this.type = type;
        }

        public string Type { get { return type; } }

        public override string ToString()
        {
            return text;
        }
    }
}
