namespace Streams
{
    /// <summary>
    /// Names the request-paid-status queries of QBCommonUtilities compare the request type with.
    /// </summary>
    public static class AppEnums
    {
        /// <summary>
        /// Query request names; each name is the qbXML request element itself.
        /// </summary>
        public enum TxnstatusStatus
        {
            BillQueryRq,
            InvoiceQueryRq,
            ItemInventoryQueryRq,
            ItemNonInventoryQueryRq,
            ItemReceiptQueryRq,
            ItemServiceQueryRq,
            TimeTrackingQueryRq,
            VendorCreditQueryRq
        }
    }
}
