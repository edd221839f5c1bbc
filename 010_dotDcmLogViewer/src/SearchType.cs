namespace dotDcmLogViewer
{
    /// <summary>
    /// How the log viewer's search looks events up: by dates (the search form's Date is the one
    /// value the main form tests as Normal) or by reference ID.
    /// </summary>
    public enum SearchType
    {
        Normal,
        Date = Normal,
        RefID
    }
}
