/*
 * Holds the values of QuickBooks Online list records and transactions as plain mutable objects,
 * one class per part of a record, each built from private fields behind get/set properties that do
 * no checking, parsing or conversion. Amounts, quantities, dates, flags and percentages are all
 * kept as strings, so whatever text a caller assigns comes back unchanged and any parsing falls to
 * the code that reads it. Larger parts are built by nesting: a Line holds collections of detail
 * objects, and those hold collections of small reference objects that name an account, item,
 * class, customer or tax code. Collection fields start as empty instances created per object,
 * while string fields and the single-object fields of RecurringInfo and BudgetDetails start as
 * null. Properties may be set in any order, and no instance shares state with another.
 */
using System;
using System.Collections.ObjectModel;

namespace OnlineEntities
{
    /// <summary>
    /// The parent of a list record, by name.
    /// </summary>
    public class ParentRef
    {
        /// <summary>
        /// The parent is held by name alone; with no initializer the field is null until Name is
        /// assigned, and nothing here looks the name up.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The phone numbers of a name.
    /// </summary>
    public class TelephoneNumber
    {
        /// <summary>
        /// Each phone value is free text, stored and returned exactly as assigned with no digit or
        /// format check, and each stays null until a caller sets it.
        /// </summary>
        private string m_PrimaryPhone;
        private string m_Mobile;
        private string m_Fax;
        private string m_AlternatePhone;
        /// <summary>
        /// OtherContactInfo sits beside the numbers as one more unchecked string, so any contact
        /// text a caller puts in is kept as is.
        /// </summary>
        private string m_OtherContactInfo;

        public string PrimaryPhone
        {
            get { return m_PrimaryPhone; }
            set { m_PrimaryPhone = value; }
        }

        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string AlternatePhone
        {
            get { return m_AlternatePhone; }
            set { m_AlternatePhone = value; }
        }

        public string OtherContactInfo
        {
            get { return m_OtherContactInfo; }
            set { m_OtherContactInfo = value; }
        }
    }

    /// <summary>
    /// The mail and web addresses of a name.
    /// </summary>
    public class EmailAddressEmployee
    {
        /// <summary>
        /// Both addresses are plain strings; nothing here checks that the mail address has an at
        /// sign or that the web address is well formed.
        /// </summary>
        private string m_EmailAddress;
        private string m_WebAddress;

        public string EmailAddress
        {
            get { return m_EmailAddress; }
            set { m_EmailAddress = value; }
        }

        public string WebAddress
        {
            get { return m_WebAddress; }
            set { m_WebAddress = value; }
        }
    }

    /// <summary>
    /// A customer, by name.
    /// </summary>
    public class CustomerRef
    {
        /// <summary>
        /// A customer is named but carries no id, so two instances with the same name are separate
        /// objects that nothing in this class compares or merges.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A currency, by code.
    /// </summary>
    public class CurrencyRef
    {
        /// <summary>
        /// Although the summary speaks of a code, the text sits in a field called Name and is
        /// returned exactly as assigned.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// An accounts payable account, by name.
    /// </summary>
    public class APAccountRef
    {
        /// <summary>
        /// Holds one account name; an empty or null name is stored the same way as any other value.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A billing address.
    /// </summary>
    public class BillAddr
    {
        /// <summary>
        /// The five address lines, city, country, subdivision code, postal code, note and
        /// coordinates make up the bill address held in the first twelve fields.
        /// </summary>
        private string m_BillLine1;
        private string m_BillLine2;
        private string m_BillLine3;
        private string m_BillLine4;
        private string m_BillLine5;
        private string m_BillCity;
        private string m_BillCountry;
        private string m_BillCountrySubDivisionCode;
        private string m_BillPostalCode;
        private string m_BillNote;
        /// <summary>
        /// Latitude and longitude are strings, not numbers, so text such as "40.7" comes back as
        /// that text and no range check keeps it within valid coordinates.
        /// </summary>
        private string m_BillAddrLat;
        private string m_BillAddrLong;
        /// <summary>
        /// Two ship lines also live in this bill address object; they are separate from the ship
        /// fields of ShipAddr, so setting them here changes no ShipAddr instance.
        /// </summary>
        private string m_ShipLine1;
        private string m_ShipLine2;

        public string BillLine1
        {
            get { return m_BillLine1; }
            set { m_BillLine1 = value; }
        }

        public string BillLine2
        {
            get { return m_BillLine2; }
            set { m_BillLine2 = value; }
        }

        public string BillLine3
        {
            get { return m_BillLine3; }
            set { m_BillLine3 = value; }
        }

        public string BillLine4
        {
            get { return m_BillLine4; }
            set { m_BillLine4 = value; }
        }

        public string BillLine5
        {
            get { return m_BillLine5; }
            set { m_BillLine5 = value; }
        }

        public string BillCity
        {
            get { return m_BillCity; }
            set { m_BillCity = value; }
        }

        public string BillCountry
        {
            get { return m_BillCountry; }
            set { m_BillCountry = value; }
        }

        public string BillCountrySubDivisionCode
        {
            get { return m_BillCountrySubDivisionCode; }
            set { m_BillCountrySubDivisionCode = value; }
        }

        public string BillPostalCode
        {
            get { return m_BillPostalCode; }
            set { m_BillPostalCode = value; }
        }

