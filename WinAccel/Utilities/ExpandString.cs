namespace WinAccel.Utilities
{
    /// <summary>
    /// A REG_EXPAND_SZ text, kept unexpanded. ToString gives the text as it is stored, and it
    /// equals another ExpandString or a string of the same text.
    /// </summary>
    internal class ExpandString
    {
        private readonly string value;

        internal ExpandString(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }

        public override bool Equals(object obj)
        {
            return (obj is ExpandString || obj is string) && value == obj.ToString();
        }

        public override int GetHashCode()
        {
            return value == null ? 0 : value.GetHashCode();
        }
    }
}
