namespace dotDcmLogViewer
{
    /// <summary>
    /// How the log viewer's search looks events up: all events, by dates, or by reference ID.
    /// </summary>
    public enum SearchType
    {
        Normal,
        Date,
        RefID
    }
}
