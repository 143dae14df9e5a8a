namespace DataProcessingBlocks
{
    /// <summary>
    /// The envelope elements of a qbXML request.
    /// </summary>
    public enum QBXMLRP
    {
        QBXML,
        QBXMLMsgsRq
    }

    /// <summary>
    /// The kind of quantity a unit of measure set measures.
    /// </summary>
    public enum UnitOfMeasureType
    {
        Area,
        Count,
        Length,
        Other,
        Time,
        Volume,
        Weight
    }
}
