// The qbposXML line, tender, shipping, unit and vendor elements that the Point of Sale entries
// carry; each holds the members the import classes set and serializes under its own name.

using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace QBPOSEntities
{
    /// <summary>
    /// The qbposXML InventoryCostAdjustmentItemAdd element of a Point of Sale record.
    /// </summary>
    public class InventoryCostAdjustmentItemAdd
    {
        #region Private Members
        /// <summary>
        /// Every member is a string, so identifiers and costs are stored exactly as the caller
        /// supplies them. No parsing, rounding or range check happens here, and each field stays
        /// null until set.
        /// </summary>
        private string m_ListID;
        /// <summary>
        /// NewCost holds the amount as text: a value like "12.50" stays "12.50", and a non-numeric
        /// value is kept as it is rather than rejected.
        /// </summary>
        private string m_NewCost;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        /// <summary>
        /// Under XmlSerializer's defaults, each public read-write property becomes a child element
        /// named after the property, written in declaration order. A null value is left out of the
        /// output, while an empty string produces an empty element, so null and "" are not
        /// interchangeable here.
        /// </summary>
        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string NewCost
        {
            get { return m_NewCost; }
            set { m_NewCost = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML InventoryQtyAdjustmentItemAdd element of a Point of Sale record.
    /// </summary>
    public class InventoryQtyAdjustmentItemAdd
    {
        #region Private Members
        /// <summary>
        /// As in the other element classes, a member the caller never sets stays null, and its
        /// element is simply absent when the object is serialized.
        /// </summary>
        private string m_Desc1;
        private string m_ListID;
        /// <summary>
        /// NewQuantity is text, so a quantity such as "3" or "-2" reaches the output unchanged; no
        /// sign or integer check is made in this class.
        /// </summary>
        private string m_NewQuantity;
        private string m_SerialNumber;
        private string m_UPC;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string NewQuantity
        {
            get { return m_NewQuantity; }
            set { m_NewQuantity = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        /// <summary>
        /// Properties are declared in ordinal name order, where uppercase sorts before lowercase,
        /// so UPC precedes UnitOfMeasure. Because XmlSerializer writes elements in declaration
        /// order, moving a property changes the element order of the output.
        /// </summary>
        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML PriceDiscountItemAdd element of a Point of Sale record.
    /// </summary>
    public class PriceDiscountItemAdd
    {
        #region Private Members
        /// <summary>
        /// Same two members as PriceAdjustmentItemAdd, but the two classes are unrelated types with
        /// no shared base. A field added to one does not carry over to the other.
        /// </summary>
        private string m_ListID;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML PriceAdjustmentItemAdd element of a Point of Sale record.
    /// </summary>
    public class PriceAdjustmentItemAdd
    {
        #region Private Members
        /// <summary>
        /// Mirrors PriceDiscountItemAdd member for member. Neither class can be passed where the
        /// other is expected, even though their contents match.
        /// </summary>
        private string m_ListID;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The item line of a Point of Sale sales order or sales receipt.
    /// </summary>
    public class POSSalesItemLine
    {
        #region Private Members
        /// <summary>
        /// Shared base of SalesOrderItemAdd and SalesReceiptItemAdd, which add nothing of their
        /// own. A field added or renamed here changes the members, and under XmlSerializer the
        /// element names, of both derived elements at once.
        /// </summary>
        private string m_ALU;
        private string m_Associate;
        private string m_Attribute;
        private string m_Commission;
        private string m_Desc1;
        private string m_Desc2;
        /// <summary>
        /// Discount, DiscountPercent and DiscountType are stored independently. Nothing here
        /// derives one from another, so the caller alone decides which of them are filled and what
        /// they hold.
        /// </summary>
        private string m_Discount;
        private string m_DiscountPercent;
        private string m_DiscountType;
        /// <summary>
        /// ExtendedPrice is not computed from Price and Qty. With Price "2.50" and Qty "4", it
        /// stays null unless a caller sets it, for instance to "10.00".
        /// </summary>
        private string m_ExtendedPrice;
        private string m_ListID;
        private string m_Price;
        /// <summary>
        /// Qty is text, so fractional or signed quantities such as "1.5" or "-1" are held as given,
        /// with no conversion.
        /// </summary>
        private string m_Qty;
        private string m_SerialNumber;
        private string m_Size;
        private string m_TaxCode;
        private string m_UPC;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        /// <summary>
        /// Getters return exactly what was last set, including null or an empty string, because the
        /// line has no defaults or trimming.
        /// </summary>
        public string ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }

        public string Commission
        {
            get { return m_Commission; }
            set { m_Commission = value; }
        }

        public string Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string Desc2
        {
            get { return m_Desc2; }
            set { m_Desc2 = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string DiscountType
        {
            get { return m_DiscountType; }
            set { m_DiscountType = value; }
        }

        public string ExtendedPrice
        {
            get { return m_ExtendedPrice; }
            set { m_ExtendedPrice = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        public string Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }

        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML SalesOrderItemAdd element of a Point of Sale record.
    /// </summary>
    public class SalesOrderItemAdd : POSSalesItemLine
    {
    }

    /// <summary>
    /// The qbposXML SalesReceiptItemAdd element of a Point of Sale record.
    /// </summary>
    public class SalesReceiptItemAdd : POSSalesItemLine
    {
    }

    /// <summary>
    /// The qbposXML ShippingInformation element of a Point of Sale record.
    /// </summary>
    public class ShippingInformation
    {
        #region Private Members
        /// <summary>
        /// Phone through Phone4 are four independent slots. Nothing shifts a value into Phone when
        /// it is empty, so a number set only in Phone3 stays in Phone3 and the Phone element is
        /// omitted.
        /// </summary>
        private string m_AddressName;
        private string m_City;
        private string m_CompanyName;
        private string m_Country;
        private string m_FullName;
        private string m_Phone;
        private string m_Phone2;
        private string m_Phone3;
        private string m_Phone4;
        private string m_PostalCode;
        private string m_ShipBy;
        private string m_Shipping;
        private string m_State;
        /// <summary>
        /// Street2 is held apart from Street, and nothing joins or moves the two. Leaving Street2
        /// null drops only its own element.
        /// </summary>
        private string m_Street;
        private string m_Street2;
        #endregion

        #region Public Properties
        public string AddressName
        {
            get { return m_AddressName; }
            set { m_AddressName = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Phone2
        {
            get { return m_Phone2; }
            set { m_Phone2 = value; }
        }

        public string Phone3
        {
            get { return m_Phone3; }
            set { m_Phone3 = value; }
        }

        public string Phone4
        {
            get { return m_Phone4; }
            set { m_Phone4 = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string ShipBy
        {
            get { return m_ShipBy; }
            set { m_ShipBy = value; }
        }

        public string Shipping
        {
            get { return m_Shipping; }
            set { m_Shipping = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public string Street
        {
            get { return m_Street; }
            set { m_Street = value; }
        }

        public string Street2
        {
            get { return m_Street2; }
            set { m_Street2 = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderAccountAdd element of a Point of Sale record.
    /// </summary>
    public class TenderAccountAdd
    {
        #region Private Members
        /// <summary>
        /// Each tender class declares its own TenderAmount rather than inheriting it. No common
        /// type exists through which an amount can be read across tender kinds, so each kind has to
        /// be handled on its own.
        /// </summary>
        private string m_TenderAmount;
        /// <summary>
        /// TipAmount is stored apart from TenderAmount; nothing here adds the tip into the tendered
        /// amount or checks one against the other.
        /// </summary>
        private string m_TipAmount;
        #endregion

        #region Public Properties
        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }

        public string TipAmount
        {
            get { return m_TipAmount; }
            set { m_TipAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderCashAdd element of a Point of Sale record.
    /// </summary>
    public class TenderCashAdd
    {
        #region Private Members
        /// <summary>
        /// Cash tender carries only the amount. An unset TenderAmount stays null and is left out,
        /// not written as zero.
        /// </summary>
        private string m_TenderAmount;
        #endregion

        #region Public Properties
        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderCheckAdd element of a Point of Sale record.
    /// </summary>
    public class TenderCheckAdd
    {
        #region Private Members
        /// <summary>
        /// CheckNumber is a string, so leading zeros, as in "000123", survive, which an integer
        /// member would drop.
        /// </summary>
        private string m_CheckNumber;
        private string m_TenderAmount;
        #endregion

        #region Public Properties
        public string CheckNumber
        {
            get { return m_CheckNumber; }
            set { m_CheckNumber = value; }
        }

        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderCreditCardAdd element of a Point of Sale record.
    /// </summary>
    public class TenderCreditCardAdd
    {
        #region Private Members
        /// <summary>
        /// CardName is free text; no list of accepted card names is enforced in this class.
        /// </summary>
        private string m_CardName;
        private string m_TenderAmount;
        private string m_TipAmount;
        #endregion

        #region Public Properties
        public string CardName
        {
            get { return m_CardName; }
            set { m_CardName = value; }
        }

        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }

        public string TipAmount
        {
            get { return m_TipAmount; }
            set { m_TipAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderDebitCardAdd element of a Point of Sale record.
    /// </summary>
    public class TenderDebitCardAdd
    {
        #region Private Members
        /// <summary>
        /// Cashback is held next to TenderAmount, but nothing here subtracts or adds it, so any
        /// relation between the two values is left to the caller.
        /// </summary>
        private string m_Cashback;
        private string m_TenderAmount;
        #endregion

        #region Public Properties
        public string Cashback
        {
            get { return m_Cashback; }
            set { m_Cashback = value; }
        }

        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderDepositAdd element of a Point of Sale record.
    /// </summary>
    public class TenderDepositAdd
    {
        #region Private Members
        private string m_TenderAmount;
        #endregion

        #region Public Properties
        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderGiftAdd element of a Point of Sale record.
    /// </summary>
    public class TenderGiftAdd
    {
        #region Private Members
        /// <summary>
        /// GiftCertificateNumber is text, so its exact characters, including leading zeros, are
        /// kept.
        /// </summary>
        private string m_GiftCertificateNumber;
        private string m_TenderAmount;
        #endregion

        #region Public Properties
        public string GiftCertificateNumber
        {
            get { return m_GiftCertificateNumber; }
            set { m_GiftCertificateNumber = value; }
        }

        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TenderGiftCardAdd element of a Point of Sale record.
    /// </summary>
    public class TenderGiftCardAdd
    {
        #region Private Members
        /// <summary>
        /// Same member names as TenderAccountAdd, yet a separate type with no shared base, so the
        /// two are not interchangeable.
        /// </summary>
        private string m_TenderAmount;
        private string m_TipAmount;
        #endregion

        #region Public Properties
        public string TenderAmount
        {
            get { return m_TenderAmount; }
            set { m_TenderAmount = value; }
        }

        public string TipAmount
        {
            get { return m_TipAmount; }
            set { m_TipAmount = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML TransferSlipItemAdd element of a Point of Sale record.
    /// </summary>
    public class TransferSlipItemAdd
    {
        #region Private Members
        /// <summary>
        /// Qty and SerialNumber are kept as text. Setting a serial number does not change Qty, so
        /// the two are not checked to agree.
        /// </summary>
        private string m_Desc1;
        private string m_ListID;
        private string m_Qty;
        private string m_SerialNumber;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// An extra unit of measure of a Point of Sale inventory item.
    /// </summary>
    public class POSUnitOfMeasure
    {
        #region Private Members
        /// <summary>
        /// Shared base of UnitOfMeasure1 to UnitOfMeasure3, which add no members and differ only in
        /// type name. A field added here appears in all three.
        /// </summary>
        private string m_ALU;
        private string m_MSRP;
        /// <summary>
        /// NumberOfBaseUnits is text, and nothing multiplies it into the prices. For a unit of 12
        /// base units, Price1 holds whatever the caller sets, not 12 times a base price.
        /// </summary>
        private string m_NumberOfBaseUnits;
        /// <summary>
        /// Price1 to Price5 are five fixed slots rather than a collection. A sixth price has no
        /// place, and an unset slot is omitted on output.
        /// </summary>
        private string m_Price1;
        private string m_Price2;
        private string m_Price3;
        private string m_Price4;
        private string m_Price5;
        private string m_UPC;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string MSRP
        {
            get { return m_MSRP; }
            set { m_MSRP = value; }
        }

        public string NumberOfBaseUnits
        {
            get { return m_NumberOfBaseUnits; }
            set { m_NumberOfBaseUnits = value; }
        }

        public string Price1
        {
            get { return m_Price1; }
            set { m_Price1 = value; }
        }

        public string Price2
        {
            get { return m_Price2; }
            set { m_Price2 = value; }
        }

        public string Price3
        {
            get { return m_Price3; }
            set { m_Price3 = value; }
        }

        public string Price4
        {
            get { return m_Price4; }
            set { m_Price4 = value; }
        }

        public string Price5
        {
            get { return m_Price5; }
            set { m_Price5 = value; }
        }

        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML UnitOfMeasure1 element of a Point of Sale record.
    /// </summary>
    public class UnitOfMeasure1 : POSUnitOfMeasure
    {
    }

    /// <summary>
    /// The qbposXML UnitOfMeasure2 element of a Point of Sale record.
    /// </summary>
    public class UnitOfMeasure2 : POSUnitOfMeasure
    {
    }

    /// <summary>
    /// The qbposXML UnitOfMeasure3 element of a Point of Sale record.
    /// </summary>
    public class UnitOfMeasure3 : POSUnitOfMeasure
    {
    }

    /// <summary>
    /// An extra vendor of a Point of Sale inventory item.
    /// </summary>
    public class POSVendorInfo
    {
        #region Private Members
        /// <summary>
        /// Shared base of VendorInfo2 through VendorInfo5, each an empty subclass. The four differ
        /// only in type name, so a field added here applies to every one of them.
        /// </summary>
        private string m_ALU;
        /// <summary>
        /// OrderCost is kept as text and is not compared with any cost on the item itself.
        /// </summary>
        private string m_OrderCost;
        private string m_UPC;
        private string m_VendorListID;
        #endregion

        #region Public Properties
        public string ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string OrderCost
        {
            get { return m_OrderCost; }
            set { m_OrderCost = value; }
        }

        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string VendorListID
        {
            get { return m_VendorListID; }
            set { m_VendorListID = value; }
        }
        #endregion
    }

    /// <summary>
    /// The qbposXML VendorInfo2 element of a Point of Sale record.
    /// </summary>
    public class VendorInfo2 : POSVendorInfo
    {
    }

    /// <summary>
    /// The qbposXML VendorInfo3 element of a Point of Sale record.
    /// </summary>
    public class VendorInfo3 : POSVendorInfo
    {
    }

    /// <summary>
    /// The qbposXML VendorInfo4 element of a Point of Sale record.
    /// </summary>
    public class VendorInfo4 : POSVendorInfo
    {
    }

    /// <summary>
    /// The qbposXML VendorInfo5 element of a Point of Sale record.
    /// </summary>
    public class VendorInfo5 : POSVendorInfo
    {
    }

    /// <summary>
    /// The qbposXML VoucherItemAdd element of a Point of Sale record.
    /// </summary>
    public class VoucherItemAdd
    {
        #region Private Members
        /// <summary>
        /// Like the sales line, the voucher line stores its values side by side without computing
        /// any of them from the others.
        /// </summary>
        private string m_ALU;
        private string m_Attribute;
        private string m_Cost;
        private string m_Desc1;
        private string m_Desc2;
        /// <summary>
        /// ExtendedCost is not derived from Cost and QtyReceived. With Cost "3.00" and QtyReceived
        /// "5", it stays null until a caller sets it, for instance to "15.00".
        /// </summary>
        private string m_ExtendedCost;
        private string m_ListID;
        /// <summary>
        /// QtyReceived is text, so a partial or zero receipt such as "0" is stored as it is,
        /// without a check.
        /// </summary>
        private string m_QtyReceived;
        private string m_Size;
        private string m_UPC;
        private string m_UnitOfMeasure;
        #endregion

        #region Public Properties
        public string ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }

        public string Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }

        public string Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string Desc2
        {
            get { return m_Desc2; }
            set { m_Desc2 = value; }
        }

        public string ExtendedCost
        {
            get { return m_ExtendedCost; }
            set { m_ExtendedCost = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string QtyReceived
        {
            get { return m_QtyReceived; }
            set { m_QtyReceived = value; }
        }

        public string Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        #endregion
    }
}
