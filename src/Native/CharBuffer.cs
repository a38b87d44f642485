namespace ATL
{
    /// <summary>
    /// A record's text: a null-terminated UTF-16 string from Marshal.StringToHGlobalUni, owned by
    /// the record that holds the buffer.
    /// </summary>
    public unsafe struct CharBuffer
    {
        public char* m_pszData;
    }
}
