/*
 * Queues customer cards for import into MYOB. For each DataRow, a COUNT(*) lookup against
 * CUSTOMERS runs first, and a row is inserted into IMPORT_CUSTOMER_CARDS only when that count is
 * zero. The four Create methods differ mainly in the lookup key: the last and first name together,
 * the first name (with a second last-plus-first check), the last name alone, or the card
 * identification. Each reads the same optional columns from the row, passes every value through
 * EscapeSqlValue, and sends both the lookup and the INSERT through the shared MYOBConnection
 * instance. The Create methods catch and discard exceptions from their lookups and inserts, so a
 * failing row queues nothing and the caller gets no signal. GetMYOBRegionalDateFormat is separate:
 * it turns the current culture's short date pattern into a form with two-letter day and month
 * parts.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Data;

namespace MYOBEntities
{
    public partial class MYOBImportQuoteClass
    {
        /// <summary>
        /// The shared instance handed out by GetInstance. It stays null until the first call.
        /// </summary>
        private static MYOBImportQuoteClass m_MYOBImportQuoteClass = null;

        public bool isIgnoreAll = false;

        /// <summary>
        /// The constructor is public, so callers can also build their own instances alongside the
        /// shared one that GetInstance returns.
        /// </summary>
        public MYOBImportQuoteClass()
        {
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static MYOBImportQuoteClass GetInstance()
        {
            if (m_MYOBImportQuoteClass == null)
            {
                m_MYOBImportQuoteClass = new MYOBImportQuoteClass();
            }
            return m_MYOBImportQuoteClass;
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each apostrophe, so a'b
        /// becomes a''b. Null becomes an empty string, which the lookups and INSERTs then send as
        /// ''. Every value this class places between quotes goes through here first.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public string GetMYOBRegionalDateFormat()
        {
            // Reads the short date pattern of the current thread's culture, so the result follows
            // the regional settings in effect when the call is made. This line sits outside the
            // try block.
            string strDateFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string[] strArr;
            string strFormatted = string.Empty;
            
            try
            {
                // Only '/' splits the pattern. A pattern such as "dd.MM.yyyy" stays as one part,
                // matches no case, and the method then returns an empty string.
                strArr = strDateFormat.Split(Convert.ToChar("/"));

                // Single-letter parts are doubled, so "d/M/yyyy" becomes "dd/MM/yyyy". Two-letter
                // parts pass through unchanged, so "MM/dd/yyyy" stays "MM/dd/yyyy". The trailing
                // slash is trimmed at the end. A two-digit "yy" part is dropped.
                for (int i = 0; i < strArr.Length; i++)
                {
                    // Any part other than the five listed cases, such as "MMM", adds nothing. The
                    // parts keep their order, so "yyyy/M/d" builds "yyyy/MM/dd/" and ends as
                    // "yyyy/MM/dd".
                    switch (strArr[i])
                    {
                        case "d":
                            strFormatted = strFormatted + strArr[i] + "d/";
                            break;
                        case "dd":
                            strFormatted = strFormatted + strArr[i] + "/";
                            break;
                        case "M":
                            strFormatted = strFormatted + strArr[i] + "M/";
                            break;
                        case "MM":
                            strFormatted = strFormatted + strArr[i] + "/";
                            break;
                        case "yyyy":
                            strFormatted = strFormatted + strArr[i] + "/";
                            break;
                    }
                }
                strFormatted = strFormatted.TrimEnd('/');
            }
            catch
            {

            }

            // Returns whatever had been built when an exception occurred, or an empty string if no
            // part matched.
            return strFormatted;
        }
       

        /// <summary>
        /// Queues a customer card only when no CUSTOMERS row has both this last name and this first
        /// name. A missing column counts as an empty name, so a row with neither column is checked
        /// against '' and ''. The CardId, when absent or empty, is built from the names instead of
        /// from a counter.
        /// </summary>
        public void CreateCustomerByFirstNameLastName(DataRow dr)
        {
            string strFirstName = string.Empty;
            string strLastName = string.Empty;

            // For an empty cell the DataRow indexer returns DBNull, and DBNull's ToString gives an
            // empty string, so such a cell is read here as ''.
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
                // Both names are compared with '=' on the raw text from the row. Nothing is
                // trimmed or changed in case before the lookup, apart from doubling apostrophes.
                object objCount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", EscapeSqlValue(strLastName), EscapeSqlValue(strFirstName)));
                // The count is compared as text against "0". A null result or any nonzero count
                // skips the insert, and the method returns without telling the caller.
                if (objCount != null && objCount.ToString() == "0")
                {

                    // The names are read a second time into new locals. Those locals end up with
                    // the same values as strFirstName and strLastName above.
                    string strFirstNamee = string.Empty;
                    string strLastNamee = string.Empty;
                    string strCardIden = string.Empty;
                    string strAddressLine1 = string.Empty;
                    string strAddressLine2 = string.Empty;
                    string strAddressLine3 = string.Empty;
                    string strAddressLine4 = string.Empty;
                    string strPhone1 = string.Empty;
                    string strPhone2 = string.Empty;
                    string strPhone3 = string.Empty;
                    string strFax = string.Empty;
                    string strEmail = string.Empty;

                    if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                    {
                        strFirstNamee = dr["FirstName"].ToString();
                    }

                    if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                    {
                        strLastNamee = dr["CoLastName"].ToString();
                    }

                    // Decides the CardId value to queue. A column that is present with a non-empty
                    // cell wins. Otherwise the names are used.
                    if (dr.Table.Columns.Contains("CardId"))
                    {
                        // A non-empty cell is used exactly as it reads, with no trimming.
                        if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                        {
                            strCardIden = dr["CardId"].ToString();
                        }
                        else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                        {
                            // The last name is followed directly by the first name, with no
                            // separator. A last name "LAST" and a first name "FIRST" give
                            // "LASTFIRST", and if both names are empty the CardId is empty too.
                            strCardIden = strLastNamee + strFirstNamee;
                        }
                    }
                    else
                    {
                        // The same name concatenation is used when the table has no CardId column
                        // at all.
                        strCardIden = strLastNamee + strFirstNamee;
                    }

                    // Each optional field keeps its empty default when its column is absent. The
                    // INSERT therefore always fills all twelve columns, with '' where the row had
                    // nothing.
                    if (dr.Table.Columns.Contains("AddressLine1") && dr["AddressLine1"] != null)
                    {
                        strAddressLine1 = dr["AddressLine1"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine2") && dr["AddressLine2"] != null)
                    {
                        strAddressLine2 = dr["AddressLine2"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine3") && dr["AddressLine3"] != null)
                    {
                        strAddressLine3 = dr["AddressLine3"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine4") && dr["AddressLine4"] != null)
                    {
                        strAddressLine4 = dr["AddressLine4"].ToString();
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

                    // The values go into the twelve listed columns in this fixed order. Each is
                    // escaped and wrapped in single quotes, so every one of them, including empty
                    // ones, is sent as a text literal.
                    string strQuery = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", EscapeSqlValue(strLastNamee), EscapeSqlValue(strFirstNamee), EscapeSqlValue(strCardIden), EscapeSqlValue(strAddressLine1), EscapeSqlValue(strAddressLine2), EscapeSqlValue(strAddressLine3), EscapeSqlValue(strAddressLine4), EscapeSqlValue(strPhone1), EscapeSqlValue(strPhone2), EscapeSqlValue(strPhone3), EscapeSqlValue(strFax), EscapeSqlValue(strEmail));

                    // This is the only statement in the method that writes data. The COUNT above
                    // decides whether it runs.
                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(strQuery);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queues a customer card in two cases: when no CUSTOMERS row has this first name, or, when
        /// some do, when the row has a non-empty CoLastName and the last-and-first pair is not yet
        /// present. FirstName is read here without a column check, so a table lacking that column
        /// throws into the outer catch and nothing is queued.
        /// </summary>
        public void CreateCustomerByFirstName(DataRow dr)
        {
            try
            {
                object objCount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT COUNT(*) FROM CUSTOMERS WHERE FIRSTNAME ='{0}'", EscapeSqlValue(dr["FirstName"].ToString())));
                // A null count skips both the direct insert and the last-name fallback below.
                if (objCount != null)
                {
                    // No customer has this first name, so the card is queued at once without
                    // looking at the last name.
                    if (objCount.ToString() == "0")
                    {
                        string strFirstName = string.Empty;
                        string strLastName = string.Empty;
                        string strCardIden = string.Empty;
                        string strAddressLine1 = string.Empty;
                        string strAddressLine2 = string.Empty;
                        string strAddressLine3 = string.Empty;
                        string strAddressLine4 = string.Empty;
                        string strPhone1 = string.Empty;
                        string strPhone2 = string.Empty;
                        string strPhone3 = string.Empty;
                        string strFax = string.Empty;
                        string strEmail = string.Empty;

                        if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                        {
                            strFirstName = dr["FirstName"].ToString();
                        }

                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                        {
                            strLastName = dr["CoLastName"].ToString();
                        }

                        // The card identifier from the row is used when the column exists and the
                        // cell is not empty. A generated "CUS" code is used otherwise.
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            // A non-empty CardId cell is used as it reads. Otherwise a new
                            // identifier is derived from the existing customer cards.
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                strCardIden = dr["CardId"].ToString();
                            }
                            else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                            {
                                // The next customer identifier starts from the highest
                                // CARDIDENTIFICATION among cards of type 'C'. The value is read
                                // from CARDS, not from CUSTOMERS or IMPORT_CUSTOMER_CARDS.
                                object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                // If the MAX lookup gives null, strCardIden stays empty and the
                                // INSERT sends ''.
                                if (objCusId != null)
                                {
                                    try
                                    {
                                        // Every "CUS" in the text is removed before parsing. If
                                        // the parse below throws, strCardIden keeps this remainder
                                        // without any prefix, and that remainder is what gets
                                        // inserted.
                                        strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                        // Convert.ToInt32 throws for text that is not a whole
                                        // number, including an empty string. Control then goes to
                                        // the empty catch below.
                                        int i = Convert.ToInt32(strCardIden);
                                        i++;

                                        string strNewCustomerID = string.Empty;
                                        // Pads the number to six digits after "CUS". A maximum of
                                        // "CUS000041" gives 41, which is incremented to 42 and
                                        // becomes "CUS000042". A value of 9 increments to 10,
                                        // falls into the next band, and gives "CUS000010".
                                        if (i >= 0 && i < 10)
                                        {
                                            strNewCustomerID = "CUS00000" + i.ToString();
                                        }
                                        else if (i >= 10 && i < 100)
                                        {
                                            strNewCustomerID = "CUS0000" + i.ToString();
                                        }
                                        else if (i >= 100 && i < 1000)
                                        {
                                            strNewCustomerID = "CUS000" + i.ToString();
                                        }
                                        else if (i >= 1000 && i < 10000)
                                        {
                                            strNewCustomerID = "CUS00" + i.ToString();
                                        }
                                        else if (i >= 10000 && i < 100000)
                                        {
                                            strNewCustomerID = "CUS0" + i.ToString();
                                        }
                                        else if (i >= 100000 && i < 1000000)
                                        {
                                            strNewCustomerID = "CUS" + i.ToString();
                                        }
                                        else
                                        {
                                            // Counters of 1,000,000 or more, and negative ones,
                                            // get "CUS" plus the current millisecond (0 to 999),
                                            // for example "CUS537". That value does not follow the
                                            // counter.
                                            strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                        }
                                        strCardIden = strNewCustomerID;
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                        else
                        {
                            // The same derivation from the highest 'C' card is used when the table
                            // has no CardId column at all.
                            object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (objCusId != null)
                            {
                                try
                                {
                                    // As above, the text left after removing "CUS" stays in
                                    // strCardIden if it cannot be parsed.
                                    strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                    int i = Convert.ToInt32(strCardIden);
                                    i++;

                                    string strNewCustomerID = string.Empty;
                                    // The same six-digit padding applies: a counter of 123 becomes
                                    // "CUS000123", and 100000 becomes "CUS100000".
                                    if (i >= 0 && i < 10)
                                    {
                                        strNewCustomerID = "CUS00000" + i.ToString();
                                    }
                                    else if (i >= 10 && i < 100)
                                    {
                                        strNewCustomerID = "CUS0000" + i.ToString();
                                    }
                                    else if (i >= 100 && i < 1000)
                                    {
                                        strNewCustomerID = "CUS000" + i.ToString();
                                    }
                                    else if (i >= 1000 && i < 10000)
                                    {
                                        strNewCustomerID = "CUS00" + i.ToString();
                                    }
                                    else if (i >= 10000 && i < 100000)
                                    {
                                        strNewCustomerID = "CUS0" + i.ToString();
                                    }
                                    else if (i >= 100000 && i < 1000000)
                                    {
                                        strNewCustomerID = "CUS" + i.ToString();
                                    }
                                    else
                                    {
                                        strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                    }
                                    strCardIden = strNewCustomerID;
                                }
                                catch
                                {

                                }
                            }
                        }

                        // The address, phone, fax and email fields are gathered the same way as in
                        // CreateCustomerByFirstNameLastName, with '' for missing columns.
                        if (dr.Table.Columns.Contains("AddressLine1") && dr["AddressLine1"] != null)
                        {
                            strAddressLine1 = dr["AddressLine1"].ToString();
                        }

                        if (dr.Table.Columns.Contains("AddressLine2") && dr["AddressLine2"] != null)
                        {
                            strAddressLine2 = dr["AddressLine2"].ToString();
                        }

                        if (dr.Table.Columns.Contains("AddressLine3") && dr["AddressLine3"] != null)
                        {
                            strAddressLine3 = dr["AddressLine3"].ToString();
                        }

                        if (dr.Table.Columns.Contains("AddressLine4") && dr["AddressLine4"] != null)
                        {
                            strAddressLine4 = dr["AddressLine4"].ToString();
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

                        // Queues the card in the same twelve-column layout used by the other
                        // Create methods.
                        string strQuery = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", EscapeSqlValue(strLastName), EscapeSqlValue(strFirstName), EscapeSqlValue(strCardIden), EscapeSqlValue(strAddressLine1), EscapeSqlValue(strAddressLine2), EscapeSqlValue(strAddressLine3), EscapeSqlValue(strAddressLine4), EscapeSqlValue(strPhone1), EscapeSqlValue(strPhone2), EscapeSqlValue(strPhone3), EscapeSqlValue(strFax), EscapeSqlValue(strEmail));

                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(strQuery);
                    }
                    else
                    {
                        // The first name already exists. The card is queued only when CoLastName
                        // is present and non-empty and the last-and-first pair is new. A row with
                        // no usable last name is dropped here.
                        if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null && dr["CoLastName"].ToString() != string.Empty)
                        {
                            string strLastName = dr["CoLastName"].ToString();
                            // This is the same pair lookup that CreateCustomerByFirstNameLastName
                            // makes, but it runs only after the first-name check has found
                            // matches.
                            object objCountLastName = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", EscapeSqlValue(strLastName), EscapeSqlValue(dr["FirstName"].ToString())));
                            // A null result or a nonzero count leaves the row unqueued.
                            if (objCountLastName != null && objCountLastName.ToString() == "0")
                            {
                                string strFirstName = string.Empty;
                                string strLastNames = string.Empty;
                                string strCardIden = string.Empty;
                                string strAddressLine1 = string.Empty;
                                string strAddressLine2 = string.Empty;
                                string strAddressLine3 = string.Empty;
                                string strAddressLine4 = string.Empty;
                                string strPhone1 = string.Empty;
                                string strPhone2 = string.Empty;
                                string strPhone3 = string.Empty;
                                string strFax = string.Empty;
                                string strEmail = string.Empty;

                                if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                                {
                                    strFirstName = dr["FirstName"].ToString();
                                }

                                if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                                {
                                    strLastNames = dr["CoLastName"].ToString();
                                }

                                // The card identifier is chosen by the same rules as in the
                                // no-match branch above: the row's value when non-empty, otherwise
                                // the next "CUS" number.
                                if (dr.Table.Columns.Contains("CardId"))
                                {
                                    if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                                    {
                                        strCardIden = dr["CardId"].ToString();
                                    }
                                    else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                                    {
                                        // Reads the highest type 'C' card identifier again. No
                                        // identifier from an earlier call in this class is cached.
                                        object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                        if (objCusId != null)
                                        {
                                            try
                                            {
                                                // If parsing fails, the stripped remainder is kept
                                                // as the identifier.
                                                strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                                int i = Convert.ToInt32(strCardIden);
                                                i++;

                                                string strNewCustomerID = string.Empty;
                                                // Six-digit padding as before: a maximum of
                                                // "CUS009999" gives 10000 and then "CUS010000".
                                                if (i >= 0 && i < 10)
                                                {
                                                    strNewCustomerID = "CUS00000" + i.ToString();
                                                }
                                                else if (i >= 10 && i < 100)
                                                {
                                                    strNewCustomerID = "CUS0000" + i.ToString();
                                                }
                                                else if (i >= 100 && i < 1000)
                                                {
                                                    strNewCustomerID = "CUS000" + i.ToString();
                                                }
                                                else if (i >= 1000 && i < 10000)
                                                {
                                                    strNewCustomerID = "CUS00" + i.ToString();
                                                }
                                                else if (i >= 10000 && i < 100000)
                                                {
                                                    strNewCustomerID = "CUS0" + i.ToString();
                                                }
                                                else if (i >= 100000 && i < 1000000)
                                                {
                                                    strNewCustomerID = "CUS" + i.ToString();
                                                }
                                                else
                                                {
                                                    strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                                }
                                                strCardIden = strNewCustomerID;
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The table has no CardId column, so an identifier is always
                                    // derived from the highest 'C' card.
                                    object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                    if (objCusId != null)
                                    {
                                        try
                                        {
                                            strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                            int i = Convert.ToInt32(strCardIden);
                                            i++;

                                            string strNewCustomerID = string.Empty;
                                            // The same banding applies here: a counter from 1 to 9
                                            // gets five leading zeros, and a counter from 100000
                                            // to 999999 gets none.
                                            if (i >= 0 && i < 10)
                                            {
                                                strNewCustomerID = "CUS00000" + i.ToString();
                                            }
                                            else if (i >= 10 && i < 100)
                                            {
                                                strNewCustomerID = "CUS0000" + i.ToString();
                                            }
                                            else if (i >= 100 && i < 1000)
                                            {
                                                strNewCustomerID = "CUS000" + i.ToString();
                                            }
                                            else if (i >= 1000 && i < 10000)
                                            {
                                                strNewCustomerID = "CUS00" + i.ToString();
                                            }
                                            else if (i >= 10000 && i < 100000)
                                            {
                                                strNewCustomerID = "CUS0" + i.ToString();
                                            }
                                            else if (i >= 100000 && i < 1000000)
                                            {
                                                strNewCustomerID = "CUS" + i.ToString();
                                            }
                                            else
                                            {
                                                strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                            }
                                            strCardIden = strNewCustomerID;
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }

                                // The optional contact fields again default to '' when their
                                // columns are absent.
                                if (dr.Table.Columns.Contains("AddressLine1") && dr["AddressLine1"] != null)
                                {
                                    strAddressLine1 = dr["AddressLine1"].ToString();
                                }

                                if (dr.Table.Columns.Contains("AddressLine2") && dr["AddressLine2"] != null)
                                {
                                    strAddressLine2 = dr["AddressLine2"].ToString();
                                }

                                if (dr.Table.Columns.Contains("AddressLine3") && dr["AddressLine3"] != null)
                                {
                                    strAddressLine3 = dr["AddressLine3"].ToString();
                                }

                                if (dr.Table.Columns.Contains("AddressLine4") && dr["AddressLine4"] != null)
                                {
                                    strAddressLine4 = dr["AddressLine4"].ToString();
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

                                // Queued with the last name taken from CoLastName. That column is
                                // known to be non-empty on this path.
                                string strQuery = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", EscapeSqlValue(strLastNames), EscapeSqlValue(strFirstName), EscapeSqlValue(strCardIden), EscapeSqlValue(strAddressLine1), EscapeSqlValue(strAddressLine2), EscapeSqlValue(strAddressLine3), EscapeSqlValue(strAddressLine4), EscapeSqlValue(strPhone1), EscapeSqlValue(strPhone2), EscapeSqlValue(strPhone3), EscapeSqlValue(strFax), EscapeSqlValue(strEmail));

                                MYOBConnection.GetInstance().MYOBExecuteNonQuery(strQuery);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queues a customer card when no CUSTOMERS row has this last name, whatever the first name
        /// is. CoLastName is read without a column check, so a table lacking that column throws
        /// into the catch and nothing is queued.
        /// </summary>
        public void CreateCustomerByLastName(DataRow dr)
        {
            try
            {
                // An empty or DBNull CoLastName is looked up as ''. The card is queued only if no
                // customer has an empty last name.
                object objCount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}'", EscapeSqlValue(dr["CoLastName"].ToString())));
                if (objCount != null && objCount.ToString() == "0")
                {

                    string strFirstName = string.Empty;
                    string strLastName = string.Empty;
                    string strCardIden = string.Empty;
                    string strAddressLine1 = string.Empty;
                    string strAddressLine2 = string.Empty;
                    string strAddressLine3 = string.Empty;
                    string strAddressLine4 = string.Empty;
                    string strPhone1 = string.Empty;
                    string strPhone2 = string.Empty;
                    string strPhone3 = string.Empty;
                    string strFax = string.Empty;
                    string strEmail = string.Empty;

                    if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                    {
                        strFirstName = dr["FirstName"].ToString();
                    }

                    if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                    {
                        strLastName = dr["CoLastName"].ToString();
                    }

                    // The card identifier is picked by the same rules as in
                    // CreateCustomerByFirstName: a non-empty row value first, then the next "CUS"
                    // number.
                    if (dr.Table.Columns.Contains("CardId"))
                    {
                        if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                        {
                            strCardIden = dr["CardId"].ToString();
                        }
                        else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                        {
                            // The new identifier comes from the highest CARDIDENTIFICATION of card
                            // type 'C' in CARDS.
                            object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (objCusId != null)
                            {
                                try
                                {
                                    // A remainder that cannot be parsed stays in strCardIden and
                                    // is inserted as it is.
                                    strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                    int i = Convert.ToInt32(strCardIden);
                                    i++;

                                    string strNewCustomerID = string.Empty;
                                    // Padding example: a maximum of "CUS000999" gives 1000, which
                                    // becomes "CUS001000".
                                    if (i >= 0 && i < 10)
                                    {
                                        strNewCustomerID = "CUS00000" + i.ToString();
                                    }
                                    else if (i >= 10 && i < 100)
                                    {
                                        strNewCustomerID = "CUS0000" + i.ToString();
                                    }
                                    else if (i >= 100 && i < 1000)
                                    {
                                        strNewCustomerID = "CUS000" + i.ToString();
                                    }
                                    else if (i >= 1000 && i < 10000)
                                    {
                                        strNewCustomerID = "CUS00" + i.ToString();
                                    }
                                    else if (i >= 10000 && i < 100000)
                                    {
                                        strNewCustomerID = "CUS0" + i.ToString();
                                    }
                                    else if (i >= 100000 && i < 1000000)
                                    {
                                        strNewCustomerID = "CUS" + i.ToString();
                                    }
                                    else
                                    {
                                        // An out-of-range counter falls back to the current
                                        // millisecond, so two rows queued within the same
                                        // millisecond would get the same value.
                                        strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                    }
                                    strCardIden = strNewCustomerID;
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else
                    {
                        // The table has no CardId column, so an identifier is always derived.
                        object objCusId = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                        if (objCusId != null)
                        {
                            try
                            {
                                strCardIden = objCusId.ToString().Replace("CUS", string.Empty);
                                int i = Convert.ToInt32(strCardIden);
                                i++;

                                string strNewCustomerID = string.Empty;
                                // The banding is the same as above, producing "CUS" plus six
                                // digits for counters from 0 to 999999.
                                if (i >= 0 && i < 10)
                                {
                                    strNewCustomerID = "CUS00000" + i.ToString();
                                }
                                else if (i >= 10 && i < 100)
                                {
                                    strNewCustomerID = "CUS0000" + i.ToString();
                                }
                                else if (i >= 100 && i < 1000)
                                {
                                    strNewCustomerID = "CUS000" + i.ToString();
                                }
                                else if (i >= 1000 && i < 10000)
                                {
                                    strNewCustomerID = "CUS00" + i.ToString();
                                }
                                else if (i >= 10000 && i < 100000)
                                {
                                    strNewCustomerID = "CUS0" + i.ToString();
                                }
                                else if (i >= 100000 && i < 1000000)
                                {
                                    strNewCustomerID = "CUS" + i.ToString();
                                }
                                else
                                {
                                    strNewCustomerID = "CUS" + DateTime.Now.Millisecond;
                                }
                                strCardIden = strNewCustomerID;
                            }
                            catch
                            {

                            }
                        }
                    }

                    // The remaining optional fields are read as in the other Create methods.
                    if (dr.Table.Columns.Contains("AddressLine1") && dr["AddressLine1"] != null)
                    {
                        strAddressLine1 = dr["AddressLine1"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine2") && dr["AddressLine2"] != null)
                    {
                        strAddressLine2 = dr["AddressLine2"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine3") && dr["AddressLine3"] != null)
                    {
                        strAddressLine3 = dr["AddressLine3"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine4") && dr["AddressLine4"] != null)
                    {
                        strAddressLine4 = dr["AddressLine4"].ToString();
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

                    // Queued in the same column order, with the last name first.
                    string strQuery = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", EscapeSqlValue(strLastName), EscapeSqlValue(strFirstName), EscapeSqlValue(strCardIden), EscapeSqlValue(strAddressLine1), EscapeSqlValue(strAddressLine2), EscapeSqlValue(strAddressLine3), EscapeSqlValue(strAddressLine4), EscapeSqlValue(strPhone1), EscapeSqlValue(strPhone2), EscapeSqlValue(strPhone3), EscapeSqlValue(strFax), EscapeSqlValue(strEmail));

                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(strQuery);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queues a customer card when the CUSTOMERS count for the row's "CardID" value is zero.
        /// The lookup is made against the CARDIDENTIFICATION column.
        /// </summary>
        public void CreateCustomerByCardId(DataRow dr)
        {
            try
            {
                // The key "CardID" is used both for the lookup and for the value inserted.
                // DataTable column lookups by name fall back to a case-insensitive match, so a
                // column named "CardId" is found as well. A table without such a column throws
                // into the catch.
                object objCount = MYOBConnection.GetInstance().GetSingleValues(string.Format("SELECT Count(*) FROM CUSTOMERS WHERE CARDIDENTIFICATION ='{0}'", EscapeSqlValue(dr["CardID"].ToString())));
                // Only a count that reads "0" leads to an insert. A null result queues nothing.
                if (objCount != null && objCount.ToString() == "0")
                {
                    string strFirstName = string.Empty;
                    string strLastName = string.Empty;
                    string strCardIden = string.Empty;
                    string strAddressLine1 = string.Empty;
                    string strAddressLine2 = string.Empty;
                    string strAddressLine3 = string.Empty;
                    string strAddressLine4 = string.Empty;
                    string strPhone1 = string.Empty;
                    string strPhone2 = string.Empty;
                    string strPhone3 = string.Empty;
                    string strFax = string.Empty;
                    string strEmail = string.Empty;

                    // The names and contact fields use the same column checks and empty defaults
                    // as the other Create methods.
                    if (dr.Table.Columns.Contains("FirstName") && dr["FirstName"] != null)
                    {
                        strFirstName = dr["FirstName"].ToString();
                    }

                    if (dr.Table.Columns.Contains("CoLastName") && dr["CoLastName"] != null)
                    {
                        strLastName = dr["CoLastName"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine1") && dr["AddressLine1"] != null)
                    {
                        strAddressLine1 = dr["AddressLine1"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine2") && dr["AddressLine2"] != null)
                    {
                        strAddressLine2 = dr["AddressLine2"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine3") && dr["AddressLine3"] != null)
                    {
                        strAddressLine3 = dr["AddressLine3"].ToString();
                    }

                    if (dr.Table.Columns.Contains("AddressLine4") && dr["AddressLine4"] != null)
                    {
                        strAddressLine4 = dr["AddressLine4"].ToString();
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

                    // The CardId column is written with the row's "CardID" value.
                    strCardIden = dr["CardID"].ToString();
                    // No identifier is generated on this path. An empty or DBNull CardID cell is
                    // both looked up and inserted as ''.
                    string strQuery = string.Format("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", EscapeSqlValue(strLastName), EscapeSqlValue(strFirstName), EscapeSqlValue(strCardIden), EscapeSqlValue(strAddressLine1), EscapeSqlValue(strAddressLine2), EscapeSqlValue(strAddressLine3), EscapeSqlValue(strAddressLine4), EscapeSqlValue(strPhone1), EscapeSqlValue(strPhone2), EscapeSqlValue(strPhone3), EscapeSqlValue(strFax), EscapeSqlValue(strEmail));

                    // Sends the INSERT through the shared connection. Any exception here ends in
                    // the empty catch, and the method returns normally.
                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(strQuery);
                }
            }
            catch
            {

            }
        }
    }
}
