namespace QuickBookEntities
{
    /// <summary>
    /// The values qbXML takes for a job's status; import text is matched to these names.
    /// </summary>
    public enum JobStatus
    {
        Awarded,
        Closed,
        InProgress,
        None,
        NotAwarded,
        Pending
    }

    /// <summary>
    /// How a customer prefers to get forms.
    /// </summary>
    public enum PreferredDeliveryMethod
    {
        None,
        Email,
        Fax
    }
}
