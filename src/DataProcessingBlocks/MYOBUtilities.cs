/*
 * Declares enumerations naming three import kinds (quote, order, invoice) and the column sets of
 * customer, invoice, item, purchase order and sales order records. None of the members sets an
 * explicit value, so each one takes its zero-based position as its integer value. Reordering or
 * inserting members therefore shifts the values of every member after it.
 */
namespace DataProcessingBlocks
{
    public enum MYOBImportType
    {
        MYOBQuote,
        MYOBOrder,
        MYOBInvoice
    }

    public enum MyobCustomerColumns
    {
        Name,
        SupplierID,
        CUSTOMERID,
        ContactName,
        Phone1,
        StreetLine1,
        StreetLine2,// street line 2
        City,
        State,
        PostCode,
        Country,
        Email
    }


    public enum MyobInvoiceColumns
    {
        InvoiceNumber,
        CustomerID,//*
        PromisedDate,
        InvoiceDate,// *
        ShipToAddress,
        ShipToAddressLine1,
        ShipToAddressLine2,
        ShipToAddressLine3,
        ShipToAddressLine4,
        ShippingMethod,
        CustomerPONumber,
        Comment,// *
        LineNumber,
        ItemNumber,//*
        Quantity
    }
    public enum MyobItemColumns
    {
        ItemNumber,//*
        ItemName,//*
        SupplierItemNumber,
        BaseSellingPrice,
        SellUnitMeasure,
        CustomField1
    }

    public enum MyobPurchaseOrderColumns
    {
        PurchaseNumber,//*
        SupplierID,
        PromisedDate,// *
        PurchaseDate,
        ItemNumber,//*
        Quantity//*

    }
    /// <summary>
    /// Members match MyobInvoiceColumns one for one in name and order, so both enumerations give
    /// the same integer values for the same column names.
    /// </summary>
    public enum MyobSalesOrderColumns
    {
        InvoiceNumber,
        CustomerID,//*
        PromisedDate,
        InvoiceDate,// *
        ShipToAddress,
        ShipToAddressLine1,
        ShipToAddressLine2,
        ShipToAddressLine3,
        ShipToAddressLine4,
        ShippingMethod,
        CustomerPONumber,
        Comment,// *
        LineNumber,
        ItemNumber,//*
        Quantity,
    }
}
