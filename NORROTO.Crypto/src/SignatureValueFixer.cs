namespace NORROTO
{
    /// <summary>
    /// <para>Fix the &lt;SignatureValue&gt; text in the signed xml docs.</para>
    /// <para>It splits the text into groups of 73 letters; the last group holds
    /// whatever is left. Each group is put on a new line ("\r\n") with 4 spaces
    /// at the beginning, and a final "\r\n" is added at the end.</para>
    /// </summary>
    class SignatureValueFixer
    {
        public static string FixSignature(string txt)
        {
            int step = 73;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int j = 0; j < txt.Length; )
            {
                sb.Append("\r\n    ");
                int resi = txt.Length - j;
                // The last group is clamped to what remains, so 150 letters give 73, 73 and 4.
                sb.Append(txt.Substring(j, resi > step ? step : resi));
                j += step;
            }
            // Empty text skips the loop and yields only "\r\n".
            sb.Append("\r\n");
            return sb.ToString();
        }
    }
}
