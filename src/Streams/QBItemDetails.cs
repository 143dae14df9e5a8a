namespace Streams
{
    /// <summary>
    /// The details of the items of a line group, made anew for each group an invoice or estimate
    /// reply holds.
    /// </summary>
    public class QBItemDetails
    {
    }
}
