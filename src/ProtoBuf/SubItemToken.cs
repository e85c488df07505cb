namespace ProtoBuf
{
    /// <summary>
    /// Represents an incomplete sub-message; this is returned when starting reading or writing a sub-message.
    /// </summary>
    public struct SubItemToken
    {
        internal readonly int value;
        /// <summary>
        /// The constructor is internal, so only library code can produce a token carrying a value.
        /// </summary>
        internal SubItemToken(int value)
        {
            this.value = value;
        }
    }
}
