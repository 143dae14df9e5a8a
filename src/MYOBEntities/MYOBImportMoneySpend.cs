using System;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using DataProcessingBlocks;


namespace MYOBEntities
{
    /// <summary>
    /// Holds every import step as an instance method, plus a shared instance reached through
    /// GetInstance. The only per-instance state is isIgnoreAll, so a caller that reads that flag
    /// after an import must hold the same instance that ran the import.
    /// </summary>
    public class MYOBImportMoneySpend
    {
        /// <summary>
        /// Backing field for GetInstance. It is created on the first request and then handed back
        /// unchanged on every later call.
        /// </summary>
        private static MYOBImportMoneySpend m_MYOBImportMoneyspend;
        /// <summary>
        /// When true, over-length and unparsable values are kept as they are and no dialog is
        /// shown. ImportMYOBMoneySpendData sets it to false when it starts, and sets it to true
        /// when the user answers Abort to any prompt, so the choice holds for the rest of that run
        /// only.
        /// </summary>
        public bool isIgnoreAll;

        /// <summary>
        /// The constructor is public, so code can still build separate instances whose isIgnoreAll
        /// flags are independent of the shared one.
        /// </summary>
        public MYOBImportMoneySpend()
        {
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call, so state set through one caller is seen by all the others.
        /// </summary>
        public static MYOBImportMoneySpend GetInstance()
        {
            if (m_MYOBImportMoneyspend == null)
            {
                m_MYOBImportMoneyspend = new MYOBImportMoneySpend();
            }
            return m_MYOBImportMoneyspend;
        }

        /// <summary>
        /// Builds a .NET custom date format string from the current culture's short date pattern,
        /// widening one-letter day and month tokens to two digits. For example, "M/d/yyyy" becomes
        /// "MM/dd/yyyy" and "d/MM/yyyy" becomes "dd/MM/yyyy". The import uses the result both to
        /// parse and to write PaymentDate values, and falls back to "dd/MM/yyyy" when it comes back
        /// empty.
        /// </summary>
        public string GetMYOBRegionalDateFormat()
        {
            // Read from DateTimeFormatInfo.CurrentInfo, the current thread's culture, so the
            // result changes when the thread culture changes and can differ between machines.
            string strShrtDatePatern = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string[] strArray;
            string DateFormat = string.Empty;
            try
            {
                // Only "/" is treated as a separator. A pattern that uses another separator, such
                // as "dd.MM.yyyy", stays one token that matches no case below, so the method
                // returns an empty string.
                strArray = strShrtDatePatern.Split(Convert.ToChar("/"));
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Tokens outside the five cases, such as "yy" or "MMM", add nothing. For
                    // example, "dd/MM/yy" gives "dd/" and "MM/", then the trailing slash is
                    // trimmed, which leaves "dd/MM".
                    switch (strArray[i])
                    {
                        case "d":
                            // The token "d" plus "d/" gives "dd/", so single-digit days are
                            // written with a leading zero, as in "05".
                            DateFormat = DateFormat + strArray[i] + "d/";
                            break;
                        case "dd":
                            DateFormat = DateFormat + strArray[i] + "/";
                            break;
                        case "M":
                            // The token "M" plus "M/" gives "MM/", so single-digit months are
                            // written with a leading zero, as in "03".
                            DateFormat = DateFormat + strArray[i] + "M/";
                            break;
                        case "MM":
                            DateFormat = DateFormat + strArray[i] + "/";
                            break;
                        // The year also gets a "/", and the trailing one is trimmed at the end.
                        case "yyyy":
                            DateFormat = DateFormat + strArray[i] + "/";
                            break;
                    }
                }
                // Removes the separator added after the last kept token, for example "MM/dd/yyyy/"
                // becomes "MM/dd/yyyy". An empty result stays empty.
                DateFormat = DateFormat.TrimEnd('/');
            }
            catch { }
            // Returns whatever was built, which is an empty string when no token matched or when
            // an exception ended the loop early.
            return DateFormat;
        }

