namespace dotDcmLogViewer
{
    /// <summary>How the log viewer search picks events: all, by date range or by reference ID.</summary>
    public enum SearchType
    {
        Normal,
        Date,
        RefID
    }
}
