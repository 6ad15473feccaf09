namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// What a loading control shows.
    /// </summary>
    public enum LoadingControlMode
    {
        Loading,
        Processing,
        Complete,
        PartialComplete,
        Error,
        ConnectionLost,
        TransactionUnsent,
        Receipt
    }
}
