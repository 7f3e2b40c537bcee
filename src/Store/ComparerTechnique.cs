namespace Business.Store
{
    /// <summary>
    /// The tick field that a TickComparer orders by.
    /// </summary>
    enum ComparerTechnique
    {
        PricePercent,
        Volume,
        Value
    }
}
