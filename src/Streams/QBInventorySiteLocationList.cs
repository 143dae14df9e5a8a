/*
 * Defines an InventorySiteList subtype whose string properties read and write inherited m_ fields,
 * with many setters cutting over-long input down to a fixed length. It also nests a collection
 * type that fetches the inventory site list through the inactive-filter helper and gathers the
 * site ListIDs. The truncating setters keep the first N characters using String.Remove, with N
 * ranging from 13 to 1023 depending on the property. The nested loader, like the others, reads its
 * cancellation flag from the open TransactionImporter form and caches the raw reply for
 * GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataProcessingBlocks;
using System.Xml;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;

namespace Streams
{
    /// <summary>
    /// The properties here are declared without override, so those sharing a name with
    /// InventorySiteList members hide them. The truncating setters run only when the reference's
    /// static type is QBInventorySiteLocationList, not when code writes through an
    /// InventorySiteList variable. Every truncating setter reads value.Length first, so assigning
    /// null to one throws.
    /// </summary>
    class QBInventorySiteLocationList: InventorySiteList
    {
        /// <summary>
        /// Stores the value as given, with no length limit, so null is accepted here.
        /// </summary>
        public string ListId
        {
            get
            {
                return this.m_ListID;
            }
            set
            {
                m_ListID = value;
            }
        }

        /// <summary>
        /// Keeps at most 31 characters. A 40-character value becomes value.Remove(31, 9), which
        /// keeps characters 0 to 30.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                if (value.Length > 31)
                {
                    m_Name = value.Remove(31, value.Length - 31);
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        /// <summary>
        /// Kept as unparsed text with no length check, so any string, including null, is stored.
        /// </summary>
        public string TimeCreated
        {
            get
            {
                return this.m_TimeCreated;
            }
            set
            {
                m_TimeCreated = value;
            }
        }

        /// <summary>
        /// Like TimeCreated, this is raw text with no check.
        /// </summary>
        public string TimeModified
        {
            get
            {
                return this.m_TimeModified;
            }
            set
            {
                m_TimeModified = value;
            }
        }

        /// <summary>
        /// Keeps at most 16 characters: a 20-character value loses its last 4.
        /// </summary>
        public string EditSequence
        {
            get
            {
                return this.m_EditSequence;
            }
            set
            {
                if (value.Length > 16)
                {
                    m_EditSequence = value.Remove(16, value.Length - 16);
                }
                else
                {
                    m_EditSequence = value;
                }
            }
        }

        /// <summary>
        /// A string, not a bool, so any text the caller passes is stored as is.
        /// </summary>
        public string IsActive
        {
            get
            {
                return this.m_IsActive;
            }
            set
            {
                m_IsActive = value;
            }
        }

        /// <summary>
        /// Keeps at most 31 characters. This is a separate property from the ParentSiteRefFullName
        /// that the collection loaders fill.
        /// </summary>
        public string ParentSiteFullName
        {
            get
            {
                return this.m_ParentSiteFullName;
            }
            set
            {
                if (value.Length > 31)
                {
                    m_ParentSiteFullName = value.Remove(31, value.Length - 31);
                }
                else
                {
                    m_ParentSiteFullName = value;
                }
            }
        }

        /// <summary>
        /// Text with no length check, like IsActive.
        /// </summary>
        public string IsDefaultSite
        {
            get
            {
                return this.m_IsDefaultSite;
            }
            set
            {
                m_IsDefaultSite = value;
            }
        }

        /// <summary>
        /// Keeps at most 100 characters: a 120-character description is cut to its first 100.
        /// </summary>
        public string SiteDesc
        {
            get
            {
                return this.m_SiteDesc;
            }
            set
            {
                if (value.Length > 100)
                {
                    m_SiteDesc = value.Remove(100, value.Length - 100);
                }
                else
                {
                    m_SiteDesc = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 41 characters.
        /// </summary>
        public string Contact
        {
            get
            {
                return this.m_Contact;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_Contact = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_Contact = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 21 characters. Fax below uses the same limit.
        /// </summary>
        public string Phone
        {
            get
            {
                return this.m_Phone;
            }
            set
            {
                if (value.Length > 21)
                {
                    m_Phone = value.Remove(21, value.Length - 21);
                }
                else
                {
                    m_Phone = value;
                }
            }
        }

        public string Fax
        {
            get
            {
                return this.m_Fax;
            }
            set
            {
                if (value.Length > 21)
                {
                    m_Fax = value.Remove(21, value.Length - 21);
                }
                else
                {
                    m_Fax = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 1023 characters, the largest limit in this class.
        /// </summary>
        public string Email
        {
            get
            {
                return this.m_Email;
            }
            set
            {
                if (value.Length > 1023)
                {
                    m_Email = value.Remove(1023, value.Length - 1023);
                }
                else
                {
                    m_Email = value;
                }
            }
        }

        /// <summary>
        /// SiteAddr1 to SiteAddr5 each keep at most 41 characters and write their own m_SiteAddr
        /// field.
        /// </summary>
        public string SiteAddr1
        {
            get
            {
                return this.m_SiteAddr1;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddr1 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddr1 = value;
                }
            }
        }

        public string SiteAddr2
        {
            get
            {
                return this.m_SiteAddr2;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddr2 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddr2 = value;
                }
            }
        }

        public string SiteAddr3
        {
            get
            {
                return this.m_SiteAddr3;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddr3 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddr3 = value;
                }
            }
        }

        public string SiteAddr4
        {
            get
            {
                return this.m_SiteAddr4;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddr4 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddr4 = value;
                }
            }
        }

        public string SiteAddr5
        {
            get
            {
                return this.m_SiteAddr5;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddr5 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddr5 = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 31 characters, the same limit as SiteCountry.
        /// </summary>
        public string SiteCity
        {
            get
            {
                return this.m_SiteCity;
            }
            set
            {
                if (value.Length > 31)
                {
                    m_SiteCity = value.Remove(31, value.Length - 31);
                }
                else
                {
                    m_SiteCity = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 21 characters.
        /// </summary>
        public string SiteState
        {
            get
            {
                return this.m_SiteState;
            }
            set
            {
                if (value.Length > 21)
                {
                    m_SiteState = value.Remove(21, value.Length - 21);
                }
                else
                {
                    m_SiteState = value;
                }
            }
        }

        /// <summary>
        /// Keeps at most 13 characters: a 15-character code keeps only its first 13.
        /// </summary>
        public string SitePostalCode
        {
            get
            {
                return this.m_SitePostalCode;
            }
            set
            {
                if (value.Length > 13)
                {
                    m_SitePostalCode = value.Remove(13, value.Length - 13);
                }
                else
                {
                    m_SitePostalCode = value;
                }
            }
        }

        public string SiteCountry
        {
            get
            {
                return this.m_SiteCountry;
            }
            set
            {
                if (value.Length > 31)
                {
                    m_SiteCountry = value.Remove(31, value.Length - 31);
                }
                else
                {
                    m_SiteCountry = value;
                }
            }
        }

        /// <summary>
        /// SiteAddressBlockAddr1 to SiteAddressBlockAddr5 are a second set of five 41-character
        /// lines stored in their own fields. Setting one of these never changes SiteAddr1 to
        /// SiteAddr5, and the reverse is also true.
        /// </summary>
        public string SiteAddressBlockAddr1
        {
            get
            {
                return this.m_SiteAddressBlockAddr1;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddressBlockAddr1 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddressBlockAddr1 = value;
                }
            }
        }

        public string SiteAddressBlockAddr2
        {
            get
            {
                return this.m_SiteAddressBlockAddr2;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddressBlockAddr2 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddressBlockAddr2 = value;
                }
            }
        }

        public string SiteAddressBlockAddr3
        {
            get
            {
                return this.m_SiteAddressBlockAddr3;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddressBlockAddr3 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddressBlockAddr3 = value;
                }
            }
        }

        public string SiteAddressBlockAddr4
        {
            get
            {
                return this.m_SiteAddressBlockAddr4;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddressBlockAddr4 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddressBlockAddr4 = value;
                }
            }
        }

        public string SiteAddressBlockAddr5
        {
            get
            {
                return this.m_SiteAddressBlockAddr5;
            }
            set
            {
                if (value.Length > 41)
                {
                    m_SiteAddressBlockAddr5 = value.Remove(41, value.Length - 41);
                }
                else
                {
                    m_SiteAddressBlockAddr5 = value;
                }
            }
        }

        /// <summary>
        /// Nested inside the outer class, so other code names it
        /// QBInventorySiteLocationList.QBInventorySiteLocationCollection. It is typed to hold the
        /// outer type, but its only loader returns a list of ID strings and adds no items to the
        /// collection.
        /// </summary>
        public class QBInventorySiteLocationCollection : Collection<QBInventorySiteLocationList>
        {
            /// <summary>
            /// Set by PopulateInventorySiteLocationList and never cleared afterwards.
            /// </summary>
            string XmlFileData = string.Empty;

            /// <summary>
            /// Returns distinct ListIDs from InventorySiteRet elements in document order.
            /// It always uses the inactive-filter query and has no empty-response guard, so an
            /// empty reply throws in LoadXml.
            /// </summary>
            public List<string> PopulateInventorySiteLocationList(string QBFileName)
            {
                string StrInventorySiteListXml = string.Empty;

                StrInventorySiteListXml = QBCommonUtilities.GetListFromQuickBookForInactive("InventorySiteQueryRq", QBFileName);

                XmlDocument InventorySiteListDoc = new XmlDocument();

                List<string> lstInventorySiteList = new List<string>();

                InventorySiteListDoc.LoadXml(StrInventorySiteListXml);
                // Cached before the loop, so GetXmlFileData returns this reply even if the loop is
                // cancelled.
                this.XmlFileData = StrInventorySiteListXml;

                // Fails with a null reference if the TransactionImporter form is not among the
                // open forms.
                BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;


                // Matches the InventorySiteRet elements of the inventory site query response.
                foreach (XmlNode InventorySiteListNode in InventorySiteListDoc.GetElementsByTagName("InventorySiteRet"))
                {
                    // A pending cancel skips each remaining site. The IDs found so far are
                    // returned rather than null, unlike the populate overloads of
                    // QBInventorySiteListCollection.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        QBDepositList objDeposit = new QBDepositList();
                        foreach (XmlNode InventorySiteListChildNode in InventorySiteListNode.ChildNodes)
                        {
                            // The tag name is the text of the ListID member of
                            // QBXmlInventorySiteLocationList. Contains scans the whole list on
                            // each match, so the cost grows with the number of IDs already
                            // collected.
                            if (InventorySiteListChildNode.Name.Equals(QBXmlInventorySiteLocationList.ListID.ToString()) && !lstInventorySiteList.Contains(InventorySiteListChildNode.InnerText))
                            {
                                lstInventorySiteList.Add(InventorySiteListChildNode.InnerText);
                            }
                        }
                    }
                }
                return lstInventorySiteList;
            }


            /// <summary>
            /// Returns the reply cached by the last PopulateInventorySiteLocationList call, or
            /// string.Empty if none has run.
            /// </summary>
            public string GetXmlFileData()
            {
                return this.XmlFileData;
            }
        }
    }
}
