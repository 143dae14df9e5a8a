/*
 * Queries build-assembly transactions through QBCommonUtilities, parses the XML reply with
 * XmlDocument, and turns each BuildAssemblyRet element into a BuildAssemblyList record added to
 * this collection. The Populate overloads differ only in the query helper and filter arguments
 * they send; the parsing walk after the fetch is the same in each. For every component line,
 * checkNullEntries runs before the line's children are read, so it works on the slot the walk then
 * fills. GetAllBuildAssemblyList collects distinct assembly-reference texts instead and publishes
 * a display list to the CommonUtilities singleton. All methods read the loader BackgroundWorker
 * from the open TransactionImporter form and stop early on cancellation.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.Globalization;

#endregion

namespace Streams
{
    /// <summary>
    /// A Collection of BuildAssemblyList records that fills itself: each Populate overload calls
    /// this.Add for every parsed transaction and returns the same instance, so the caller's
    /// reference and the return value are one object. Nothing in the class clears the collection.
    /// Calling Populate twice on one instance therefore appends the second result after the first,
    /// and records from the earlier call stay in place.
    /// </summary>
    public class QBBuildAssemblylListCollection : Collection<BuildAssemblyList>
    {
        /// <summary>
        /// Raw XML text of the most recent reply that was not empty, written by every method before
        /// its parse loop starts. An empty reply leaves the earlier value untouched. Until some
        /// method loads a reply the field holds string.Empty, and that is what GetXmlFileData
        /// returns.
        /// </summary>
        private string XmlFileData = string.Empty;

        /// <summary>
        /// Fetches every build-assembly transaction and returns the distinct texts of their
        /// ItemInventoryAssemblyRef elements in first-seen order. As a side effect it stores a
        /// parallel list of display strings in
        /// CommonUtilities.GetInstance().BuildAssemblyListWithType. Unlike the Populate overloads
        /// it builds no BuildAssemblyList records and adds nothing to this collection.
        /// </summary>
        public List<string> GetAllBuildAssemblyList(string QBFileName)
        {
            // The request name BuildAssemblyQueryRq is sent with the company file name, and the
            // helper's XML text comes back as a string; both null and empty are handled just
            // below.
            string resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq",QBFileName);
            // Holds the unique reference texts returned to the caller; its Contains check is what
            // keeps duplicates out, and the display list declared next is only appended to when
            // this one is.
            List<string> BuildAssemblyNameList = new List<string>();
            // Gets exactly one entry for each entry added to the name list, in the same order, so
            // index i of both lists refers to the same assembly reference.
            List<string> BuildAssemblyNameLisWithtType = new List<string>();
            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();

            //Return an empty list if there is no BuildAssembly
            if (resBuildAssemblyXmlList == string.Empty || resBuildAssemblyXmlList == null)
            {
                // On an empty or null reply the method returns before touching CommonUtilities, so
                // BuildAssemblyListWithType keeps whatever an earlier call stored, and XmlFileData
                // is not changed either.
                return BuildAssemblyNameList;
            }

            // LoadXml throws XmlException when the reply is not well-formed XML; nothing here
            // catches it, so the exception reaches the caller and the shared display list is left
            // as it was.
            outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);            
            // Stored before any record is read, so GetXmlFileData returns this reply even if the
            // loop below is cut short by cancellation.
            XmlFileData = resBuildAssemblyXmlList;

            // Application.OpenForms is indexed by form name, so the TransactionImporter form must
            // be open: with no such form the indexer yields null and reading
            // backgroundWorkerQBItemLoader from it throws NullReferenceException.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // GetElementsByTagName finds BuildAssemblyRet elements at any depth in document order,
            // so the returned names follow the order of the transactions in the reply.
            foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
            {
                // When cancellation is requested the remaining BuildAssemblyRet elements are
                // skipped, but the loop still runs to its end and the partial lists are published
                // and returned; the Populate overloads return null in the same situation instead.
                if (!bw.CancellationPending)
                {
                    //To get BuildAssemblyListFullName
                    foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                    {
                        string nodeName = BuildAssemblyListDetail.Name;
                        // Only direct children of BuildAssemblyRet are examined, so an element of
                        // this name nested deeper is ignored. InnerText of the reference element
                        // joins the text of all its child elements, so the stored value is that
                        // combined text rather than the value of any single child.
                        if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                        {
                            // The check is an exact, case-sensitive string match and scans the
                            // whole list each time. Two transactions for the same assembly give
                            // one entry: references with texts A, B and A, in that order, yield
                            // the list A, B.
                            if (!BuildAssemblyNameList.Contains(BuildAssemblyListDetail.InnerText))
                            {
                                BuildAssemblyNameList.Add(BuildAssemblyListDetail.InnerText);
                                // The display form is the reference text, five spaces, a colon,
                                // five spaces and the word BuildAssembly; a reference text Widget
                                // becomes Widget     :     BuildAssembly.
                                string typewithName = BuildAssemblyListDetail.InnerText + "     :     BuildAssembly";
                                BuildAssemblyNameLisWithtType.Add(typewithName);
                            }
                        }
                    }
                }
            }
            // The singleton's list is replaced, not merged, on each call that gets past the
            // empty-reply check, so after two calls only the second call's display strings remain
            // there.
            DataProcessingBlocks.CommonUtilities.GetInstance().BuildAssemblyListWithType = BuildAssemblyNameLisWithtType;
            return BuildAssemblyNameList;
        }

        /// <summary>
        /// Fills the collection with every build-assembly transaction the unfiltered query returns,
        /// one record per BuildAssemblyRet, with each component line's item, quantities, site,
        /// location, serial and lot values stored in per-line arrays. Returns this collection when
        /// the walk finishes or the reply is empty, and null if cancellation is seen before a
        /// record.
        /// </summary>
        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName)
        {
            string resBuildAssemblyXmlList = string.Empty;
            // Same unfiltered request as GetAllBuildAssemblyList; each method issues its own query
            // and the two share nothing except the XmlFileData field.
            resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq",QBFileName);
           
            BuildAssemblyList BuildAssemblyList;
            // The worker is read once from the open TransactionImporter form, which must exist,
            // and its cancellation flag is then checked before each transaction is parsed.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Only an empty string skips parsing; in that case the method returns this collection
            // unchanged, still holding whatever earlier calls added.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);               
                // Written before the loop, so a cancelled call still leaves this reply in
                // XmlFileData even though it returns null.
                XmlFileData = resBuildAssemblyXmlList;

                // Each BuildAssemblyRet element becomes exactly one BuildAssemblyList record,
                // added in document order, so for a completed call the collection's new entries
                // line up one to one with the reply's transactions.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // Cancellation is checked once per transaction, before its record is built; a
                    // record already being parsed is finished and added first. On cancellation the
                    // method returns null at once, skipping RemoveAll, and the records added so
                    // far remain in this collection.
                    if (!bw.CancellationPending)
                    {
                        // Index of the next free slot in the per-line arrays; it starts at zero
                        // for every transaction and rises by one only after a ComponentItemLineRet
                        // element has been read.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Every per-line array is sized to the transaction's child-node count,
                        // which is never smaller than its number of component lines because each
                        // line is itself one of those children. A transaction with TxnID, TxnDate,
                        // ItemInventoryAssemblyRef and two ComponentItemLineRet children gets
                        // arrays of length 5; slots 0 and 1 are filled and slots 2 to 4 stay null.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];

                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            // The tests below are separate if statements rather than an else-if
                            // chain, so each child's name is compared with every field name. When
                            // an element name occurs more than once among the children, the later
                            // element overwrites the earlier value.
                            string nodeName = BuildAssemblyListDetail.Name;
                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            // Only the FullName child of the assembly reference is kept and its
                            // other children are ignored; if the reference has no FullName child,
                            // the property keeps the value it was given before this loop.
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }
                                }
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                // Convert.ToBoolean accepts true or false in any letter case, with
                                // surrounding white space; any other text throws FormatException,
                                // which ends the call with the records added so far left in this
                                // collection.
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                // QuantityCanBuild, QuantityOnHand and QuantityOnSalesOrder are
                                // stored as raw element text with no parsing, so they carry
                                // whatever number format the reply used; only QuantityToBuild is
                                // converted to a number.
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                // The transaction date is kept as the element's text exactly as
                                // received; no date parsing or reformatting happens on this path.
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Called with the current slot index before the line's children
                                // are read, so it works on the same slot the loop below fills. It
                                // looks for each expected child by name and sets that slot to null
                                // in the arrays whose child is absent.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    // The item reference supplies two values for the current slot:
                                    // its ListID goes into TxnLineID and its FullName into
                                    // ItemRefFullName. Other children of ItemRef are ignored.
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // Texts longer than 36 characters keep only their
                                                // first 36, and the result is then trimmed. A
                                                // 40-character value loses its last 4 characters; if
                                                // the kept part ends in spaces, trimming makes it
                                                // shorter still. Values of 36 characters or fewer
                                                // are stored as received, without trimming.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }
                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // Same cut as for ListID with a limit of 209: a
                                                // 250-character full name keeps its first 209
                                                // characters and is then trimmed, so it can end up
                                                // shorter than 209. Names of 209 characters or fewer
                                                // are stored exactly, surrounding spaces included.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    // Desc, QuantityOnHand and QuantityNeeded are direct children
                                    // of the component line and are stored as raw text at the
                                    // current slot. QuantityOnHand here fills the per-line array,
                                    // while the element of the same name directly under
                                    // BuildAssemblyRet fills the record-level QuantityOnHand.
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    // Inside a component line, InventorySiteRef and
                                    // InventorySiteLocationRef fill the per-line arrays from their
                                    // FullName child; the elements of the same names directly
                                    // under BuildAssemblyRet are handled further down and fill
                                    // record-level properties instead.
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    // SerialNumber and LotNumber inside a component line go into
                                    // the per-line arrays at the current slot; the record-level
                                    // SerialNumber and LotNumber properties are set only from
                                    // elements directly under BuildAssemblyRet.
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                }
                                // Advanced once per ComponentItemLineRet, whether or not the line
                                // had any recognised children, so the k-th line of a transaction
                                // always lands in slot k-1. With three component lines the counter
                                // is 0, 1 and 2 while reading and ends at 3.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // Convert.ToDecimal parses with the invariant culture. Empty or
                                // non-numeric text throws FormatException. Nothing here catches
                                // it, so the whole call ends with the exception, and records added
                                // before it stay in this collection. A record without this element
                                // keeps the property's default value.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            // Record-level site: only the FullName child of an InventorySiteRef
                            // directly under BuildAssemblyRet is stored, in
                            // InventorySiteRefFullName; a site reference without a FullName child
                            // leaves the property unset.
                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }
                                }
                            }

                            // Record-level location follows the same rule as the site above,
                            // reading only the FullName child into
                            // InventorySiteLocationRefFullName.
                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }
                                }
                            }

                            // These record-level serial and lot values come only from children of
                            // BuildAssemblyRet; serial and lot numbers inside component lines were
                            // already stored in the per-line arrays and do not reach these
                            // properties.
                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // The record is added only after every child has been read; if a
                        // conversion throws while this transaction is parsed, this record is never
                        // added, though records from earlier transactions stay in the collection.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Clears the parsed tree once every transaction has been read; the raw reply text
                // is still available through XmlFileData.
                outputXMLDocOfBuildAssemblyList.RemoveAll();  
            }
            // Returns the same instance the method was called on, now holding this call's records
            // after any left by earlier calls.
            return this;
        }

        /// <summary>
        /// Date-filtered variant: the start date is a DateTime and the end date a string, and both
        /// are handed to ModifiedGetListFromQuickBook. Parsing, cancellation handling and the
        /// return value work as in the unfiltered overload.
        /// </summary>
        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, DateTime FromDate, string ToDate, bool inActiveFilter)
        {
            string resBuildAssemblyXmlList = String.Empty;
            // Only this overload fetches through ModifiedGetListFromQuickBook; the string ToDate
            // reaches the helper unchanged, with no parsing or checking in this method.
            resBuildAssemblyXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("BuildAssemblyQueryRq", QBFileName, FromDate, ToDate);             
            BuildAssemblyList BuildAssemblyList;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // As in the other Populate overloads, only an empty string skips parsing, and the
            // collection is then returned as it stands.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);                
                XmlFileData = resBuildAssemblyXmlList;

                // Each BuildAssemblyRet in the date-filtered reply produces one record, in
                // document order.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // A pending cancellation seen before any transaction makes this overload
                    // return null, with the records added before that point still in this
                    // collection.
                    if (!bw.CancellationPending)
                    {

                        // Slot counter for this transaction's component lines, reset to zero for
                        // each BuildAssemblyRet.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Arrays are sized by the transaction's child count; a transaction with
                        // four children, one of them a ComponentItemLineRet, gets length-4 arrays
                        // with only slot 0 written.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;

                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        // The assembly reference contributes only its FullName; a
                                        // reference lacking that child leaves this property with
                                        // its earlier value.
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                // Only true or false text, in any letter case, converts; anything
                                // else throws FormatException and ends the call.
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Runs before the children are read, so the slot it marks is the
                                // one the loop below writes into; for the first component line of
                                // a transaction that slot is 0.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // A ListID longer than 36 characters is cut to its
                                                // first 36 and trimmed, so a 38-character text keeps
                                                // 36 characters or fewer; shorter IDs are kept
                                                // exactly.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // The test is strictly greater than 209, so a name
                                                // of exactly 209 characters is stored untouched and
                                                // untrimmed, while a 210-character name loses its
                                                // last character and is then trimmed.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;

                                    }
                                }
                                // The counter moves on after each component line, so a
                                // transaction's second line is written into slot 1.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // This parse uses the invariant culture and throws
                                // FormatException on text it cannot read, ending the call.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            // Record-level site reference, kept apart from the per-line site
                            // arrays filled inside ComponentItemLineRet.
                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // Added once all of the transaction's children have been read.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Reached only when the loop finishes without cancellation, since the cancellation
                // branch returns before it.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection with the date-filtered records appended after any earlier
            // ones.
            return this;
        }

        /// <summary>
        /// Get BuildAssemblyList
        /// </summary>
        /// <param name="QBFileName">Quickbook file name</param>
        /// <param name="inActiveFilter">to populate inactive BuildAssemblys</param>
        /// <returns></returns>
        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, bool inActiveFilter) 
        {
            // Starts empty and is replaced by exactly one of the two fetches below.
            string resBuildAssemblyXmlList = string.Empty;
            // inActiveFilter only picks the query helper: false sends the request through
            // GetListFromQuickBook, true through GetListFromQuickBookForInactive. Everything after
            // the fetch is the same parse as in the other overloads.
            if (!inActiveFilter)
            {
                resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq", QBFileName);
            }
            else
            {
                resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBookForInactive("BuildAssemblyQueryRq", QBFileName);
            }

            BuildAssemblyList BuildAssemblyList;
            // The open TransactionImporter form is a precondition here as well; without it,
            // reading its worker throws NullReferenceException before any parsing.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty reply from either helper returns this collection unchanged.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);                
                // XmlFileData takes this reply whichever of the two helpers produced it.
                XmlFileData = resBuildAssemblyXmlList;

                // Each BuildAssemblyRet found anywhere in the reply is turned into one record, in
                // document order.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // A pending cancellation makes this overload return null before the next
                    // transaction; records already added stay in the collection.
                    if (!bw.CancellationPending)
                    {
                        // Per-transaction line counter, so line numbering never carries over from
                        // one transaction to the next.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Each array property gets a fresh array for this record, so no two
                        // records share an array and writes into one record's slots never show up
                        // in another's.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            // The assembly reference's FullName becomes
                            // ItemInventoryAssemblyRefFullName; any other child of the reference
                            // is skipped.
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;

                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                // Convert.ToBoolean parses the IsPending text; text other than
                                // true or false in some letter case throws FormatException.
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // The line counter is passed by value before it is advanced, so
                                // checkNullEntries and the loop below agree on the slot for this
                                // line.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // IDs over 36 characters are cut to 36 and trimmed;
                                                // shorter ones are stored exactly, spaces included.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // Full names over 209 characters are cut to 209 and
                                                // trimmed; the rest are stored as received.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;

                                    }
                                }
                                // After this increment the next component line of the same
                                // transaction writes one slot further on.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // Parsing uses the invariant culture; unreadable text throws
                                // FormatException and ends the call.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // The finished record enters the collection; a FormatException from one of
                        // this transaction's conversions would have kept it out.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // The parsed tree is emptied only after a complete walk.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection, which may also hold records from earlier calls on the same
            // instance.
            return this;
        }
        /// <summary>
        /// To populate BuildAssembly List between the given dates
        /// </summary>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <param name="inActiveFilter"></param>
        /// <returns></returns>
        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            // Starts empty and is overwritten by the date-range fetch below.
            string resBuildAssemblyXmlList = String.Empty;
            // Date-range variant where both bounds are DateTime values, passed with the company
            // file name to the GetListFromQuickBook overload that takes two dates.
            resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq", QBFileName, FromDate, ToDate);
           
            BuildAssemblyList BuildAssemblyList;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            
            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Only an empty reply skips the parse; this collection is then returned unchanged.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);                
                // Saved before the walk, so a later cancellation does not undo it.
                XmlFileData = resBuildAssemblyXmlList;

                // One record per BuildAssemblyRet in the date-range reply, in document order.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // Cancellation before a transaction returns null; earlier records remain in
                    // this collection.
                    if (!bw.CancellationPending)
                    {
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // With a transaction of six children the arrays have length 6, which
                        // covers up to six component lines.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;

                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Missing children of this line leave null in its slot; the slot
                                // index is the counter before it is incremented.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // ListID longer than 36 characters: only the first
                                                // 36 are kept, then trimmed.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // FullName longer than 209 characters: only the
                                                // first 209 are kept, then trimmed.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;

                                    }
                                }
                                // Counts this component line; the next one uses the following
                                // slot.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // With the invariant culture the decimal separator is a period and
                                // commas group digits, so 2.5 becomes 2.5 and 1,250.5 becomes
                                // 1250.5 regardless of the machine's regional settings; a
                                // transaction without this element keeps the property's default.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        // Site FullName directly under BuildAssemblyRet, stored
                                        // once per record.
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // The record joins the collection after its children have all been read.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Reached only after an uncancelled walk.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection, date-range records appended after any earlier ones.
            return this;
        }

        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Starts empty and is replaced by the reference-number fetch below.
            string resBuildAssemblyXmlList = String.Empty;
            // Reference-number range variant: FromRefnum and ToRefnum are passed as strings with
            // no check in this method, so empty or reversed bounds reach the helper as given.
            resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq", QBFileName, FromRefnum, ToRefnum);

            BuildAssemblyList BuildAssemblyList;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty reply returns this collection unchanged.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);
                // The reference-number reply is kept for GetXmlFileData before parsing begins.
                XmlFileData = resBuildAssemblyXmlList;

                // Each BuildAssemblyRet in the reply produces one record.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // Cancellation before a transaction returns null, leaving earlier records in
                    // place.
                    if (!bw.CancellationPending)
                    {
                        // Reset per transaction so each record's line arrays start at slot 0.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Arrays are sized by the transaction's child count, which bounds the
                        // number of component lines.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;

                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Marks absent children of this line with null in the current slot
                                // before the loop fills present ones.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // IDs longer than 36 characters keep their first 36,
                                                // trimmed.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // Names longer than 209 characters keep their first
                                                // 209, trimmed.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                }
                                // One increment per component line keeps line k in slot k-1.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // Invariant-culture parse; FormatException ends the call.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }
                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }
                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // Adds the record after its last child is read.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Clears the parsed document after a complete walk.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection with the reference-number records appended.
            return this;
        }

        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            // Starts empty and is replaced by the combined date and reference-number fetch.
            string resBuildAssemblyXmlList = String.Empty;
            // Combines a DateTime range with a reference-number range in one request; the
            // six-argument helper receives both sets of bounds together.
            resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
           
            BuildAssemblyList BuildAssemblyList;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // Only an empty reply skips parsing.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);                
                // Stored for GetXmlFileData before the walk starts.
                XmlFileData = resBuildAssemblyXmlList;

                // One record per BuildAssemblyRet, in document order.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // A pending cancellation returns null before the next transaction is read.
                    if (!bw.CancellationPending)
                    {

                        // Line counter for this transaction only.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Each per-line array holds one slot per child node of the transaction,
                        // enough for every component line it contains.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Sets null in the current slot for each child this line lacks.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList, BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // ListID over 36 characters is cut to 36 and
                                                // trimmed.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // FullName over 209 characters is cut to 209 and
                                                // trimmed.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;

                                    }
                                }
                                // Advances to the next slot for the following component line.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // Invariant-culture parse; unreadable text throws FormatException.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // The completed record is added to this collection.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Runs only when no cancellation stopped the walk.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection holding the combined-filter records after any earlier ones.
            return this;
        }

        /// <summary>
        /// Clears the slot at index count in the per-line arrays for each expected child the
        /// component line lacks. SelectSingleNode with a ./ path looks only at direct children of
        /// the line, by exact element name. count must be below the arrays' length; the callers
        /// keep that true by passing their line counter before incrementing it.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref BuildAssemblyList buildAssemblyList, int count)
        {
            // The path is built from the text of the QBBuildAssemblyList member, so it matches the
            // same element names the parse loops compare against. A missing ItemRef clears both
            // TxnLineID and ItemRefFullName, since both values are read from that reference.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.ItemRef) == null)
            {
                buildAssemblyList.TxnLineID[count] = null;
                buildAssemblyList.ItemRefFullName[count] = null;
            }
            // Only the line's own Desc child counts; an element of that name elsewhere in the
            // transaction is not seen from this node.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.Desc) == null)
            {
                buildAssemblyList.ItemRefDesc[count] = null;
            }
            // Tests the line's own QuantityOnHand child; a QuantityOnHand directly under
            // BuildAssemblyRet is not visible from the line node.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.QuantityOnHand) == null)
            {
                buildAssemblyList.ItemRefQuantityOnHand[count] = null;
            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.QuantityNeeded) == null)
            {
                buildAssemblyList.ItemRefQuantityNeeded[count] = null;
            }
            // Tests for the line's own InventorySiteRef; the record-level site reference does not
            // affect this slot.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.InventorySiteRef) == null)
            {
                buildAssemblyList.ItemRefInventorySiteRef[count] = null;
            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.InventorySiteLocationRef) == null)
            {
                buildAssemblyList.ItemRefInventorySiteLocationRef[count] = null;
            }
            // Serial and lot checks use the line's direct children only, matching where the parse
            // loops read the per-line values from.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.SerialNumber) == null)
            {
                buildAssemblyList.ItemRefSerialNumber[count] = null;
            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBBuildAssemblyList.LotNumber) == null)
            {
                buildAssemblyList.ItemRefLotNumber[count] = null;
            }
        }
        /// <summary>
        /// Combined filter with a DateTime start, a string end date and a reference-number range;
        /// the end date is converted before the fetch, and parsing after it works as in the other
        /// overloads.
        /// </summary>
        public Collection<BuildAssemblyList> PopulateBuildAssemblyList(string QBFileName, DateTime FromDate, string ToDate, string FromRefnum, string ToRefnum)
        {
            // Convert.ToDateTime in the call below uses the current culture, so the same text can
            // give different dates on machines with different date orders; unreadable text throws
            // FormatException before any query is sent, and a null string yields
            // DateTime.MinValue.
            string resBuildAssemblyXmlList = String.Empty;
            // The string end date is read as a date for the date-and-reference-number query.
            resBuildAssemblyXmlList = QBCommonUtilities.GetListFromQuickBook("BuildAssemblyQueryRq", QBFileName, FromDate, Convert.ToDateTime(ToDate), FromRefnum, ToRefnum);           
            BuildAssemblyList BuildAssemblyList;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            XmlDocument outputXMLDocOfBuildAssemblyList = new XmlDocument();
            string CASAccountID = string.Empty;
            string RegionalSettings = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty reply returns this collection unchanged.
            if (resBuildAssemblyXmlList != string.Empty)
            {
                outputXMLDocOfBuildAssemblyList.LoadXml(resBuildAssemblyXmlList);                
                // Saved before the walk so it survives a cancelled call.
                XmlFileData = resBuildAssemblyXmlList;

                // One record per BuildAssemblyRet in document order.
                foreach (XmlNode bNode in outputXMLDocOfBuildAssemblyList.GetElementsByTagName(QBBuildAssemblyList.BuildAssemblyRet.ToString()))
                {
                    // Cancellation before a transaction returns null; already-added records
                    // remain.
                    if (!bw.CancellationPending)
                    {
                        // Per-transaction slot counter, starting at zero.
                        int BuildAssemblyItemLineCount = 0;
                        BuildAssemblyList = new BuildAssemblyList();
                        // Arrays are sized by the transaction's child count, so the line counter
                        // stays within bounds.
                        BuildAssemblyList.FullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = new string[bNode.ChildNodes.Count].ToString();
                        BuildAssemblyList.ItemRefDesc = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefFullName = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityNeeded = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefQuantityOnHand = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.Name = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteLocationRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefInventorySiteRef = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefLotNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.ItemRefSerialNumber = new string[bNode.ChildNodes.Count];
                        BuildAssemblyList.TxnLineID = new string[bNode.ChildNodes.Count];
                        //To get BuildAssemblyListFullName
                        foreach (System.Xml.XmlNode BuildAssemblyListDetail in bNode.ChildNodes)
                        {
                            string nodeName = BuildAssemblyListDetail.Name;

                            if (nodeName.Equals(QBBuildAssemblyList.TxnID.ToString()))
                            {
                                BuildAssemblyList.TxnID = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnNumber.ToString()))
                            {
                                BuildAssemblyList.TxnNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.ItemInventoryAssemblyRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;

                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.ItemInventoryAssemblyRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.IsPending.ToString()))
                            {
                                BuildAssemblyList.IsPending = Convert.ToBoolean(BuildAssemblyListDetail.InnerText);
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityCanBuild.ToString()))
                            {
                                BuildAssemblyList.QuantityCanBuild = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                            {
                                BuildAssemblyList.QuantityOnHand = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityOnSalesOrder.ToString()))
                            {
                                BuildAssemblyList.QuantityOnSalesOrder = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.TxnDate.ToString()))
                            {
                                BuildAssemblyList.TxnDate = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.RefNumber.ToString()))
                            {
                                BuildAssemblyList.RefNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.ComponentItemLineRet.ToString()))
                            {
                                // Called with the slot this line is about to fill.
                                checkNullEntries(BuildAssemblyListDetail, ref BuildAssemblyList,BuildAssemblyItemLineCount);
                                foreach (XmlNode ItemDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string ItemDetailNodeName = ItemDetail.Name;

                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.ListID.ToString()))
                                            {
                                                // ListID texts over 36 characters keep their first
                                                // 36, trimmed.
                                                if (ItemRefDetail.InnerText.Length > 36)
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(36, ItemRefDetail.InnerText.Length - 36).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.TxnLineID[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                // FullName texts over 209 characters keep their
                                                // first 209, trimmed.
                                                if (ItemRefDetail.InnerText.Length > 209)
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText.Remove(209, ItemRefDetail.InnerText.Length - 209).Trim();
                                                }
                                                else
                                                {
                                                    BuildAssemblyList.ItemRefFullName[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                                }
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.Desc.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefDesc[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityOnHand.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityOnHand[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.QuantityNeeded.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefQuantityNeeded[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode ItemRefDetail in ItemDetail.ChildNodes)
                                        {
                                            string ItemRefDetailNodeName = ItemRefDetail.Name;

                                            if (ItemRefDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                            {
                                                BuildAssemblyList.ItemRefInventorySiteLocationRef[BuildAssemblyItemLineCount] = ItemRefDetail.InnerText;
                                            }
                                        }
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefSerialNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                    if (ItemDetailNodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                                    {
                                        BuildAssemblyList.ItemRefLotNumber[BuildAssemblyItemLineCount] = ItemDetail.InnerText;
                                    }
                                }
                                // Moves to the next slot for any following component line.
                                BuildAssemblyItemLineCount++;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.QuantityToBuild.ToString()))
                            {
                                // Invariant-culture parse; FormatException ends the call.
                                BuildAssemblyList.QuantityToBuild = Convert.ToDecimal(BuildAssemblyListDetail.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.InventorySiteLocationRef.ToString()))
                            {
                                foreach (System.Xml.XmlNode BuildAssemblyDetail in BuildAssemblyListDetail.ChildNodes)
                                {
                                    string BuildAssemblyDetailNodeName = BuildAssemblyDetail.Name;
                                    if (BuildAssemblyDetailNodeName.Equals(QBBuildAssemblyList.FullName.ToString()))
                                    {
                                        BuildAssemblyList.InventorySiteLocationRefFullName = BuildAssemblyDetail.InnerText;
                                    }

                                }
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.SerialNumber.ToString()))
                            {
                                BuildAssemblyList.SerialNumber = BuildAssemblyListDetail.InnerText;
                            }
                            if (nodeName.Equals(QBBuildAssemblyList.LotNumber.ToString()))
                            {
                                BuildAssemblyList.LotNumber = BuildAssemblyListDetail.InnerText;
                            }

                            if (nodeName.Equals(QBBuildAssemblyList.Memo.ToString()))
                            {
                                BuildAssemblyList.Memo = BuildAssemblyListDetail.InnerText;
                            }

                        }
                        // Adds the record once its children have all been read.
                        this.Add(BuildAssemblyList);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Clears the parsed document after an uncancelled walk.
                outputXMLDocOfBuildAssemblyList.RemoveAll();
            }
            // Returns this collection with the combined-filter records appended.
            return this;
        }
        /// <summary>
        /// to get xml file data
        /// </summary>
        /// <returns></returns>
        public string GetXmlFileData()
        {
            // Returns the raw reply text of the last non-empty fetch made by any method of this
            // instance, including one whose parse was cancelled or threw after the text was
            // stored.
            return XmlFileData;
        }
    }
}