        public string BillNote
        {
            get { return m_BillNote; }
            set { m_BillNote = value; }
        }

        public string BillAddrLat
        {
            get { return m_BillAddrLat; }
            set { m_BillAddrLat = value; }
        }

        public string BillAddrLong
        {
            get { return m_BillAddrLong; }
            set { m_BillAddrLong = value; }
        }

        public string ShipLine1
        {
            get { return m_ShipLine1; }
            set { m_ShipLine1 = value; }
        }

        public string ShipLine2
        {
            get { return m_ShipLine2; }
            set { m_ShipLine2 = value; }
        }
    }

    /// <summary>
    /// A tax code, by name.
    /// </summary>
    public class TaxCodeRef
    {
        /// <summary>
        /// A tax code can carry both Name and Value; the two are independent, so setting one leaves
        /// the other null unless it is set as well.
        /// </summary>
        private string m_Name;
        private string m_Value;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    /// <summary>
    /// A shipping address.
    /// </summary>
    public class ShipAddr
    {
        /// <summary>
        /// Mirrors BillAddr with the roles swapped: twelve ship fields followed by two bill lines.
        /// </summary>
        private string m_ShipLine1;
        private string m_ShipLine2;
        private string m_ShipLine3;
        private string m_ShipLine4;
        private string m_ShipLine5;
        private string m_ShipCity;
        private string m_ShipCountry;
        private string m_ShipCountrySubDivisionCode;
        private string m_ShipPostalCode;
        private string m_ShipNote;
        /// <summary>
        /// As in BillAddr, coordinates are stored as unchecked text.
        /// </summary>
        private string m_ShipAddrLat;
        private string m_ShipAddrLong;
        /// <summary>
        /// These bill lines belong to the ship address object and are not linked to the bill lines
        /// of any BillAddr instance.
        /// </summary>
        private string m_BillLine1;
        private string m_BillLine2;

        public string ShipLine1
        {
            get { return m_ShipLine1; }
            set { m_ShipLine1 = value; }
        }

        public string ShipLine2
        {
            get { return m_ShipLine2; }
            set { m_ShipLine2 = value; }
        }

        public string ShipLine3
        {
            get { return m_ShipLine3; }
            set { m_ShipLine3 = value; }
        }

        public string ShipLine4
        {
            get { return m_ShipLine4; }
            set { m_ShipLine4 = value; }
        }

        public string ShipLine5
        {
            get { return m_ShipLine5; }
            set { m_ShipLine5 = value; }
        }

        public string ShipCity
        {
            get { return m_ShipCity; }
            set { m_ShipCity = value; }
        }

        public string ShipCountry
        {
            get { return m_ShipCountry; }
            set { m_ShipCountry = value; }
        }

        public string ShipCountrySubDivisionCode
        {
            get { return m_ShipCountrySubDivisionCode; }
            set { m_ShipCountrySubDivisionCode = value; }
        }

        public string ShipPostalCode
        {
            get { return m_ShipPostalCode; }
            set { m_ShipPostalCode = value; }
        }

        public string ShipNote
        {
            get { return m_ShipNote; }
            set { m_ShipNote = value; }
        }

        public string ShipAddrLat
        {
            get { return m_ShipAddrLat; }
            set { m_ShipAddrLat = value; }
        }

        public string ShipAddrLong
        {
            get { return m_ShipAddrLong; }
            set { m_ShipAddrLong = value; }
        }

        public string BillLine1
        {
            get { return m_BillLine1; }
            set { m_BillLine1 = value; }
        }

        public string BillLine2
        {
            get { return m_BillLine2; }
            set { m_BillLine2 = value; }
        }
    }

    /// <summary>
    /// A sales term, by name.
    /// </summary>
    public class SalesTermRef
    {
        /// <summary>
        /// A sales term is named by text alone; nothing here holds its due days or discount.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A payment method, by name.
    /// </summary>
    public class PaymentMethodRef
    {
        /// <summary>
        /// Holds one payment method name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A vendor, by name.
    /// </summary>
    public class VendorRef
    {
        /// <summary>
        /// A vendor is named but carries no id; matching the name to a vendor is left to the
        /// caller.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A department (location), by name.
    /// </summary>
    public class DepartmentRef
    {
        /// <summary>
        /// Holds one department name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A class, by name.
    /// </summary>
    public class ClassRef
    {
        /// <summary>
        /// Holds one class name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A transaction a line is applied to.
    /// </summary>
    public class Linkedtxn
    {
        /// <summary>
        /// A linked transaction is named by an ID and a Type, both strings, with Applytobillref as
        /// a third free-text field beside them; none of the three is required.
        /// </summary>
        private string m_ID;
        private string m_Type;
        private string m_Applytobillref;

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Applytobillref
        {
            get { return m_Applytobillref; }
            set { m_Applytobillref = value; }
        }
    }

