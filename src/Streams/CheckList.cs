/*
 * Holds one check transaction as a flat, in-memory record with no logic of its own: header values,
 * then per-line data for expense lines, item lines, item-group lines and the lines inside those
 * groups. Every property is a plain get/set over a field inherited from BaseCheckList, so other
 * code fills the object and later reads it back through these names. Each repeated detail is its
 * own list, indexed by position, rather than a list of line objects. Only the two DataExt lists at
 * the end are declared and started here; everything else lives in the base class.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// None of the properties validates, converts or copies anything. A value read back is exactly
    /// what was last set, or whatever the base class holds if it was never set.
    /// </summary>
    public class CheckList : BaseCheckList
    {
        // Check
        public string TxnID
        {
            get
            {
                // TxnID is the check's own id. Line-level ids are kept separately in ExpTxnLineID,
                // ItemTxnLineID, GroupTxnLineID and GroupLineTxnLineID.
                return this.m_TxnId;
            }
            set
            {
                this.m_TxnId = value;
            }
        }

        public string AccountFullName
        {
            get
            {
                // The property is AccountFullName, but its backing field is m_AccountRefFullName,
                // so a search for the property name will not find the field.
                return this.m_AccountRefFullName;
            }
            set
            {
                this.m_AccountRefFullName = value;
            }
        }

        public string PayeeEntityFullName
        {
            get
            {
                return this.m_PayeeEntityFullName;
            }
            set
            {
                this.m_PayeeEntityFullName = value;
            }
        }

        public string RefNumber
        {
            get
            {
                return this.m_RefNumber;
            }
            set
            {
                this.m_RefNumber = value;
            }
        }

        public string TxnDate
        {
            get
            {
                // The date is kept as a string and never parsed here, so its format is whatever
                // the caller supplied.
                return this.m_TxnDate;
            }
            set
            {
                this.m_TxnDate = value;
            }
        }

        public decimal? Amount
        {
            get
            {
                // Nullable, so null ("no amount given") stays distinct from an actual 0.
                return this.m_Amount;
            }
            set
            {
                this.m_Amount = value;
            }
        }


        public string CurrencyFullName
        {
            get
            {
                return this.m_CurrencyFullName;
            }
            set
            {
                this.m_CurrencyFullName = value;
            }
        }
        public decimal? ExchangeRate
        {
            get
            {
                // ExchangeRate and AmountInHomeCurrency are set independently of Amount. For
                // example, Amount 100 with ExchangeRate 1.25 does not fill in 125 here; the caller
                // must set AmountInHomeCurrency itself.
                return this.m_ExchangeRate;
            }
            set
            {
                this.m_ExchangeRate = value;
            }
        }

        public decimal? AmountInHomeCurrency
        {
            get
            {
                return this.m_AmountInHomeCurrency;
            }
            set
            {
                this.m_AmountInHomeCurrency = value;
            }
        }
        public string Memo
        {
            get
            {
                return this.m_Memo;
            }
            set
            {
                this.m_Memo = value;
            }
        }
        public string Address1
        {
            get
            {
                // Address1 to Address5 are five separate string slots, not a list, so an address
                // can have at most five lines here.
                return this.m_Address1;
            }
            set
            {
                this.m_Address1 = value;
            }
        }
        public string Address2
        {
            get
            {
                return this.m_Address2;
            }
            set
            {
                this.m_Address2 = value;
            }
        }
        public string Address3
        {
            get
            {
                return this.m_Address3;
            }
            set
            {
                this.m_Address3 = value;
            }
        }
        public string Address4
        {
            get
            {
                return this.m_Address4;
            }
            set
            {
                this.m_Address4 = value;
            }
        }
        public string Address5
        {
            get
            {
                return this.m_Address5;
            }
            set
            {
                this.m_Address5 = value;
            }
        }
        public string IsToBePrinted
        {
            get
            {
                // Kept as a string rather than a bool, so whatever text the source provided is
                // returned unchanged. Callers must interpret it themselves; IsTaxIncluded below
                // works the same way.
                return this.m_IsToBePrinted;
            }
            set
            {
                this.m_IsToBePrinted = value;
            }
        }

        public string IsTaxIncluded
        {
            get
            {
                return this.m_IsTaxIncluded;
            }
            set
            {
                this.m_IsTaxIncluded = value;
            }
        }
        public string LinkedTxnID
        {
            get
            {
                // LinkedTxnID and LinkedRefNumber are single strings, so this object can record
                // only one linked transaction.
                return this.m_LinkedTxnID;
            }
            set
            {
                this.m_LinkedTxnID = value;
            }
        }

        public string LinkedRefNumber
        {
            get
            {
                return this.m_LinkedRefNumber;
            }
            set
            {
                this.m_LinkedRefNumber = value;
            }
        }

        // Check Expense LineRet
        public List<string> ExpTxnLineID
        {
            get
            {
                // The Exp lists each hold one value per expense line, matched by index. Each
                // setter replaces only its own list and keeps the caller's reference rather than a
                // copy, so later changes the caller makes to that list show through here. Nothing
                // keeps the lists the same length.
                return this.m_ExpTxnLineID;
            }
            set
            {
                this.m_ExpTxnLineID = value;
            }
        }

        public List<string> ExpAccountfullName
        {
            get
            {
                // The property name has a lowercase "f" in "fullName", but the backing field is
                // m_ExpAccountFullName.
                return this.m_ExpAccountFullName;
            }
            set
            {
                this.m_ExpAccountFullName = value;
            }
        }

        public List<decimal?> ExpAmount
        {
            get
            {
                // Entries are nullable decimals, so a line with no amount can sit at its index as
                // null without shifting the other lists.
                return this.m_ExpAmount;
            }
            set
            {
                this.m_ExpAmount = value;
            }
        }
        public List<string> ExpMemo
        {
            get
            {
                return this.m_ExpMemo;
            }
            set
            {
                this.m_ExpMemo = value;
            }
        }
        public List<string> ExpCustomerFullName
        {
            get
            {
                return this.m_ExpCustomerFullname;
            }
            set
            {
                this.m_ExpCustomerFullname = value;

            }
        }
        public List<string> ExpClassName
        {
            get
            {
                // ExpClassName is backed by m_ExpClassFullName.
                return this.m_ExpClassFullName;
            }
            set
            {
                this.m_ExpClassFullName = value;

            }
        }
        public List<string> ExpSalesTaxCodefullName
        {
            get
            {
                return this.m_ExpSalesTaxCodeFullName;
            }
            set
            {
                this.m_ExpSalesTaxCodeFullName = value;

            }
        }
        public List<string> ExpBillableStatus
        {
            get
            {
                return this.m_ExpBillableStatus;
            }
            set
            {
                this.m_ExpBillableStatus = value;

            }
        }
        public List<string> ExpSalesRepRefFullName
        {
            get
            {
                return this.m_ExpSalesRepRefFullName;
            }
            set
            {
                this.m_ExpSalesRepRefFullName = value;

            }
        }

        //Check ItemLineRet
        public List<string> ItemTxnLineID
        {
            get
            {
                // ItemTxnLineID is backed by m_TxnLineID, which has no "Item" prefix. Do not
                // confuse it with the header's TxnID or with the Exp and Group line ids.
                return this.m_TxnLineID;
            }
            set
            {
                this.m_TxnLineID = value;
            }
        }
        public List<string> ItemFullName
        {
            get
            {
                return this.m_ItemFullName;
            }
            set
            {
                this.m_ItemFullName = value;
            }
        }
        public List<string> SerialNumber
        {
            get
            {
                return this.m_SerialNumber;
            }
            set
            {
                this.m_SerialNumber = value;
            }
        }
        public List<string> LotNumber
        {
            get
            {
                return this.m_LotNumber;
            }
            set
            {
                this.m_LotNumber = value;
            }
        }
        public List<string> Desc
        {
            get
            {
                return this.m_Desc;
            }
            set
            {
                this.m_Desc = value;
            }
        }
        public List<decimal?> Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                this.m_Quantity = value;
            }
        }
        public List<string> UOM
        {
            get
            {
                return this.m_UOM;
            }
            set
            {
                this.m_UOM = value;
            }
        }
        public List<decimal?> Cost
        {
            get
            {
                // Cost, Quantity and ItemAmount are stored separately, and ItemAmount is never
                // computed here. For example, Quantity 3 and Cost 2.50 yield an ItemAmount of 7.50
                // only if the caller sets that value.
                return this.m_Cost;
            }
            set
            {
                this.m_Cost = value;
            }
        }
        public List<decimal?> ItemAmount
        {
            get
            {
                return this.m_ItemAmount;
            }
            set
            {
                this.m_ItemAmount = value;
            }
        }
        public List<string> ItemCustomerFullName
        {
            get
            {
                return this.m_ItemCustomerFullName;
            }
            set
            {
                this.m_ItemCustomerFullName = value;
            }
        }
        public List<string> ItemClassFullName
        {
            get
            {
                // ItemClassFullName is backed by m_ItemClassName.
                return this.m_ItemClassName;
            }
            set
            {
                this.m_ItemClassName = value;
            }
        }
        public List<string> ItemSalesTaxCodeFullName
        {
            get
            {
                return this.m_ItemSalesTaxCodeFullName;
            }
            set
            {
                this.m_ItemSalesTaxCodeFullName = value;
            }
        }
        public List<string> ItemBillableStatus
        {
            get
            {
                return this.m_ItemBillableStatus;
            }
            set
            {
                this.m_ItemBillableStatus = value;
            }
        }
        public List<string> ItemSalesRepRefFullName
        {
            get
            {
                return this.m_ItemSalesRepRefFullName;
            }
            set
            {
                this.m_ItemSalesRepRefFullName = value;
            }
        }

        //Check ItemGroupLineRet
        public List<string> GroupTxnLineID
        {
            // Group rows and their member lines are kept in separate flat lists. GroupLineCount
            // says how many of the group lines, in order, belong to each group.
            get
            {
                return this.m_GroupTxnLineId;
            }
            set
            {
                this.m_GroupTxnLineId = value;
            }
        }
        public List<int> GroupLineCount
        {
            get
            {
                // Going by the comment on GroupTxnLineID, counts of [2, 1] with three GroupLine
                // entries assign entries 0 and 1 to the first group and entry 2 to the second.
                // Nothing here checks that the counts add up to the length of the GroupLine lists
                // or match the number of groups.
                return this.m_GroupLineCount;
            }
            set
            {
                this.m_GroupLineCount = value;
            }
        }
        public List<string> ItemGroupFullName
        {
            get
            {
                // ItemGroupFullName is backed by m_ItemgroupFullName, with a lowercase "g".
                return this.m_ItemgroupFullName;
            }
            set
            {
                this.m_ItemgroupFullName = value;
            }
        }

        //Check ItemGroupRet/Group Line ret
        public List<string> GroupLineTxnLineID
        {
            get
            {
                // The GroupLine lists repeat the item-line columns (item, description, quantity,
                // UOM, cost, amount and so on) in their own lists. Lines that belong to groups are
                // therefore never mixed into the Item lists, and positions in the two sets do not
                // line up.
                return this.m_GroupLineTxnLineID;
            }
            set
            {
                this.m_GroupLineTxnLineID = value;
            }
        }
        public List<string> GroupLineItemFullName
        {
            get
            {
                return this.m_GroupLineItemFullName;
            }
            set
            {
                this.m_GroupLineItemFullName = value;
            }
        }
        public List<string> GroupLineDesc
        {
            get
            {
                return this.m_GroupLineDesc;
            }
            set
            {
                this.m_GroupLineDesc = value;
            }
        }
        public List<decimal?> GroupLineQuantity
        {
            get
            {
                return this.m_GroupLineQuantity;
            }
            set
            {
                this.m_GroupLineQuantity = value;
            }
        }
        public List<string> GroupLineUOM
        {
            get
            {
                return this.m_GroupLineUOM;
            }
            set
            {
                this.m_GroupLineUOM = value;
            }
        }
        public List<decimal?> GroupLineCost
        {
            get
            {
                return this.m_GroupLineCost;
            }
            set
            {
                this.m_GroupLineCost = value;
            }
        }
        public List<decimal?> GroupLineAmount
        {
            get
            {
                // GroupLineAmount, like ItemAmount, is not derived from GroupLineQuantity and
                // GroupLineCost.
                return this.m_GroupLineAmount;
            }
            set
            {
                this.m_GroupLineAmount = value;
            }
        }
        public List<string> GroupLineCustomerFullName
        {
            get
            {
                return this.m_GroupLineCustomerFullName;
            }
            set
            {
                this.m_GroupLineCustomerFullName = value;
            }
        }
        public List<string> GroupLineClassFullName
        {
            get
            {
                // GroupLineClassFullName is backed by m_GroupLineClassName.
                return this.m_GroupLineClassName;
            }
            set
            {
                this.m_GroupLineClassName = value;
            }
        }
        public List<string> GroupLineSalesTaxCodeFullName
        {
            get
            {
                return this.m_GroupLineSalesTaxCodeFullName;
            }
            set
            {
                this.m_GroupLineSalesTaxCodeFullName = value;
            }
        }
        public List<string> GroupLineBillableStatus
        {
            get
            {
                return this.m_GroupLineBillableStatus;
            }
            set
            {
                this.m_GroupLineBillableStatus = value;
            }
        }
        public List<string> GroupLineSalesRepRefFullName
        {
            get
            {
                return this.m_GroupLineSalesRepRefFullName;
            }
            set
            {
                this.m_GroupLineSalesRepRefFullName = value;
            }
        }



        /// <summary>
        /// Unlike the properties above, these are public fields created here, so each new CheckList
        /// starts with two empty lists rather than depending on the base class. A caller can still
        /// replace either list or set it to null.
        /// </summary>
        public List<string> DataExtName = new List<string>();
        /// <summary>
        /// Names and values sit in two independent lists, so a value is tied to its name only by
        /// sharing the same index. That pairing holds only if callers add to both lists in step.
        /// </summary>
        public List<string> DataExtValue = new List<string>();
    }
}
