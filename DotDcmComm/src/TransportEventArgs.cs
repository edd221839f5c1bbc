namespace DotDcmComm
{
  /// <summary>
  /// An immutable snapshot of the status passed to SetStatus. Handlers may keep it after the
  /// transport has moved on to another status.
  /// </summary>
  public class TransportEventArgs : System.EventArgs
  {
    //==================================== member fields ===================================
    /// <summary>
    /// transport status
    /// </summary>
    private readonly Transport.TransportStatus status_;

    //---------------------------------- properties -----------------------------------------


    /// <summary>
    /// return transport status
    /// </summary>
    public Transport.TransportStatus Status
    {
      get { return status_; }
    }


    #region ---------- ctor -------------

    /// <summary>
    /// default ctor - not to be used as init sets mandatory params
    /// </summary>
    private TransportEventArgs()
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="status"></param>
    public TransportEventArgs(Transport.TransportStatus status)
    {
      status_ = status;      
    }

    #endregion ---------- ctor -------------


    /// <summary>
    /// print string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format("TransportEventArgs. Status: {0}", Status.ToString());
    }    
  }
}