    /// <summary>
    /// A line of a QuickBooks Online transaction.
    /// </summary>
    public class Line
    {
        /// <summary>
        /// Amount and description are strings, so an amount such as "125.50" is kept as text and
        /// only parsed by whoever reads it.
        /// </summary>
        private string m_LineAmount;
        private string m_LineDescription;
        /// <summary>
        /// Each detail list is created empty for every new Line, so a caller can call Add on it at
        /// once without a null check.
        /// </summary>
        private Collection<OnlineEntities.Linkedtxn> m_LinkedTxn = new Collection<OnlineEntities.Linkedtxn>();
        private Collection<OnlineEntities.DiscountLineDetail> m_DiscountLineDetail = new Collection<OnlineEntities.DiscountLineDetail>();
        private Collection<OnlineEntities.ItemBasedExpenseLineDetail> m_ItemBasedExpenseLineDetail = new Collection<OnlineEntities.ItemBasedExpenseLineDetail>();
        private Collection<OnlineEntities.AccountBasedExpenseLineDetail> m_AccountBasedExpenseLineDetail = new Collection<OnlineEntities.AccountBasedExpenseLineDetail>();
        private Collection<OnlineEntities.SalesItemLineDetail> m_SalesItemLineDetail = new Collection<OnlineEntities.SalesItemLineDetail>();
        private Collection<OnlineEntities.CustomField> m_LineCustomField = new Collection<OnlineEntities.CustomField>();
        /// <summary>
        /// LineDetailType is set on its own, and nothing here keeps it in step with which detail
        /// collection holds items; several collections may hold items at the same time.
        /// </summary>
        private string m_LineDetailType;
        private Collection<OnlineEntities.JournalEntryLineDetail> m_JournalEntryLineDetail = new Collection<OnlineEntities.JournalEntryLineDetail>();
        private Collection<OnlineEntities.DepositLineDetails> m_DepositLineDetail = new Collection<OnlineEntities.DepositLineDetails>();

        public string LineAmount
        {
            get { return m_LineAmount; }
            set { m_LineAmount = value; }
        }

        public string LineDescription
        {
            get { return m_LineDescription; }
            set { m_LineDescription = value; }
        }

        /// <summary>
        /// The setter replaces the whole collection object, so a list a caller kept from an earlier
        /// get is no longer the one this Line holds; assigning null makes later gets return null.
        /// </summary>
        public Collection<OnlineEntities.Linkedtxn> LinkedTxn
        {
            get { return m_LinkedTxn; }
            set { m_LinkedTxn = value; }
        }

        /// <summary>
        /// Discount details start as an empty collection, and the same replace-on-set behaviour
        /// applies as for LinkedTxn.
        /// </summary>
        public Collection<OnlineEntities.DiscountLineDetail> DiscountLineDetail
        {
            get { return m_DiscountLineDetail; }
            set { m_DiscountLineDetail = value; }
        }

        public Collection<OnlineEntities.ItemBasedExpenseLineDetail> ItemBasedExpenseLineDetail
        {
            get { return m_ItemBasedExpenseLineDetail; }
            set { m_ItemBasedExpenseLineDetail = value; }
        }

        public Collection<OnlineEntities.AccountBasedExpenseLineDetail> AccountBasedExpenseLineDetail
        {
            get { return m_AccountBasedExpenseLineDetail; }
            set { m_AccountBasedExpenseLineDetail = value; }
        }

        public Collection<OnlineEntities.SalesItemLineDetail> SalesItemLineDetail
        {
            get { return m_SalesItemLineDetail; }
            set { m_SalesItemLineDetail = value; }
        }

        /// <summary>
        /// Custom fields for a line sit in their own collection, separate from any
        /// transaction-level custom fields a caller keeps elsewhere.
        /// </summary>
        public Collection<OnlineEntities.CustomField> LineCustomField
        {
            get { return m_LineCustomField; }
            set { m_LineCustomField = value; }
        }

        public string LineDetailType
        {
            get { return m_LineDetailType; }
            set { m_LineDetailType = value; }
        }

        /// <summary>
        /// Journal details are held here too, so one Line type serves sales, expense, journal and
        /// deposit lines alike, told apart only by what the caller fills.
        /// </summary>
        public Collection<OnlineEntities.JournalEntryLineDetail> JournalEntryLineDetail
        {
            get { return m_JournalEntryLineDetail; }
            set { m_JournalEntryLineDetail = value; }
        }

        /// <summary>
        /// Deposit details use the DepositLineDetails class, whose name ends in an s, unlike the
        /// other detail classes.
        /// </summary>
        public Collection<OnlineEntities.DepositLineDetails> DepositLineDetail
        {
            get { return m_DepositLineDetail; }
            set { m_DepositLineDetail = value; }
        }
    }

    /// <summary>
    /// A bank account, by name.
    /// </summary>
    public class BankAccountRef
    {
        /// <summary>
        /// A bank account is named by text alone, with no id or number.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A credit card account, by name.
    /// </summary>
    public class CCAccountRef
    {
        /// <summary>
        /// Holds one credit card account name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// How a bill payment by check is made.
    /// </summary>
    public class CheckPayment
    {
        /// <summary>
        /// The print status is free text; nothing here limits it to a fixed set of values.
        /// </summary>
        private string m_Printstatus;
        /// <summary>
        /// The bank account is kept in a collection, so a check payment can hold zero, one or
        /// several bank account refs and none is marked as the one in use.
        /// </summary>
        private Collection<OnlineEntities.BankAccountRef> m_BankAccountRef = new Collection<OnlineEntities.BankAccountRef>();

        public string Printstatus
        {
            get { return m_Printstatus; }
            set { m_Printstatus = value; }
        }

