/*
 * Converts one item's import values, held as text and name-only reference collections, into an
 * Intuit.Ipp.Data.Item and saves it to QuickBooks Online through the IPP DataService.
 * CreateQBOItem looks the item up by name, then adds it or overwrites the match. UpdateQBOItem
 * writes to an Id and SyncToken the caller supplies, optionally starting from the stored item as a
 * sparse update. Both methods parse text into booleans, decimals, dates and integers and resolve
 * names into references through CommonUtilities lookups. They report through the shared
 * CommonUtilities instance, with getError for failure text and TxnId and SyncToken for the saved
 * item; getError is not cleared on entry, so the returned boolean reflects its value after the
 * call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using OnlineEntities;
using Line = Intuit.Ipp.Data.Line;
using DataProcessingBlocks;
using System.ComponentModel;
using System.Threading.Tasks;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Carries one item's values from whatever fills the properties to the two save methods. Most
    /// values stay as raw text until a save method converts them, so malformed text only surfaces
    /// at save time.
    /// </summary>
    public class ItemClass
    {
        #region Private Members
        private System.String m_Name;
        private System.String m_Description;
        /// <summary>
        /// Flags like this one are stored as text and parsed with Convert.ToBoolean when saving. It
        /// accepts only true or false in any letter case, with optional surrounding white space, so
        /// "Yes" or "1" ends up with the flag not being sent.
        /// </summary>
        private System.String m_Active;
        private System.String m_Taxable;
        private System.String m_FullyQualifiedName;
        private System.String m_SKU;
        private System.String m_SalesTaxIncluded;
        /// <summary>
        /// Numeric text is parsed with Convert.ToDecimal under the current culture, so a decimal
        /// comma or point is read according to the machine's regional settings.
        /// </summary>
        private System.String m_UnitPrice;
        private System.String m_RatePercent;
        /// <summary>
        /// Compared exactly and case-sensitively with the ItemTypeEnum names Group, Inventory,
        /// NonInventory and Service. The value Inventory also enables the quantity, start date and
        /// asset account fields in both save methods.
        /// </summary>
        private System.String m_Type;
        /// <summary>
        /// Reference collections start empty, so the lookup loops in the save methods run zero
        /// times when nothing is added to them.
        /// </summary>
        private Collection<IncomeAccountRef> m_IncomeAccountRef = new Collection<IncomeAccountRef>();
        private System.String m_ReorderPoint;
        private System.String m_PurchaseDesc;
        private Collection<PrefVendorRef> m_PrefVendorRef = new Collection<PrefVendorRef>();
        private System.String m_PurchaseTaxIncluded;
        private System.String m_PurchaseCost;
        private Collection<ExpenseAccountRef> m_ExpenseAccountRef = new Collection<ExpenseAccountRef>();
        private Collection<AssetAccountRef> m_AssetAccountRef = new Collection<AssetAccountRef>();
        private System.String m_TrackQtyOnHand;
        private System.String m_QtyOnHand;
        /// <summary>
        /// Parsed with Convert.ToDateTime under the current culture, and only for items whose Type
        /// is exactly Inventory.
        /// </summary>
        private System.String m_InvStartDate;
        private Collection<SalesTaxCodeRef> m_SalesTaxCodeRef = new Collection<SalesTaxCodeRef>();
        private Collection<PurchaseTaxCodeRef> m_PurchaseTaxCodeRef = new Collection<PurchaseTaxCodeRef>();
        /// <summary>
        /// The save methods read only the count of this collection. The parent's name is derived
        /// from FullyQualifiedName instead of from these entries.
        /// </summary>
        private Collection<ParentRef> m_ParentRef = new Collection<ParentRef>();
        /// <summary>
        /// Parsed with Convert.ToInt32 without a local catch. Null skips it, but an empty string or
        /// any non-integer text throws.
        /// </summary>
        private System.String m_Level;
        /// <summary>
        /// Read only by UpdateQBOItem, where it switches to editing the caller's previously stored
        /// item as a sparse update.
        /// </summary>
        private bool m_isAppend;

        private Collection<TaxClassificationRef> m_TaxClassificationRef = new Collection<TaxClassificationRef>();
        #endregion
        #region Constructors
        /// <summary>
        /// A new instance has every string null and every collection empty, which both save methods
        /// treat as nothing to send for that field.
        /// </summary>
        public ItemClass()
        {
        }
        #endregion
        #region Public Properties
        public System.String Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }
        public System.String Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        }
        public System.String Active
        {
            get { return this.m_Active; }
            set { this.m_Active = value; }
        }
        /// <summary>
        /// Besides being sent as is, this is the source of the parent item's name when ParentRef
        /// has entries, so it must then contain at least one colon.
        /// </summary>
        public System.String FullyQualifiedName
        {
            get { return this.m_FullyQualifiedName; }
            set { this.m_FullyQualifiedName = value; }
        }
        public System.String SKU
        {
            get { return this.m_SKU; }
            set { this.m_SKU = value; }
        }
        public System.String Taxable
        {
            get { return this.m_Taxable; }
            set { this.m_Taxable = value; }
        }
        public System.String SalesTaxIncluded
        {
            get { return this.m_SalesTaxIncluded; }
            set { this.m_SalesTaxIncluded = value; }
        }
        public System.String UnitPrice
        {
            get { return this.m_UnitPrice; }
            set { this.m_UnitPrice = value; }
        }
        public System.String RatePercent
        {
            get { return this.m_RatePercent; }
            set { this.m_RatePercent = value; }
        }
        public System.String Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }
        /// <summary>
        /// The setter accepts any collection, including null, which the foreach loops in the save
        /// methods would then fail to enumerate.
        /// </summary>
        public Collection<IncomeAccountRef> IncomeAccountRef
        {
            get { return this.m_IncomeAccountRef; }
            set { this.m_IncomeAccountRef = value; }
        }
        public System.String ReorderPoint
        {
            get { return this.m_ReorderPoint; }
            set { this.m_ReorderPoint = value; }
        }
        public System.String PurchaseDesc
        {
            get { return this.m_PurchaseDesc; }
            set { this.m_PurchaseDesc = value; }
        }
        public Collection<PrefVendorRef> PrefVendorRef
        {
            get { return this.m_PrefVendorRef; }
            set { this.m_PrefVendorRef = value; }
        }
        public System.String PurchaseTaxIncluded
        {
            get { return this.m_PurchaseTaxIncluded; }
            set { this.m_PurchaseTaxIncluded = value; }
        }
        public System.String PurchaseCost
        {
            get { return this.m_PurchaseCost; }
            set { this.m_PurchaseCost = value; }
        }
        public Collection<ExpenseAccountRef> ExpenseAccountRef
        {
            get { return this.m_ExpenseAccountRef; }
            set { this.m_ExpenseAccountRef = value; }
        }
        public Collection<AssetAccountRef> AssetAccountRef
        {
            get { return this.m_AssetAccountRef; }
            set { this.m_AssetAccountRef = value; }
        }
        public System.String TrackQtyOnHand
        {
            get { return this.m_TrackQtyOnHand; }
            set { this.m_TrackQtyOnHand = value; }
        }
        public System.String QtyOnHand
        {
            get { return this.m_QtyOnHand; }
            set { this.m_QtyOnHand = value; }
        }
        public Collection<SalesTaxCodeRef> SalesTaxCodeRef
        {
            get { return this.m_SalesTaxCodeRef; }
            set { this.m_SalesTaxCodeRef = value; }
        }
        public Collection<PurchaseTaxCodeRef> PurchaseTaxCodeRef
        {
            get { return this.m_PurchaseTaxCodeRef; }
            set { this.m_PurchaseTaxCodeRef = value; }
        }
        /// <summary>
        /// Adding any entry here makes the save methods mark the item as a sub-item.
        /// </summary>
        public Collection<ParentRef> ParentRef
        {
            get { return this.m_ParentRef; }
            set { this.m_ParentRef = value; }
        }
        
        public System.String Level
        {
            get { return this.m_Level; }
            set { this.m_Level = value; }
        }
        public System.String InvStartDate
        {
            get { return this.m_InvStartDate; }
            set { this.m_InvStartDate = value; }
        }
        public Collection<TaxClassificationRef> TaxClassificationRef
        {
            get { return this.m_TaxClassificationRef; }
            set { this.m_TaxClassificationRef = value; }
        }
        /// <summary>
        /// CreateQBOItem ignores this flag; only UpdateQBOItem reads it.
        /// </summary>
        public bool isAppend
        {
            get { return this.m_isAppend; }
            set { this.m_isAppend = value; }
        }
        #endregion
        /// <summary>
        /// Grows or shrinks the array to exactly linecount elements and puts line in the last slot.
        /// For example, an array of 2 lines with linecount 3 becomes 3 long with the new line at
        /// index 2.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            // Array.Resize keeps existing elements up to the new length, truncates any beyond it,
            // and allocates a new array when lines is null.
            Array.Resize(ref lines, linecount);
            // linecount is a count, not an index, so the last slot is linecount - 1. A linecount
            // of 0 makes this index -1 and throws.
            lines[linecount - 1] = line;
            // Array.Resize replaced only this method's copy of the reference, so callers must use
            // the returned array rather than the one they passed in.
            return lines;
        }

        /// <summary>
        /// This method is used to create new Item in the Account. If an Item with the same name
        /// is found, its Id and SyncToken are taken over and that Item is overwritten.
        /// The Item is saved by the Add or Update method of the DataService.
        /// If exception is generated, it will be caught by the method and the error will be stored.
        /// </summary>
        /// <param name="coll">Item values to save.</param>
        public async Task<bool> CreateQBOItem(ItemClass coll)
        {
            // A new service context and DataService are created on every call; nothing is cached
            // between items.
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext(null);
            DataService dataseriveitem = new DataService(serviceContext);
            // itemAdded stays null until the save step near the end of the try block. The finally
            // block checks getError before it reads itemAdded.
            Intuit.Ipp.Data.Item itemAdded = null;
            // addedItem starts empty. Any field not set below keeps its default, and for
            // value-type fields the matching Specified flag stays false, so they are not sent.
            Intuit.Ipp.Data.Item addedItem = new Intuit.Ipp.Data.Item();
            
            ItemClass ItemClass = new ItemClass();
            // ItemClass now refers to the caller's object itself; the instance created on the line
            // above is dropped and nothing is copied.
            ItemClass = coll;
            try
            {
                // The name is trimmed only for this lookup, while addedItem.Name below keeps the
                // untrimmed text. A null Name throws here, before any field is mapped.
                ReadOnlyCollection<Intuit.Ipp.Data.Item> item = await CommonUtilities.GetItemNameExistsInOnlineQBO(ItemClass.Name.Trim());
                if (item.Count > 0)
                {
                    // If several items match, the Id and SyncToken of the last one are kept. With
                    // no match, both stay unset, so the item is added below instead of updated.
                    foreach (Intuit.Ipp.Data.Item coll1 in item)
                    {
                        addedItem.Id = coll1.Id;
                        addedItem.SyncToken = coll1.SyncToken;
                    }
                }
                if (ItemClass.Name != null)
                {
                    addedItem.Name = ItemClass.Name;
                }
                if (ItemClass.Description != null)
                {
                    addedItem.Description = ItemClass.Description;
                }

                // Empty text is skipped, and text Convert.ToBoolean rejects is swallowed by the
                // empty catch, leaving ActiveSpecified false. For example, "True" sends true and
                // "yes" sends no Active value at all.
                if (ItemClass.Active != null && ItemClass.Active != "")
                {
                    try
                    {
                        addedItem.Active = Convert.ToBoolean(ItemClass.Active);
                        addedItem.ActiveSpecified = true;
                    }
                    catch
                    {
                    }
                }


                if (ItemClass.FullyQualifiedName != null)
                {
                    addedItem.FullyQualifiedName = ItemClass.FullyQualifiedName;
                }
                // Parsed like Active. A named TaxClassificationRef further down still forces
                // Taxable to true whatever is set here.
                if (ItemClass.Taxable != null && ItemClass.Taxable != "")
                {
                    try
                    {
                        addedItem.Taxable = Convert.ToBoolean(ItemClass.Taxable);
                        addedItem.TaxableSpecified = true;
                    }
                    catch { }
                }
                // Same parse-or-skip rule as Active; only text that parses marks SalesTaxIncluded
                // as specified.
                if (ItemClass.SalesTaxIncluded != null && ItemClass.SalesTaxIncluded != "")
                {
                    try
                    {
                        addedItem.SalesTaxIncluded = Convert.ToBoolean(ItemClass.SalesTaxIncluded);
                        addedItem.SalesTaxIncludedSpecified = true;
                    }
                    catch { }
                }
                // Only null is tested here, so an empty string reaches Convert.ToDecimal, throws,
                // and is swallowed. The outcome is the same as for null: no UnitPrice is sent.
                if (ItemClass.UnitPrice != null)
                {

                    try
                    {
                        addedItem.UnitPrice = Convert.ToDecimal(ItemClass.UnitPrice);
                        addedItem.UnitPriceSpecified = true;
                    }
                    catch
                    {
                    }
                }
                // The match is exact and case-sensitive. "Service" sets the type, while "service"
                // or "Services" matches no branch, leaves TypeSpecified false and sends no type.
                if (ItemClass.Type != null && ItemClass.Type!="")
                {
                    if (ItemClass.Type == ItemTypeEnum.Group.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Group;
                        addedItem.TypeSpecified = true;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Inventory;
                        addedItem.TypeSpecified = true;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.NonInventory.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.NonInventory;
                        addedItem.TypeSpecified = true;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.Service.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Service;
                        addedItem.TypeSpecified = true;
                    }

                }
                // This conversion has no local catch. Text such as "abc" throws a FormatException
                // that none of the method's catch clauses handle, so it propagates out of the
                // method.
                if (ItemClass.RatePercent != null && ItemClass.RatePercent!="")
                {
                    addedItem.RatePercent = Convert.ToDecimal(ItemClass.RatePercent);
                    addedItem.RatePercentSpecified = true;
                }
                // ReorderPoint is converted the same unguarded way as RatePercent, so unparseable
                // text also propagates as an exception.
                if (ItemClass.ReorderPoint != null && ItemClass.ReorderPoint!="")
                {
                    addedItem.ReorderPoint = Convert.ToDecimal(ItemClass.ReorderPoint);
                    addedItem.ReorderPointSpecified = true;
                }
                if (ItemClass.PurchaseDesc != null)
                {
                    addedItem.PurchaseDesc = ItemClass.PurchaseDesc;
                }

                // Parsed like Active; rejected text leaves PurchaseTaxIncludedSpecified false.
                if (ItemClass.PurchaseTaxIncluded != null && ItemClass.PurchaseTaxIncluded != "")
                {
                    try
                    {
                        addedItem.PurchaseTaxIncluded = Convert.ToBoolean(ItemClass.PurchaseTaxIncluded);
                        addedItem.PurchaseTaxIncludedSpecified = true;
                    }
                    catch { }
                }

                // Empty text is skipped before conversion, and other unparseable text is
                // swallowed, so PurchaseCost is sent only when it parses.
                if (ItemClass.PurchaseCost != null && ItemClass.PurchaseCost != "")
                {
                    try
                    {
                        addedItem.PurchaseCost = Convert.ToDecimal(ItemClass.PurchaseCost);
                        addedItem.PurchaseCostSpecified = true;
                    }
                    catch { }
                }

                // Quantity tracking, quantity and start date are mapped only when Type is exactly
                // "Inventory". For any other type they are ignored even if filled.
                if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                {

                    // TrackQtyOnHand and QtyOnHand have no local catch here, so unparseable text
                    // propagates out of the method. InvStartDate below is guarded.
                    if (ItemClass.TrackQtyOnHand != null && ItemClass.TrackQtyOnHand!="")
                    {
                        addedItem.TrackQtyOnHand = Convert.ToBoolean(ItemClass.TrackQtyOnHand);
                        addedItem.TrackQtyOnHandSpecified = true;
                    }
                    if (ItemClass.QtyOnHand != null && ItemClass.QtyOnHand!="")
                    {
                        addedItem.QtyOnHand = Convert.ToDecimal(ItemClass.QtyOnHand);
                        addedItem.QtyOnHandSpecified = true;
                    }
                    if (ItemClass.InvStartDate != null && ItemClass.InvStartDate!="")
                    {
                        try
                        {
                            // Text Convert.ToDateTime cannot read under the current culture is
                            // swallowed, and no start date is sent.
                            addedItem.InvStartDate = Convert.ToDateTime(ItemClass.InvStartDate);
                            addedItem.InvStartDateSpecified = true;
                        }
                        catch
                        {
                        }
                    }
                }
               

                // Empty SKU text is skipped. Otherwise the SKU is sent untrimmed.
                if (ItemClass.SKU != null && ItemClass.SKU!="")
                {
                    addedItem.Sku = ItemClass.SKU;
                }

                IncomeAccountRef incomeaccountref = new IncomeAccountRef();
                // Each entry with a non-empty name is resolved through QBOGetAccountDetails, and
                // each one overwrites the previous reference. With several named entries the last
                // one is sent; entries with null or empty names are skipped.
                foreach (IncomeAccountRef incomeAccountReftemp in ItemClass.IncomeAccountRef)
                {
                    if (ItemClass.IncomeAccountRef.Count > 0)
                    {
                        if (incomeAccountReftemp.Name != string.Empty && incomeAccountReftemp.Name != null && incomeAccountReftemp.Name != "")
                        {
                            // The reference takes the name and Value from the lookup result rather
                            // than from the input, so the account's stored spelling is what gets
                            // sent.
                            ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(incomeAccountReftemp.Name);
                            addedItem.IncomeAccountRef = new ReferenceType()
                            {
                                name = accountRef.name,
                                Value = accountRef.Value
                            };
                        }
                    }
                }
                ExpenseAccountRef expenseaccountref = new ExpenseAccountRef();
                // Resolved the same way as the income account: unnamed entries are skipped and the
                // last named entry wins.
                foreach (ExpenseAccountRef expenseAccountReftemp in ItemClass.ExpenseAccountRef)
                {
                    if (ItemClass.ExpenseAccountRef.Count > 0)
                    {
                        if (expenseAccountReftemp.Name != string.Empty && expenseAccountReftemp.Name != null && expenseAccountReftemp.Name != "")
                        {
                            ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(expenseAccountReftemp.Name);
                            addedItem.ExpenseAccountRef = new ReferenceType()
                            {
                                name = accountRef.name,
                                Value = accountRef.Value
                            };
                        }
                    }
                }
                // The asset account is resolved only for Inventory items; for any other Type this
                // collection is ignored.
                if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                {
                    AssetAccountRef assetaccountref = new AssetAccountRef();
                    foreach (AssetAccountRef assetaccountrefeach in ItemClass.AssetAccountRef)
                    {
                        if (ItemClass.AssetAccountRef.Count > 0)
                        {
                            if (assetaccountrefeach.Name != null && assetaccountrefeach.Name != string.Empty && assetaccountrefeach.Name != "")
                            {
                                ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(assetaccountrefeach.Name);
                                addedItem.AssetAccountRef = new ReferenceType()
                                {
                                    name = accountRef.name,
                                    Value = accountRef.Value
                                };
                            }
                        }
                    }
                }
                //Sales Tax Code Details.
                SalesTaxCodeRef salesTaxCode = new SalesTaxCodeRef();
                // Each entry is handled in turn, so a later entry replaces the reference set by an
                // earlier one.
                foreach (SalesTaxCodeRef salesTaxCodereftemp in ItemClass.SalesTaxCodeRef)
                {
                    if (ItemClass.SalesTaxCodeRef.Count > 0)
                    {
                        // TAX and NON are sent directly as both name and value, without a lookup.
                        // The comparison is exact, so "tax" or "Non" goes to the lookup branch
                        // instead.
                        if (salesTaxCodereftemp.Name == "TAX")
                        {
                            addedItem.SalesTaxCodeRef = new ReferenceType()
                            {
                                name = "TAX",
                                Value = "TAX"
                            };

                        }
                        else if (salesTaxCodereftemp.Name == "NON")
                        {
                            addedItem.SalesTaxCodeRef = new ReferenceType()
                            {
                                name = "NON",
                                Value = "NON"
                            };
                        }
                        else
                        {
                            string salesTaxCodeValue = string.Empty;
                            {

                                // Any other name is looked up by its trimmed text. The reference
                                // is written inside this loop, so with several matches the last
                                // one wins. With no match, SalesTaxCodeRef keeps what an earlier
                                // entry set, or stays unset.
                                foreach (Intuit.Ipp.Data.TaxCode taxcode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(salesTaxCodereftemp.Name.Trim()))
                                {
                                    // salesTaxCode is shared across all entries, so its Name is
                                    // only a holder for the current match.
                                    salesTaxCode.Name = taxcode.Name;
                                    salesTaxCodeValue = taxcode.Id;
                                    addedItem.SalesTaxCodeRef = new ReferenceType()
                                    {
                                        name = salesTaxCode.Name,
                                        Value = salesTaxCodeValue
                                    };
                                }
                            }
                        }
                    }

                }
                //Purchase Tax Code Details
                PurchaseTaxCodeRef purchaseTaxCode = new PurchaseTaxCodeRef();
                foreach (PurchaseTaxCodeRef purchaseTaxCodereftemp in ItemClass.PurchaseTaxCodeRef)
                {
                    if (ItemClass.PurchaseTaxCodeRef.Count > 0)
                    {
                        // Same exact TAX and NON shortcut as for the sales tax code.
                        if (purchaseTaxCodereftemp.Name == "TAX")
                        {
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                            {
                                name = "TAX",
                                Value = "TAX"
                            };

                        }
                        else if (purchaseTaxCodereftemp.Name == "NON")
                        {
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                             {
                                 name = "NON",
                                 Value = "NON"
                             };
                        }
                        else
                        {
                            string itemValue = string.Empty;

                            // This loop only collects the last match's name and Id; the reference
                            // is written after the loop in every case.
                            foreach (Intuit.Ipp.Data.TaxCode taxcode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(purchaseTaxCodereftemp.Name.Trim()))
                            {
                                purchaseTaxCode.Name = taxcode.Name;
                                itemValue = taxcode.Id;
                            }
                            // With no match, Value is empty and name is whatever
                            // purchaseTaxCode.Name held from an earlier entry, which is null on
                            // the first one, because that object is shared across entries.
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                            {
                                name = purchaseTaxCode.Name,
                                Value = itemValue
                            };
                        }
                    }

                }
                //Parent and Sub Item Details.
                string Itemvalue = string.Empty;
                // Any entry in ParentRef marks the item as a sub-item, but the entries themselves
                // are never read. FullyQualifiedName must then be non-null.
                if (ItemClass.ParentRef.Count != 0)
                {
                    addedItem.SubItem = true;
                    addedItem.SubItemSpecified = true;

                    string itemValue = string.Empty;
                    string[] words = new string[15];
                    // Splitting on colons gives the path segments. The array allocated on the line
                    // above is replaced, so its size of 15 does not limit the path depth.
                    words = ItemClass.FullyQualifiedName.Split(':');
                    Itemvalue = null;
                    // Joins every segment except the last, which gives the parent's full name. For
                    // "Tools:Saws:Handsaw", i = 0 gives ":Tools", i = 1 gives "Tools:Saws", and
                    // the loop stops there. With a single segment the loop never runs and
                    // Itemvalue stays null.
                    for (int i = 0; i <= words.Length - 2; i++)
                    {
                        Itemvalue = Itemvalue + ":" + words[i];
                        StringBuilder s = new StringBuilder(Itemvalue);

                        Itemvalue = s.ToString();
                        // Only the first pass carries a leading colon, from joining onto null, so
                        // the Remove below runs only when i is 0 and turns ":Tools" into "Tools".
                        if (i == 0)
                        {
                            s.Remove(0, 1);
                            Itemvalue = s.ToString();

                        }
                    }

                    // The parent's Id comes from the last item the lookup returns. With no match,
                    // the reference is still sent, with the parent name and an empty Value.
                    foreach (Intuit.Ipp.Data.Item parentItem in await CommonUtilities.GetItemExistsInOnlineQBO(Itemvalue.Trim()))
                    {
                        itemValue = parentItem.Id;
                    }
                    addedItem.ParentRef = new ReferenceType()
                    {
                        name = Itemvalue,
                        Value = itemValue
                    };

                }
                // Level has no local catch. Null skips it, but empty or non-integer text throws
                // and propagates out of the method.
                if (ItemClass.Level != null)
                {
                    addedItem.Level = Convert.ToInt32(ItemClass.Level);
                    addedItem.LevelSpecified = true;
                }

                //Preffered Vendor Details.
                ParentRef parentref = new ParentRef();
                // Itemvalue is reused here to hold the vendor Id and is reset for each entry, so
                // one vendor's Id cannot carry over to the next.
                foreach (PrefVendorRef vendorRef in ItemClass.PrefVendorRef)
                {
                    if (ItemClass.PrefVendorRef.Count > 0)
                    {
                        Itemvalue = string.Empty;
                        if (vendorRef.Name != string.Empty && vendorRef.Name != null && vendorRef.Name != "")
                        {
                            ReadOnlyCollection<Intuit.Ipp.Data.Vendor> itemvendor = await CommonUtilities.GetVendorExistsInOnlineQBO(vendorRef.Name.Trim());
                            foreach (Intuit.Ipp.Data.Vendor itemID in itemvendor)
                            {
                                Itemvalue = itemID.Id;
                            }
                            // The reference is set only when the lookup found at least one vendor.
                            // Its name is the input text and its Value the Id of the last vendor
                            // returned.
                            if(itemvendor.Count > 0)
                            {
                                addedItem.PrefVendorRef = new ReferenceType()
                                {
                                    name = vendorRef.Name,
                                    Value = Itemvalue
                                };
                            }
                            
                        }
                    }
                }
                //Tax Classification

                TaxClassificationRef TaxclassificationRef = new TaxClassificationRef();
                CommonUtilities commonutility = new CommonUtilities();
                // Each named entry is looked up by its trimmed name and also forces Taxable to
                // true, overriding the Taxable value parsed earlier. For example, Taxable "false"
                // together with a classification sends true.
                foreach (TaxClassificationRef taxRef in ItemClass.TaxClassificationRef)
                {
                    if (ItemClass.TaxClassificationRef.Count > 0)
                    {
                        if (taxRef.Name != string.Empty && taxRef.Name != null && taxRef.Name != "")
                        {
                            // The lookup returns the reference value as a string, while the
                            // reference keeps the input name untrimmed.
                            string taxclassificationvalue = await commonutility.GetTaxClassificationExistsInQBOAPI(taxRef.Name.Trim());
                            addedItem.TaxClassificationRef = new ReferenceType()
                            {
                                name = taxRef.Name,
                                Value = taxclassificationvalue
                            };
                            addedItem.Taxable = true;
                            addedItem.TaxableSpecified = true;
                        }

                    }
                }
                itemAdded = new Intuit.Ipp.Data.Item();
                // A new item without an Id is added, while an existing one is updated with the
                // Id and SyncToken taken above.
                if (string.IsNullOrEmpty(addedItem.Id))
                {
                    // Add and Update are synchronous DataService calls. Their result replaces the
                    // placeholder item created above, and the finally block reads it.
                    itemAdded = dataseriveitem.Add<Intuit.Ipp.Data.Item>(addedItem);
                }
                else
                {
                    itemAdded = dataseriveitem.Update<Intuit.Ipp.Data.Item>(addedItem);
                }
            }
            #region Catch & Final
            catch (Intuit.Ipp.Exception.IdsException ex)
            {

                // Only this exact message marks the connection as lost, through the static
                // isOnlineConnected flag shared with the importer.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                CommonUtilities.GetInstance().getError = string.Empty;
                // Only the first inner error's detail is kept, or the message when there is none.
                // The shared getError is the only failure signal the caller receives.
                CommonUtilities.GetInstance().getError = (ex.InnerException != null && ex.InnerException.InnerExceptions != null && ex.InnerException.InnerExceptions.Count > 0) ? ex.InnerException.InnerExceptions[0].Detail.ToString() : ex.Message;
            }
            catch (System.Net.WebException)
            {

                // Network failures are reported with a fixed message instead of the exception
                // text, and the connection flag is left as it is.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // getError is compared first, so itemAdded is dereferenced only when no caught
                // error was recorded. On success, the saved item's Id and SyncToken are published
                // for the caller to read.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && itemAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = itemAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = itemAdded.SyncToken;

                }
            }
            #endregion

            // Returns true only when the shared getError is empty after the call, whichever code
            // set it.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This method is used to update old Item if Name of Items field with same name is
        /// found in the Account. itemId and syncToken identify the Item in the Account.
        /// When isAppend is set, the previous Item data is sent back as a sparse update.
        /// The Item is saved by the Update method of the DataService.
        /// If exception is generated, it will be caught by the method and the error will be stored.
        /// </summary>
        /// <param name="coll">Item values to save.</param>
        /// <param name="itemId">Id of the Item in the Account.</param>
        /// <param name="syncToken">Sync token of the Item in the Account.</param>
        /// <param name="PreviousData">Item as currently stored, used when appending.</param>
        public async Task<bool> UpdateQBOItem(ItemClass coll,string itemId, string syncToken, Intuit.Ipp.Data.Item PreviousData=null)
        {
            // As in CreateQBOItem, a new service context and DataService are created on each call.
            ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext(null);
            DataService dataseriveitem = new DataService(serviceContext);
            Intuit.Ipp.Data.Item itemAdded = null;

            Intuit.Ipp.Data.Item addedItem = new Intuit.Ipp.Data.Item();
            ItemClass ItemClass = new ItemClass();
            ItemClass = coll;
            QueryService<Intuit.Ipp.Data.Item> qboitem = new QueryService<Intuit.Ipp.Data.Item>(serviceContext);
            try
            {

                // The caller supplies the Id and SyncToken and no name lookup is made, so the
                // caller decides which stored item is changed.
                addedItem.Id = itemId;
                addedItem.SyncToken = syncToken;

                if (ItemClass.isAppend)
                {
                    // In append mode addedItem becomes the caller's PreviousData object itself.
                    // The Id and SyncToken set just above are dropped in favour of the ones it
                    // carries, every field below is written into that object, and PreviousData
                    // must not be null.
                    addedItem = PreviousData;
                    addedItem.sparse = true;
                    addedItem.sparseSpecified = true;
                }

                // From here on, a field is overwritten only when the input supplies it. In append
                // mode, anything left unset keeps the value PreviousData already held.
                if (ItemClass.Name != null)
                {
                    addedItem.Name = ItemClass.Name;
                }
                if (ItemClass.Description != null)
                {
                    addedItem.Description = ItemClass.Description;
                }

                // Same parse-or-skip rule as in CreateQBOItem: "True" sends true, and "yes" is
                // swallowed and sends nothing.
                if (ItemClass.Active != null && ItemClass.Active != "")
                {
                    try
                    {
                        addedItem.Active = Convert.ToBoolean(ItemClass.Active);
                        addedItem.ActiveSpecified = true;
                    }
                    catch
                    {
                    }
                }
                if (ItemClass.FullyQualifiedName != null)
                {
                    addedItem.FullyQualifiedName = ItemClass.FullyQualifiedName;
                }
                if (ItemClass.Taxable != null && ItemClass.Taxable != "")
                {
                    try
                    {
                        addedItem.Taxable = Convert.ToBoolean(ItemClass.Taxable);
                        addedItem.TaxableSpecified = true;
                    }
                    catch { }
                }
                if (ItemClass.SalesTaxIncluded != null && ItemClass.SalesTaxIncluded != "")
                {
                    try
                    {
                        addedItem.SalesTaxIncluded = Convert.ToBoolean(ItemClass.SalesTaxIncluded);
                        addedItem.SalesTaxIncludedSpecified = true;
                    }
                    catch { }
                }
                // Unlike CreateQBOItem, empty text is skipped here before conversion. The outcome
                // is the same: no UnitPrice is sent.
                if (ItemClass.UnitPrice != null && ItemClass.UnitPrice != "")
                {

                    try
                    {
                        addedItem.UnitPrice = Convert.ToDecimal(ItemClass.UnitPrice);
                        addedItem.UnitPriceSpecified = true;
                    }
                    catch
                    {
                    }
                }
                // TypeSpecified is set only when an enum name matches, so any other text leaves
                // the type unsent.
                if (ItemClass.Type != null)
                {
                    // The match is exact and case-sensitive. Only null is skipped before it, so
                    // empty text falls through every branch.
                    if (ItemClass.Type == ItemTypeEnum.Group.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Group;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Inventory;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.NonInventory.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.NonInventory;
                    }
                    else if (ItemClass.Type == ItemTypeEnum.Service.ToString())
                    {
                        addedItem.Type = ItemTypeEnum.Service;
                    }
                    addedItem.TypeSpecified = addedItem.Type.ToString() == ItemClass.Type;
                }
               
                // RatePercent is guarded here, so bad text is swallowed instead of propagating out
                // of the method as it does in CreateQBOItem.
                if (ItemClass.RatePercent != null && ItemClass.RatePercent!="")
                {
                    try
                    {
                        addedItem.RatePercent = Convert.ToDecimal(ItemClass.RatePercent);
                        addedItem.RatePercentSpecified = true;
                    }
                    catch
                    {
                    }
                }

                // ReorderPoint still has no local catch, so unparseable text throws out of the
                // method here too.
                if (ItemClass.ReorderPoint != null && ItemClass.ReorderPoint!="")
                {
                    addedItem.ReorderPoint = Convert.ToDecimal(ItemClass.ReorderPoint);
                    addedItem.ReorderPointSpecified = true;
                }
                if (ItemClass.PurchaseDesc != null)
                {
                    addedItem.PurchaseDesc = ItemClass.PurchaseDesc;
                }

                if (ItemClass.PurchaseTaxIncluded != null && ItemClass.PurchaseTaxIncluded != "")
                {
                    try
                    {
                        addedItem.PurchaseTaxIncluded = Convert.ToBoolean(ItemClass.PurchaseTaxIncluded);
                        addedItem.PurchaseTaxIncludedSpecified = true;
                    }
                    catch { }
                }
                if (ItemClass.PurchaseCost != null && ItemClass.PurchaseCost != "")
                {
                    try
                    {
                        addedItem.PurchaseCost = Convert.ToDecimal(ItemClass.PurchaseCost);
                        addedItem.PurchaseCostSpecified = true;
                    }
                    catch { }
                }

                // Inventory-only fields as in CreateQBOItem, but here each conversion is guarded
                // and bad text is swallowed.
                if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                {

                    if (ItemClass.TrackQtyOnHand != null && ItemClass.TrackQtyOnHand!="")
                    {
                        try
                        {
                            addedItem.TrackQtyOnHand = Convert.ToBoolean(ItemClass.TrackQtyOnHand);
                            addedItem.TrackQtyOnHandSpecified = true;
                        }
                        catch { }
                    }
                    if (ItemClass.QtyOnHand != null && ItemClass.QtyOnHand!="")
                    {
                        try
                        {
                            addedItem.QtyOnHand = Convert.ToDecimal(ItemClass.QtyOnHand);
                            addedItem.QtyOnHandSpecified = true;
                        }
                        catch { }
                    }
                    if (ItemClass.InvStartDate != null && ItemClass.InvStartDate!="")
                    {
                        try
                        {
                            addedItem.InvStartDate = Convert.ToDateTime(ItemClass.InvStartDate);
                            addedItem.InvStartDateSpecified = true;
                        }
                        catch
                        {
                        }
                    }
                }
                if (ItemClass.SKU!=null && ItemClass.SKU!="")
                {
                    addedItem.Sku = ItemClass.SKU;
                }

                IncomeAccountRef incomeaccountref = new IncomeAccountRef();
                // Same account resolution as in CreateQBOItem: unnamed entries are skipped and
                // each named one overwrites the last.
                foreach (IncomeAccountRef incomeAccountReftemp in ItemClass.IncomeAccountRef)
                {
                    if (ItemClass.IncomeAccountRef.Count > 0)
                    {
                        if (incomeAccountReftemp.Name != string.Empty && incomeAccountReftemp.Name != null && incomeAccountReftemp.Name != "")
                        {
                            ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(incomeAccountReftemp.Name);
                            addedItem.IncomeAccountRef = new ReferenceType()
                            {
                                name = accountRef.name,
                                Value = accountRef.Value
                            };
                        }
                    }
                }
                ExpenseAccountRef expenseaccountref = new ExpenseAccountRef();
                foreach (ExpenseAccountRef expenseAccountReftemp in ItemClass.ExpenseAccountRef)
                {
                    if (ItemClass.ExpenseAccountRef.Count > 0)
                    {
                        if (expenseAccountReftemp.Name != string.Empty && expenseAccountReftemp.Name != null && expenseAccountReftemp.Name != "")
                        {
                            ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(expenseAccountReftemp.Name);
                            addedItem.ExpenseAccountRef = new ReferenceType()
                            {
                                name = accountRef.name,
                                Value = accountRef.Value
                            };
                        }
                    }
                }
                // The asset account is resolved only for items whose Type is exactly Inventory.
                if (ItemClass.Type == ItemTypeEnum.Inventory.ToString())
                {
                    AssetAccountRef assetaccountref = new AssetAccountRef();
                    foreach (AssetAccountRef assetaccountrefeach in ItemClass.AssetAccountRef)
                    {
                        if (ItemClass.AssetAccountRef.Count > 0)
                        {
                            if (assetaccountrefeach.Name != null && assetaccountrefeach.Name != string.Empty && assetaccountrefeach.Name != "")
                            {
                                ReferenceType accountRef = await CommonUtilities.GetInstance().QBOGetAccountDetails(assetaccountrefeach.Name);
                                addedItem.AssetAccountRef = new ReferenceType()
                                {
                                    name = accountRef.name,
                                    Value = accountRef.Value
                                };
                            }
                        }
                    }
                }

                SalesTaxCodeRef salesTaxCode = new SalesTaxCodeRef();
                // itemValue is shared by the sales tax, purchase tax and parent lookups below and
                // is reset before each use.
                string itemValue = "";
                foreach (SalesTaxCodeRef salesTaxCodereftemp in ItemClass.SalesTaxCodeRef)
                {
                    if (ItemClass.SalesTaxCodeRef.Count > 0)
                    {
                        // TAX and NON bypass the lookup and are sent as both name and value,
                        // matched exactly.
                        if (salesTaxCodereftemp.Name == "TAX")
                        {
                            addedItem.SalesTaxCodeRef = new ReferenceType()
                            {
                                name = "TAX",
                                Value = "TAX"
                            };
                        }
                        else if (salesTaxCodereftemp.Name == "NON")
                        {
                            addedItem.SalesTaxCodeRef = new ReferenceType()
                            {
                                name = "NON",
                                Value = "NON"
                            };
                            
                        }
                        else
                        {
                            itemValue = string.Empty;
                            // Here the reference is written after the loop, so with no match it is
                            // still sent, with an empty Value and the name left in salesTaxCode by
                            // an earlier entry, or null on the first.
                            foreach (Intuit.Ipp.Data.TaxCode taxcode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(salesTaxCodereftemp.Name.Trim()))
                            {
                                salesTaxCode.Name = taxcode.Name;
                                itemValue = taxcode.Id;
                            }
                            addedItem.SalesTaxCodeRef = new ReferenceType()
                            {
                                name = salesTaxCode.Name,
                                Value = itemValue
                            };
                        }
                    }
                }

                PurchaseTaxCodeRef purchaseTaxCode = new PurchaseTaxCodeRef();
                foreach (PurchaseTaxCodeRef purchaseTaxCodereftemp in ItemClass.PurchaseTaxCodeRef)
                {
                    if (ItemClass.PurchaseTaxCodeRef.Count > 0)
                    {
                        if (purchaseTaxCodereftemp.Name == "TAX")
                        {
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                            {
                                name = "TAX",
                                Value = "TAX"
                            };
                        }
                        else if (purchaseTaxCodereftemp.Name == "NON")
                        {
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                            {
                                name = "NON",
                                Value = "NON"
                            };
                        }
                        else
                        {
                            itemValue = string.Empty;
                            // Same behaviour as the sales tax lookup: last match wins, and with no
                            // match the reference is still sent with an empty Value.
                            foreach (Intuit.Ipp.Data.TaxCode taxcode in await CommonUtilities.GetTaxCodeDetailsExistsInOnlineQBO(purchaseTaxCodereftemp.Name.Trim()))
                            {
                                purchaseTaxCode.Name = taxcode.Name;
                                itemValue = taxcode.Id;
                            }
                            addedItem.PurchaseTaxCodeRef = new ReferenceType()
                            {
                                name = purchaseTaxCode.Name,
                                Value = itemValue
                            };
                        }
                    }
                }

                //Parent and Sub Item Details.
                string Itemvalue = string.Empty;
                // As in CreateQBOItem, any ParentRef entry makes the item a sub-item, and
                // FullyQualifiedName must be non-null.
                if (ItemClass.ParentRef.Count != 0)
                {
                    addedItem.SubItem = true;
                    addedItem.SubItemSpecified = true;

                    itemValue = string.Empty;
                    string[] words = new string[15];
                    words = ItemClass.FullyQualifiedName.Split(':');
                    Itemvalue = null;
                    // Builds the parent's full name from all but the last colon-separated segment,
                    // so "A:B:C" yields "A:B" and a name with no colon leaves Itemvalue null.
                    for (int i = 0; i <= words.Length - 2; i++)
                    {
                        Itemvalue = Itemvalue + ":" + words[i];
                        StringBuilder s = new StringBuilder(Itemvalue);

                        Itemvalue = s.ToString();
                        if (i == 0)
                        {
                            s.Remove(0, 1);
                            Itemvalue = s.ToString();

                        }
                    }

                    // The parent Id is the last match's Id; with no match the reference is sent
                    // with an empty Value.
                    foreach (Intuit.Ipp.Data.Item item in await CommonUtilities.GetItemExistsInOnlineQBO(Itemvalue.Trim()))
                    {
                        itemValue = item.Id;
                    }
                    addedItem.ParentRef = new ReferenceType()
                    {
                        name = Itemvalue,
                        Value = itemValue
                    };

                }
                // Converted without a local catch; empty or non-integer text throws out of the
                // method.
                if (ItemClass.Level != null)
                {
                    addedItem.Level = Convert.ToInt32(ItemClass.Level);
                    addedItem.LevelSpecified = true;
                }

                ParentRef parentref = new ParentRef();
                // The vendor reference is set only when the lookup returns at least one vendor,
                // using the input name and the last vendor's Id.
                foreach (PrefVendorRef vendorRef in ItemClass.PrefVendorRef)
                {
                    if (ItemClass.PrefVendorRef.Count > 0)
                    {
                        Itemvalue = string.Empty;
                        if (vendorRef.Name != string.Empty && vendorRef.Name != null && vendorRef.Name != "")
                        {
                            ReadOnlyCollection<Intuit.Ipp.Data.Vendor> itemvendor = await CommonUtilities.GetVendorExistsInOnlineQBO(vendorRef.Name.Trim());
                            foreach (Intuit.Ipp.Data.Vendor itemID in itemvendor)
                            {
                                Itemvalue = itemID.Id;
                            }
                            if (itemvendor.Count > 0)
                            {
                                addedItem.PrefVendorRef = new ReferenceType()
                                {
                                    name = vendorRef.Name,
                                    Value = Itemvalue
                                };
                            }

                        }
                    }
                }

                //Tax Classification

                TaxClassificationRef TaxclassificationRef = new TaxClassificationRef();
                CommonUtilities commonutility = new CommonUtilities();
                // A named classification overrides the Taxable value parsed above and sends
                // Taxable as true.
                foreach (TaxClassificationRef taxRef in ItemClass.TaxClassificationRef)
                {
                    if (ItemClass.TaxClassificationRef.Count > 0)
                    {
                        if (taxRef.Name != string.Empty && taxRef.Name != null && taxRef.Name != "")
                        {
                            string taxclassificationvalue = await commonutility.GetTaxClassificationExistsInQBOAPI(taxRef.Name.Trim());
                            addedItem.TaxClassificationRef = new ReferenceType()
                            {
                                name = taxRef.Name,
                                Value = taxclassificationvalue
                            };
                            addedItem.Taxable = true;
                            addedItem.TaxableSpecified = true;
                        }

                    }
                }
                itemAdded = new Intuit.Ipp.Data.Item();
                // Always an Update. In append mode it is sparse and carries PreviousData's Id and
                // SyncToken; otherwise it is sent, not marked sparse, with itemId and syncToken.
                itemAdded = dataseriveitem.Update<Intuit.Ipp.Data.Item>(addedItem);
            }
            #region Catch & Final
            catch (Intuit.Ipp.Exception.IdsException ex)
            {

                // An exact "Unauthorized-401" message clears the importer's static
                // isOnlineConnected flag.
                if (ex.Message == "Unauthorized-401")
                {
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                }
                CommonUtilities.GetInstance().getError = string.Empty;
                // Only the first inner error's detail is stored for the caller, or the message
                // when there is none.
                CommonUtilities.GetInstance().getError = (ex.InnerException != null && ex.InnerException.InnerExceptions != null && ex.InnerException.InnerExceptions.Count > 0) ? ex.InnerException.InnerExceptions[0].Detail.ToString() : ex.Message;
            }
            catch (System.Net.WebException)
            {

                // Connection failures are reported with a fixed message, which the caller sees
                // through getError.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // The getError test runs first, so itemAdded is read only when no caught error was
                // stored. TxnId and SyncToken then take the saved item's values.
                if (DataProcessingBlocks.CommonUtilities.GetInstance().getError == string.Empty && itemAdded.domain == "QBO")
                {
                    DataProcessingBlocks.CommonUtilities.GetInstance().TxnId = itemAdded.Id;
                    DataProcessingBlocks.CommonUtilities.GetInstance().SyncToken = itemAdded.SyncToken;

                }
            }
            #endregion

            // The result depends only on getError after the call, so any text left in it makes
            // this return false.
            if (DataProcessingBlocks.CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }

}
