namespace dotDcmLogViewer
{
    /// <summary>
    /// How the log viewer's search looks events up: by dates (Normal) or by reference ID.
    /// </summary>
    public enum SearchType
    {
        Normal,
        RefID
    }
}