        public Collection<OnlineEntities.BankAccountRef> BankAccountRef
        {
            get { return m_BankAccountRef; }
            set { m_BankAccountRef = value; }
        }
    }

    /// <summary>
    /// How a bill payment by credit card is made.
    /// </summary>
    public class CreditCardPayment
    {
        /// <summary>
        /// Like CheckPayment, the account sits in a collection that starts empty, so a caller adds
        /// the account ref rather than assigning a single value.
        /// </summary>
        private Collection<OnlineEntities.CCAccountRef> m_CCAccountRef = new Collection<OnlineEntities.CCAccountRef>();

        public Collection<OnlineEntities.CCAccountRef> CCAccountRef
        {
            get { return m_CCAccountRef; }
            set { m_CCAccountRef = value; }
        }
    }

    /// <summary>
    /// One amount of a budget.
    /// </summary>
    public class BudgetDetails
    {
        /// <summary>
        /// These four references use the SDK type Intuit.Ipp.Data.ReferenceType directly instead of
        /// the local name-only classes, and they start null rather than as empty collections.
        /// </summary>
        private Intuit.Ipp.Data.ReferenceType m_ClassRef;
        private Intuit.Ipp.Data.ReferenceType m_DepartmentRef;
        private Intuit.Ipp.Data.ReferenceType m_AccountRef;
        private Intuit.Ipp.Data.ReferenceType m_CustomerRef;
        /// <summary>
        /// Amount and date are strings, so a budget amount such as "1500.00" and its date are kept
        /// as typed, and format and culture are decided by the reader.
        /// </summary>
        private string m_Amount;
        private string m_BudgetDate;

        public Intuit.Ipp.Data.ReferenceType ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Intuit.Ipp.Data.ReferenceType DepartmentRef
        {
            get { return m_DepartmentRef; }
            set { m_DepartmentRef = value; }
        }

        public Intuit.Ipp.Data.ReferenceType AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }

        public Intuit.Ipp.Data.ReferenceType CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public string BudgetDate
        {
            get { return m_BudgetDate; }
            set { m_BudgetDate = value; }
        }
    }

    /// <summary>
    /// A discount account, by name.
    /// </summary>
    public class DiscountAccountRef
    {
        /// <summary>
        /// Holds the name of the account a discount posts to.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The discount of a line.
    /// </summary>
    public class DiscountLineDetail
    {
        /// <summary>
        /// PercentBased is a string, not a bool, so "true", "True" or "yes" are all stored as
        /// different text; nothing ties it to which of LineDiscountAmount or DiscountPercent is
        /// filled.
        /// </summary>
        private string m_PercentBased;
        private string m_LineDiscountAmount;
        private string m_DiscountPercent;
        /// <summary>
        /// A discount can list several account refs, since the collection has no limit on its size.
        /// </summary>
        private Collection<OnlineEntities.DiscountAccountRef> m_DiscountAccountRef = new Collection<OnlineEntities.DiscountAccountRef>();

        public string PercentBased
        {
            get { return m_PercentBased; }
            set { m_PercentBased = value; }
        }

