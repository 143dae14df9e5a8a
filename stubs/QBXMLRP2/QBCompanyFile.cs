// Stand-in for QuickBooks Desktop's request processor (the QBXMLRP2 COM library), written from
// the program's calls: the company file of the stand-in. Records are kept as their qbXML Ret
// elements (CustomerRet, InvoiceRet, ...) under one root element in an XML file, and every reply
// is computed from them, generic over the element names of the requests.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Interop.QBXMLRP2Lib
{
    /// <summary>
    /// A qbXML status other than OK; the request processor turns it into an Error reply.
    /// </summary>
    internal sealed class QBStatusException : Exception
    {
        public QBStatusException(string code, string message)
            : base(message)
        {
            Code = code;
        }

        /// <summary>Gets the qbXML statusCode.</summary>
        public string Code { get; private set; }
    }

    /// <summary>
    /// The outcome of one request: status, extra attributes of the Rs element and the Ret elements.
    /// </summary>
    internal sealed class QBReply
    {
        public string Code = "0";
        public string Severity = "Info";
        public string Message = "Status OK";
        public readonly List<XAttribute> Attributes = new List<XAttribute>();
        public readonly List<XElement> Rets = new List<XElement>();
    }

    /// <summary>
    /// A company file: loads the records, answers Add, Mod, Query, ListMerge, ClearedStatusMod,
    /// DataExt and report requests on them and saves them back.
    /// </summary>
    internal sealed class QBCompanyFile
    {
        #region Private Members

        /// <summary>Record types that are transactions (TxnID, lines with TxnLineID); all others are lists (ListID, FullName).</summary>
        private static readonly HashSet<string> s_TxnTypes = new HashSet<string>(StringComparer.Ordinal)
        {
            "ARRefundCreditCard", "Bill", "BillPaymentCheck", "BillPaymentCreditCard", "BuildAssembly", "Charge",
            "Check", "CreditCardCharge", "CreditCardCredit", "CreditMemo", "Deposit", "Estimate",
            "InventoryAdjustment", "Invoice", "ItemReceipt", "JournalEntry", "PurchaseOrder", "ReceivePayment",
            "SalesOrder", "SalesReceipt", "SalesTaxPaymentCheck", "TimeTracking", "Transfer", "TransferInventory",
            "VehicleMileage", "VendorCredit",
            // Point of Sale transactions
            "InventoryCostAdjustment", "InventoryQtyAdjustment", "PriceAdjustment", "PriceDiscount", "TransferSlip", "Voucher"
        };

        /// <summary>The total element computed from the lines, per transaction type.</summary>
        private static readonly Dictionary<string, string> s_TotalElements = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "Invoice", "Subtotal" }, { "SalesReceipt", "Subtotal" }, { "CreditMemo", "Subtotal" },
            { "Estimate", "Subtotal" }, { "SalesOrder", "Subtotal" }, { "Bill", "AmountDue" },
            { "Check", "Amount" }, { "CreditCardCharge", "Amount" }, { "CreditCardCredit", "Amount" },
            { "Deposit", "DepositTotal" }, { "PurchaseOrder", "TotalAmount" }, { "ItemReceipt", "TotalAmount" },
            { "VendorCredit", "CreditAmount" }
        };

        /// <summary>Ends of reference names (XxxAccountRef, PayeeEntityRef ...) whose records must exist; see ResolveRefs.</summary>
        private static readonly string[] s_CheckedRefs =
        {
            "Account", "Entity", "Customer", "Vendor", "Employee", "OtherName", "Class", "InventorySite", "Vehicle",
            "UnitOfMeasureSet", "PriceLevel", "BillingRate", "PayrollItemWage", "SalesRep", "Parent", "ParentSite"
        };

        /// <summary>List types sharing one name space for entity references (EntityRef, PayeeEntityRef, EntityFilter).</summary>
        private static readonly string[] s_EntityTypes = { "Customer", "Vendor", "Employee", "OtherName" };

        /// <summary>Elements that identify the record or line in a Mod and are not merged.</summary>
        private static readonly HashSet<string> s_IdNames = new HashSet<string>(StringComparer.Ordinal) { "ListID", "TxnID", "TxnLineID", "EditSequence" };

        /// <summary>Open iterators: iteratorID -> rows not returned yet.</summary>
        private static readonly Dictionary<string, List<XElement>> s_Iterators = new Dictionary<string, List<XElement>>(StringComparer.Ordinal);

        /// <summary>
        /// The last document read or written per path, with the file's time and length then; it
        /// is used only while the file on disk still has that time and length.
        /// </summary>
        private static readonly Dictionary<string, Tuple<DateTime, long, XDocument>> s_Loaded = new Dictionary<string, Tuple<DateTime, long, XDocument>>(StringComparer.Ordinal);

        private readonly string m_Path;
        private readonly XDocument m_Document;

        #endregion

        #region Constructor and File

        private QBCompanyFile(string path, XDocument document)
        {
            m_Path = path;
            m_Document = document;
        }

        /// <summary>Gets whether a request changed the records since the file was read.</summary>
        public bool Changed { get; private set; }

        /// <summary>Gets or sets whether the requests are Point of Sale ones (qbposXML).</summary>
        public bool PointOfSale { get; set; }

        private XElement Root
        {
            get { return m_Document.Root; }
        }

        /// <summary>
        /// Reads the company file at path, creating it with an empty company when it is missing
        /// or empty. Throws when the file holds something else.
        /// </summary>
        public static QBCompanyFile Open(string path)
        {
            FileInfo file = new FileInfo(path);
            Tuple<DateTime, long, XDocument> loaded;
            if (file.Exists && s_Loaded.TryGetValue(path, out loaded) && loaded.Item1 == file.LastWriteTimeUtc && loaded.Item2 == file.Length)
            {
                return new QBCompanyFile(path, loaded.Item3);
            }
            string text = file.Exists ? File.ReadAllText(path) : string.Empty;
            if (string.IsNullOrWhiteSpace(text))
            {
                XElement root = new XElement("QBCompany",
                    new XAttribute("CompanyName", Path.GetFileNameWithoutExtension(path.Replace('\\', '/'))),
                    new XAttribute("Country", "US"),
                    new XAttribute("NextID", 1),
                    new XAttribute("NextTxnNumber", 1));
                QBCompanyFile created = new QBCompanyFile(path, new XDocument(root));
                string directory = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                created.Save();
                return created;
            }
            try
            {
                XDocument document = XDocument.Parse(text);
                if (document.Root.Name.LocalName == "QBCompany")
                {
                    s_Loaded[path] = Tuple.Create(file.LastWriteTimeUtc, file.Length, document);
                    return new QBCompanyFile(path, document);
                }
            }
            catch (System.Xml.XmlException)
            {
            }
            throw new Exception("The file \"" + path + "\" is not a QuickBooks company file that can be opened here.");
        }

        /// <summary>Writes the records back to the company file.</summary>
        public void Save()
        {
            m_Document.Save(m_Path);
            FileInfo file = new FileInfo(m_Path);
            s_Loaded[m_Path] = Tuple.Create(file.LastWriteTimeUtc, file.Length, m_Document);
            Changed = false;
        }

        /// <summary>
        /// Drops the kept document after a request failed half-way, so that the next request
        /// reads the file again instead of a partly changed document.
        /// </summary>
        public void Forget()
        {
            s_Loaded.Remove(m_Path);
        }

        #endregion

        #region Add and Mod

        /// <summary>
        /// Stores a new record of the type from an XxxAdd element and returns it as XxxRet: new
        /// ListID or TxnID, EditSequence, times, FullName for lists, TxnLineID for lines.
        /// </summary>
        public QBReply Add(string type, XElement body)
        {
            if (type == "DataExtDef")
            {
                return AddDataExtDef(body);
            }
            bool txn = IsTxnType(type);
            string now = Now();
            XElement record = new XElement(type + "Ret",
                new XElement(txn ? "TxnID" : "ListID", txn ? NewTxnID() : NewListID()),
                new XElement("TimeCreated", now),
                new XElement("TimeModified", now),
                new XElement("EditSequence", NextEditSequence(null)));
            if (txn)
            {
                record.Add(new XElement("TxnNumber", NextNumber("NextTxnNumber")));
            }
            foreach (XElement child in body.Elements())
            {
                record.Add(Prepare(child, txn, null));
            }
            ResolveRefs(record, type);
            if (txn)
            {
                if ((type == "Invoice" || type == "Bill") && record.Element("IsPaid") == null)
                {
                    record.Add(new XElement("IsPaid", "false"));
                }
                if (type == "BuildAssembly")
                {
                    AddComponentLines(record);
                }
            }
            else
            {
                SetListNames(record, type);
                if (record.Element("IsActive") == null)
                {
                    (record.Element("FullName") ?? record.Element("EditSequence")).AddAfterSelf(new XElement("IsActive", "true"));
                }
                CheckUniqueName(record, type, null);
            }
            ComputeAmounts(record, type);
            Root.Add(record);
            ReturnShape(record, null);
            Changed = true;
            return Reply(record);
        }

        /// <summary>
        /// A build gets one ComponentItemLineRet per line of its assembly item: the component,
        /// its description, the quantity on hand and the quantity the build needs (line quantity
        /// times QuantityToBuild).
        /// </summary>
        private void AddComponentLines(XElement build)
        {
            XElement assemblyRef = build.Element("ItemInventoryAssemblyRef");
            string assemblyID = assemblyRef == null ? null : (string)assemblyRef.Element("ListID");
            XElement assembly = Records("ItemInventoryAssembly").FirstOrDefault(r => assemblyID != null && (string)r.Element("ListID") == assemblyID);
            if (assembly == null)
            {
                return;
            }
            decimal toBuild = ParseAmount((string)build.Element("QuantityToBuild"));
            foreach (XElement line in assembly.Elements("ItemInventoryAssemblyLine"))
            {
                XElement itemRef = line.Element("ItemInventoryRef");
                string itemID = itemRef == null ? null : (string)itemRef.Element("ListID");
                XElement item = ByID("ListID", itemID);
                build.Add(new XElement("ComponentItemLineRet",
                    new XElement("TxnLineID", NewTxnID()),
                    new XElement("ItemRef", new XElement("ListID", itemID), new XElement("FullName", item == null ? (string)itemRef.Element("FullName") : (string)item.Element("FullName"))),
                    new XElement("Desc", item == null ? string.Empty : (string)item.Element("SalesDesc") ?? string.Empty),
                    new XElement("QuantityOnHand", item == null ? "0" : (string)item.Element("QuantityOnHand") ?? "0"),
                    new XElement("QuantityNeeded", (ParseAmount((string)line.Element("Quantity")) * toBuild).ToString(CultureInfo.InvariantCulture))));
            }
        }

        /// <summary>
        /// Gives a stored transaction the shape QuickBooks returns where the request's differs:
        /// inventory adjustment lines hold QuantityDifference and ValueDifference (from the new
        /// quantity or value and the item's QuantityOnHand and AverageCost where those are given),
        /// inventory transfer lines QuantityTransferred, Point of Sale sales lines the ListID of
        /// the item their Desc1, ALU or UPC names; then the payments are applied (ApplyPayments).
        /// </summary>
        private void ReturnShape(XElement record, XElement stored)
        {
            foreach (XElement adjustment in record.Elements("InventoryAdjustmentLineRet").Elements().Where(e => e.Name.LocalName.EndsWith("Adjustment", StringComparison.Ordinal)).ToList())
            {
                XElement itemRef = adjustment.Parent.Element("ItemRef");
                XElement item = ByID("ListID", itemRef == null ? null : (string)itemRef.Element("ListID"));
                decimal onHand = ParseAmount(item == null ? null : (string)item.Element("QuantityOnHand"));
                decimal cost = ParseAmount(item == null ? null : (string)item.Element("AverageCost"));
                decimal quantity = adjustment.Element("NewQuantity") != null ? ParseAmount((string)adjustment.Element("NewQuantity")) - onHand : ParseAmount((string)adjustment.Element("QuantityDifference"));
                decimal value = adjustment.Element("NewValue") != null ? ParseAmount((string)adjustment.Element("NewValue")) - onHand * cost
                    : adjustment.Element("ValueDifference") != null ? ParseAmount((string)adjustment.Element("ValueDifference")) : quantity * cost;
                adjustment.ReplaceWith(adjustment.Elements().Where(e => !new[] { "NewQuantity", "QuantityDifference", "NewValue", "ValueDifference" }.Contains(e.Name.LocalName)),
                    new XElement("QuantityDifference", quantity), new XElement("ValueDifference", FormatAmount(value)));
            }
            foreach (XElement toTransfer in record.Elements("TransferInventoryLineRet").Elements("QuantityToTransfer").ToList())
            {
                toTransfer.Parent.Elements("QuantityTransferred").Remove();
                toTransfer.ReplaceWith(new XElement("QuantityTransferred", toTransfer.Value));
            }
            foreach (XElement line in record.Elements(TypeOf(record) + "ItemRet").Where(l => PointOfSale && l.Element("ListID") == null && (TypeOf(record) == "SalesReceipt" || TypeOf(record) == "SalesOrder")))
            {
                XElement item = Records("ItemInventory").FirstOrDefault(r => new[] { "Desc1", "ALU", "UPC" }.Any(n => line.Element(n) != null && (string)r.Element(n) == (string)line.Element(n)));
                if (item != null)
                {
                    line.Element("TxnLineID").AddAfterSelf(new XElement("ListID", (string)item.Element("ListID")));
                }
            }
            ApplyPayments(record, stored);
        }

        /// <summary>
        /// A payment's AppliedToTxnRet holds the paid transaction's TxnType, TxnDate, RefNumber
        /// and BalanceRemaining and the paid Amount (PaymentAmount in the request); a bill
        /// payment's Amount is their sum. Every invoice or bill that the record is, or that it
        /// (or its version before a Mod) applies to, gets its BalanceRemaining (bill: OpenAmount)
        /// and IsPaid from all payments applied to it.
        /// </summary>
        private void ApplyPayments(XElement record, XElement stored)
        {
            List<XElement> applied = record.Elements("AppliedToTxnRet").ToList();
            foreach (XElement paymentAmount in applied.Elements("PaymentAmount").ToList())
            {
                paymentAmount.Parent.Elements("Amount").Remove();
                paymentAmount.ReplaceWith(new XElement("Amount", paymentAmount.Value));
            }
            if (applied.Count > 0 && TypeOf(record).StartsWith("BillPayment", StringComparison.Ordinal))
            {
                record.SetElementValue("Amount", FormatAmount(applied.Sum(l => ParseAmount((string)l.Element("Amount")))));
            }
            IEnumerable<XElement> paid = new[] { record, stored }.Where(r => r != null).SelectMany(r => r.Elements("AppliedToTxnRet")).Select(l => ByID("TxnID", (string)l.Element("TxnID")));
            foreach (XElement txn in paid.Concat(new[] { record }).Where(t => t != null && (TypeOf(t) == "Invoice" || TypeOf(t) == "Bill")).Distinct().ToList())
            {
                string txnID = (string)txn.Element("TxnID");
                decimal balance = TxnAmount(txn) - Root.Elements().SelectMany(r => r.Elements("AppliedToTxnRet")).Where(l => (string)l.Element("TxnID") == txnID)
                    .Sum(l => ParseAmount((string)l.Element("Amount")) + ParseAmount((string)l.Element("DiscountAmount")));
                txn.SetElementValue(TypeOf(txn) == "Bill" ? "OpenAmount" : "BalanceRemaining", FormatAmount(balance));
                txn.SetElementValue("IsPaid", balance <= 0 ? "true" : "false");
            }
            foreach (XElement line in applied)
            {
                XElement txn = ByID("TxnID", (string)line.Element("TxnID"));
                if (txn != null)
                {
                    line.Elements().Where(e => new[] { "TxnType", "TxnDate", "RefNumber", "BalanceRemaining" }.Contains(e.Name.LocalName)).Remove();
                    line.Element("TxnID").AddAfterSelf(new XElement("TxnType", TypeOf(txn)), txn.Element("TxnDate"), txn.Element("RefNumber"),
                        new XElement("BalanceRemaining", (string)(txn.Element("BalanceRemaining") ?? txn.Element("OpenAmount"))));
                }
            }
        }

        /// <summary>
        /// Changes the record named by ListID/TxnID when EditSequence is current: merges the given
        /// elements, replaces line lists, bumps EditSequence and TimeModified, recomputes FullName.
        /// </summary>
        public QBReply Mod(string type, XElement body)
        {
            bool txn = IsTxnType(type);
            string idName = txn ? "TxnID" : "ListID";
            string id = (string)body.Element(idName);
            XElement stored = Records(type).FirstOrDefault(r => (string)r.Element(idName) == id);
            string editSequence = (string)body.Element("EditSequence");
            if (PointOfSale && editSequence == null && stored != null)
            {
                // qbposXML Mod requests carry no EditSequence.
                editSequence = (string)stored.Element("EditSequence");
            }
            CheckEditSequence(stored, id, editSequence);
            XElement record = new XElement(stored);
            Merge(record, body, txn, true);
            record.SetElementValue("EditSequence", NextEditSequence((string)stored.Element("EditSequence")));
            record.SetElementValue("TimeModified", Now());
            ResolveRefs(record, type);
            if (!txn)
            {
                SetListNames(record, type);
                CheckUniqueName(record, type, stored);
            }
            ComputeAmounts(record, type);
            stored.ReplaceWith(record);
            ReturnShape(record, stored);
            string fullName = (string)record.Element("FullName");
            if (!txn && fullName != (string)stored.Element("FullName"))
            {
                SyncReferences(id, id, fullName);
                RefreshFullNames(type);
            }
            Changed = true;
            return Reply(record);
        }

        /// <summary>
        /// Merges the children of a Mod element into a stored record or line. Lines of one kind
        /// given in the Mod replace that kind's lines (TxnLineID -1 is a new line, a known
        /// TxnLineID keeps and changes that line); other elements replace the same-named ones,
        /// and single aggregates such as addresses are merged field by field. ListID, TxnID,
        /// TxnLineID and EditSequence of the record or line itself (ids) are not merged.
        /// </summary>
        private void Merge(XElement target, XElement mod, bool txn, bool ids)
        {
            List<XElement> children = mod.Elements().Where(e => !(ids && s_IdNames.Contains(e.Name.LocalName))).ToList();
            foreach (IGrouping<string, XElement> kind in children.Where(e => txn && IsLine(e)).GroupBy(e => LineKind(e.Name.LocalName)))
            {
                List<XElement> existing = target.Elements().Where(e => IsLine(e) && LineKind(e.Name.LocalName) == kind.Key).ToList();
                List<XElement> lines = new List<XElement>();
                foreach (XElement line in kind)
                {
                    string lineID = (string)line.Element("TxnLineID");
                    if (string.IsNullOrEmpty(lineID) || lineID == "-1")
                    {
                        lines.Add(Prepare(line, true, null));
                        continue;
                    }
                    XElement old = existing.FirstOrDefault(e => (string)e.Element("TxnLineID") == lineID);
                    if (old == null)
                    {
                        throw NotFound(lineID);
                    }
                    XElement changed = new XElement(old);
                    Merge(changed, line, true, true);
                    lines.Add(changed);
                }
                ReplaceElements(target, existing, lines);
            }
            foreach (IGrouping<string, XElement> field in children.Where(e => !(txn && IsLine(e))).GroupBy(e => RetName(e, target)))
            {
                List<XElement> existing = target.Elements(field.Key).ToList();
                List<XElement> given = field.ToList();
                if (existing.Count == 1 && given.Count == 1 && given[0].HasElements && !field.Key.EndsWith("Ref", StringComparison.Ordinal))
                {
                    Merge(existing[0], given[0], txn, false);
                    continue;
                }
                ReplaceElements(target, existing, given.Select(e => Prepare(e, txn, target)).ToList());
            }
        }

        /// <summary>
        /// Puts the new elements where the old ones were (or before the lines, lines at the end)
        /// and removes the old ones.
        /// </summary>
        private static void ReplaceElements(XElement target, List<XElement> existing, List<XElement> replacements)
        {
            if (existing.Count > 0)
            {
                existing[0].AddBeforeSelf(replacements);
                existing.ForEach(e => e.Remove());
                return;
            }
            XElement firstLine = target.Elements().FirstOrDefault(IsLine);
            if (firstLine != null && !replacements.Any(IsLine))
            {
                firstLine.AddBeforeSelf(replacements);
            }
            else
            {
                target.Add(replacements);
            }
        }

        /// <summary>
        /// Copies a request element for storing: XxxAdd / XxxLineMod become XxxRet / XxxLineRet,
        /// JournalLineMod becomes JournalDebitLine or JournalCreditLine, and transaction lines get
        /// a new TxnLineID.
        /// </summary>
        private XElement Prepare(XElement source, bool txn, XElement context)
        {
            string name = RetName(source, context);
            XElement copy = new XElement(name, source.Attributes());
            bool line = txn && IsLineName(name);
            if (line)
            {
                copy.Add(new XElement("TxnLineID", NewTxnID()));
            }
            foreach (XNode node in source.Nodes())
            {
                XElement element = node as XElement;
                if (element == null)
                {
                    copy.Add(node);
                }
                else if (!(line && (element.Name.LocalName == "TxnLineID" || element.Name.LocalName == "JournalLineType")))
                {
                    copy.Add(Prepare(element, txn, null));
                }
            }
            return copy;
        }

        /// <summary>
        /// The stored name of a request element: XxxAdd -> XxxRet; XxxMod -> XxxRet for lines,
        /// applied transactions, cash back and names already stored as XxxRet, else Xxx
        /// (SalesOrPurchaseMod -> SalesOrPurchase).
        /// </summary>
        private static string RetName(XElement element, XElement context)
        {
            string name = element.Name.LocalName;
            if (name == "JournalLineMod" || name == "JournalLineAdd")
            {
                return (string)element.Element("JournalLineType") == "Credit" ? "JournalCreditLine" : "JournalDebitLine";
            }
            if (name.Length > 3 && name.EndsWith("Add", StringComparison.Ordinal))
            {
                return name.Substring(0, name.Length - 3) + "Ret";
            }
            if (name.EndsWith("PerItem", StringComparison.Ordinal))
            {
                // PriceLevelPerItem / BillingRatePerItem are stored as ...PerItemRet.
                return name + "Ret";
            }
            if (name.Length > 3 && name.EndsWith("Mod", StringComparison.Ordinal))
            {
                string stem = name.Substring(0, name.Length - 3);
                bool ret = IsLineName(stem) || stem == "AppliedToTxn" || (context != null && context.Element(stem + "Ret") != null);
                return ret ? stem + "Ret" : stem;
            }
            return name;
        }

        #endregion

        #region Lists: Names, References, Merge

        /// <summary>
        /// Sets Name (Employee: from first, middle and last name when not given), FullName
        /// ("Parent:Child") and Sublevel of a list record. A QuickBooks Desktop list record
        /// without any name is refused; Point of Sale records have no Name.
        /// </summary>
        private void SetListNames(XElement record, string type)
        {
            XElement name = record.Element("Name");
            if (name == null)
            {
                string joined = string.Join(" ", new[] { "FirstName", "MiddleName", "LastName" }
                    .Select(n => ((string)record.Element(n) ?? string.Empty).Trim()).Where(n => n.Length > 0));
                if (joined.Length == 0)
                {
                    if (PointOfSale)
                    {
                        return;
                    }
                    throw new QBStatusException("3000", "The " + type + " has no Name; a list element needs one.");
                }
                name = new XElement("Name", joined);
                record.Element("EditSequence").AddAfterSelf(name);
            }
            string fullName = ComputeFullName(record, type, 0);
            if (record.Element("FullName") == null)
            {
                name.AddAfterSelf(new XElement("FullName", fullName));
            }
            record.SetElementValue("FullName", fullName);
            if (record.Element("Sublevel") == null)
            {
                record.Element("FullName").AddAfterSelf(new XElement("Sublevel", 0));
            }
            record.SetElementValue("Sublevel", fullName.Count(c => c == ':'));
        }

        /// <summary>
        /// FullName from the Name and the ParentRef chain (parent found by ListID, else the
        /// ParentRef/FullName text as given).
        /// </summary>
        private string ComputeFullName(XElement record, string type, int depth)
        {
            string own = NormaliseName((string)record.Element("Name"));
            XElement parentRef = record.Element("ParentRef");
            if (parentRef == null)
            {
                return own;
            }
            string parentID = (string)parentRef.Element("ListID");
            XElement parent = parentID == null ? null : Family(type).FirstOrDefault(r => (string)r.Element("ListID") == parentID);
            string parentName = parent != null && depth < 32
                ? ComputeFullName(parent, TypeOf(parent), depth + 1)
                : NormaliseName((string)parentRef.Element("FullName"));
            return string.IsNullOrEmpty(parentName) ? own : parentName + ":" + own;
        }

        /// <summary>
        /// Recomputes FullName and Sublevel of the whole family after a rename or merge (the
        /// sub-records follow their parent), and writes changed names into every reference.
        /// </summary>
        private void RefreshFullNames(string type)
        {
            foreach (XElement record in Family(type).Where(r => r.Element("FullName") != null).ToList())
            {
                string fullName = ComputeFullName(record, TypeOf(record), 0);
                if (fullName != (string)record.Element("FullName"))
                {
                    record.SetElementValue("FullName", fullName);
                    record.SetElementValue("Sublevel", fullName.Count(c => c == ':'));
                    SyncReferences((string)record.Element("ListID"), (string)record.Element("ListID"), fullName);
                }
            }
        }

        /// <summary>Points every reference to oldListID at newListID / fullName (only where that changes something).</summary>
        private void SyncReferences(string oldListID, string newListID, string fullName)
        {
            foreach (XElement reference in Root.Descendants().Where(e => IsRef(e) && (string)e.Element("ListID") == oldListID
                && (oldListID != newListID || (string)e.Element("FullName") != fullName)).ToList())
            {
                reference.SetElementValue("ListID", newListID);
                reference.SetElementValue("FullName", fullName);
            }
        }

        /// <summary>
        /// Error 3100 when another record of the family already has the record's FullName.
        /// </summary>
        private void CheckUniqueName(XElement record, string type, XElement replaced)
        {
            string fullName = (string)record.Element("FullName");
            if (fullName != null && Family(type).Any(r => r != replaced && r != record && SameName((string)r.Element("FullName"), fullName)))
            {
                throw new QBStatusException("3100", "The name \"" + fullName + "\" of the list element is already in use.");
            }
        }

        /// <summary>
        /// Completes the references of a record: a reference given by FullName or ListID of a
        /// stored record gets both, with the record's own FullName ("A:" -> "A"). A reference to
        /// a record of a list the stand-in keeps (s_CheckedRefs, items, parents) that does not
        /// exist is refused (3140), as is a TxnID of another transaction that does not exist
        /// (3120); references to other lists (tax codes, terms ...) are kept as given.
        /// </summary>
        private void ResolveRefs(XElement record, string type)
        {
            foreach (XElement reference in record.Descendants().Where(IsRef).ToList())
            {
                string listID = (string)reference.Element("ListID");
                string fullName = (string)reference.Element("FullName");
                if (listID == null && fullName == null)
                {
                    continue;
                }
                string stem = reference.Name.LocalName.Substring(0, reference.Name.LocalName.Length - 3);
                XElement target = RefTargets(reference.Name.LocalName, type).FirstOrDefault(r => listID != null
                    ? (string)r.Element("ListID") == listID
                    : SameName((string)r.Element("FullName"), fullName));
                if (target == null && (stem.StartsWith("Item", StringComparison.Ordinal) || s_CheckedRefs.Any(n => stem.EndsWith(n, StringComparison.Ordinal))))
                {
                    throw new QBStatusException("3140", "There is an invalid reference to QuickBooks " + stem + " \"" + (fullName ?? listID) + "\" in the " + type + ": the record does not exist.");
                }
                if (target == null)
                {
                    continue;
                }
                if (listID == null)
                {
                    reference.AddFirst(new XElement("ListID", (string)target.Element("ListID")));
                }
                reference.SetElementValue("FullName", (string)target.Element("FullName"));
            }
            foreach (XElement txnID in record.Descendants().Where(e => e.Name.LocalName.EndsWith("TxnID", StringComparison.Ordinal) && e != record.Element("TxnID")).ToList())
            {
                if (ByID("TxnID", txnID.Value.Trim()) == null)
                {
                    throw NotFound(txnID.Value);
                }
            }
        }

        /// <summary>
        /// The list records a reference element can point to, from its name: ParentRef -> the
        /// record's own family, ItemXxxRef -> all items, EntityRef -> customers, vendors,
        /// employees, other names, else the types whose name ends the reference name
        /// (DepositToAccountRef -> Account).
        /// </summary>
        private IEnumerable<XElement> RefTargets(string referenceName, string ownType)
        {
            string stem = referenceName.Substring(0, referenceName.Length - 3);
            IEnumerable<XElement> lists = Root.Elements().Where(r => r.Element("ListID") != null);
            if (stem == "Parent")
            {
                return Family(ownType);
            }
            if (stem == "ParentSite")
            {
                return Records("InventorySite");
            }
            if (stem.StartsWith("Item", StringComparison.Ordinal))
            {
                return lists.Where(r => IsItemType(TypeOf(r)));
            }
            if (stem.EndsWith("Entity", StringComparison.Ordinal))
            {
                return lists.Where(r => s_EntityTypes.Contains(TypeOf(r)));
            }
            return lists.Where(r => stem.EndsWith(TypeOf(r), StringComparison.Ordinal));
        }

        /// <summary>
        /// ListMergeRq: points every reference to MergeFrom at MergeTo, deletes MergeFrom and
        /// returns MergedTo with ListID and the new EditSequence.
        /// </summary>
        public QBReply ListMerge(XElement request)
        {
            string type = ((string)request.Element("ListMergeType") ?? string.Empty).Trim();
            XElement from = MergeRecord(type, request.Element("MergeFrom"));
            XElement to = MergeRecord(type, request.Element("MergeTo"));
            if (from == to)
            {
                throw new QBStatusException("3180", "A list element cannot be merged with itself.");
            }
            string toID = (string)to.Element("ListID");
            SyncReferences((string)from.Element("ListID"), toID, (string)to.Element("FullName"));
            from.Remove();
            to.SetElementValue("EditSequence", NextEditSequence((string)to.Element("EditSequence")));
            to.SetElementValue("TimeModified", Now());
            RefreshFullNames(type);
            Changed = true;
            QBReply reply = new QBReply();
            reply.Rets.Add(new XElement("ListMergeType", type));
            reply.Rets.Add(new XElement("MergedTo",
                new XElement("ListID", toID),
                new XElement("FullName", (string)to.Element("FullName")),
                new XElement("EditSequence", (string)to.Element("EditSequence"))));
            return reply;
        }

        /// <summary>The MergeFrom / MergeTo record, with its EditSequence checked.</summary>
        private XElement MergeRecord(string type, XElement reference)
        {
            string listID = reference == null ? null : (string)reference.Element("ListID");
            XElement record = Family(type).FirstOrDefault(r => (string)r.Element("ListID") == listID);
            CheckEditSequence(record, listID, reference == null ? null : (string)reference.Element("EditSequence"));
            return record;
        }

        #endregion

        #region Cleared Status and Custom Fields

        /// <summary>
        /// ClearedStatusModRq: sets ClearedStatus on the transaction (or its line when TxnLineID
        /// is given) and returns ClearedStatusRet.
        /// </summary>
        public QBReply ClearedStatusMod(XElement body)
        {
            string txnID = (string)body.Element("TxnID");
            string lineID = (string)body.Element("TxnLineID");
            string status = (string)body.Element("ClearedStatus");
            XElement record = ByID("TxnID", txnID);
            if (record == null)
            {
                throw NotFound(txnID);
            }
            XElement target = record;
            if (!string.IsNullOrEmpty(lineID))
            {
                target = record.Descendants().FirstOrDefault(e => IsLine(e) && (string)e.Element("TxnLineID") == lineID);
                if (target == null)
                {
                    throw NotFound(lineID);
                }
            }
            target.SetElementValue("ClearedStatus", status);
            record.SetElementValue("EditSequence", NextEditSequence((string)record.Element("EditSequence")));
            record.SetElementValue("TimeModified", Now());
            Changed = true;
            QBReply reply = new QBReply();
            XElement ret = new XElement("ClearedStatusRet", new XElement("TxnID", txnID));
            if (!string.IsNullOrEmpty(lineID))
            {
                ret.Add(new XElement("TxnLineID", lineID));
            }
            ret.Add(new XElement("ClearedStatus", status));
            reply.Rets.Add(ret);
            return reply;
        }

        /// <summary>DataExtDefAddRq: stores a custom field definition (unique by OwnerID and DataExtName).</summary>
        private QBReply AddDataExtDef(XElement body)
        {
            string name = (string)body.Element("DataExtName");
            string owner = (string)body.Element("OwnerID") ?? "0";
            if (Records("DataExtDef").Any(r => (string)r.Element("DataExtName") == name && ((string)r.Element("OwnerID") ?? "0") == owner))
            {
                throw new QBStatusException("3100", "The name \"" + name + "\" of the list element is already in use.");
            }
            XElement record = new XElement("DataExtDefRet", body.Elements().Select(e => new XElement(e)));
            Root.Add(record);
            Changed = true;
            return Reply(record);
        }

        /// <summary>
        /// DataExtAddRq / DataExtModRq: sets a custom field value on a list record (ListDataExtType
        /// and ListObjRef) or a transaction (TxnID), stored as DataExtRet inside the record.
        /// </summary>
        public QBReply DataExt(XElement body, bool add)
        {
            string owner = (string)body.Element("OwnerID") ?? "0";
            string name = (string)body.Element("DataExtName");
            string listType = (string)body.Element("ListDataExtType");
            XElement objectRef = body.Element("ListObjRef");
            string key = listType != null
                ? (string)objectRef?.Element("ListID") ?? (string)objectRef?.Element("FullName")
                : (string)body.Element("TxnID");
            XElement record = listType != null
                ? Family(listType).FirstOrDefault(r => (string)r.Element("ListID") == key || SameName((string)r.Element("FullName"), key))
                : ByID("TxnID", key);
            if (record == null)
            {
                throw NotFound(key);
            }
            XElement existing = record.Elements("DataExtRet").FirstOrDefault(e => (string)e.Element("DataExtName") == name && (string)e.Element("OwnerID") == owner);
            if (add && existing != null)
            {
                throw new QBStatusException("3100", "The name \"" + name + "\" of the list element is already in use.");
            }
            if (!add && existing == null)
            {
                throw NotFound(name);
            }
            XElement definition = Records("DataExtDef").FirstOrDefault(r => (string)r.Element("DataExtName") == name);
            XElement ret = new XElement("DataExtRet",
                new XElement("OwnerID", owner),
                new XElement("DataExtName", name),
                new XElement("DataExtType", (string)definition?.Element("DataExtType") ?? "STR255TYPE"),
                new XElement("DataExtValue", (string)body.Element("DataExtValue") ?? string.Empty));
            existing?.Remove();
            record.Add(ret);
            Changed = true;
            QBReply reply = new QBReply();
            reply.Rets.Add(new XElement(ret));
            return reply;
        }

        #endregion

        #region Queries

        /// <summary>
        /// XxxQueryRq: the stored records of the type (ItemQueryRq: every item type) that pass
        /// all filters of the request, lists in FullName order. Supports iterator Start,
        /// Continue and Stop. No match: statusCode 500, Warn.
        /// </summary>
        public QBReply Query(string type, XElement request)
        {
            QBReply reply = new QBReply();
            QueryFilter filter = new QueryFilter(this, request);
            string iterator = (string)request.Attribute("iterator");
            if (iterator == "Continue" || iterator == "Stop")
            {
                string iteratorID = (string)request.Attribute("iteratorID") ?? string.Empty;
                List<XElement> rest;
                if (!s_Iterators.TryGetValue(iteratorID, out rest))
                {
                    if (iterator == "Continue")
                    {
                        throw new QBStatusException("3170", "There is no open iterator with the iteratorID \"" + iteratorID + "\".");
                    }
                    rest = new List<XElement>();
                }
                int count = iterator == "Stop" ? 0 : Math.Min(filter.MaxReturned ?? rest.Count, rest.Count);
                reply.Rets.AddRange(rest.Take(count));
                rest.RemoveRange(0, count);
                if (iterator == "Stop" || rest.Count == 0)
                {
                    s_Iterators.Remove(iteratorID);
                }
                reply.Attributes.Add(new XAttribute("iteratorRemainingCount", rest.Count));
                reply.Attributes.Add(new XAttribute("iteratorID", iteratorID));
                return reply;
            }
            bool list = !IsTxnType(type);
            IEnumerable<XElement> candidates = type == "Item" ? Root.Elements().Where(r => IsItemType(TypeOf(r))) : Records(type);
            List<XElement> rows = candidates.Where(r => filter.Matches(r, list)).Select(r => new XElement(r)).ToList();
            if (list)
            {
                rows = rows.OrderBy(r => (string)r.Element("FullName") ?? (string)r.Element("Name") ?? string.Empty, StringComparer.OrdinalIgnoreCase).ToList();
            }
            if (iterator == "Start")
            {
                int count = Math.Min(filter.MaxReturned ?? rows.Count, rows.Count);
                string iteratorID = Guid.NewGuid().ToString("B").ToUpperInvariant();
                s_Iterators[iteratorID] = rows.Skip(count).ToList();
                rows = rows.Take(count).ToList();
                reply.Attributes.Add(new XAttribute("iteratorRemainingCount", s_Iterators[iteratorID].Count));
                reply.Attributes.Add(new XAttribute("iteratorID", iteratorID));
            }
            else if (filter.MaxReturned.HasValue)
            {
                rows = rows.Take(filter.MaxReturned.Value).ToList();
            }
            if (rows.Count == 0)
            {
                reply.Code = "500";
                reply.Severity = "Warn";
                reply.Message = "The query request has not been fully completed. There was a required element (\"" + (filter.Key ?? type) + "\") that could not be found in QuickBooks.";
            }
            reply.Rets.AddRange(rows);
            return reply;
        }

        /// <summary>
        /// The filters of a query or report request, read from the element names wherever they
        /// are nested (TxnFilter, ListFilter, ORxxx wrappers, ReportPeriod): ListID / FullName /
        /// TxnID / RefNumber lists, NameFilter, NameRangeFilter, RefNumberFilter,
        /// RefNumberRangeFilter, TxnDate, modified-date and report-date ranges, ActiveStatus,
        /// PaidStatus, AccountType, MaxReturned, and reference filters (EntityFilter,
        /// AccountFilter, ReportAccountFilter, ItemFilter, ClassFilter, ...: ListID / FullName /
        /// ...WithChildren of the references ending in Entity / Account / Item / Class + Ref).
        /// </summary>
        private sealed class QueryFilter
        {
            private readonly QBCompanyFile m_Company;
            private readonly List<Func<XElement, bool>> m_Tests = new List<Func<XElement, bool>>();
            private bool m_HasIdentity;
            private string m_ActiveStatus;

            public QueryFilter(QBCompanyFile company, XElement request)
            {
                m_Company = company;
                Collect(request, null);
            }

            /// <summary>Gets the MaxReturned of the request.</summary>
            public int? MaxReturned { get; private set; }

            /// <summary>Gets the first ListID, FullName, TxnID or RefNumber asked for (for the not-found message).</summary>
            public string Key { get; private set; }

            /// <summary>Gets the report period as given, for report subtitles.</summary>
            public string FromDate { get; private set; }

            /// <summary>Gets the end of the report period as given.</summary>
            public string ToDate { get; private set; }

            /// <summary>
            /// Whether the record passes every filter. Lists queried without ListID / FullName
            /// return active records only unless ActiveStatus says otherwise.
            /// </summary>
            public bool Matches(XElement record, bool list)
            {
                if (list && !m_HasIdentity && m_ActiveStatus != "All")
                {
                    bool inactive = string.Equals((string)record.Element("IsActive"), "false", StringComparison.OrdinalIgnoreCase);
                    if (inactive != (m_ActiveStatus == "InactiveOnly"))
                    {
                        return false;
                    }
                }
                return m_Tests.All(test => test(record));
            }

            /// <summary>Reads the filter elements under parent; refStem is set inside a reference filter.</summary>
            private void Collect(XElement parent, string refStem)
            {
                List<string> ids = new List<string>();
                List<string> names = new List<string>();
                List<string> childNames = new List<string>();
                List<string> txnIDs = new List<string>();
                List<string> refNumbers = new List<string>();
                List<string> accountTypes = new List<string>();
                foreach (XElement element in parent.Elements())
                {
                    string value = element.Value.Trim();
                    switch (element.Name.LocalName)
                    {
                        case "ListID":
                            ids.Add(value);
                            break;
                        case "FullName":
                            names.Add(value);
                            break;
                        case "ListIDWithChildren":
                            XElement record = m_Company.Root.Elements().FirstOrDefault(r => (string)r.Element("ListID") == value);
                            childNames.Add(record == null ? value : (string)record.Element("FullName"));
                            break;
                        case "FullNameWithChildren":
                            childNames.Add(value);
                            break;
                        case "TxnID":
                            txnIDs.Add(value);
                            break;
                        case "RefNumber":
                        case "RefNumberCaseSensitive":
                            refNumbers.Add(value);
                            break;
                        case "AccountType":
                            accountTypes.Add(value);
                            break;
                        case "MaxReturned":
                            int max;
                            MaxReturned = int.TryParse(value, out max) && max > 0 ? max : (int?)null;
                            break;
                        case "ActiveStatus":
                            m_ActiveStatus = value;
                            break;
                        case "PaidStatus":
                            if (value == "PaidOnly" || value == "NotPaidOnly")
                            {
                                bool paid = value == "PaidOnly";
                                m_Tests.Add(r => string.Equals((string)r.Element("IsPaid"), "true", StringComparison.OrdinalIgnoreCase) == paid);
                            }
                            break;
                        case "FromModifiedDate":
                        case "FromTimeModified":
                            AddDateTest("TimeModified", value, true, false);
                            break;
                        case "ToModifiedDate":
                        case "ToTimeModified":
                            AddDateTest("TimeModified", value, false, false);
                            break;
                        case "FromClockInTime":
                            AddDateTest("ClockInTime", value, true, false);
                            break;
                        case "ToClockInTime":
                            AddDateTest("ClockInTime", value, false, false);
                            break;
                        case "FromTxnDate":
                        case "FromReportDate":
                            FromDate = value;
                            AddDateTest("TxnDate", value, true, true);
                            break;
                        case "ToTxnDate":
                        case "ToReportDate":
                            ToDate = value;
                            AddDateTest("TxnDate", value, false, true);
                            break;
                        case "FromRefNumber":
                            m_Tests.Add(r => r.Element("RefNumber") != null && CompareRefNumbers((string)r.Element("RefNumber"), value) >= 0);
                            break;
                        case "ToRefNumber":
                            m_Tests.Add(r => r.Element("RefNumber") != null && CompareRefNumbers((string)r.Element("RefNumber"), value) <= 0);
                            break;
                        case "FromName":
                            m_Tests.Add(r => string.Compare(OwnName(r), value, StringComparison.OrdinalIgnoreCase) >= 0);
                            break;
                        case "ToName":
                            m_Tests.Add(r => string.Compare(OwnName(r), value, StringComparison.OrdinalIgnoreCase) <= 0
                                || OwnName(r).StartsWith(value, StringComparison.OrdinalIgnoreCase));
                            break;
                        case "NameFilter":
                            AddMatchTest(element, "Name", OwnName);
                            Collect(element, refStem);
                            break;
                        case "RefNumberFilter":
                            AddMatchTest(element, "RefNumber", r => (string)r.Element("RefNumber") ?? string.Empty);
                            break;
                        default:
                            if (element.HasElements)
                            {
                                Collect(element, FilterStem(element.Name.LocalName) ?? refStem);
                            }
                            break;
                    }
                }
                if (ids.Count + names.Count + childNames.Count > 0)
                {
                    if (refStem == null)
                    {
                        m_HasIdentity = true;
                        Key = Key ?? ids.Concat(names).Concat(childNames).First();
                        m_Tests.Add(r => ids.Contains((string)r.Element("ListID")) || NameIn(OwnName(r), names, childNames));
                    }
                    else
                    {
                        // Entity filters look at the transaction's own entity, and at the lines only
                        // when it has none (journal entries); other filters at every reference.
                        m_Tests.Add(r => (refStem == "Entity" && r.Elements().Any(e => IsRefOf(e.Name.LocalName, refStem)) ? r.Elements() : r.Descendants())
                            .Any(e => IsRefOf(e.Name.LocalName, refStem) && (ids.Contains((string)e.Element("ListID")) || NameIn((string)e.Element("FullName"), names, childNames))));
                    }
                }
                if (txnIDs.Count > 0)
                {
                    Key = Key ?? txnIDs[0];
                    m_Tests.Add(r => txnIDs.Contains((string)r.Element("TxnID")));
                }
                if (refNumbers.Count > 0)
                {
                    Key = Key ?? refNumbers[0];
                    m_Tests.Add(r => refNumbers.Any(n => string.Equals(n, ((string)r.Element("RefNumber") ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase)));
                }
                if (accountTypes.Count > 0)
                {
                    m_Tests.Add(r => accountTypes.Contains((string)r.Element("AccountType")));
                }
            }

            /// <summary>MatchCriterion (StartsWith, Contains, EndsWith) on the value element of a NameFilter or RefNumberFilter.</summary>
            private void AddMatchTest(XElement filter, string valueName, Func<XElement, string> field)
            {
                string value = (string)filter.Element(valueName);
                if (value == null)
                {
                    return;
                }
                string criterion = (string)filter.Element("MatchCriterion") ?? "StartsWith";
                m_Tests.Add(r =>
                {
                    string text = field(r) ?? string.Empty;
                    switch (criterion)
                    {
                        case "Contains":
                            return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
                        case "EndsWith":
                            return text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
                        default:
                            return text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
                    }
                });
            }

            /// <summary>
            /// A from/to test on a date element. A To value without time includes that whole day;
            /// dateOnly compares calendar days (TxnDate). A vehicle mileage record has trip dates
            /// instead of TxnDate: it is in the range when its trip (TripStartDate to TripEndDate)
            /// overlaps it.
            /// </summary>
            private void AddDateTest(string field, string value, bool from, bool dateOnly)
            {
                DateTime? bound = ParseDate(value);
                if (!bound.HasValue)
                {
                    return;
                }
                bool wholeDay = dateOnly || !value.Contains("T");
                m_Tests.Add(r =>
                {
                    DateTime? date = ParseDate((string)(r.Element(field) ?? (field == "TxnDate" ? r.Element(from ? "TripEndDate" : "TripStartDate") : null)));
                    if (!date.HasValue)
                    {
                        return false;
                    }
                    if (from)
                    {
                        return dateOnly ? date.Value.Date >= bound.Value.Date : date.Value >= bound.Value;
                    }
                    return wholeDay ? date.Value < bound.Value.Date.AddDays(1) : date.Value <= bound.Value;
                });
            }

            /// <summary>
            /// The reference stem of a XxxFilter element (EntityFilter -> Entity, ReportAccountFilter
            /// -> Account); null for wrappers (TxnFilter, ListFilter) and non-filters.
            /// </summary>
            private static string FilterStem(string name)
            {
                if (!name.EndsWith("Filter", StringComparison.Ordinal))
                {
                    return null;
                }
                string stem = name.Substring(0, name.Length - 6);
                foreach (string prefix in new[] { "Report", "TimeTracking" })
                {
                    if (stem.StartsWith(prefix, StringComparison.Ordinal) && stem.Length > prefix.Length)
                    {
                        stem = stem.Substring(prefix.Length);
                    }
                }
                return stem == "Txn" || stem == "List" || stem.Length == 0 ? null : stem;
            }

            /// <summary>Whether a (full) name is one of names, or one of childNames or below it.</summary>
            private static bool NameIn(string fullName, List<string> names, List<string> childNames)
            {
                string name = NormaliseName(fullName);
                return name != null && (names.Any(n => SameName(n, name))
                    || childNames.Select(NormaliseName).Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)
                        || name.StartsWith(n + ":", StringComparison.OrdinalIgnoreCase)));
            }

            /// <summary>Compares reference numbers numerically when both are numbers, else as text.</summary>
            private static int CompareRefNumbers(string a, string b)
            {
                decimal x, y;
                if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out x) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out y))
                {
                    return x.CompareTo(y);
                }
                return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

        #region Reports

        /// <summary>
        /// GeneralSummaryReportQueryRq / GeneralDetailReportQueryRq: a ReportRet built from the
        /// stored transactions of the report period (and ReportAccountFilter etc.). Detail: one
        /// DataRow per transaction (Type, Date, Num, Name, Memo, Account, Amount). Summary: one
        /// DataRow per customer, vendor, employee, item, class, sales rep or account, chosen by
        /// the report type's name, with the summed amounts; both end with a TotalRow.
        /// </summary>
        public QBReply Report(XElement request, bool detail)
        {
            string reportType = ((string)request.Element(detail ? "GeneralDetailReportType" : "GeneralSummaryReportType") ?? string.Empty).Trim();
            QueryFilter filter = new QueryFilter(this, request);
            string[] types = ReportTxnTypes(reportType);
            List<XElement> txns = Root.Elements()
                .Where(r => IsTxnType(TypeOf(r)) && (types == null || types.Contains(TypeOf(r))) && filter.Matches(r, false) && ReportWants(reportType, r))
                .OrderBy(r => ParseDate((string)r.Element("TxnDate")) ?? DateTime.MinValue)
                .ToList();
            string[] titles;
            List<string[]> rows = new List<string[]>();
            decimal total = 0;
            if (detail)
            {
                titles = new[] { "Type", "Date", "Num", "Name", "Memo", "Account", "Amount" };
                foreach (XElement txn in txns)
                {
                    decimal amount = TxnAmount(txn);
                    total += amount;
                    rows.Add(new[]
                    {
                        SplitWords(TypeOf(txn)), (string)txn.Element("TxnDate") ?? string.Empty, (string)txn.Element("RefNumber") ?? string.Empty,
                        RefName(txn, "CustomerRef", "VendorRef", "EmployeeRef", "EntityRef") ?? string.Empty,
                        (string)txn.Element("Memo") ?? string.Empty, RefName(txn, "AccountRef") ?? string.Empty, FormatAmount(amount)
                    });
                }
            }
            else
            {
                titles = new[] { string.Empty, "Total" };
                string[] refNames = SummaryRefNames(reportType);
                Dictionary<string, decimal> sums = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
                foreach (XElement txn in txns)
                {
                    List<KeyValuePair<string, decimal>> parts = Lines(txn).Select(l => new KeyValuePair<string, decimal>(RefName(l, refNames), LineAmount(l)))
                        .Where(p => p.Key != null).ToList();
                    if (parts.Count == 0 && RefName(txn, refNames) != null)
                    {
                        parts.Add(new KeyValuePair<string, decimal>(RefName(txn, refNames), TxnAmount(txn)));
                    }
                    foreach (KeyValuePair<string, decimal> part in parts)
                    {
                        decimal sum;
                        sums.TryGetValue(part.Key, out sum);
                        sums[part.Key] = sum + part.Value;
                        total += part.Value;
                    }
                }
                rows.AddRange(sums.OrderBy(s => s.Key, StringComparer.OrdinalIgnoreCase).Select(s => new[] { s.Key, FormatAmount(s.Value) }));
            }
            XElement report = new XElement("ReportRet",
                new XElement("ReportTitle", SplitWords(reportType)),
                new XElement("ReportSubtitle", filter.FromDate == null && filter.ToDate == null ? "All Dates" : (filter.FromDate ?? string.Empty) + " through " + (filter.ToDate ?? string.Empty)),
                new XElement("ReportBasis", "Accrual"),
                new XElement("NumRows", rows.Count + 1),
                new XElement("NumColumns", titles.Length),
                new XElement("NumColTitleRows", 1));
            for (int column = 0; column < titles.Length; column++)
            {
                XElement title = new XElement("ColTitle", new XAttribute("titleRow", 1));
                if (titles[column].Length > 0)
                {
                    title.Add(new XAttribute("value", titles[column]));
                }
                bool amount = column == titles.Length - 1;
                report.Add(new XElement("ColDesc", new XAttribute("colID", column + 1), new XAttribute("dataType", amount ? "AMTTYPE" : "STRTYPE"),
                    title, new XElement("ColType", amount ? "Amount" : column == 0 && !detail ? "Label" : titles[column])));
            }
            XElement data = new XElement("ReportData");
            for (int row = 0; row < rows.Count; row++)
            {
                XElement dataRow = new XElement("DataRow", new XAttribute("rowNumber", row + 1));
                if (!detail)
                {
                    dataRow.Add(new XElement("RowData", new XAttribute("rowType", "name"), new XAttribute("value", rows[row][0])));
                }
                dataRow.Add(rows[row].Select((value, column) => new XElement("ColData", new XAttribute("colID", column + 1), new XAttribute("value", value))));
                data.Add(dataRow);
            }
            data.Add(new XElement("TotalRow", new XAttribute("rowNumber", rows.Count + 1),
                new XElement("ColData", new XAttribute("colID", 1), new XAttribute("value", "TOTAL")),
                new XElement("ColData", new XAttribute("colID", titles.Length), new XAttribute("value", FormatAmount(total)))));
            report.Add(data);
            QBReply reply = new QBReply();
            reply.Rets.Add(report);
            return reply;
        }

        /// <summary>The transaction types a report type covers; null for all.</summary>
        private static string[] ReportTxnTypes(string reportType)
        {
            string[] sales = { "Invoice", "SalesReceipt", "CreditMemo" };
            string[] purchases = { "Bill", "Check", "CreditCardCharge", "ItemReceipt", "VendorCredit" };
            switch (reportType)
            {
                case "CheckDetail":
                case "MissingChecks":
                    return new[] { "Check", "BillPaymentCheck" };
                case "DepositDetail":
                    return new[] { "Deposit" };
                case "OpenPOs":
                    return new[] { "PurchaseOrder" };
                case "PendingSales":
                    return new[] { "Invoice", "SalesReceipt" };
            }
            if (reportType.Contains("Sales") || reportType.Contains("Customer"))
            {
                return sales;
            }
            if (reportType.Contains("Purchase") || reportType.Contains("Vendor") || reportType.Contains("Expense"))
            {
                return purchases;
            }
            return null;
        }

        /// <summary>Per-record conditions of open purchase orders and pending sales.</summary>
        private static bool ReportWants(string reportType, XElement txn)
        {
            switch (reportType)
            {
                case "OpenPOs":
                    return (string)txn.Element("IsFullyReceived") != "true" && (string)txn.Element("IsManuallyClosed") != "true";
                case "PendingSales":
                    return (string)txn.Element("IsPending") == "true";
                default:
                    return true;
            }
        }

        /// <summary>The references a summary report groups by, from the report type's name.</summary>
        private static string[] SummaryRefNames(string reportType)
        {
            if (reportType.Contains("Item"))
            {
                return new[] { "ItemRef", "ItemGroupRef" };
            }
            if (reportType.Contains("Customer"))
            {
                return new[] { "CustomerRef" };
            }
            if (reportType.Contains("Vendor"))
            {
                return new[] { "VendorRef", "PayeeEntityRef" };
            }
            if (reportType.Contains("Employee") || reportType.Contains("Payroll"))
            {
                return new[] { "EmployeeRef", "EntityRef" };
            }
            if (reportType.Contains("Class"))
            {
                return new[] { "ClassRef" };
            }
            if (reportType.Contains("Rep"))
            {
                return new[] { "SalesRepRef" };
            }
            return new[] { "AccountRef" };
        }

        /// <summary>FullName of the first direct child reference whose name ends with one of refNames.</summary>
        private static string RefName(XElement element, params string[] refNames)
        {
            XElement reference = element.Elements().FirstOrDefault(e => refNames.Any(n => e.Name.LocalName.EndsWith(n, StringComparison.Ordinal)));
            return reference == null ? null : (string)reference.Element("FullName") ?? (string)reference.Element("ListID");
        }

        /// <summary>"ProfitAndLossStandard" -> "Profit And Loss Standard".</summary>
        private static string SplitWords(string name)
        {
            return Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }

        #endregion

        #region Host and Company

        /// <summary>HostQueryRq: the host with the supported qbXML versions and the company's country.</summary>
        public QBReply HostQuery()
        {
            XElement host = new XElement("HostRet",
                new XElement("ProductName", "QuickBooks Desktop (stand-in)"),
                new XElement("MajorVersion", 13),
                new XElement("MinorVersion", 0),
                new XElement("Country", (string)Root.Attribute("Country") ?? "US"));
            foreach (string version in new[] { "1.0", "1.1", "2.0", "2.1", "3.0", "4.0", "4.1", "5.0", "6.0", "7.0", "8.0", "10.0", "11.0", "12.0", "13.0" })
            {
                host.Add(new XElement("SupportedQBXMLVersion", version));
            }
            host.Add(new XElement("IsAutomaticLogin", "false"), new XElement("QBFileMode", "SingleUser"));
            QBReply reply = new QBReply();
            reply.Rets.Add(host);
            return reply;
        }

        /// <summary>CompanyQueryRq: the company name and country of the company file.</summary>
        public QBReply CompanyQuery()
        {
            string name = (string)Root.Attribute("CompanyName") ?? Path.GetFileNameWithoutExtension(m_Path);
            QBReply reply = new QBReply();
            reply.Rets.Add(new XElement("CompanyRet",
                new XElement("IsSampleCompany", "false"),
                new XElement("CompanyName", name),
                new XElement("LegalCompanyName", name),
                new XElement("Address", new XElement("Country", (string)Root.Attribute("Country") ?? "US"))));
            return reply;
        }

        #endregion

        #region Records and Helpers

        private IEnumerable<XElement> Records(string type)
        {
            return Root.Elements(type + "Ret");
        }

        /// <summary>The stored record whose idName (ListID, TxnID) is id; null when there is none.</summary>
        private XElement ByID(string idName, string id)
        {
            return Root.Elements().FirstOrDefault(r => id != null && (string)r.Element(idName) == id);
        }

        /// <summary>The records sharing a name space with the type: all items for an item type, else the type.</summary>
        private IEnumerable<XElement> Family(string type)
        {
            return IsItemType(type) || type == "Item" ? Root.Elements().Where(r => IsItemType(TypeOf(r))) : Records(type);
        }

        private static string TypeOf(XElement record)
        {
            string name = record.Name.LocalName;
            return name.EndsWith("Ret", StringComparison.Ordinal) ? name.Substring(0, name.Length - 3) : name;
        }

        private static bool IsTxnType(string type)
        {
            return s_TxnTypes.Contains(type);
        }

        private static bool IsItemType(string type)
        {
            return type.Length > 4 && type.StartsWith("Item", StringComparison.Ordinal) && !IsTxnType(type);
        }

        private static bool IsRef(XElement element)
        {
            return element.Name.LocalName.EndsWith("Ref", StringComparison.Ordinal) && element.HasElements;
        }

        /// <summary>Whether a reference name belongs to a reference filter stem (Entity: customer, vendor, employee, other name, entity refs).</summary>
        private static bool IsRefOf(string name, string stem)
        {
            if (stem == "Entity")
            {
                return new[] { "CustomerRef", "VendorRef", "EmployeeRef", "OtherNameRef", "EntityRef" }.Any(n => name.EndsWith(n, StringComparison.Ordinal));
            }
            return name.EndsWith(stem + "Ref", StringComparison.Ordinal);
        }

        /// <summary>Whether an element name (Add, Mod or Ret form) is a transaction line: ...Line, ...LineGroup, CashBackInfo.</summary>
        private static bool IsLineName(string name)
        {
            foreach (string suffix in new[] { "Ret", "Add", "Mod" })
            {
                if (name.Length > 3 && name.EndsWith(suffix, StringComparison.Ordinal))
                {
                    name = name.Substring(0, name.Length - 3);
                    break;
                }
            }
            // Point of Sale transaction lines are XxxItemRet (SalesOrderItemRet, VoucherItemRet ...).
            return name.EndsWith("Line", StringComparison.Ordinal) || name.EndsWith("LineGroup", StringComparison.Ordinal) || name == "CashBackInfo"
                || (name.Length > 4 && name.EndsWith("Item", StringComparison.Ordinal));
        }

        private static bool IsLine(XElement element)
        {
            return IsLineName(element.Name.LocalName);
        }

        /// <summary>The line list a line belongs to: InvoiceLineRet and InvoiceLineGroupRet -> InvoiceLine, journal lines -> JournalLine.</summary>
        private static string LineKind(string name)
        {
            if (name.StartsWith("Journal", StringComparison.Ordinal))
            {
                return "JournalLine";
            }
            return Regex.Replace(name, "(Ret|Add|Mod)$", string.Empty).Replace("Group", string.Empty);
        }

        /// <summary>The direct lines of a transaction, with the lines of line groups in place of the groups.</summary>
        private static IEnumerable<XElement> Lines(XElement txn)
        {
            return txn.Elements().Where(IsLine).SelectMany(l => l.Elements().Any(IsLine) ? l.Elements().Where(IsLine) : new[] { l });
        }

        private static decimal LineAmount(XElement line)
        {
            // Point of Sale lines have Qty and Price (or ExtendedPrice) instead of Amount.
            string text = (string)line.Element("Amount") ?? (string)line.Element("TotalAmount") ?? (string)line.Element("ExtendedPrice");
            decimal amount = text == null && line.Element("Qty") != null ? ParseAmount((string)line.Element("Qty")) * ParseAmount((string)line.Element("Price")) : ParseAmount(text);
            return line.Name.LocalName.StartsWith("CashBackInfo", StringComparison.Ordinal) ? -amount : amount;
        }

        /// <summary>The amount of a transaction: its total element, else the sum of its lines (journal: debits).</summary>
        private static decimal TxnAmount(XElement txn)
        {
            foreach (string name in new[] { "Amount", "TotalAmount", "AmountDue", "DepositTotal", "Subtotal", "CreditAmount" })
            {
                if (txn.Element(name) != null)
                {
                    return ParseAmount((string)txn.Element(name));
                }
            }
            return Lines(txn).Where(l => l.Name.LocalName != "JournalCreditLine").Sum(l => LineAmount(l));
        }

        /// <summary>
        /// Adds Amount = Quantity x Rate (or x Cost on purchase lines) where Amount is missing, and
        /// sets the type's total element to the sum of the lines.
        /// </summary>
        private static void ComputeAmounts(XElement record, string type)
        {
            foreach (XElement element in new[] { record }.Concat(record.Descendants()).Where(e => e.Element("Amount") == null && e.Element("Quantity") != null && (e.Element("Rate") ?? e.Element("Cost")) != null).ToList())
            {
                XElement price = element.Element("Rate") ?? element.Element("Cost");
                decimal quantity, rate;
                if (decimal.TryParse((string)element.Element("Quantity"), NumberStyles.Number, CultureInfo.InvariantCulture, out quantity)
                    && decimal.TryParse((string)price, NumberStyles.Number, CultureInfo.InvariantCulture, out rate))
                {
                    price.AddAfterSelf(new XElement("Amount", FormatAmount(quantity * rate)));
                }
            }
            string totalName;
            if (s_TotalElements.TryGetValue(type, out totalName) && record.Elements().Any(IsLine))
            {
                record.SetElementValue(totalName, FormatAmount(Lines(record).Sum(l => LineAmount(l))));
            }
        }

        /// <summary>Error 3120 when the record is missing, 3200 when the edit sequence is not the current one.</summary>
        private static void CheckEditSequence(XElement record, string id, string editSequence)
        {
            if (record == null)
            {
                throw NotFound(id);
            }
            if (editSequence != (string)record.Element("EditSequence"))
            {
                throw new QBStatusException("3200", "The provided edit sequence \"" + editSequence + "\" is out-of-date.");
            }
        }

        private static QBStatusException NotFound(string id)
        {
            return new QBStatusException("3120", "Object \"" + id + "\" specified in the request cannot be found.");
        }

        private static QBReply Reply(XElement record)
        {
            QBReply reply = new QBReply();
            reply.Rets.Add(new XElement(record));
            return reply;
        }

        /// <summary>FullName of a record, else its Name.</summary>
        private static string OwnName(XElement record)
        {
            return (string)record.Element("FullName") ?? (string)record.Element("Name") ?? string.Empty;
        }

        /// <summary>"A : B :" -> "A:B": trims, drops trailing colons, trims each level.</summary>
        internal static string NormaliseName(string name)
        {
            if (name == null)
            {
                return null;
            }
            string text = name.Trim();
            while (text.EndsWith(":", StringComparison.Ordinal))
            {
                text = text.Substring(0, text.Length - 1).TrimEnd();
            }
            return string.Join(":", text.Split(':').Select(part => part.Trim()));
        }

        private static bool SameName(string a, string b)
        {
            return a != null && b != null && string.Equals(NormaliseName(a), NormaliseName(b), StringComparison.OrdinalIgnoreCase);
        }

        private long NextNumber(string counter)
        {
            long next = (long?)Root.Attribute(counter) ?? 1;
            Root.SetAttributeValue(counter, next + 1);
            return next;
        }

        /// <summary>A new ListID like "80000001-1700000000".</summary>
        private string NewListID()
        {
            return (0x80000000L + NextNumber("NextID")).ToString("X8") + "-" + UnixTime();
        }

        /// <summary>A new TxnID or TxnLineID like "1A-1700000000".</summary>
        private string NewTxnID()
        {
            return NextNumber("NextID").ToString("X") + "-" + UnixTime();
        }

        /// <summary>The current Unix time, or one more than the old EditSequence when that is not older.</summary>
        private static string NextEditSequence(string old)
        {
            long now = UnixTime();
            long previous;
            if (long.TryParse(old, out previous) && previous >= now)
            {
                now = previous + 1;
            }
            return now.ToString(CultureInfo.InvariantCulture);
        }

        private static long UnixTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static string Now()
        {
            return DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        }

        private static DateTime? ParseDate(string text)
        {
            DateTime date;
            return text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        private static decimal ParseAmount(string text)
        {
            decimal amount;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : 0m;
        }

        private static string FormatAmount(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
