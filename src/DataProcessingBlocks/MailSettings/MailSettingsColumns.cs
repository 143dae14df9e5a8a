namespace DataProcessingBlocks
{
    /// <summary>
    /// The columns of the settings database's tables that the mail and monitoring classes read by
    /// name (DBConnection/settings-schema.sql).
    /// </summary>
    public enum MailProtocolColumns
    {
        MailProtocolID,
        MailProtocol
    }

    public enum TradingPartnerColumns
    {
        TradingPartnerID,
        EmailID
    }

    public enum MessageStatusColumns
    {
        StatusId,
        Name
    }

    public enum MessageMonitorColumns
    {
        MonitorId,
        Name,
        Folder,
        Period,
        IsActive
    }
}