        public string LineDiscountAmount
        {
            get { return m_LineDiscountAmount; }
            set { m_LineDiscountAmount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public Collection<OnlineEntities.DiscountAccountRef> DiscountAccountRef
        {
            get { return m_DiscountAccountRef; }
            set { m_DiscountAccountRef = value; }
        }
    }

    /// <summary>
    /// The tax code of a whole transaction, by name.
    /// </summary>
    public class TxnTaxCodeRef
    {
        /// <summary>
        /// The transaction-wide tax code is a separate class from TaxCodeRef, with a name only and
        /// no Value.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// An account, by name or number.
    /// </summary>
    public class AccountRef
    {
        /// <summary>
        /// Name, AcctNum and Value are three independent ways to name an account; the class
        /// requires none of them and does not choose between them.
        /// </summary>
        private string m_Name;
        private string m_AcctNum;
        private string m_Value;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string AcctNum
        {
            get { return m_AcctNum; }
            set { m_AcctNum = value; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    /// <summary>
    /// An item, by name or SKU.
    /// </summary>
    public class ItemRef
    {
        /// <summary>
        /// Name and SKU are independent, so an item may be given by either, both or neither, and
        /// nothing checks that they agree.
        /// </summary>
        private string m_Name;
        private string m_SKU;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string SKU
        {
            get { return m_SKU; }
            set { m_SKU = value; }
        }
    }

    /// <summary>
    /// The account of an expense line.
    /// </summary>
    public class AccountBasedExpenseLineDetail
    {
        /// <summary>
        /// The amount and billable status are text; the account, customer, class and tax code each
        /// sit in their own collection, all empty at first.
        /// </summary>
        private string m_AccountAmount;
        private string m_BillableStatus;
        private string m_Description;
        private Collection<OnlineEntities.TaxCodeRef> m_TaxCodeRef = new Collection<OnlineEntities.TaxCodeRef>();
        /// <summary>
        /// This member begins with a lower-case letter, unlike its siblings, and C# names are case
        /// sensitive, so code that reaches it must write customerRef exactly.
        /// </summary>
        private Collection<OnlineEntities.CustomerRef> m_customerRef = new Collection<OnlineEntities.CustomerRef>();
        private Collection<OnlineEntities.ClassRef> m_ClassRef = new Collection<OnlineEntities.ClassRef>();
        private Collection<OnlineEntities.AccountRef> m_AccountRef = new Collection<OnlineEntities.AccountRef>();

        public string AccountAmount
        {
            get { return m_AccountAmount; }
            set { m_AccountAmount = value; }
        }

        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public Collection<OnlineEntities.TaxCodeRef> TaxCodeRef
        {
            get { return m_TaxCodeRef; }
            set { m_TaxCodeRef = value; }
        }

        public Collection<OnlineEntities.CustomerRef> customerRef
        {
            get { return m_customerRef; }
            set { m_customerRef = value; }
        }

        public Collection<OnlineEntities.ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Collection<OnlineEntities.AccountRef> AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }
    }

    /// <summary>
    /// The item of an expense line.
    /// </summary>
    public class ItemBasedExpenseLineDetail
    {
        /// <summary>
        /// Qty and LineQty are two separate strings with no rule tying them, and UnitPrice is text
        /// too, so a total such as 3 times "2.50" must be worked out by the reader after parsing.
        /// </summary>
        private string m_Qty;
        private string m_LineQty;
        private string m_UnitPrice;
        private string m_BillableStatus;
        /// <summary>
        /// Tax code, item, class and customer each get their own empty collection for every new
        /// detail.
        /// </summary>
        private Collection<OnlineEntities.TaxCodeRef> m_TaxCodeRef = new Collection<OnlineEntities.TaxCodeRef>();
        private Collection<OnlineEntities.ItemRef> m_ItemRef = new Collection<OnlineEntities.ItemRef>();
        private Collection<OnlineEntities.ClassRef> m_ClassRef = new Collection<OnlineEntities.ClassRef>();
        private Collection<OnlineEntities.CustomerRef> m_CustomerRef = new Collection<OnlineEntities.CustomerRef>();

        public string Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string LineQty
        {
            get { return m_LineQty; }
            set { m_LineQty = value; }
        }

        public string UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; }
        }

        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }

        public Collection<OnlineEntities.TaxCodeRef> TaxCodeRef
        {
            get { return m_TaxCodeRef; }
            set { m_TaxCodeRef = value; }
        }

        public Collection<OnlineEntities.ItemRef> ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }

        public Collection<OnlineEntities.ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Collection<OnlineEntities.CustomerRef> CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }
    }

    /// <summary>
    /// A tax rate, by name.
    /// </summary>
    public class TaxRateRef
    {
        /// <summary>
        /// Holds one tax rate name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The tax rate of a tax line.
    /// </summary>
    public class TaxLineDetail
    {
        /// <summary>
        /// PercentBased, TaxPercent and NetAmountTaxable are all strings, so a rate such as "8.25"
        /// is not checked or used to work out any amount here.
        /// </summary>
        private string m_PercentBased;
        private string m_TaxPercent;
        private string m_NetAmountTaxable;
        private Collection<OnlineEntities.TaxRateRef> m_TaxRateRef = new Collection<OnlineEntities.TaxRateRef>();

        public string PercentBased
        {
            get { return m_PercentBased; }
            set { m_PercentBased = value; }
        }

        public string TaxPercent
        {
            get { return m_TaxPercent; }
            set { m_TaxPercent = value; }
        }

        public string NetAmountTaxable
        {
            get { return m_NetAmountTaxable; }
            set { m_NetAmountTaxable = value; }
        }

        public Collection<OnlineEntities.TaxRateRef> TaxRateRef
        {
            get { return m_TaxRateRef; }
            set { m_TaxRateRef = value; }
        }
    }

    /// <summary>
    /// A tax line of a transaction.
    /// </summary>
    public class TaxLine
    {
        /// <summary>
        /// A tax line pairs an amount string with a collection of rate details; nothing here checks
        /// that the amount matches the rate applied to the taxable base.
        /// </summary>
        private string m_Amount;
        private Collection<OnlineEntities.TaxLineDetail> m_TaxLineDetail = new Collection<OnlineEntities.TaxLineDetail>();

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public Collection<OnlineEntities.TaxLineDetail> TaxLineDetail
        {
            get { return m_TaxLineDetail; }
            set { m_TaxLineDetail = value; }
        }
    }

    /// <summary>
    /// The tax of a whole transaction.
    /// </summary>
    public class TxnTaxDetail
    {
        /// <summary>
        /// TotalTax and TaxAmount are separate strings, and nothing here sums the TaxLine amounts
        /// into either one, so a caller who changes a line amount must update the total as well.
        /// </summary>
        private Collection<OnlineEntities.TxnTaxCodeRef> m_TxnTaxCodeRef = new Collection<OnlineEntities.TxnTaxCodeRef>();
        private string m_TotalTax;
        private Collection<OnlineEntities.TaxLine> m_TaxLine = new Collection<OnlineEntities.TaxLine>();
        /// <summary>
        /// TaxApplicableOn is free text beside the totals, with no fixed set of allowed values in
        /// this class.
        /// </summary>
        private string m_TaxApplicableOn;
        private string m_TaxAmount;

        public Collection<OnlineEntities.TxnTaxCodeRef> TxnTaxCodeRef
        {
            get { return m_TxnTaxCodeRef; }
            set { m_TxnTaxCodeRef = value; }
        }

