namespace Business.Messages
{
    /// <summary>
    /// Most active snapshots, numbered apart from MessageType.ControlMessageType.
    /// </summary>
    public enum UnsolicitedMessageType
    {
        MostActiveByVolumeSnapShot = 101,
        MostActiveByValueSnapShot = 102,
        NSECurrencyMostActiveByVolumeSnapShot = 103,
        NSECurrencyMostActiveByValueSnapShot = 104
    }
}
