namespace Vellevia.TP.Editor
{
    /// <summary>
    /// Defines available formats for the underlying values
    /// </summary>
    public enum DisplayFormat
    {
        /// <summary>
        /// Unsigned decimal
        /// </summary>
        UnsigendDec,
        /// <summary>
        /// Signed decimal
        /// </summary>
        SignedDec,
        /// <summary>
        /// Hexadecimal, format is 0x&lt;hex number&gt;
        /// </summary>
        Hex,
        /// <summary>
        /// Format consists of three parts: little endian &lt;hex number&gt;, big endian &lt;hex number&gt;, unsigned decimal &lt;big endian dec number&gt;
        /// </summary>
        Separate,
    };
}