        public string TotalTax
        {
            get { return m_TotalTax; }
            set { m_TotalTax = value; }
        }

        public Collection<OnlineEntities.TaxLine> TaxLine
        {
            get { return m_TaxLine; }
            set { m_TaxLine = value; }
        }

        public string TaxApplicableOn
        {
            get { return m_TaxApplicableOn; }
            set { m_TaxApplicableOn = value; }
        }

        public string TaxAmount
        {
            get { return m_TaxAmount; }
            set { m_TaxAmount = value; }
        }
    }

    /// <summary>
    /// A custom field of a transaction.
    /// </summary>
    public class CustomField
    {
        /// <summary>
        /// A custom field is a name and value pair; a collection of them may hold the same name
        /// twice, since Collection of T does not reject duplicates.
        /// </summary>
        private string m_Name;
        private string m_Value;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    /// <summary>
    /// A shipping method, by name.
    /// </summary>
    public class ShipMethodRef
    {
        /// <summary>
        /// Holds one shipping method name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The account money is paid from or into, by name.
    /// </summary>
    public class DepositToAccountRef
    {
        /// <summary>
        /// Holds the name of the account that receives or pays out the money.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The item of a sales line.
    /// </summary>
    public class SalesItemLineDetail
    {
        /// <summary>
        /// LineQty and Qty, and LineUnitPrice and UnitPrice, are pairs of independent strings;
        /// setting one of a pair leaves the other null.
        /// </summary>
        private string m_LineQty;
        private string m_LineUnitPrice;
        /// <summary>
        /// The service date is text, so its format is whatever the caller supplies.
        /// </summary>
        private string m_ServiceDate;
        private string m_Qty;
        private string m_UnitPrice;
        /// <summary>
        /// Item, tax code and class refs each start as an empty collection for every new detail.
        /// </summary>
        private Collection<OnlineEntities.ItemRef> m_ItemRef = new Collection<OnlineEntities.ItemRef>();
        private Collection<OnlineEntities.TaxCodeRef> m_TaxCodeRef = new Collection<OnlineEntities.TaxCodeRef>();
        private Collection<OnlineEntities.ClassRef> m_ClassRef = new Collection<OnlineEntities.ClassRef>();

        public string LineQty
        {
            get { return m_LineQty; }
            set { m_LineQty = value; }
        }

        public string LineUnitPrice
        {
            get { return m_LineUnitPrice; }
            set { m_LineUnitPrice = value; }
        }

        public string ServiceDate
        {
            get { return m_ServiceDate; }
            set { m_ServiceDate = value; }
        }

        public string Qty
        {
            get { return m_Qty; }
            set { m_Qty = value; }
        }

        public string UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; }
        }

        public Collection<OnlineEntities.ItemRef> ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }

        public Collection<OnlineEntities.TaxCodeRef> TaxCodeRef
        {
            get { return m_TaxCodeRef; }
            set { m_TaxCodeRef = value; }
        }

        public Collection<OnlineEntities.ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }
    }

    /// <summary>
    /// When a recurring transaction repeats.
    /// </summary>
    public class ScheduleInfo
    {
        /// <summary>
        /// Every part of the schedule is a string, so an interval count such as "2" with an
        /// IntervalType of text is kept as given and no date is worked out from them here.
        /// </summary>
        private string m_NumInterval;
        private string m_NextDate;
        private string m_StartDate;
        private string m_DayOfMonth;
        private string m_PreviousDate;
        private string m_IntervalType;
        /// <summary>
        /// The member name MaxOccuranmace must be written exactly so by any code that reads or sets
        /// it, as C# matches names letter by letter.
        /// </summary>
        private string m_MaxOccuranmace;
        private string m_MonthOfYear;
        private string m_DayOfWeek;
        private string m_WeekOfMonth;
        /// <summary>
        /// DaysBefore and RemindDays are two more unchecked strings; nothing here ties them to
        /// StartDate or NextDate.
        /// </summary>
        private string m_DaysBefore;
        private string m_RemindDays;
        /// <summary>
        /// EndDate is free text with no check that it falls after StartDate.
        /// </summary>
        private string m_EndDate;

        public string NumInterval
        {
            get { return m_NumInterval; }
            set { m_NumInterval = value; }
        }

        public string NextDate
        {
            get { return m_NextDate; }
            set { m_NextDate = value; }
        }

        public string StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        public string DayOfMonth
        {
            get { return m_DayOfMonth; }
            set { m_DayOfMonth = value; }
        }

        public string PreviousDate
        {
            get { return m_PreviousDate; }
            set { m_PreviousDate = value; }
        }

        public string IntervalType
        {
            get { return m_IntervalType; }
            set { m_IntervalType = value; }
        }

        public string MaxOccuranmace
        {
            get { return m_MaxOccuranmace; }
            set { m_MaxOccuranmace = value; }
        }

        public string MonthOfYear
        {
            get { return m_MonthOfYear; }
            set { m_MonthOfYear = value; }
        }

        public string DayOfWeek
        {
            get { return m_DayOfWeek; }
            set { m_DayOfWeek = value; }
        }

        public string WeekOfMonth
        {
            get { return m_WeekOfMonth; }
            set { m_WeekOfMonth = value; }
        }

