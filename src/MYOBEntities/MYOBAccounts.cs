/*
 * Reads lists of tax codes, accounts, cards, jobs and items from the connected company database,
 * and keeps default account settings for each company file in a Settings.xml file. Every list
 * method sends a fixed query through the shared connection singleton and copies the first column
 * of each row into an array or list. When the query gives nothing, it returns null rather than an
 * empty collection. Each settings method rebuilds the same Settings.xml path from the startup
 * folder, then walks the ItemSettings element for settings elements whose File child equals the
 * current company file held by CommonUtilities. SaveAccountSettings calls IsExists first and then
 * either updates the matching element or appends a new one, and GetMYOBAccountsSettings reads the
 * stored values back into a fresh object.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;

namespace MYOBEntities
{
    /// <summary>
    /// One shared instance, reached through GetInstance, carries the settings properties, while
    /// GetMYOBAccountsSettings hands back a separately constructed instance.
    /// </summary>
    public class MYOBAccounts
    {
        /// <summary>
        /// Created lazily by GetInstance and then returned to every caller for the rest of the
        /// process.
        /// </summary>
        private static MYOBAccounts m_MYOBAccounts;

        private string m_fileName;
        private string m_TaxCode;
        private string m_IncomeAccount;
        private string m_ExpenseAccount;
        private string m_AssetAccount;
        /// <summary>
        /// Backs IsInventoryitem; none of the settings methods below read or write it.
        /// </summary>
        private string IsInventory;

        public MYOBAccounts()
        {
        }

        /// <summary>
        /// GetMYOBAccountsSettings leaves this unset on the object it returns, because it only
        /// compares the stored File element and never copies it.
        /// </summary>
        public string File
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        public string TaxCode
        {
            get
            {
                return m_TaxCode;
            }
            set
            {
                m_TaxCode = value;
            }
        }

        public string IncomeAccount
        {
            get
            {
                return m_IncomeAccount;
            }
            set
            {
                m_IncomeAccount = value;
            }
        }

        public string ExpenseAccount
        {
            get
            {
                return m_ExpenseAccount;
            }
            set
            {
                m_ExpenseAccount = value;
            }
        }

        public string AssetAccount
        {
            get
            {
                return m_AssetAccount;
            }
            set
            {
                m_AssetAccount = value;
            }
        }

        public string IsInventoryitem
        {
            get
            {
                return IsInventory;
            }
            set
            {
                IsInventory = value;
            }
        }

        /// <summary>
        /// The first call creates the instance and later calls return that same object, so property
        /// values set through it are seen by all callers.
        /// </summary>
        public static MYOBAccounts GetInstance()
        {
            if (m_MYOBAccounts == null)
            {
                m_MYOBAccounts = new MYOBAccounts();
            }

            return m_MYOBAccounts;
        }

        /// <summary>
        /// Returns only tax codes that at least one item uses as its selling tax code; the join
        /// yields a code once per item, so DISTINCT collapses the duplicates. Returns null both
        /// when GetData returns null and when no rows come back, so callers must check for null
        /// rather than for an empty array.
        /// </summary>
        public object[] GetSalesTaxCodeList()
        {
            DataSet dsTaxcodeList = null;
            dsTaxcodeList = MYOBConnection.GetInstance().GetData("SELECT DISTINCT T.TAXCODE FROM TAXCODES T JOIN ITEMS I ON I.SELLTAXCODEID = T.TAXCODEID");
            if (dsTaxcodeList == null)
            {
                return null;
            }
            else
            {
                if (dsTaxcodeList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    // The array length equals the row count exactly, e.g. 3 rows give indexes 0 to
                    // 2 with no placeholder, unlike GetTaxCodeList.
                    object[] objTaxcodeList = new object[dsTaxcodeList.Tables[0].Rows.Count];
                    for (int i = 0; i < dsTaxcodeList.Tables[0].Rows.Count; i++)
                    {
                        objTaxcodeList[i] = dsTaxcodeList.Tables[0].Rows[i][0].ToString();
                    }
                    // Values are copied out as strings first, so the returned array stays valid
                    // after the DataSet is disposed.
                    dsTaxcodeList.Dispose();
                    return objTaxcodeList;
                }
            }
        }

        /// <summary>
        /// Lists the names of active accounts whose classification description is 'Asset' and whose
        /// type id is one of the two codes in the IN clause; same null-on-empty contract as
        /// GetSalesTaxCodeList.
        /// </summary>
        public object[] GetAssetAccountList()
        {
            DataSet dsAssetAccountList = null;
            dsAssetAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTS.ACCOUNTNAME FROM ACCOUNTS JOIN ACCOUNTCLASSIFICATION ON ACCOUNTS.ACCOUNTCLASSIFICATIONID = ACCOUNTCLASSIFICATION.ACCOUNTCLASSIFICATIONID WHERE ACCOUNTCLASSIFICATION.DESCRIPTION='Asset' AND ACCOUNTS.ISINACTIVE='N' AND ACCOUNTS.ACCOUNTTYPEID IN ('D','B')");
            if (dsAssetAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsAssetAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objAssetAccountList = new object[dsAssetAccountList.Tables[0].Rows.Count];
                    for (int i = 0; i < dsAssetAccountList.Tables[0].Rows.Count; i++)
                    {
                        objAssetAccountList[i] = dsAssetAccountList.Tables[0].Rows[i][0].ToString();
                    }
                    dsAssetAccountList.Dispose();
                    return objAssetAccountList;
                }
            }
        }

        /// <summary>
        /// Same query shape as GetAssetAccountList with the classification text set to 'Income'; no
        /// matching rows yields null.
        /// </summary>
        public object[] GetIncomeAccountList()
        {
            DataSet dsIncomeAccountList = null;
            dsIncomeAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTS.ACCOUNTNAME FROM ACCOUNTS JOIN ACCOUNTCLASSIFICATION ON ACCOUNTS.ACCOUNTCLASSIFICATIONID = ACCOUNTCLASSIFICATION.ACCOUNTCLASSIFICATIONID WHERE ACCOUNTCLASSIFICATION.DESCRIPTION='Income' AND ACCOUNTS.ISINACTIVE='N' AND ACCOUNTS.ACCOUNTTYPEID IN ('D','B')");
            if (dsIncomeAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsIncomeAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objIncomeAccountList = new object[dsIncomeAccountList.Tables[0].Rows.Count];
                    for (int i = 0; i < dsIncomeAccountList.Tables[0].Rows.Count; i++)
                    {
                        objIncomeAccountList[i] = dsIncomeAccountList.Tables[0].Rows[i][0].ToString();
                    }
                    dsIncomeAccountList.Dispose();
                    return objIncomeAccountList;
                }
            }
        }

        /// <summary>
        /// Same query shape as GetAssetAccountList with the classification text set to 'Expense'.
        /// </summary>
        public object[] GetExpenseAccountList()
        {
            DataSet dsExpenseAccountList = null;
            dsExpenseAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTS.ACCOUNTNAME FROM ACCOUNTS JOIN ACCOUNTCLASSIFICATION ON ACCOUNTS.ACCOUNTCLASSIFICATIONID = ACCOUNTCLASSIFICATION.ACCOUNTCLASSIFICATIONID WHERE ACCOUNTCLASSIFICATION.DESCRIPTION='Expense' AND ACCOUNTS.ISINACTIVE='N' AND ACCOUNTS.ACCOUNTTYPEID IN ('D','B')");
            if (dsExpenseAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsExpenseAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objExpenseAccountList = new object[dsExpenseAccountList.Tables[0].Rows.Count];
                    for (int i = 0; i < dsExpenseAccountList.Tables[0].Rows.Count; i++)
                    {
                        objExpenseAccountList[i] = dsExpenseAccountList.Tables[0].Rows[i][0].ToString();
                    }
                    dsExpenseAccountList.Dispose();
                    return objExpenseAccountList;
                }
            }
        }

        /// <summary>
        /// Expects at least five entries: index 0 is the tax code, 1 the income account, 2 the
        /// expense account, 3 the asset account and 4 the company file. Only the create path reads
        /// index 4; the update path keeps the stored File element. IsExists has no catch around its
        /// load, so a missing or unreadable Settings.xml throws out of this method.
        /// </summary>
        public string SaveAccountSettings(object[] objAccounts)
        {
            string strResult = string.Empty;
            if (IsExists())
                strResult = UpdateAccountSettings(objAccounts);
            else
                strResult = CreateNewAccountSettings(objAccounts);

            return strResult;
        }

        /// <summary>
        /// Returns true as soon as any File element under a settings child of any ItemSettings
        /// element matches the current company file, and false when none does.
        /// </summary>
        public bool IsExists()
        {
            // Builds the path from the executable folder and then swaps the Program Files segment
            // for the public documents folder, e.g. C:\Program Files (x86)\Tool becomes
            // C:\Users\Public\Documents\Tool\Settings.xml.
            string basePath = Application.StartupPath;
            basePath += @"\Settings.xml";
            // If reading OSName throws, the empty catch keeps the unsubstituted startup path.
            try
            {
                if (CommonUtilities.GetInstance().OSName.Contains("XP"))
                {
                    // The (x86) form is tested first because replacing plain 'Program Files'
                    // inside it would leave C:\Users\Public\Documents (x86)\... behind.
                    if (basePath.Contains("Program Files (x86)"))
                    {
                        basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                    }
                    else
                    {
                        basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                    }
                }
                else
                {
                    if (basePath.Contains("Program Files (x86)"))
                    {
                        basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                    }
                    else
                    {
                        basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                    }
                }
            }
            catch 
            {
            }
            // A path containing this marker is replaced outright by a fixed folder under the
            // public documents directory, overriding the substitution above.
            if (basePath.Contains("Axis 10"))
            {
                basePath = System.IO.Path.Combine(@"c:\Users\Public\Documents\Weltevia", "Axis");
                basePath += @"\Settings.xml";
            }

            XmlDocument xDoc = new XmlDocument();
            // A null resolver stops the loader from fetching any DTD or external entity that the
            // file references.
            xDoc.XmlResolver = null;
            // No catch surrounds this load, so a missing or malformed file throws out of IsExists.
            xDoc.Load(basePath);
            XmlNode parentNode = xDoc.DocumentElement;
            for (int i = 0; i < parentNode.ChildNodes.Count; i++)
            {
                if (parentNode.ChildNodes.Item(i).Name == "ItemSettings")
                {
                    XmlNodeList itemSetNodeList = parentNode.ChildNodes.Item(i).ChildNodes;
                    
                    foreach (XmlNode itemSettingsNode in itemSetNodeList)
                    {
                        if (itemSettingsNode.Name == "MYOB")
                        {
                            foreach (XmlNode myobNode in itemSettingsNode.ChildNodes)
                            {
                                if (myobNode.Name == "File")
                                {
                                    // Returns on the first match, so later duplicates for the same
                                    // company file are never examined.
                                    if (IsFileExist(myobNode))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the element's first child node, its text, with the company file CommonUtilities
        /// currently holds; the match is exact and case-sensitive. An element with no text has no
        /// child node, so ChildNodes[0] is null and the comparison throws.
        /// </summary>
        private bool IsFileExist(XmlNode fileNode)
        {
            if (fileNode.ChildNodes[0].Value == CommonUtilities.GetInstance().MyobCompanyFile)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Appends a new settings element for the company file and returns the text of a message
        /// code.
        /// </summary>
        private string CreateNewAccountSettings(object[] objAccounts)
        {
            string strResult = string.Empty;
            try
            {
                string basePath = Application.StartupPath;
                basePath += @"\Settings.xml";
                try
                {
                    if (CommonUtilities.GetInstance().OSName.Contains("XP"))
                    {
                        if (basePath.Contains("Program Files (x86)"))
                        {
                            basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                        }
                        else
                        {
                            basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                        }
                    }
                    else
                    {
                        // The other methods map the same install by substitution, so both paths
                        // must resolve to the same file for reads and writes to agree.
                        if (basePath.Contains("Program Files (x86)"))
                        {
                            basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                        }
                        else
                        {
                            basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                        }
                    }
                }
                catch
                {
                }
                if (basePath.Contains("Axis 10"))
                {
                    basePath = System.IO.Path.Combine(@"c:\Users\Public\Documents\Weltevia", "Axis");
                    basePath += @"\Settings.xml";
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(basePath);

                XmlNode parentNode = xDoc.DocumentElement;
                for (int i = 0; i < parentNode.ChildNodes.Count; i++)
                {
                    if (parentNode.ChildNodes.Item(i).Name == "ItemSettings")
                    {
                        // Appends the new element to the first ItemSettings element only, then
                        // stops; if the root has no ItemSettings child, nothing is added but the
                        // file is still saved.
                        XmlNode currentNode = parentNode.ChildNodes.Item(i).AppendChild(xDoc.CreateElement("MYOB"));

                        // File is written first so that the element-order walks in
                        // UpdateAccountSettings and GetMYOBAccountsSettings reach the File check
                        // before any value element. IsExists matches this text against the current
                        // company file, so index 4 must carry that same value for the entry to be
                        // found later.
                        currentNode.AppendChild(xDoc.CreateElement("File")).InnerText = objAccounts[4].ToString();
                        currentNode.AppendChild(xDoc.CreateElement("TaxCode")).InnerText = objAccounts[0].ToString();
                        currentNode.AppendChild(xDoc.CreateElement("IncomeAccount")).InnerText = objAccounts[1].ToString();
                        currentNode.AppendChild(xDoc.CreateElement("ExpenseAccount")).InnerText = objAccounts[2].ToString();
                        currentNode.AppendChild(xDoc.CreateElement("AssetAccount")).InnerText = objAccounts[3].ToString();
                        break;
                    }
                }
                // Saves back to the same resolved path it was loaded from, rewriting the whole
                // file.
                xDoc.Save(basePath);

                // The same message code is looked up here and in the catch, which additionally
                // logs the exception text.
                strResult = MessageCodes.GetValue("Weltevia Axis MSG094").ToString();
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                strResult = MessageCodes.GetValue("Weltevia Axis MSG094").ToString();
            }
                
            return strResult;
        }

        /// <summary>
        /// Overwrites the TaxCode, IncomeAccount, ExpenseAccount and AssetAccount text in the
        /// settings element whose File matches the current company file, using objAccounts indexes
        /// 0 to 3.
        /// </summary>
        private string UpdateAccountSettings(object[] objAccounts)
        {
            string strResult = string.Empty;
            try
            {
                string basePath = Application.StartupPath;
                basePath += @"\Settings.xml";
                try
                {
                    if (CommonUtilities.GetInstance().OSName.Contains("XP"))
                    {
                        if (basePath.Contains("Program Files (x86)"))
                        {
                            basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                        }
                        else
                        {
                            basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                        }
                    }
                    else if (basePath.Contains("Program Files (x86)"))
                    {
                        basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                    }
                    else
                    {
                        basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                    }
                }
                catch
                {
                }
                if (basePath.Contains("Axis 10"))
                {
                    basePath = System.IO.Path.Combine(@"c:\Users\Public\Documents\Weltevia", "Axis");
                    basePath += @"\Settings.xml";
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(basePath);
                XmlNode parentNode = xDoc.DocumentElement;
                for (int i = 0; i < parentNode.ChildNodes.Count; i++)
                {
                    if (parentNode.ChildNodes.Item(i).Name == "ItemSettings")
                    {
                        XmlNodeList itemSetNodeList = parentNode.ChildNodes.Item(i).ChildNodes;

                        foreach (XmlNode itemSettingsNode in itemSetNodeList)
                        {
                            if (itemSettingsNode.Name == "MYOB")
                            {
                                // isMatch turns false when this element's File differs, which
                                // skips the rest of that element. On a match, the outer loop stops
                                // after this element, so only the first matching element is
                                // rewritten.
                                bool isMatch = true;
                                foreach (XmlNode myobNode in itemSettingsNode.ChildNodes)
                                {
                                    if (myobNode.Name == "File")
                                    {
                                        if (IsFileExist(myobNode) == false)
                                        {
                                            isMatch = false;
                                            break;
                                        }
                                    }

                                    if (myobNode.Name == "TaxCode")
                                        myobNode.InnerText = objAccounts[0].ToString();

                                    if (myobNode.Name == "IncomeAccount")
                                        myobNode.InnerText = objAccounts[1].ToString();

                                    if (myobNode.Name == "ExpenseAccount")
                                        myobNode.InnerText = objAccounts[2].ToString();

                                    if (myobNode.Name == "AssetAccount")
                                        myobNode.InnerText = objAccounts[3].ToString();
                                }
                                if (isMatch)
                                    break;
                            }
                        }
                        // Only the first ItemSettings element is searched; the loop ends after it
                        // whether or not a match was found.
                        break;
                    }
                }
                // The document is saved even when no element matched, which writes the file back
                // with its contents unchanged.
                xDoc.Save(basePath);

                strResult = MessageCodes.GetValue("Weltevia Axis MSG094").ToString();
            }
            catch (Exception)
            {
                // The same message code is returned whether or not an exception occurred, and this
                // catch does not write to the error log.
                strResult = MessageCodes.GetValue("Weltevia Axis MSG094").ToString();
            }
                
            return strResult;
        }

        /// <summary>
        /// Fills a new instance, not the shared one from GetInstance, from the first settings
        /// element whose File matches the current company file. When File comes before the value
        /// elements, as CreateNewAccountSettings writes it, a non-matching element contributes
        /// nothing. An unmatched lookup then returns an object whose four account properties are
        /// null. Any exception, including a missing Settings.xml, yields null.
        /// </summary>
        public MYOBAccounts GetMYOBAccountsSettings()
        {
            MYOBAccounts acntObj = new MYOBAccounts();
            try
            {
                string basePath = Application.StartupPath;
                basePath += @"\Settings.xml";
                try
                {
                    if (CommonUtilities.GetInstance().OSName.Contains("XP"))
                    {
                        if (basePath.Contains("Program Files (x86)"))
                        {
                            basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                        }
                        else
                        {
                            basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                        }
                    }
                    else if (basePath.Contains("Program Files (x86)"))
                    {
                        basePath = basePath.Replace("Program Files (x86)", @"Users\Public\Documents");
                    }
                    else
                    {
                        basePath = basePath.Replace("Program Files", @"Users\Public\Documents");
                    }
                }
                catch 
                {
                }
                if (basePath.Contains("Axis 10"))
                {
                    basePath = System.IO.Path.Combine(@"c:\Users\Public\Documents\Weltevia", "Axis");
                    basePath += @"\Settings.xml";
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(basePath);
                XmlNode parentNode = xDoc.DocumentElement;
                for (int i = 0; i < parentNode.ChildNodes.Count; i++)
                {
                    if (parentNode.ChildNodes.Item(i).Name == "ItemSettings")
                    {
                        XmlNodeList itemSetNodeList = parentNode.ChildNodes.Item(i).ChildNodes;
                        foreach (XmlNode itemSettingsNode in itemSetNodeList)
                        {
                            if (itemSettingsNode.Name == "MYOB")
                            {
                                bool isMatch = true;
                                foreach (XmlNode myobNode in itemSettingsNode.ChildNodes)
                                {
                                    if (myobNode.Name == "File")
                                    {
                                        if (IsFileExist(myobNode) == false)
                                        {
                                            isMatch = false;
                                            break;
                                        }
                                    }

                                    // Each property takes the element's InnerText, so an empty
                                    // element gives an empty string rather than null.
                                    if (myobNode.Name == "TaxCode")
                                        acntObj.TaxCode = myobNode.InnerText;

                                    if (myobNode.Name == "IncomeAccount")
                                        acntObj.IncomeAccount = myobNode.InnerText;

                                    if (myobNode.Name == "ExpenseAccount")
                                        acntObj.ExpenseAccount = myobNode.InnerText;

                                    if (myobNode.Name == "AssetAccount")
                                        acntObj.AssetAccount = myobNode.InnerText;
                                }
                                if (isMatch)
                                    break;
                            }
                        }
                        break;
                    }
                }

                return acntObj;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the names of accounts whose sub-classification id is one of the two listed codes,
        /// with no active-account filter, unlike the classification-based lists.
        /// </summary>
        public object[] GetBankAccountList()
        {
            DataSet dsAccountList = null;
            dsAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTNAME FROM ACCOUNTS WHERE SUBACCOUNTCLASSIFICATIONID IN ('B','CC')");
            if (dsAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objAccountList = new object[dsAccountList.Tables[0].Rows.Count];
                    for (int i = 0; i < dsAccountList.Tables[0].Rows.Count; i++)
                    {
                        objAccountList[i] = dsAccountList.Tables[0].Rows[i][0].ToString();
                    }
                    dsAccountList.Dispose();
                    return objAccountList;
                }
            }
        }

        /// <summary>
        /// Adds a '&lt;None&gt;' entry at index 0, so the array is one longer than the rows: 2 card
        /// names give { "&lt;None&gt;", name1, name2 }. With no cards it still returns null, not a
        /// lone '&lt;None&gt;'.
        /// </summary>
        public object[] GetCardNamesList()
        {
            DataSet dsCardsList = null;
            dsCardsList = MYOBConnection.GetInstance().GetData("SELECT NAME FROM CARDS");
            if (dsCardsList == null)
            {
                return null;
            }
            else
            {
                if (dsCardsList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    // Row i lands at index i + 1, which leaves index 0 for the placeholder.
                    object[] objCardsList = new object[dsCardsList.Tables[0].Rows.Count + 1];
                    objCardsList.SetValue("<None>", 0);
                    for (int i = 0; i < dsCardsList.Tables[0].Rows.Count; i++)
                    {
                        objCardsList[i + 1] = dsCardsList.Tables[0].Rows[i][0].ToString();
                    }
                    dsCardsList.Dispose();
                    return objCardsList;
                }
            }
        }

        /// <summary>
        /// Each entry is the job number, two spaces and the job name, joined in SQL, e.g. '100' and
        /// 'Fitout' give '100  Fitout'. Header jobs are excluded, and index 0 is '&lt;None&gt;' as
        /// in GetCardNamesList.
        /// </summary>
        public object[] GetCustomerList()
        {
            DataSet dsCustomer = null;
            dsCustomer = MYOBConnection.GetInstance().GetData("SELECT JOBNUMBER + '  ' + JOBNAME FROM JOBS WHERE ISHEADER = 'N'");
            if (dsCustomer == null)
            {
                return null;
            }
            else
            {
                if (dsCustomer.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objCustomer = new object[dsCustomer.Tables[0].Rows.Count + 1];
                    objCustomer.SetValue("<None>", 0);
                    for (int i = 0; i < dsCustomer.Tables[0].Rows.Count; i++)
                    {
                        objCustomer[i + 1] = dsCustomer.Tables[0].Rows[i][0].ToString();
                    }
                    dsCustomer.Dispose();
                    return objCustomer;
                }
            }
        }

        /// <summary>
        /// Returns every tax code, not only those items sell with as in GetSalesTaxCodeList, with
        /// '&lt;None&gt;' at index 0.
        /// </summary>
        public object[] GetTaxCodeList()
        {
            DataSet dsTaxcodeList = null;
            dsTaxcodeList = MYOBConnection.GetInstance().GetData("SELECT TAXCODE FROM TAXCODES");
            if (dsTaxcodeList == null)
            {
                return null;
            }
            else
            {
                if (dsTaxcodeList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    object[] objTaxcodeList = new object[dsTaxcodeList.Tables[0].Rows.Count + 1];
                    objTaxcodeList.SetValue("<None>", 0);
                    for (int i = 0; i < dsTaxcodeList.Tables[0].Rows.Count; i++)
                    {
                        objTaxcodeList[i + 1] = dsTaxcodeList.Tables[0].Rows[i][0].ToString();
                    }
                    dsTaxcodeList.Dispose();
                    return objTaxcodeList;
                }
            }
        }

        /// <summary>
        /// Returns a List&lt;string&gt; rather than an array. Entries are the account number, two
        /// spaces and the account name, ordered by account number, and limited to accounts whose
        /// TAXCODEID is not 0.
        /// </summary>
        public System.Collections.Generic.List<string> GetAccountList()
        {
            DataSet dsAccountList = null;
            dsAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTNUMBER + '  ' + ACCOUNTNAME FROM ACCOUNTS WHERE TAXCODEID != 0 ORDER BY ACCOUNTNUMBER");
            if (dsAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    System.Collections.Generic.List<string> objAccountList = new System.Collections.Generic.List<string>(dsAccountList.Tables[0].Rows.Count);
                    for (int i = 0; i < dsAccountList.Tables[0].Rows.Count; i++)
                    {
                        objAccountList.Add(dsAccountList.Tables[0].Rows[i][0].ToString());
                    }
                    // Inserting at 0 after the loop shifts every row entry up by one, so the count
                    // is rows + 1 and the query's ordering of the rest is kept; capacity was sized
                    // to the row count, so the list grows here.
                    objAccountList.Insert(0, "<None>");
                    dsAccountList.Dispose();
                    return objAccountList;
                }
            }
        }

        /// <summary>
        /// Lists the numbers of all accounts in whatever order the query returns, with
        /// '&lt;None&gt;' inserted first as in GetAccountList.
        /// </summary>
        public System.Collections.Generic.List<string> GetAccountNumberList()
        {
            DataSet dsAccountList = null;
            dsAccountList = MYOBConnection.GetInstance().GetData("SELECT ACCOUNTNUMBER FROM ACCOUNTS");
            if (dsAccountList == null)
            {
                return null;
            }
            else
            {
                if (dsAccountList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    System.Collections.Generic.List<string> objAccountList = new System.Collections.Generic.List<string>(dsAccountList.Tables[0].Rows.Count);
                    for (int i = 0; i < dsAccountList.Tables[0].Rows.Count; i++)
                    {
                        objAccountList.Add(dsAccountList.Tables[0].Rows[i][0].ToString());
                    }
                    objAccountList.Insert(0, "<None>");
                    dsAccountList.Dispose();
                    return objAccountList;
                }
            }
        }

        /// <summary>
        /// Entries are the item number, two spaces and the item name; unlike the other list methods
        /// here that return List&lt;string&gt;, no '&lt;None&gt;' entry is added.
        /// </summary>
        public System.Collections.Generic.List<string> GetItemList()
        {
            DataSet dsItemsList = null;
            dsItemsList = MYOBConnection.GetInstance().GetData("SELECT ITEMNUMBER + '  ' + ITEMNAME FROM ITEMS");
            if (dsItemsList == null)
            {
                return null;
            }
            else
            {
                if (dsItemsList.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    System.Collections.Generic.List<string> objItemList = new System.Collections.Generic.List<string>(dsItemsList.Tables[0].Rows.Count);
                    for (int i = 0; i < dsItemsList.Tables[0].Rows.Count; i++)
                    {
                        objItemList.Add(dsItemsList.Tables[0].Rows[i][0].ToString());
                    }
                    dsItemsList.Dispose();
                    return objItemList;
                }
            }
        }
    }
}