        /// <summary>
        /// Queues a customer card when no CUSTOMERS row has both the row's last name and first
        /// name. Columns that are absent count as empty strings, so a row with only CoLastName
        /// looks for FIRSTNAME = ''. Every failure, including query errors, is swallowed, so the
        /// caller cannot tell whether a card was queued.
        /// </summary>
        public void CreateCustomerByFirstNameLastName(DataRow dr)
        {
            string strFirstName = string.Empty;
            string strLastName = string.Empty;
            // The DataRow indexer returns DBNull for an empty cell rather than null, so this test
            // only checks that the column exists, and ToString then turns DBNull into an empty
            // string.
            if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
            {
                strLastName = dr["CoLastName"].ToString();
            }
            if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
            {
                strFirstName = dr["FirstName"].ToString();
            }
            try
            {
                // Both names go through FormatSql, which doubles single quotes so that a value
                // such as "O'Neil" is written as 'O''Neil' inside the query text.
                object obj1 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", strLastName, strFirstName));
                //--if record does not exists, then try to create a new customer.
                if (obj1 != null)
                {
                    // Compares the count's text with "0", so a card is queued only when no
                    // customer matches at all. A null result from the query skips the insert as
                    // well.
                    if (obj1.ToString() == "0")
                    {
                        string strCoLastName = string.Empty;
                        string strFName = string.Empty;
                        string strCardId = string.Empty;
                        string strPayeeLine1 = string.Empty;
                        string strPayeeLine2 = string.Empty;
                        string strPayeeLine3 = string.Empty;
                        string strPayeeLine4 = string.Empty;
                        string strPhone1 = string.Empty;
                        string strPhone2 = string.Empty;
                        string strPhone3 = string.Empty;
                        string strFax = string.Empty;
                        string strEmail = string.Empty;
                        string strInsertStatemnt = string.Empty;
                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            // The local names are crossed here: strCoLastName receives FirstName
                            // and strFName receives CoLastName. The INSERT below crosses them
                            // back, so the CoLastName column gets the last name and the FirstName
                            // column gets the first name.
                            strCoLastName = dr["FirstName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            strFName = dr["CoLastName"].ToString();
                        }
                        // A CardId column that has a value is taken as it stands. When there is no
                        // CardId column, or its cell is empty, the card id is built by joining the
                        // two name values.
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            // A CardId cell with text is used as it stands. A DBNull cell gives an
                            // empty ToString result and goes to the joined-name branch.
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                strCardId = dr["CardId"].ToString();
                            }
                            else if ((dr["CardId"] == null) || (dr["CardId"].ToString() == string.Empty))
                            {
                                // Joins the last name first and then the first name, with no
                                // separator. For example, CoLastName "Smith" and FirstName "Ann"
                                // give the card id "SmithAnn".
                                strCardId = strFName + strCoLastName;
                            }
                        }
                        else
                        {
                            // With no CardId column the same joined-name id is used, so two rows
                            // that share a name pair produce the same card id.
                            strCardId = strFName + strCoLastName;
                        }
                        // Payee lines, phones, fax and email each fall back to an empty string
                        // when their column is absent or their cell is empty.
                        if (dr.Table.Columns.Contains("PayeeLine1") && dr["PayeeLine1"] != null)
                        {
                            strPayeeLine1 = dr["PayeeLine1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine2") && dr["PayeeLine2"] != null)
                        {
                            strPayeeLine2 = dr["PayeeLine2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine3") && dr["PayeeLine3"] != null)
                        {
                            strPayeeLine3 = dr["PayeeLine3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine4") && dr["PayeeLine4"] != null)
                        {
                            strPayeeLine4 = dr["PayeeLine4"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone1") && dr["Phone1"] != null)
                        {
                            strPhone1 = dr["Phone1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone2") && dr["Phone2"] != null)
                        {
                            strPhone2 = dr["Phone2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone3") && dr["Phone3"] != null)
                        {
                            strPhone3 = dr["Phone3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Fax") && dr["Fax"] != null)
                        {
                            strFax = dr["Fax"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Email") && dr["Email"] != null)
                        {
                            strEmail = dr["Email"].ToString();
                        }
                        // Twelve values in the column order of the INSERT. Every value goes
                        // through FormatSql, so each field is written as a quoted text literal
                        // with its quotes doubled.
                        strInsertStatemnt = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", strFName, strCoLastName, strCardId, strPayeeLine1, strPayeeLine2, strPayeeLine3, strPayeeLine4, strPhone1, strPhone2, strPhone3, strFax, strEmail);
                        // Runs the insert through the shared connection. Any error it raises is
                        // caught by the outer catch and ignored.
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(strInsertStatemnt);
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Looks for an existing customer by first name only. When none has that first name it
        /// queues a card. When one does, it falls back to the full name pair and queues a card only
        /// if that exact pair is new. Card ids come from the row's CardId when it has a value;
        /// otherwise they are generated from the highest existing customer card id.
        /// </summary>
        public void CreateCustomerByFirstName(System.Data.DataRow dr)
        {
            try
            {
                // FirstName is read directly, so a row without that column throws
                // ArgumentException here and the catch at the end returns without queuing
                // anything.
                object obj1 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE FIRSTNAME ='{0}'", dr["FirstName"].ToString()));
                if (obj1 != null)
                {
                    // A count of "0" means no customer has this first name, so a card is built
                    // from this row straight away.
                    if (obj1.ToString() == "0")
                    {
                        string strCoLastName = string.Empty;
                        string strFirstName = string.Empty;
                        string strCardId = string.Empty;
                        string strPayeeLine1 = string.Empty;
                        string strPayeeLine2 = string.Empty;
                        string strPayeeLine3 = string.Empty;
                        string strPayeeLine4 = string.Empty;
                        string strPhone1 = string.Empty;
                        string strPhone2 = string.Empty;
                        string strPhone3 = string.Empty;
                        string strFax = string.Empty;
                        string strEmail = string.Empty;
                        string insertStatemnt = string.Empty;

                        // Here the locals hold their own columns, in the same order the INSERT
                        // below expects, so no crossing is needed.
                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            strFirstName = dr["FirstName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            strCoLastName = dr["CoLastName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            // A CardId with text is used as given. An empty cell leads to a
                            // generated id from the highest existing customer card.
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                strCardId = dr["CardId"].ToString();
                            }
                            else if ((dr["CardId"] == null) || (dr["CardId"].ToString() == string.Empty))
                            {
                                // Reads the highest card identification among cards whose type is
                                // 'C'. The next id is derived from it by adding one to its numeric
                                // part.
                                object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                if (objCardId != null)
                                {
                                    try
                                    {
                                        // Strips every "CUS" from the highest id before parsing.
                                        // Trace: "CUS000041" becomes "000041", parses to 41, and
                                        // is incremented to 42.
                                        strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                        // When the stripped text is not an integer,
                                        // Convert.ToInt32 throws, and the empty catch leaves
                                        // strCardId holding the text with "CUS" removed.
                                        Int32 Id = Convert.ToInt32(strCardId);
                                        Id = Id + 1;
                                        string newId = string.Empty;
                                        // The branches pad the number to six digits after "CUS".
                                        // For example, 7 gives "CUS000007", 42 gives "CUS000042",
                                        // 1234 gives "CUS001234" and 999999 gives "CUS999999".
                                        if (Id >= 0 && Id < 10)
                                        {
                                            newId = "CUS00000" + Id.ToString();
                                        }
                                        else if (Id >= 10 && Id < 100)
                                        {
                                            newId = "CUS0000" + Id.ToString();
                                        }
                                        else if (Id >= 100 && Id < 1000)
                                        {
                                            newId = "CUS000" + Id.ToString();
                                        }
                                        else if (Id >= 1000 && Id < 10000)
                                        {
                                            newId = "CUS00" + Id.ToString();
                                        }
                                        else if (Id >= 10000 && Id < 100000)
                                        {
                                            newId = "CUS0" + Id.ToString();
                                        }
                                        else if (Id >= 100000 && Id < 1000000)
                                        {
                                            newId = "CUS" + Id.ToString();
                                        }
                                        else
                                        {
                                            // Numbers of seven or more digits, and negative
                                            // numbers, get "CUS" followed by the current
                                            // millisecond, a value from 0 to 999 with no padding,
                                            // such as "CUS417".
                                            newId = "CUS" + DateTime.Now.Millisecond;
                                        }
                                        strCardId = newId;
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // With no CardId column at all, the id is generated the same way as
                            // for an empty CardId cell.
                            object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (objCardId != null)
                            {
                                try
                                {
                                    strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                    // Same parse step as above: a value such as "CUS000099"
                                    // becomes 100, which falls in the three-digit branch and gives
                                    // "CUS000100".
                                    Int32 Id = Convert.ToInt32(strCardId);
                                    Id = Id + 1;
                                    string newId = string.Empty;
                                    if (Id >= 0 && Id < 10)
                                    {
                                        newId = "CUS00000" + Id.ToString();
                                    }
                                    else if (Id >= 10 && Id < 100)
                                    {
                                        newId = "CUS0000" + Id.ToString();
                                    }
                                    else if (Id >= 100 && Id < 1000)
                                    {
                                        newId = "CUS000" + Id.ToString();
                                    }
                                    else if (Id >= 1000 && Id < 10000)
                                    {
                                        newId = "CUS00" + Id.ToString();
                                    }
                                    else if (Id >= 10000 && Id < 100000)
                                    {
                                        newId = "CUS0" + Id.ToString();
                                    }
                                    else if (Id >= 100000 && Id < 1000000)
                                    {
                                        newId = "CUS" + Id.ToString();
                                    }
                                    else
                                    {
                                        // Same fallback as above: the id depends on the clock, so
                                        // two cards queued in the same millisecond get the same
                                        // id.
                                        newId = "CUS" + DateTime.Now.Millisecond;
                                    }
                                    strCardId = newId;
                                }
                                catch { }
                            }
                        }
                        // The optional contact columns are read the same way as in the name-pair
                        // helper, each falling back to an empty string.
                        if (dr.Table.Columns.Contains("PayeeLine1") && dr["PayeeLine1"] != null)
                        {
                            strPayeeLine1 = dr["PayeeLine1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine2") && dr["PayeeLine2"] != null)
                        {
                            strPayeeLine2 = dr["PayeeLine2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine3") && dr["PayeeLine3"] != null)
                        {
                            strPayeeLine3 = dr["PayeeLine3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine4") && dr["PayeeLine4"] != null)
                        {
                            strPayeeLine4 = dr["PayeeLine4"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone1") && dr["Phone1"] != null)
                        {
                            strPhone1 = dr["Phone1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone2") && dr["Phone2"] != null)
                        {
                            strPhone2 = dr["Phone2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone3") && dr["Phone3"] != null)
                        {
                            strPhone3 = dr["Phone3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Fax") && dr["Fax"] != null)
                        {
                            strFax = dr["Fax"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Email") && dr["Email"] != null)
                        {
                            strEmail = dr["Email"].ToString();
                        }
                        // The insert column order matches the local names here, with CoLastName
                        // first and FirstName second.
                        insertStatemnt = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", strCoLastName, strFirstName, strCardId, strPayeeLine1, strPayeeLine2, strPayeeLine3, strPayeeLine4, strPhone1, strPhone2, strPhone3, strFax, strEmail);
                        // Queues the card through the shared connection. An exception from the
                        // insert is swallowed by the outer catch.
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(insertStatemnt);
                    }
                    else
                    {
                        // Reached when some customer already has this first name. A card is queued
                        // only when a non-empty CoLastName forms a name pair that is not yet in
                        // CUSTOMERS.
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            if (dr["CoLastName"].ToString() != string.Empty)
                            {
                                string strLastName = dr["CoLastName"].ToString();
                                // Checks the pair of last name and first name, both escaped by
                                // FormatSql. FirstName is read again directly from the row.
                                object obj2 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", strLastName, dr["FirstName"].ToString()));
                                if (obj2 != null)
                                {
                                    // No customer has this exact pair, so a card is built with the
                                    // same field collection and card id rules as the first-name
                                    // branch.
                                    if (obj2.ToString() == "0")
                                    {
                                        string strCoLastName = string.Empty;
                                        string strFirstName = string.Empty;
                                        string strCardId = string.Empty;
                                        string strPayeeLine1 = string.Empty;
                                        string strPayeeLine2 = string.Empty;
                                        string strPayeeLine3 = string.Empty;
                                        string strPayeeLine4 = string.Empty;
                                        string strPhone1 = string.Empty;
                                        string strPhone2 = string.Empty;
                                        string strPhone3 = string.Empty;
                                        string strFax = string.Empty;
                                        string strEmail = string.Empty;
                                        string insertStatemnt = string.Empty;
                                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                                        {
                                            strFirstName = dr["FirstName"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                                        {
                                            strCoLastName = dr["CoLastName"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("CardId"))
                                        {
                                            // As above, a CardId with text wins, and an empty cell
                                            // triggers generation from the highest existing
                                            // customer card id.
                                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                                            {
                                                strCardId = dr["CardId"].ToString();
                                            }
                                            else if ((dr["CardId"] == null) || (dr["CardId"].ToString() == string.Empty))
                                            {
                                                // Runs the same MAX query as the other branches.
                                                // Because each call queries afresh, the generated id
                                                // only advances when the CARDS table itself changes.
                                                object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                                if (objCardId != null)
                                                {
                                                    try
                                                    {
                                                        strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                                        // A non-numeric remainder throws here, and the catch
                                                        // keeps the stripped text as the card id.
                                                        Int32 Id = Convert.ToInt32(strCardId);
                                                        Id = Id + 1;
                                                        string newId = string.Empty;
                                                        if (Id >= 0 && Id < 10)
                                                        {
                                                            newId = "CUS00000" + Id.ToString();
                                                        }
                                                        else if (Id >= 10 && Id < 100)
                                                        {
                                                            newId = "CUS0000" + Id.ToString();
                                                        }
                                                        else if (Id >= 100 && Id < 1000)
                                                        {
                                                            newId = "CUS000" + Id.ToString();
                                                        }
                                                        else if (Id >= 1000 && Id < 10000)
                                                        {
                                                            newId = "CUS00" + Id.ToString();
                                                        }
                                                        else if (Id >= 10000 && Id < 100000)
                                                        {
                                                            newId = "CUS0" + Id.ToString();
                                                        }
                                                        else if (Id >= 100000 && Id < 1000000)
                                                        {
                                                            newId = "CUS" + Id.ToString();
                                                        }
                                                        else
                                                        {
                                                            // Out-of-range numbers fall back to "CUS" plus the
                                                            // current millisecond, as in the other branches.
                                                            newId = "CUS" + DateTime.Now.Millisecond;
                                                        }
                                                        strCardId = newId;
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no CardId column the id is always generated,
                                            // following the same padding rules.
                                            object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                            if (objCardId != null)
                                            {
                                                try
                                                {
                                                    strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                                    Int32 Id = Convert.ToInt32(strCardId);
                                                    Id = Id + 1;
                                                    string newId = string.Empty;
                                                    if (Id >= 0 && Id < 10)
                                                    {
                                                        newId = "CUS00000" + Id.ToString();
                                                    }
                                                    else if (Id >= 10 && Id < 100)
                                                    {
                                                        newId = "CUS0000" + Id.ToString();
                                                    }
                                                    else if (Id >= 100 && Id < 1000)
                                                    {
                                                        newId = "CUS000" + Id.ToString();
                                                    }
                                                    else if (Id >= 1000 && Id < 10000)
                                                    {
                                                        newId = "CUS00" + Id.ToString();
                                                    }
                                                    else if (Id >= 10000 && Id < 100000)
                                                    {
                                                        newId = "CUS0" + Id.ToString();
                                                    }
                                                    else if (Id >= 100000 && Id < 1000000)
                                                    {
                                                        newId = "CUS" + Id.ToString();
                                                    }
                                                    else
                                                    {
                                                        newId = "CUS" + DateTime.Now.Millisecond;
                                                    }
                                                    strCardId = newId;
                                                }
                                                catch { }
                                            }
                                        }
                                        // The optional payee and contact columns default to empty
                                        // strings when absent.
                                        if (dr.Table.Columns.Contains("PayeeLine1") && dr["PayeeLine1"] != null)
                                        {
                                            strPayeeLine1 = dr["PayeeLine1"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("PayeeLine2") && dr["PayeeLine2"] != null)
                                        {
                                            strPayeeLine2 = dr["PayeeLine2"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("PayeeLine3") && dr["PayeeLine3"] != null)
                                        {
                                            strPayeeLine3 = dr["PayeeLine3"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("PayeeLine4") && dr["PayeeLine4"] != null)
                                        {
                                            strPayeeLine4 = dr["PayeeLine4"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("Phone1") && dr["Phone1"] != null)
                                        {
                                            strPhone1 = dr["Phone1"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("Phone2") && dr["Phone2"] != null)
                                        {
                                            strPhone2 = dr["Phone2"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("Phone3") && dr["Phone3"] != null)
                                        {
                                            strPhone3 = dr["Phone3"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("Fax") && dr["Fax"] != null)
                                        {
                                            strFax = dr["Fax"].ToString();
                                        }
                                        if (dr.Table.Columns.Contains("Email") && dr["Email"] != null)
                                        {
                                            strEmail = dr["Email"].ToString();
                                        }

                                        // Inserts with CoLastName first and FirstName second,
                                        // matching the column list.
                                        insertStatemnt = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", strCoLastName, strFirstName, strCardId, strPayeeLine1, strPayeeLine2, strPayeeLine3, strPayeeLine4, strPhone1, strPhone2, strPhone3, strFax, strEmail);
                                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(insertStatemnt);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        //--to combine common fields and create records.
        public void CreateCustomerByLastName(System.Data.DataRow dr)
        {
            // Mirrors the first-name helper but matches on last name only. A card is queued when
            // no CUSTOMERS row has this LASTNAME, and there is no fallback check on the name pair
            // when one does. A row without a CoLastName column throws on the read below and ends
            // silently.
            try
            {
                // CoLastName is read directly and escaped by FormatSql before being compared with
                // LASTNAME.
                object obj1 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}'", dr["CoLastName"].ToString()));
                //--if record does not exists, then try to create a new customer.
                if (obj1 != null)
                {
                    // Only a count of "0" leads to an insert; a null result or any non-zero count
                    // leaves the method without changes.
                    if (obj1.ToString() == "0")
                    {
                        string strCoLastName = string.Empty;
                        string strFirstName = string.Empty;
                        string strCardId = string.Empty;
                        string strPayeeLine1 = string.Empty;
                        string strPayeeLine2 = string.Empty;
                        string strPayeeLine3 = string.Empty;
                        string strPayeeLine4 = string.Empty;
                        string strPhone1 = string.Empty;
                        string strPhone2 = string.Empty;
                        string strPhone3 = string.Empty;
                        string strFax = string.Empty;
                        string strEmail = string.Empty;
                        string insertStatemnt = string.Empty;
                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            strFirstName = dr["FirstName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            strCoLastName = dr["CoLastName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            // A CardId with text is used unchanged; an empty cell makes the next
                            // generated customer id.
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                strCardId = dr["CardId"].ToString();
                            }
                            else if ((dr["CardId"] == null) || (dr["CardId"].ToString() == string.Empty))
                            {
                                // Reads the highest customer card id so the new one can follow it.
                                object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                if (objCardId != null)
                                {
                                    try
                                    {
                                        // Trace: "CUS000009" becomes "000009", parses to 9, and
                                        // becomes 10, which the second branch writes as
                                        // "CUS000010".
                                        strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                        Int32 Id = Convert.ToInt32(strCardId);
                                        Id = Id + 1;
                                        string newId = string.Empty;
                                        // The six branches cover 0 to 999999 with zero padding to
                                        // six digits; anything else takes the millisecond
                                        // fallback.
                                        if (Id >= 0 && Id < 10)
                                        {
                                            newId = "CUS00000" + Id.ToString();
                                        }
                                        else if (Id >= 10 && Id < 100)
                                        {
                                            newId = "CUS0000" + Id.ToString();
                                        }
                                        else if (Id >= 100 && Id < 1000)
                                        {
                                            newId = "CUS000" + Id.ToString();
                                        }
                                        else if (Id >= 1000 && Id < 10000)
                                        {
                                            newId = "CUS00" + Id.ToString();
                                        }
                                        else if (Id >= 10000 && Id < 100000)
                                        {
                                            newId = "CUS0" + Id.ToString();
                                        }
                                        else if (Id >= 100000 && Id < 1000000)
                                        {
                                            newId = "CUS" + Id.ToString();
                                        }
                                        else
                                        {
                                            newId = "CUS" + DateTime.Now.Millisecond;
                                        }
                                        strCardId = newId;
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // No CardId column: the id is generated from the highest existing
                            // customer card id.
                            object objCardId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (objCardId != null)
                            {
                                try
                                {
                                    strCardId = objCardId.ToString().Replace("CUS", string.Empty);
                                    Int32 Id = Convert.ToInt32(strCardId);
                                    Id = Id + 1;
                                    string newId = string.Empty;
                                    if (Id >= 0 && Id < 10)
                                    {
                                        newId = "CUS00000" + Id.ToString();
                                    }
                                    else if (Id >= 10 && Id < 100)
                                    {
                                        newId = "CUS0000" + Id.ToString();
                                    }
                                    else if (Id >= 100 && Id < 1000)
                                    {
                                        newId = "CUS000" + Id.ToString();
                                    }
                                    else if (Id >= 1000 && Id < 10000)
                                    {
                                        newId = "CUS00" + Id.ToString();
                                    }
                                    else if (Id >= 10000 && Id < 100000)
                                    {
                                        newId = "CUS0" + Id.ToString();
                                    }
                                    else if (Id >= 100000 && Id < 1000000)
                                    {
                                        newId = "CUS" + Id.ToString();
                                    }
                                    else
                                    {
                                        newId = "CUS" + DateTime.Now.Millisecond;
                                    }
                                    strCardId = newId;
                                }
                                catch { }
                            }
                        }
                        // The optional contact columns are collected exactly as in the other
                        // helpers.
                        if (dr.Table.Columns.Contains("PayeeLine1") && dr["PayeeLine1"] != null)
                        {
                            strPayeeLine1 = dr["PayeeLine1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine2") && dr["PayeeLine2"] != null)
                        {
                            strPayeeLine2 = dr["PayeeLine2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine3") && dr["PayeeLine3"] != null)
                        {
                            strPayeeLine3 = dr["PayeeLine3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine4") && dr["PayeeLine4"] != null)
                        {
                            strPayeeLine4 = dr["PayeeLine4"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone1") && dr["Phone1"] != null)
                        {
                            strPhone1 = dr["Phone1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone2") && dr["Phone2"] != null)
                        {
                            strPhone2 = dr["Phone2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone3") && dr["Phone3"] != null)
                        {
                            strPhone3 = dr["Phone3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Fax") && dr["Fax"] != null)
                        {
                            strFax = dr["Fax"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Email") && dr["Email"] != null)
                        {
                            strEmail = dr["Email"].ToString();
                        }
                        // Twelve escaped text literals, with CoLastName first, in the INSERT
                        // column order.
                        insertStatemnt = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", strCoLastName, strFirstName, strCardId, strPayeeLine1, strPayeeLine2, strPayeeLine3, strPayeeLine4, strPhone1, strPhone2, strPhone3, strFax, strEmail);
                        // Queues the card. An error here is swallowed by the outer catch.
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(insertStatemnt);
                    }
                }
            }
            catch { }
        }

        //--to combine common fields and create records.
        public void CreateCustomerByCardId(System.Data.DataRow dr)
        {
            // Queues a card only when no CUSTOMERS row carries the row's CardID. Names, payee
            // lines and contact fields fill the rest of the card, each defaulting to empty when
            // its column is absent.
            try
            {
                // Compares the text value against CARDIDENTIFICATION. A row without a CardID column
                // throws here, and that exception is swallowed, so nothing is queued.
                object obj1 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT Count(*) FROM CUSTOMERS WHERE CARDIDENTIFICATION ='{0}'", dr["CardID"].ToString()));
                //--if record does not exists, then try to create a new customer.
                if (obj1 != null)
                {
                    // Exactly zero matches leads to an insert; a null result skips it.
                    if (obj1.ToString() == "0")
                    {
                        string strCoLastName = string.Empty;
                        string strFirstName = string.Empty;
                        string strCardId = string.Empty;
                        string strPayeeLine1 = string.Empty;
                        string strPayeeLine2 = string.Empty;
                        string strPayeeLine3 = string.Empty;
                        string strPayeeLine4 = string.Empty;
                        string strPhone1 = string.Empty;
                        string strPhone2 = string.Empty;
                        string strPhone3 = string.Empty;
                        string strFax = string.Empty;
                        string strEmail = string.Empty;
                        // The name columns map straight to their locals, in the INSERT order.
                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            strFirstName = dr["FirstName"].ToString();
                        }
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            strCoLastName = dr["CoLastName"].ToString();
                        }
                        // Payee lines go to the card's first address lines, and the phones, fax
                        // and email follow, each empty when absent.
                        if (dr.Table.Columns.Contains("PayeeLine1") && dr["PayeeLine1"] != null)
                        {
                            strPayeeLine1 = dr["PayeeLine1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine2") && dr["PayeeLine2"] != null)
                        {
                            strPayeeLine2 = dr["PayeeLine2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine3") && dr["PayeeLine3"] != null)
                        {
                            strPayeeLine3 = dr["PayeeLine3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("PayeeLine4") && dr["PayeeLine4"] != null)
                        {
                            strPayeeLine4 = dr["PayeeLine4"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone1") && dr["Phone1"] != null)
                        {
                            strPhone1 = dr["Phone1"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone2") && dr["Phone2"] != null)
                        {
                            strPhone2 = dr["Phone2"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Phone3") && dr["Phone3"] != null)
                        {
                            strPhone3 = dr["Phone3"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Fax") && dr["Fax"] != null)
                        {
                            strFax = dr["Fax"].ToString();
                        }
                        if (dr.Table.Columns.Contains("Email") && dr["Email"] != null)
                        {
                            strEmail = dr["Email"].ToString();
                        }

                        // strCardId holds the row's CardID value, which is inserted as CardId.
                        strCardId = dr["CardID"].ToString();
                        // Writes the escaped values with the row's own CardID as the card id, so
                        // no id is generated in this helper.
                        string insertStatemnt = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", strCoLastName, strFirstName, strCardId, strPayeeLine1, strPayeeLine2, strPayeeLine3, strPayeeLine4, strPhone1, strPhone2, strPhone3, strFax, strEmail);
                        // Runs through the shared connection. Failures are swallowed.
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(insertStatemnt);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Validates each row and builds the collection returned to the caller. It returns null,
        /// discarding every entry built so far, when the loader's background worker has a
        /// cancellation pending or when the user answers No to any prompt. A row is dropped when
        /// every cell is DBNull or when the user answers Cancel, and every other row is added once
        /// all its mapped columns have been handled.
        /// </summary>
        public MYOBMoneySpendCollection ImportMYOBMoneySpendData(DataTable dt, bool isSkip)
        {

            // Collects the entries that survive validation. It is returned only when the loop
            // finishes without cancellation or a No answer.
            MYOBMoneySpendCollection moneyspendcol = new MYOBMoneySpendCollection();
            MYOBMoneySpendEntry moneyspendentry = null;
            // Reset at the start so an Abort answer from an earlier run does not silence prompts
            // in this one.
            isIgnoreAll = false;
            // Starts at 1 and increases for every row, blank ones included, so the progress text
            // counts rows as they appear in the table.
            int rowSkip = 1;
            int skipcount = 0;
            string skipMessage = string.Empty;

            // Finds the open form named "TransactionImporter" in Application.OpenForms. If no such
            // form is open, Common is null and the next line throws before any row is read.
            TransactionImporter.TransactionImporter Common = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The loader form's worker is used both to report progress and to see whether the user
            // asked to cancel.
            BackgroundWorker bkDatatableLoader = Common.backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                // Checked once per row. A pending cancellation makes the else branch return null.
                if (!bkDatatableLoader.CancellationPending)
                {
                    // Pauses 100 ms per row, so a table of 500 rows takes at least 50 seconds to
                    // validate.
                    Thread.Sleep(100);
                    // The percentage passed is always 0; the row count text set on the next line
                    // carries the progress shown to the user.
                    bkDatatableLoader.ReportProgress(0);
                    // The post-increment shows the current row and then advances. For example, the
                    // third of ten rows gives "Validating row 3 of 10...".
                    CommonUtilities.GetInstance().ValidateRowCount = "Validating row " + rowSkip++ + " of " + dt.Rows.Count + "...";
                    bool allEmpty = false;
                    try
                    {
                        int emptyCount = 0;
                        // Counts DBNull cells. allEmpty is true at the end only when every cell,
                        // including the last, is DBNull. For example, four columns that are all
                        // DBNull give emptyCount 4 and the row is skipped, while a cell holding an
                        // empty string is not DBNull and keeps the row.
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            allEmpty = dr.IsNull(dt.Columns[i]);
                            if (allEmpty)
                            {
                                emptyCount++;
                                if (emptyCount != dt.Columns.Count)
                                {
                                    allEmpty = false;
                                }
                            }
                        }

                        // With zero columns the loop never runs, allEmpty stays false, and the row
                        // is processed.
                        if (allEmpty == true && emptyCount == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch { }
                    // Starts at DateTime.MinValue and is filled by TryParse when the payment date
                    // parses under the current culture.
                    DateTime PaymentDate = new DateTime();
                    string strPaymentDate = string.Empty;
                    // A fresh entry for each row. A Cancel answer on any field abandons it without
                    // adding it.
                    moneyspendentry = new MYOBMoneySpendEntry();

                    // A column that is not in the table leaves the matching entry property
                    // untouched.
                    if (dt.Columns.Contains("ChequeAccount"))
                    {
                        // A DBNull cell gives an empty ToString result, so empty and null cells
                        // both take the else branch and store an empty string.
                        if (dr["ChequeAccount"].ToString() != String.Empty)
                        {
                            // More than 5 characters prompts the user unless an earlier Abort set
                            // isIgnoreAll.
                            if (dr["ChequeAccount"].ToString().Length > 5)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This ChequeAccount is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    // The answer is compared by its DialogResult name. Cancel
                                    // drops the row, Ignore keeps the value, No ends the whole
                                    // import with null, and Abort keeps the value and turns off
                                    // prompts for the rest of the run. Any other answer leaves
                                    // ChequeAccount unset, but the row is still added.
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        // Moves to the next row; the entry built so far is
                                        // discarded and never added.
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.ChequeAccount = dr["ChequeAccount"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        // Ends the whole import. Entries already collected are
                                        // discarded along with this row.
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        // From here on, later over-length or invalid values in
                                        // this run are kept without a dialog.
                                        isIgnoreAll = true;
                                        moneyspendentry.ChequeAccount = dr["ChequeAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    // With prompts turned off the long value is stored as it is,
                                    // not shortened.
                                    moneyspendentry.ChequeAccount = dr["ChequeAccount"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.ChequeAccount = dr["ChequeAccount"].ToString();
                            }
                        }
                        else
                        {
                            // An empty cell stores an empty string.
                            moneyspendentry.ChequeAccount = string.Empty;
                        }
                    }
                    if (dt.Columns.Contains("ChequeNumber"))
                    {
                        if (dr["ChequeNumber"].ToString() != String.Empty)
                        {
                            // More than 8 characters prompts the user; the answers behave as for
                            // ChequeAccount.
                            if (dr["ChequeNumber"].ToString().Length > 8)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This ChequeNumber is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // Ignore keeps the long cheque number unchanged.
                                        moneyspendentry.ChequeNumber = dr["ChequeNumber"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.ChequeNumber = dr["ChequeNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.ChequeNumber = dr["ChequeNumber"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.ChequeNumber = dr["ChequeNumber"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.ChequeNumber = string.Empty;
                        }
                    }
                    // The date is tried as the current culture reads it, then with the
                    // culture-derived pattern, then as "dd/MM/yy". Whichever succeeds is rewritten
                    // in the culture-derived pattern.
                    if (dt.Columns.Contains("PaymentDate"))
                    {
                        // The text "<None>" is treated the same as an empty cell and stores an
                        // empty string.
                        if (dr["PaymentDate"].ToString() != "<None>" && dr["PaymentDate"].ToString() != string.Empty)
                        {
                            // Recomputed for every row from the current culture. An empty result
                            // later means "dd/MM/yyyy" is used for writing.
                            string DateFormat = GetMYOBRegionalDateFormat();
                            strPaymentDate = dr["PaymentDate"].ToString();
                            // First attempt: TryParse under the current culture. When it succeeds,
                            // the else branch near the end rewrites the value.
                            if (!DateTime.TryParse(strPaymentDate, out PaymentDate))
                            {
                                DateTime dttm = new DateTime();
                                bool bResult = false;
                                try
                                {
                                    // Second attempt: an exact match with the culture-derived
                                    // pattern, using the invariant culture. An empty pattern makes
                                    // ParseExact throw FormatException, which moves on to the next
                                    // attempt.
                                    dttm = System.DateTime.ParseExact(strPaymentDate, DateFormat, System.Globalization.CultureInfo.InvariantCulture);
                                    bResult = true;
                                }
                                catch
                                {
                                    bResult = false;
                                }
                                if (!bResult)
                                {
                                    try
                                    {
                                        // Third attempt: "dd/MM/yy" with a two-digit year. For
                                        // example, "25/12/24" under a culture with pattern
                                        // "M/d/yyyy" fails TryParse because there is no month 25,
                                        // fails "MM/dd/yyyy", and succeeds here as 25 December
                                        // 2024, which is then written as "12/25/2024".
                                        dttm = System.DateTime.ParseExact(strPaymentDate, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture);
                                        bResult = true;
                                    }
                                    catch
                                    {
                                        bResult = false;
                                    }
                                    if (!bResult)
                                    {
                                        // All three parses failed. The prompt shows the original
                                        // text unless prompts are turned off.
                                        if (!isIgnoreAll)
                                        {
                                            string message = "This PaymentDate (" + strPaymentDate + ") is not valid for this mapping." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                            DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(message1) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(message1) == "Ignore")
                                            {
                                                // Ignore stores the original unparsed text, so the
                                                // entry can hold a date MYOB may not read.
                                                moneyspendentry.PaymentDate = dr["PaymentDate"].ToString();
                                            }
                                            if (Convert.ToString(message1) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(message1) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                moneyspendentry.PaymentDate = dr["PaymentDate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // With prompts turned off the unparsed text is stored
                                            // as it is.
                                            moneyspendentry.PaymentDate = dr["PaymentDate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // A date parsed by "dd/MM/yy" is written in the
                                        // culture-derived pattern, or in "dd/MM/yyyy" when that
                                        // pattern came back empty.
                                        if (DateFormat != String.Empty)
                                        {
                                            // Convert.ToDateTime on a DateTime returns it
                                            // unchanged; only the ToString format matters here.
                                            moneyspendentry.PaymentDate = Convert.ToDateTime(dttm).ToString(DateFormat);
                                        }
                                        else
                                        {
                                            moneyspendentry.PaymentDate = Convert.ToDateTime(dttm).ToString("dd/MM/yyyy");
                                        }
                                    }
                                }
                                else
                                {
                                    // A date parsed by the culture-derived pattern is written back
                                    // in that same pattern, which mainly adds leading zeros.
                                    if (DateFormat != String.Empty)
                                    {
                                        moneyspendentry.PaymentDate = Convert.ToDateTime(dttm).ToString(DateFormat);
                                    }
                                    else
                                    {
                                        moneyspendentry.PaymentDate = Convert.ToDateTime(dttm).ToString("dd/MM/yyyy");
                                    }
                                }
                            }
                            else
                            {
                                // A date TryParse accepted is parsed again by Convert.ToDateTime
                                // under the same culture and written in the derived pattern. For
                                // example, with the pattern "d/MM/yyyy" the text "5/3/2024" is
                                // written as "05/03/2024".
                                if (DateFormat != String.Empty)
                                {
                                    moneyspendentry.PaymentDate = Convert.ToDateTime(dr["PaymentDate"].ToString()).ToString(DateFormat);
                                }
                                else
                                {
                                    moneyspendentry.PaymentDate = Convert.ToDateTime(dr["PaymentDate"].ToString()).ToString("dd/MM/yyyy");
                                }
                            }
                        }
                        else
                        {
                            // An empty or "<None>" date stores an empty string.
                            moneyspendentry.PaymentDate = string.Empty;
                        }
                    }
                    // The Inclusive flag allows one character; longer values prompt.
                    if (dt.Columns.Contains("Inclusive"))
                    {
                        if (dr["Inclusive"].ToString() != String.Empty)
                        {
                            if (dr["Inclusive"].ToString().Length > 1)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This Inclusive is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.Inclusive = dr["Inclusive"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.Inclusive = dr["Inclusive"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.Inclusive = dr["Inclusive"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.Inclusive = dr["Inclusive"].ToString();
                            }
                        }
                        else
                        {
                            // An empty Inclusive cell defaults to "1", unlike most fields, which
                            // default to an empty string.
                            moneyspendentry.Inclusive = "1";
                        }
                    }
                    // Last names longer than 50 characters prompt. A non-empty value also makes
                    // the name-pair helper check CUSTOMERS and queue a card if needed.
                    if (dt.Columns.Contains("CoLastName"))
                    {
                        if (dr["CoLastName"].ToString() != String.Empty)
                        {
                            if (dr["CoLastName"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This CoLastName is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // The customer helper runs before the field is stored, and
                                        // before later columns are checked, so a Cancel on a later
                                        // column of the same row leaves this card queued.
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.CoLastName = dr["CoLastName"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.CoLastName = dr["CoLastName"].ToString();
                                    }
                                }
                                else
                                {
                                    // With prompts turned off the long last name is still passed
                                    // to the customer helper and stored unchanged.
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.CoLastName = dr["CoLastName"].ToString();
                                }
                            }
                            else
                            {
                                // The usual path: a last name within the limit triggers the
                                // name-pair check and is stored.
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.CoLastName = dr["CoLastName"].ToString();
                            }
                        }
                        else
                        {
                            // An empty last name stores an empty string and queues no card for
                            // this column.
                            moneyspendentry.CoLastName = string.Empty;
                        }
                    }
                    // First names longer than 20 characters prompt. A non-empty value calls the
                    // name-pair helper again with the whole row, which repeats its own COUNT
                    // check.
                    if (dt.Columns.Contains("FirstName"))
                    {
                        if (dr["FirstName"].ToString() != String.Empty)
                        {
                            if (dr["FirstName"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This FirstName is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // Ignore both queues a card, when none matches, and keeps
                                        // the long first name.
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.FirstName = dr["FirstName"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.FirstName = dr["FirstName"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.FirstName = dr["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                // The usual path: the name-pair helper runs and the first name is
                                // stored.
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.FirstName = dr["FirstName"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.FirstName = string.Empty;
                        }
                    }
                    // PayeeLine1 allows 255 characters. A non-empty value calls the name-pair
                    // helper once more, so one row can call it up to six times, each time with its
                    // own COUNT query.
                    if (dt.Columns.Contains("PayeeLine1"))
                    {
                        if (dr["PayeeLine1"].ToString() != String.Empty)
                        {
                            if (dr["PayeeLine1"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This PayeeLine1 is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine1 = dr["PayeeLine1"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine1 = dr["PayeeLine1"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.PayeeLine1 = dr["PayeeLine1"].ToString();
                                }
                            }
                            else
                            {
                                // The helper is keyed on the names, not on the payee line; the
                                // payee lines only fill the address fields of a card it queues.
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.PayeeLine1 = dr["PayeeLine1"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.PayeeLine1 = string.Empty;
                        }
                    }
                    // PayeeLine2 allows 253 characters. The limits step down by two per line: 255,
                    // 253, 251 and 249.
                    if (dt.Columns.Contains("PayeeLine2"))
                    {
                        if (dr["PayeeLine2"].ToString() != String.Empty)
                        {
                            if (dr["PayeeLine2"].ToString().Length > 253)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This PayeeLine2 is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine2 = dr["PayeeLine2"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine2 = dr["PayeeLine2"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.PayeeLine2 = dr["PayeeLine2"].ToString();
                                }
                            }
                            else
                            {
                                // The usual path: the customer check runs and the line is stored.
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.PayeeLine2 = dr["PayeeLine2"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.PayeeLine2 = string.Empty;
                        }
                    }
                    // PayeeLine3 allows 251 characters and triggers the same customer check when
                    // it has a value.
                    if (dt.Columns.Contains("PayeeLine3"))
                    {
                        if (dr["PayeeLine3"].ToString() != String.Empty)
                        {
                            if (dr["PayeeLine3"].ToString().Length > 251)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This PayeeLine3 is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine3 = dr["PayeeLine3"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine3 = dr["PayeeLine3"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.PayeeLine3 = dr["PayeeLine3"].ToString();
                                }
                            }
                            else
                            {
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.PayeeLine3 = dr["PayeeLine3"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.PayeeLine3 = string.Empty;
                        }
                    }
                    // PayeeLine4 allows 249 characters and triggers the same customer check when
                    // it has a value.
                    if (dt.Columns.Contains("PayeeLine4"))
                    {
                        if (dr["PayeeLine4"].ToString() != String.Empty)
                        {
                            if (dr["PayeeLine4"].ToString().Length > 249)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This PayeeLine4 is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine4 = dr["PayeeLine4"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        moneyspendentry.PayeeLine4 = dr["PayeeLine4"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    moneyspendentry.PayeeLine4 = dr["PayeeLine4"].ToString();
                                }
                            }
                            else
                            {
                                CreateCustomerByFirstNameLastName(dr);
                                moneyspendentry.PayeeLine4 = dr["PayeeLine4"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.PayeeLine4 = string.Empty;
                        }
                    }
                    // Memo allows 255 characters and does not touch customer cards.
                    if (dt.Columns.Contains("Memo"))
                    {
                        if (dr["Memo"].ToString() != String.Empty)
                        {
                            if (dr["Memo"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This Memo is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.Memo = dr["Memo"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.Memo = dr["Memo"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.Memo = dr["Memo"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.Memo = dr["Memo"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.Memo = string.Empty;
                        }
                    }
                    // AllocationAccount allows 5 characters, the same limit as ChequeAccount.
                    if (dt.Columns.Contains("AllocationAccount"))
                    {
                        if (dr["AllocationAccount"].ToString() != String.Empty)
                        {
                            if (dr["AllocationAccount"].ToString().Length > 5)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This AllocationAccount is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.AllocationAccount = dr["AllocationAccount"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.AllocationAccount = dr["AllocationAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.AllocationAccount = dr["AllocationAccount"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.AllocationAccount = dr["AllocationAccount"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.AllocationAccount = string.Empty;
                        }
                    }
                    // The column's own value is never read. When the column is mapped, the amount
                    // is computed from IncTaxAmount and TaxCode, and an empty string is stored if
                    // that computation throws.
                    if (dt.Columns.Contains("ExTaxAmount"))
                    {
                        // Computed before TaxCode is checked below, so the tax lookup uses the raw
                        // TaxCode text even when it later fails its length check.
                        moneyspendentry.ExTaxAmount = CalculateExTaxAmount(dr);
                    }
                    // IncTaxAmount is checked as a decimal under the current culture rather than
                    // by length.
                    if (dt.Columns.Contains("IncTaxAmount"))
                    {
                        if (dr["IncTaxAmount"].ToString() != String.Empty)
                        {
                            decimal decValue;
                            // TryParse uses NumberStyles.Number, so thousands separators and a
                            // leading sign are accepted.
                            if (!decimal.TryParse(dr["IncTaxAmount"].ToString(), out decValue))
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This IncTaxAmount ( " + dr["IncTaxAmount"].ToString() + " ) is not valid ." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // Ignore stores the text that failed to parse, without
                                        // padding.
                                        moneyspendentry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                }
                            }
                            else
                            {
                                // Parses the text again as a double, drops the sign and pads to
                                // six integer digits and two decimals. For example, "-1,234.5"
                                // under an English culture becomes "001234.50", and amounts of a
                                // million or more simply show more digits.
                                moneyspendentry.IncTaxAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["IncTaxAmount"].ToString())));
                            }
                        }
                        else
                        {
                            // An empty amount becomes "000000.00", a zero value, while empty
                            // NonGSTImportAmount and ImportDutyAmount cells stay empty.
                            moneyspendentry.IncTaxAmount = "000000.00";
                        }
                    }
                    // Job allows 30 characters.
                    if (dt.Columns.Contains("Job"))
                    {
                        if (dr["Job"].ToString() != String.Empty)
                        {
                            if (dr["Job"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This Job is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.Job = dr["Job"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.Job = dr["Job"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.Job = dr["Job"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.Job = dr["Job"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.Job = string.Empty;
                        }
                    }
                    // TaxCode allows 3 characters.
                    if (dt.Columns.Contains("TaxCode"))
                    {
                        if (dr["TaxCode"].ToString() != String.Empty)
                        {
                            if (dr["TaxCode"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This TaxCode is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.TaxCode = dr["TaxCode"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.TaxCode = dr["TaxCode"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.TaxCode = dr["TaxCode"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.TaxCode = dr["TaxCode"].ToString();
                            }
                        }
                        else
                        {
                            // An empty tax code stores an empty string.
                            moneyspendentry.TaxCode = String.Empty;
                        }
                    }
                    // Validated as a decimal the same way as IncTaxAmount.
                    if (dt.Columns.Contains("NonGSTImportAmount"))
                    {
                        if (dr["NonGSTImportAmount"].ToString() != String.Empty)
                        {
                            decimal value;
                            if (!decimal.TryParse(dr["NonGSTImportAmount"].ToString(), out value))
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This NonGSTImportAmount ( " + dr["NonGSTImportAmount"].ToString() + " ) is not valid ." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.NonGSTImportAmount = dr["NonGSTImportAmount"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.NonGSTImportAmount = dr["NonGSTImportAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.NonGSTImportAmount = dr["NonGSTImportAmount"].ToString();
                                }
                            }
                            else
                            {
                                // Formatted like IncTaxAmount: "12.345" becomes "000012.35" after
                                // rounding to two decimals.
                                moneyspendentry.NonGSTImportAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["NonGSTImportAmount"].ToString())));
                            }
                        }
                        else
                        {
                            // Unlike IncTaxAmount, an empty cell stays empty instead of becoming
                            // zero.
                            moneyspendentry.NonGSTImportAmount = string.Empty;
                        }
                    }
                    // Validated and formatted the same way as NonGSTImportAmount.
                    if (dt.Columns.Contains("ImportDutyAmount"))
                    {
                        if (dr["ImportDutyAmount"].ToString() != String.Empty)
                        {
                            decimal value;
                            if (!decimal.TryParse(dr["ImportDutyAmount"].ToString(), out value))
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This ImportDutyAmount ( " + dr["ImportDutyAmount"].ToString() + " ) is not valid ." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.ImportDutyAmount = dr["ImportDutyAmount"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.ImportDutyAmount = dr["ImportDutyAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.ImportDutyAmount = dr["ImportDutyAmount"].ToString();
                                }
                            }
                            else
                            {
                                // The sign is dropped and the value padded, so "-5" becomes
                                // "000005.00".
                                moneyspendentry.ImportDutyAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["ImportDutyAmount"].ToString())));
                            }
                        }
                        else
                        {
                            moneyspendentry.ImportDutyAmount = string.Empty;
                        }
                    }
                    // AlreadyPrinted allows a single character; an empty cell stays empty, with no
                    // default.
                    if (dt.Columns.Contains("AlreadyPrinted"))
                    {
                        if (dr["AlreadyPrinted"].ToString() != String.Empty)
                        {
                            if (dr["AlreadyPrinted"].ToString().Length > 1)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This AlreadyPrinted is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.AlreadyPrinted = dr["AlreadyPrinted"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.AlreadyPrinted = dr["AlreadyPrinted"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.AlreadyPrinted = dr["AlreadyPrinted"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.AlreadyPrinted = dr["AlreadyPrinted"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.AlreadyPrinted = string.Empty;
                        }
                    }

                    // CurrencyCode allows 3 characters.
                    if (dt.Columns.Contains("CurrencyCode"))
                    {
                        if (dr["CurrencyCode"].ToString() != String.Empty)
                        {
                            if (dr["CurrencyCode"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This CurrencyCode is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.CurrencyCode = dr["CurrencyCode"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.CurrencyCode = dr["CurrencyCode"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.CurrencyCode = dr["CurrencyCode"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.CurrencyCode = dr["CurrencyCode"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.CurrencyCode = string.Empty;
                        }
                    }
                    // Checked as a decimal under the current culture.
                    if (dt.Columns.Contains("ExchangeRate"))
                    {
                        if (dr["ExchangeRate"].ToString() != String.Empty)
                        {
                            decimal value;
                            // The parsed decimal is kept in value and formatted directly below, so
                            // no digits are lost through a conversion to double.
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out value))
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This ExchangeRate ( " + dr["ExchangeRate"].ToString() + " ) is not valid ." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // Ignore stores the unparsed text as it is.
                                        moneyspendentry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // The rate is padded like the amounts but keeps every decimal
                                // place given. For example, "0.65432" becomes "000000.65432".
                                moneyspendentry.ExchangeRate = string.Format("{0:000000.00##########################}", Math.Abs(value));
                            }
                        }
                        else
                        {
                            // An empty rate stores an empty string.
                            moneyspendentry.ExchangeRate = string.Empty;
                        }
                    }
                    // StatementText allows 18 characters.
                    if (dt.Columns.Contains("StatementText"))
                    {
                        if (dr["StatementText"].ToString() != String.Empty)
                        {
                            if (dr["StatementText"].ToString().Length > 18)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This StatementText is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.StatementText = dr["StatementText"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.StatementText = dr["StatementText"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.StatementText = dr["StatementText"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.StatementText = dr["StatementText"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.StatementText = string.Empty;
                        }
                    }
                    // AllocationMemo allows 255 characters.
                    if (dt.Columns.Contains("AllocationMemo"))
                    {
                        if (dr["AllocationMemo"].ToString() != String.Empty)
                        {
                            if (dr["AllocationMemo"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This AllocationMemo is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.AllocationMemo = dr["AllocationMemo"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.AllocationMemo = dr["AllocationMemo"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.AllocationMemo = dr["AllocationMemo"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.AllocationMemo = dr["AllocationMemo"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.AllocationMemo = string.Empty;
                        }
                    }
                    // Category allows 15 characters.
                    if (dt.Columns.Contains("Category"))
                    {
                        if (dr["Category"].ToString() != String.Empty)
                        {
                            if (dr["Category"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This Category is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.Category = dr["Category"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.Category = dr["Category"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.Category = dr["Category"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.Category = dr["Category"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.Category = string.Empty;
                        }
                    }
                    // When CardID is mapped, the customer is matched by card identification. When
                    // it is not mapped, the else branch looks up an existing card by name and never
                    // queues a new one.
                    if (dt.Columns.Contains("CardID"))
                    {
                        // A CardID of up to 15 characters is passed to the card-id customer helper
                        // and then stored; longer ones prompt first.
                        if (dr["CardID"].ToString() != String.Empty)
                        {
                            if (dr["CardID"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This CardID is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        // The helper queues a card before the value is stored, so
                                        // a later Cancel on this row leaves the card queued.
                                        CreateCustomerByCardId(dr);
                                        moneyspendentry.CardID = dr["CardID"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByCardId(dr);
                                        moneyspendentry.CardID = dr["CardID"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByCardId(dr);
                                    moneyspendentry.CardID = dr["CardID"].ToString();
                                }
                            }
                            else
                            {
                                // The usual path: the card is queued if it is new, and the CardID
                                // is stored.
                                CreateCustomerByCardId(dr);
                                moneyspendentry.CardID = dr["CardID"].ToString();
                            }
                        }
                        else
                        {
                            // A mapped but empty CardID stores an empty string. No card is queued
                            // and no lookup by name is made.
                            moneyspendentry.CardID = string.Empty;
                        }
                    }
                    else
                    {
                        // These stay empty when their column is absent, and the lookup then
                        // compares against an empty name.
                        string FN = string.Empty;
                        string CLN = string.Empty;
                        if (dt.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            CLN = dr["CoLastName"].ToString();
                        }
                        if (dt.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            FN = dr["FirstName"].ToString();
                        }
                        // Finds the card id of the customer whose first and last names both match.
                        // An empty value stands in for a column that is not mapped. If more than
                        // one customer shares the name, the subquery returns several rows, the
                        // lookup fails, and CardID is set to null.
                        object obj = null;
                        try
                        {
                            // Both names are escaped by FormatSql, and any exception from the
                            // query leaves obj null.
                            obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT CARDIDENTIFICATION FROM CARDS WHERE CARDRECORDID = (SELECT CARDRECORDID FROM CUSTOMERS WHERE FIRSTNAME='{0}' AND LASTNAME='{1}')", FN, CLN));
                        }
                        catch { }
                        if (obj != null)
                        {
                            // A match stores the existing card identification as the entry's
                            // CardID.
                            moneyspendentry.CardID = obj.ToString();
                        }
                        else
                        {
                            // No match, or a failed query, stores null rather than an empty
                            // string, unlike the empty-CardID case above.
                            moneyspendentry.CardID = null;
                        }
                    }
                    // RecordID allows 10 characters.
                    if (dt.Columns.Contains("RecordID"))
                    {
                        if (dr["RecordID"].ToString() != String.Empty)
                        {
                            if (dr["RecordID"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This RecordID is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.RecordID = dr["RecordID"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.RecordID = dr["RecordID"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.RecordID = dr["RecordID"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.RecordID = dr["RecordID"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.RecordID = string.Empty;
                        }
                    }
                    // DeliveryStatus allows a single character.
                    if (dt.Columns.Contains("DeliveryStatus"))
                    {
                        if (dr["DeliveryStatus"].ToString() != String.Empty)
                        {
                            if (dr["DeliveryStatus"].ToString().Length > 1)
                            {
                                if (!isIgnoreAll)
                                {
                                    string message = "This DeliveryStatus is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult message1 = CommonUtilities.ShowMessage(message, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(message1) == "Cancel")
                                    {
                                        continue;
                                    }
                                    if (Convert.ToString(message1) == "Ignore")
                                    {
                                        moneyspendentry.DeliveryStatus = dr["DeliveryStatus"].ToString();
                                    }
                                    if (Convert.ToString(message1) == "No")
                                    {
                                        return null;
                                    }
                                    if (Convert.ToString(message1) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        moneyspendentry.DeliveryStatus = dr["DeliveryStatus"].ToString();
                                    }
                                }
                                else
                                {
                                    moneyspendentry.DeliveryStatus = dr["DeliveryStatus"].ToString();
                                }
                            }
                            else
                            {
                                moneyspendentry.DeliveryStatus = dr["DeliveryStatus"].ToString();
                            }
                        }
                        else
                        {
                            moneyspendentry.DeliveryStatus = string.Empty;
                        }
                    }
                    // Reached only when no column led to Cancel or No for this row.
                    moneyspendcol.Add(moneyspendentry);
                }
                else
                {
                    // Cancellation returns null even when earlier rows were already collected.
                    return null;
                }
            }
            // Stores the skip count and its message on the shared utilities object for the caller
            // to read after the import.
            CommonUtilities.GetInstance().MYOBSkipCount = skipcount;
            CommonUtilities.GetInstance().MYOBSkipCountMessage = skipMessage;
            // Returns the entries in the same order as the rows that were kept.
            return moneyspendcol;
        }

        /// <summary>
        /// Computes the ex-tax amount by removing the tax share from IncTaxAmount, using the rate
        /// and threshold stored for the row's TaxCode in TAXCODES. It returns a zero-padded
        /// positive amount when a rate is found and the threshold is zero, and the raw IncTaxAmount
        /// text in the other cases, or an empty string when any step throws.
        /// </summary>
        public string CalculateExTaxAmount(DataRow drow)
        {
            try
            {
                double exTaxAmount;
                double incTaxAmount;
                string taxCalculatedValue = string.Empty;
                string strTax = string.Empty;
                object objPercentage = null;
                object objThreshold = null;
                if (drow.Table.Columns.Contains("IncTaxAmount"))
                {
                    strTax = drow["IncTaxAmount"].ToString();
                }
                if (drow.Table.Columns.Contains("TaxCode"))
                {
                    // ToString never gives null, so this check always passes and the lookups run
                    // even for an empty tax code.
                    object objCode = drow["TaxCode"].ToString();
                    if (objCode != null)
                    {
                        string selectStmt = FormatSql("SELECT TAXPERCENTAGERATE FROM TAXCODES WHERE TAXCODE = '{0}'", objCode);
                        // The rate is read in its own query, escaped by FormatSql.
                        objPercentage = MYOBConnection.GetInstance().GetSingleValues(selectStmt);

                        string thresholdStmt = FormatSql("SELECT TAXTHRESHOLD FROM TAXCODES WHERE TAXCODE = '{0}'", objCode);
                        // The threshold is read in a second query on the same tax code.
                        objThreshold = MYOBConnection.GetInstance().GetSingleValues(thresholdStmt);
                    }
                }
                if (Convert.ToDouble(objPercentage) != 0 || objPercentage != null)
                {
                    if (Convert.ToDouble(objThreshold) == 0.00)
                    {
                        // The tax share is inc × rate / (100 + rate). For example, 110 at a rate
                        // of 10 gives 110 × 10 / 110 = 10, and the line below leaves 100. A rate
                        // of 0 gives a share of 0, so the ex-tax amount equals the inclusive
                        // amount.
                        incTaxAmount = Convert.ToDouble(strTax) * (Convert.ToDouble(objPercentage) / (100.00 + Convert.ToDouble(objPercentage)));
                        exTaxAmount = Convert.ToDouble(strTax) - incTaxAmount;

                        // The sign is dropped and the result padded. For example, 100 becomes
                        // "000100.00", and an inclusive amount of -110 at 10% also gives
                        // "000100.00".
                        taxCalculatedValue = string.Format("{0:000000.00}", Math.Abs(exTaxAmount));
                    }
                    else
                    {
                        // A non-zero threshold returns the IncTaxAmount text unchanged and without
                        // padding.
                        taxCalculatedValue = drow["IncTaxAmount"].ToString();
                    }
                }
                else
                {
                    // With no rate, because TaxCode is not mapped or the query gives null, the
                    // IncTaxAmount text is returned as it is. A missing IncTaxAmount column throws
                    // here and leads to the empty result.
                    taxCalculatedValue = drow["IncTaxAmount"].ToString();
                }
                return taxCalculatedValue;
            }
            catch
            {
                // Any exception, such as an unparsable amount, gives an empty string, which the
                // import stores as the entry's ExTaxAmount.
                return string.Empty;
            }
        }

        /// <summary>
        /// Doubles every single quote in each argument so the value can sit inside a quoted SQL
        /// literal, and then fills the format string. For example, "O'Brien" placed in '{0}'
        /// becomes 'O''Brien'. A null argument stays null, and string.Format writes nothing in its
        /// place.
        /// </summary>
        private static string FormatSql(string format, params object[] values)
        {
            object[] escaped = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Each value is turned into text with ToString, so numbers are written using the
                // current culture.
                escaped[i] = values[i] == null ? null : values[i].ToString().Replace("'", "''");
            }
            // The format string itself is used as given; only the arguments are escaped.
            return string.Format(format, escaped);
        }
    }
}