        public string DaysBefore
        {
            get { return m_DaysBefore; }
            set { m_DaysBefore = value; }
        }

        public string RemindDays
        {
            get { return m_RemindDays; }
            set { m_RemindDays = value; }
        }

        public string EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
    }

    /// <summary>
    /// The recurrence of a transaction.
    /// </summary>
    public class RecurringInfo
    {
        /// <summary>
        /// The name, recurrence type and active flag are strings, so Active holds text such as
        /// "true" rather than a bool.
        /// </summary>
        private string m_RecurringName;
        private string m_RecurType;
        private string m_Active;
        /// <summary>
        /// Unlike the collection fields elsewhere, the schedule starts null, so reading
        /// ScheduleInfo before one is assigned returns null.
        /// </summary>
        private ScheduleInfo m_ScheduleInfo;

        public string RecurringName
        {
            get { return m_RecurringName; }
            set { m_RecurringName = value; }
        }

        public string RecurType
        {
            get { return m_RecurType; }
            set { m_RecurType = value; }
        }

        public string Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        /// <summary>
        /// A caller must assign a ScheduleInfo before setting its members through this property,
        /// since reaching a member through a null reference throws a NullReferenceException.
        /// </summary>
        public ScheduleInfo ScheduleInfo
        {
            get { return m_ScheduleInfo; }
            set { m_ScheduleInfo = value; }
        }
    }

    /// <summary>
    /// The name a journal line is for.
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// Name, Type and Value are independent strings; nothing here checks that Type names a
        /// customer, vendor or other kind of entity.
        /// </summary>
        private string m_Name;
        private string m_Type;
        private string m_Value;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }

    /// <summary>
    /// The account of a journal line.
    /// </summary>
    public class JournalEntryLineDetail
    {
        /// <summary>
        /// PostingType and TotalAmount are strings, so nothing here limits the posting type to a
        /// debit or credit word or checks that a set of lines balances.
        /// </summary>
        private string m_BillableStatus;
        private string m_PostingType;
        private string m_TotalAmount;
        private Collection<OnlineEntities.AccountRef> m_AccountRef = new Collection<OnlineEntities.AccountRef>();
        /// <summary>
        /// The entity list holds Entity objects, each with its own name, type and value.
        /// </summary>
        private Collection<OnlineEntities.Entity> m_Entity = new Collection<OnlineEntities.Entity>();
        private Collection<OnlineEntities.TaxCodeRef> m_TaxCodeRef = new Collection<OnlineEntities.TaxCodeRef>();
        private Collection<OnlineEntities.ClassRef> m_ClassRef = new Collection<OnlineEntities.ClassRef>();
        /// <summary>
        /// Department refs appear in this detail and in no other detail class in this namespace.
        /// </summary>
        private Collection<OnlineEntities.DepartmentRef> m_DepartmentRef = new Collection<OnlineEntities.DepartmentRef>();
        /// <summary>
        /// A journal line can carry its own collection of transaction tax details, empty until the
        /// caller adds one.
        /// </summary>
        private Collection<OnlineEntities.TxnTaxDetail> m_TxnTaxDetail = new Collection<OnlineEntities.TxnTaxDetail>();

        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }

        public string PostingType
        {
            get { return m_PostingType; }
            set { m_PostingType = value; }
        }

        public string TotalAmount
        {
            get { return m_TotalAmount; }
            set { m_TotalAmount = value; }
        }

        public Collection<OnlineEntities.AccountRef> AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }

        public Collection<OnlineEntities.Entity> Entity
        {
            get { return m_Entity; }
            set { m_Entity = value; }
        }

        public Collection<OnlineEntities.TaxCodeRef> TaxCodeRef
        {
            get { return m_TaxCodeRef; }
            set { m_TaxCodeRef = value; }
        }

        public Collection<OnlineEntities.ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Collection<OnlineEntities.DepartmentRef> DepartmentRef
        {
            get { return m_DepartmentRef; }
            set { m_DepartmentRef = value; }
        }

        public Collection<OnlineEntities.TxnTaxDetail> TxnTaxDetail
        {
            get { return m_TxnTaxDetail; }
            set { m_TxnTaxDetail = value; }
        }
    }

    /// <summary>
    /// An income account, by name.
    /// </summary>
    public class IncomeAccountRef
    {
        /// <summary>
        /// Holds one income account name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// An expense account, by name.
    /// </summary>
    public class ExpenseAccountRef
    {
        /// <summary>
        /// Holds one expense account name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// An asset account, by name.
    /// </summary>
    public class AssetAccountRef
    {
        /// <summary>
        /// Holds one asset account name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A preferred vendor, by name.
    /// </summary>
    public class PrefVendorRef
    {
        /// <summary>
        /// Holds one preferred vendor name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A sales tax code, by name.
    /// </summary>
    public class SalesTaxCodeRef
    {
        /// <summary>
        /// Holds one sales tax code name; it is a separate class from TaxCodeRef and has no Value.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A purchase tax code, by name.
    /// </summary>
    public class PurchaseTaxCodeRef
    {
        /// <summary>
        /// Holds one purchase tax code name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// A tax classification, by name.
    /// </summary>
    public class TaxClassificationRef
    {
        /// <summary>
        /// Holds one tax classification name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    /// <summary>
    /// The address goods are shipped from.
    /// </summary>
    public class ShipFromAddr
    {
        /// <summary>
        /// The ship-from address has the same twelve ship fields as ShipAddr but no bill lines.
        /// </summary>
        private string m_ShipLine1;
        private string m_ShipLine2;
        private string m_ShipLine3;
        private string m_ShipLine4;
        private string m_ShipLine5;
        private string m_ShipCity;
        private string m_ShipCountry;
        private string m_ShipCountrySubDivisionCode;
        private string m_ShipPostalCode;
        private string m_ShipNote;
        /// <summary>
        /// Coordinates are kept as text here as in the other address classes.
        /// </summary>
        private string m_ShipAddrLat;
        private string m_ShipAddrLong;

        public string ShipLine1
        {
            get { return m_ShipLine1; }
            set { m_ShipLine1 = value; }
        }

        public string ShipLine2
        {
            get { return m_ShipLine2; }
            set { m_ShipLine2 = value; }
        }

        public string ShipLine3
        {
            get { return m_ShipLine3; }
            set { m_ShipLine3 = value; }
        }

        public string ShipLine4
        {
            get { return m_ShipLine4; }
            set { m_ShipLine4 = value; }
        }

        public string ShipLine5
        {
            get { return m_ShipLine5; }
            set { m_ShipLine5 = value; }
        }

        public string ShipCity
        {
            get { return m_ShipCity; }
            set { m_ShipCity = value; }
        }

        public string ShipCountry
        {
            get { return m_ShipCountry; }
            set { m_ShipCountry = value; }
        }

        public string ShipCountrySubDivisionCode
        {
            get { return m_ShipCountrySubDivisionCode; }
            set { m_ShipCountrySubDivisionCode = value; }
        }

        public string ShipPostalCode
        {
            get { return m_ShipPostalCode; }
            set { m_ShipPostalCode = value; }
        }

        public string ShipNote
        {
            get { return m_ShipNote; }
            set { m_ShipNote = value; }
        }

        public string ShipAddrLat
        {
            get { return m_ShipAddrLat; }
            set { m_ShipAddrLat = value; }
        }

        public string ShipAddrLong
        {
            get { return m_ShipAddrLong; }
            set { m_ShipAddrLong = value; }
        }
    }

    /// <summary>
    /// The account and name of a deposit line.
    /// </summary>
    public class DepositLineDetails
    {
        /// <summary>
        /// CheckNum, TxnType and TaxApplicableOn are free-text strings with no check on their
        /// content.
        /// </summary>
        private string m_CheckNum;
        private string m_TxnType;
        private string m_TaxApplicableOn;
        /// <summary>
        /// Here the tax code is one string, unlike the TaxCodeRef collections of the other detail
        /// classes, so it holds a single name or value and cannot list several.
        /// </summary>
        private string m_TaxCodeRef;
        private Collection<OnlineEntities.AccountRef> m_AccountRef = new Collection<OnlineEntities.AccountRef>();
        /// <summary>
        /// The field is called EntityRef but holds Entity objects, each with a name, type and
        /// value.
        /// </summary>
        private Collection<OnlineEntities.Entity> m_EntityRef = new Collection<OnlineEntities.Entity>();
        private Collection<OnlineEntities.ClassRef> m_ClassRef = new Collection<OnlineEntities.ClassRef>();
        /// <summary>
        /// A deposit line may list any number of payment methods, as the collection has no limit on
        /// its size.
        /// </summary>
        private Collection<OnlineEntities.PaymentMethodRef> m_PaymentMethodRef = new Collection<OnlineEntities.PaymentMethodRef>();

        public string CheckNum
        {
            get { return m_CheckNum; }
            set { m_CheckNum = value; }
        }

        public string TxnType
        {
            get { return m_TxnType; }
            set { m_TxnType = value; }
        }

        public string TaxApplicableOn
        {
            get { return m_TaxApplicableOn; }
            set { m_TaxApplicableOn = value; }
        }

        public string TaxCodeRef
        {
            get { return m_TaxCodeRef; }
            set { m_TaxCodeRef = value; }
        }

        public Collection<OnlineEntities.AccountRef> AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }

        public Collection<OnlineEntities.Entity> EntityRef
        {
            get { return m_EntityRef; }
            set { m_EntityRef = value; }
        }

        public Collection<OnlineEntities.ClassRef> ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Collection<OnlineEntities.PaymentMethodRef> PaymentMethodRef
        {
            get { return m_PaymentMethodRef; }
            set { m_PaymentMethodRef = value; }
        }
    }

    /// <summary>
    /// Cash taken back from a deposit.
    /// </summary>
    public class CashBack
    {
        /// <summary>
        /// The cash-back amount and memo are text; the account it comes from sits in a collection
        /// that starts empty.
        /// </summary>
        private string m_Amount;
        private string m_Memo;
        private Collection<OnlineEntities.AccountRef> m_AccountRef = new Collection<OnlineEntities.AccountRef>();

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public Collection<OnlineEntities.AccountRef> AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }
    }

    /// <summary>
    /// An accounts receivable account, by name.
    /// </summary>
    public class ARAccountRef
    {
        /// <summary>
        /// Holds one accounts receivable account name, null until set.
        /// </summary>
        private string m_Name;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
}
