/*
 * Turns the rows of an imported DataTable into money-received entries for MYOB. Each mapped column
 * is checked against a length limit or a parse rule, and when a value fails, the user is asked
 * through CommonUtilities.ShowMessage how to handle it. ImportMYOBMoneyReceivedData works through
 * the rows on the TransactionImporter form's background worker. For each row it calls
 * GetMYOBRegionalDateFormat to format dates, CalculateExTaxAmount for the tax-exclusive amount,
 * and the CreateCustomer methods, which add a row to IMPORT_CUSTOMER_CARDS for names or card IDs
 * that have no matching customer. Queries that take row or database values are built by FormatSql,
 * which doubles single quotes in each argument. The isIgnoreAll field is reset at the start of
 * each run, and once set it stops all further prompts, so over-long or unparsed values are kept as
 * given.
 */
using System;
using System.Globalization;
using System.Data;
using System.Windows.Forms;
using MYOBEntities;
using DataProcessingBlocks;

namespace MYOBEntities
{
    /// <summary>
    /// Holds the per-run isIgnoreAll flag and all of the conversion and card-creation logic.
    /// GetInstance hands out one shared instance, but the constructor is public, so separate
    /// instances can also be made, each with its own isIgnoreAll flag. None of the methods keep
    /// state between calls apart from that flag.
    /// </summary>
    public class MYOBImportMoneyReceived
    {
        /// <summary>
        /// Backing field for GetInstance. It stays null until the first call creates the instance,
        /// and that same object is returned by every later call for the life of the process.
        /// </summary>
        static MYOBImportMoneyReceived m_MYOBImportMoneyreceived;

        /// <summary>
        /// Cleared at the start of each ImportMYOBMoneyReceivedData run and set to true only when a
        /// prompt returns Abort. While it is true, every length and parse check skips its prompt
        /// and keeps the row's value as given, so the rest of the run carries on without asking.
        /// Because it is a public field on the shared instance, its value after a run shows whether
        /// Abort was chosen during that run.
        /// </summary>
        public bool isIgnoreAll;
        
        /// <summary>
        /// Does no setup of its own. isIgnoreAll starts as false, the default for a bool field,
        /// until an import run sets it.
        /// </summary>
        public MYOBImportMoneyReceived()
        {
        }

        /// <summary>
        /// Creates the shared instance the first time it is asked for, and returns that same
        /// instance on every later call. Callers that hold on to the result therefore see the
        /// isIgnoreAll value left by the most recent import run.
        /// </summary>
        public static MYOBImportMoneyReceived GetInstance()
        {
            if (m_MYOBImportMoneyreceived == null)
            {
                m_MYOBImportMoneyreceived = new MYOBImportMoneyReceived();
            }

            return m_MYOBImportMoneyreceived;
        }

        /// <summary>
        /// Formats a query, doubling single quotes in every argument so that values stay inside their string literals.
        /// </summary>
        private static string FormatSql(string format, params object[] args)
        {
            // The arguments are escaped into a new array, so the array passed by the caller is
            // left as it was.
            object[] escaped = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // A null argument stays null, which string.Format writes as empty text. Anything
                // else goes through ToString first, so numbers and other objects are escaped too.
                // For example, St John's becomes St John''s, and placed inside '{0}' the query
                // then reads 'St John''s' as one string literal rather than ending the literal
                // early.
                escaped[i] = args[i] == null ? null : args[i].ToString().Replace("'", "''");
            }
            // The escaped values fill the numbered placeholders. Quote characters written in the
            // format text itself are left alone, so only the substituted arguments are changed.
            return string.Format(format, escaped);
        }

        /// <summary>
        /// This method is used to get the MYOB regional date time format.
        /// </summary>
        /// <returns>string type</returns>
        public string GetMYOBRegionalDateFormat()
        {
            // The pattern comes from the current thread's culture, so the result depends on the
            // machine's regional settings. On a US English setup the short pattern is M/d/yyyy.
            string mlongdateformat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string[] mdate;
            string regionalDateFormat = string.Empty;
            try
            {
                // The pattern is split only on the '/' character. A pattern that uses '-' or '.'
                // as its separator gives a single part that matches none of the cases below, so
                // the method returns an empty string. Callers then fall back to a fixed format
                // string.
                mdate = mlongdateformat.Split(Convert.ToChar("/"));
                // Worked example: M/d/yyyy splits into M, d and yyyy. The loop appends MM/, then
                // dd/, then yyyy/, and the final trim gives MM/dd/yyyy. The pattern dd/MM/yy keeps
                // dd and MM, drops yy, and so gives dd/MM.
                for (int i = 0; i < mdate.Length; i++)
                {
                    // Parts other than d, dd, M, MM and yyyy are dropped. Every part adds a
                    // trailing '/', which is trimmed at the end.
                    switch (mdate[i])
                    {
                        case "d":
                            // A single d is widened to dd, so days written with the result always
                            // have two digits, for example 05 rather than 5.
                            regionalDateFormat += mdate[i] + "d/";
                            continue;

                        case "dd":
                            regionalDateFormat += mdate[i] + "/";
                            continue;

                        case "M":
                            // A single M is widened to MM in the same way, so months are always
                            // written with two digits.
                            regionalDateFormat += mdate[i] + "M/";
                            continue;

                        case "MM":
                            regionalDateFormat += mdate[i] + "/";
                            continue;

                        // Only a four-digit year part is kept. A two-digit yy part falls through
                        // the switch and is left out of the result.
                        case "yyyy":
                            regionalDateFormat += mdate[i] + "/";
                            continue;
                    }

                }
                regionalDateFormat = regionalDateFormat.TrimEnd('/');
            }
            catch (Exception)
            {
            }
            // Returns the empty string when no part matched, and also when the split or the loop
            // throws, since the catch block only swallows the exception.
            return regionalDateFormat;
        }

        /// <summary>
        /// Adds a customer card row to IMPORT_CUSTOMER_CARDS when no CUSTOMERS record has both this
        /// last name and this first name. A missing column, or an empty cell, leaves that name as
        /// empty text. So a row with only CoLastName is compared against customers whose first name
        /// is empty. Any failure in the lookup or in the insert is swallowed, and the import
        /// carries on without the card.
        /// </summary>
        public void CreateCustomerByFirstNameLastName(DataRow dr)
        {
            string firstName = string.Empty;
            string LastName = string.Empty;
            if (dr.Table.Columns.Contains("CoLastName"))
            {
                if (dr["CoLastName"] != null)
                {
                    LastName = dr["CoLastName"].ToString();
                }
            }

            if (dr.Table.Columns.Contains("FirstName"))
            {
                if (dr["FirstName"] != null)
                {
                    firstName = dr["FirstName"].ToString();
                }
            }
            try
            {
                // The count is compared as text, so the result must read exactly 0 for the insert
                // to run. A null result, or any other count, leaves the table unchanged.
                object obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", LastName, firstName));
                if (obj != null && obj.ToString() == "0")
                {
                    string FirstName = string.Empty;
                    string CoLastName = string.Empty;
                    string CardId = string.Empty;
                    string AddressLine1 = string.Empty;
                    string AddressLine2 = string.Empty;
                    string AddressLine3 = string.Empty;
                    string AddressLine4 = string.Empty;
                    string Phone1 = string.Empty;
                    string Phone2 = string.Empty;
                    string Phone3 = string.Empty;
                    string Fax = string.Empty;
                    string Email = string.Empty;

                    if (dr.Table.Columns.Contains("FirstName"))
                    {
                        if (dr["FirstName"] != null)
                        {
                            FirstName = dr["FirstName"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("CoLastName"))
                    {
                        if (dr["CoLastName"] != null)
                        {
                            CoLastName = dr["CoLastName"].ToString();
                        }
                    }

                    // A present, non-empty CardId cell is used as given. An empty cell or a
                    // missing column gives the last name followed by the first name with no
                    // separator, so Smith and Jo yield SmithJo. This differs from the other
                    // CreateCustomer methods, which generate a CUS number instead.
                    if (dr.Table.Columns.Contains("CardId"))
                    {
                        if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                        {
                            CardId = dr["CardId"].ToString();
                        }
                        else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                        {
                            CardId = CoLastName + FirstName;
                        }
                    }
                    else
                    {
                        CardId = CoLastName + FirstName;
                    }

                    // The address, phone, fax and email columns are each optional. An absent
                    // column or an empty cell leaves an empty string, which the insert writes as
                    // '' rather than as NULL.
                    if (dr.Table.Columns.Contains("AddressLine1"))
                    {
                        if (dr["AddressLine1"] != null)
                        {
                            AddressLine1 = dr["AddressLine1"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine2"))
                    {
                        if (dr["AddressLine2"] != null)
                        {
                            AddressLine2 = dr["AddressLine2"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine3"))
                    {
                        if (dr["AddressLine3"] != null)
                        {
                            AddressLine3 = dr["AddressLine3"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine4"))
                    {
                        if (dr["AddressLine4"] != null)
                        {
                            AddressLine4 = dr["AddressLine4"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone1"))
                    {
                        if (dr["Phone1"] != null)
                        {
                            Phone1 = dr["Phone1"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone2"))
                    {
                        if (dr["Phone2"] != null)
                        {
                            Phone2 = dr["Phone2"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone3"))
                    {
                        if (dr["Phone3"] != null)
                        {
                            Phone3 = dr["Phone3"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Fax"))
                    {
                        if (dr["Fax"] != null)
                        {
                            Fax = dr["Fax"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Email"))
                    {
                        if (dr["Email"] != null)
                        {
                            Email = dr["Email"].ToString();
                        }
                    }

                    // All twelve values are placed inside quotes, so every column is written as
                    // text, and FormatSql doubles any quote in them first. The row's AddressLine,
                    // Phone, Fax and Email values are written to the Address1 columns of the card.
                    string query = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", CoLastName, FirstName, CardId, AddressLine1, AddressLine2, AddressLine3, AddressLine4, Phone1, Phone2, Phone3, Fax, Email);
                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(query);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Adds a card when no customer has this first name. If some customer does, it checks the
        /// first and last name together and adds a card only when no customer has that pair. A card
        /// ID that is not given is generated from the highest existing customer card
        /// identification. Reading FirstName throws when the column is absent; that failure, like
        /// any other, ends the method without adding anything.
        /// </summary>
        public void CreateCustomerByFirstName(DataRow dr)
        {
            try
            {
                // The match is on first name alone, so any customer with the same first name,
                // whatever their last name, moves control to the name-pair check further down.
                object obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE FIRSTNAME ='{0}'", dr["FirstName"].ToString()));
                if (obj != null)
                {
                    if (obj.ToString() == "0")
                    {
                        string FirstName = string.Empty;
                        string CoLastName = string.Empty;
                        string CardId = string.Empty;
                        string AddressLine1 = string.Empty;
                        string AddressLine2 = string.Empty;
                        string AddressLine3 = string.Empty;
                        string AddressLine4 = string.Empty;
                        string Phone1 = string.Empty;
                        string Phone2 = string.Empty;
                        string Phone3 = string.Empty;
                        string Fax = string.Empty;
                        string Email = string.Empty;

                        if (dr.Table.Columns.Contains("FirstName"))
                        {
                            if (dr["FirstName"] != null)
                            {
                                FirstName = dr["FirstName"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("CoLastName"))
                        {
                            if (dr["CoLastName"] != null)
                            {
                                CoLastName = dr["CoLastName"].ToString();
                            }
                        }

                        // A present, non-empty CardId cell is used as given. An empty cell and a
                        // missing column both lead to a generated ID rather than to the joined
                        // names.
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                CardId = dr["CardId"].ToString();
                            }
                            else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                            {
                                // Takes the highest card identification among cards of type C. The
                                // number after its CUS prefix is then increased by one to form the
                                // new ID.
                                object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                if (obj2 != null)
                                {
                                    try
                                    {
                                        // Every occurrence of CUS is removed before the rest is
                                        // parsed, so CUS000041 becomes 000041 and then 41. If the
                                        // remaining text is not a whole number, Convert.ToInt32
                                        // throws, and the catch below leaves CardId holding the
                                        // text with CUS removed.
                                        CardId = obj2.ToString().Replace("CUS", string.Empty);
                                        int currValue = Convert.ToInt32(CardId);
                                        currValue++;

                                        string strcurrValue = string.Empty;
                                        // The branches pad the number to six digits after CUS. For
                                        // example, 42 gives CUS000042, 1234 gives CUS001234, and
                                        // 123456 gives CUS123456 with no padding.
                                        if (currValue >= 0 && currValue < 10)
                                        {
                                            strcurrValue = "CUS00000" + currValue.ToString();
                                        }
                                        else if (currValue >= 10 && currValue < 100)
                                        {
                                            strcurrValue = "CUS0000" + currValue.ToString();
                                        }
                                        else if (currValue >= 100 && currValue < 1000)
                                        {
                                            strcurrValue = "CUS000" + currValue.ToString();
                                        }
                                        else if (currValue >= 1000 && currValue < 10000)
                                        {
                                            strcurrValue = "CUS00" + currValue.ToString();
                                        }
                                        else if (currValue >= 10000 && currValue < 100000)
                                        {
                                            strcurrValue = "CUS0" + currValue.ToString();
                                        }
                                        else if (currValue >= 100000 && currValue < 1000000)
                                        {
                                            strcurrValue = "CUS" + currValue.ToString();
                                        }
                                        else
                                        {
                                            // Numbers of a million or more, and negative ones,
                                            // fall through to here. They get CUS followed by the
                                            // current millisecond, from 0 to 999, with no padding,
                                            // for example CUS7.
                                            strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                        }

                                        CardId = strcurrValue;
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // With no CardId column at all, the same generation runs as for an
                            // empty CardId cell.
                            object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (obj2 != null)
                            {
                                try
                                {
                                    // Same steps as above: remove CUS, add one, and pad to six
                                    // digits, with the same fallbacks when parsing fails or the
                                    // number is out of range.
                                    CardId = obj2.ToString().Replace("CUS", string.Empty);
                                    int currValue = Convert.ToInt32(CardId);
                                    currValue++;

                                    string strcurrValue = string.Empty;
                                    if (currValue >= 0 && currValue < 10)
                                    {
                                        strcurrValue = "CUS00000" + currValue.ToString();
                                    }
                                    else if (currValue >= 10 && currValue < 100)
                                    {
                                        strcurrValue = "CUS0000" + currValue.ToString();
                                    }
                                    else if (currValue >= 100 && currValue < 1000)
                                    {
                                        strcurrValue = "CUS000" + currValue.ToString();
                                    }
                                    else if (currValue >= 1000 && currValue < 10000)
                                    {
                                        strcurrValue = "CUS00" + currValue.ToString();
                                    }
                                    else if (currValue >= 10000 && currValue < 100000)
                                    {
                                        strcurrValue = "CUS0" + currValue.ToString();
                                    }
                                    else if (currValue >= 100000 && currValue < 1000000)
                                    {
                                        strcurrValue = "CUS" + currValue.ToString();
                                    }
                                    else
                                    {
                                        strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                    }

                                    CardId = strcurrValue;
                                }
                                catch { }
                            }
                        }

                        // The contact fields are read the same way as in
                        // CreateCustomerByFirstNameLastName. Empty or absent columns give empty
                        // strings.
                        if (dr.Table.Columns.Contains("AddressLine1"))
                        {
                            if (dr["AddressLine1"] != null)
                            {
                                AddressLine1 = dr["AddressLine1"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine2"))
                        {
                            if (dr["AddressLine2"] != null)
                            {
                                AddressLine2 = dr["AddressLine2"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine3"))
                        {
                            if (dr["AddressLine3"] != null)
                            {
                                AddressLine3 = dr["AddressLine3"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine4"))
                        {
                            if (dr["AddressLine4"] != null)
                            {
                                AddressLine4 = dr["AddressLine4"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone1"))
                        {
                            if (dr["Phone1"] != null)
                            {
                                Phone1 = dr["Phone1"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone2"))
                        {
                            if (dr["Phone2"] != null)
                            {
                                Phone2 = dr["Phone2"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone3"))
                        {
                            if (dr["Phone3"] != null)
                            {
                                Phone3 = dr["Phone3"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Fax"))
                        {
                            if (dr["Fax"] != null)
                            {
                                Fax = dr["Fax"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Email"))
                        {
                            if (dr["Email"] != null)
                            {
                                Email = dr["Email"].ToString();
                            }
                        }

                        // The insert sits inside the zero-count branch, so this one runs only when
                        // the first-name lookup found no customer at all.
                        string query = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", CoLastName, FirstName, CardId, AddressLine1, AddressLine2, AddressLine3, AddressLine4, Phone1, Phone2, Phone3, Fax, Email);
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(query);
                    }
                    else if (dr.Table.Columns.Contains("CoLastName"))
                    {
                        if (dr["CoLastName"] != null)
                        {
                            if (dr["CoLastName"].ToString() != string.Empty)
                            {
                                string lastname = dr["CoLastName"].ToString();
                                // The FirstName cell is read directly here. The earlier count
                                // already read that column without throwing, so it is present on
                                // this path.
                                object obj1 = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}' AND FIRSTNAME ='{1}'", lastname, dr["FirstName"].ToString()));
                                if (obj1 != null && obj1.ToString() == "0")
                                {
                                    string FirstName = string.Empty;
                                    string CoLastName = string.Empty;
                                    string CardId = string.Empty;
                                    string AddressLine1 = string.Empty;
                                    string AddressLine2 = string.Empty;
                                    string AddressLine3 = string.Empty;
                                    string AddressLine4 = string.Empty;
                                    string Phone1 = string.Empty;
                                    string Phone2 = string.Empty;
                                    string Phone3 = string.Empty;
                                    string Fax = string.Empty;
                                    string Email = string.Empty;

                                    if (dr.Table.Columns.Contains("FirstName"))
                                    {
                                        if (dr["FirstName"] != null)
                                        {
                                            FirstName = dr["FirstName"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("CoLastName"))
                                    {
                                        if (dr["CoLastName"] != null)
                                        {
                                            CoLastName = dr["CoLastName"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("CardId"))
                                    {
                                        if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                                        {
                                            CardId = dr["CardId"].ToString();
                                        }
                                        else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                                        {
                                            // Card ID generation repeats the steps from the
                                            // first-name branch above: the highest CUS number is
                                            // increased by one and padded to six digits.
                                            object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                            if (obj2 != null)
                                            {
                                                try
                                                {
                                                    CardId = obj2.ToString().Replace("CUS", string.Empty);
                                                    int currValue = Convert.ToInt32(CardId);
                                                    currValue++;

                                                    string strcurrValue = string.Empty;
                                                    if (currValue >= 0 && currValue < 10)
                                                    {
                                                        strcurrValue = "CUS00000" + currValue.ToString();
                                                    }
                                                    else if (currValue >= 10 && currValue < 100)
                                                    {
                                                        strcurrValue = "CUS0000" + currValue.ToString();
                                                    }
                                                    else if (currValue >= 100 && currValue < 1000)
                                                    {
                                                        strcurrValue = "CUS000" + currValue.ToString();
                                                    }
                                                    else if (currValue >= 1000 && currValue < 10000)
                                                    {
                                                        strcurrValue = "CUS00" + currValue.ToString();
                                                    }
                                                    else if (currValue >= 10000 && currValue < 100000)
                                                    {
                                                        strcurrValue = "CUS0" + currValue.ToString();
                                                    }
                                                    else if (currValue >= 100000 && currValue < 1000000)
                                                    {
                                                        strcurrValue = "CUS" + currValue.ToString();
                                                    }
                                                    else
                                                    {
                                                        strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                                    }

                                                    CardId = strcurrValue;
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Used when the table has no CardId column. It is the same
                                        // generation as for an empty CardId cell.
                                        object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                        if (obj2 != null)
                                        {
                                            try
                                            {
                                                CardId = obj2.ToString().Replace("CUS", string.Empty);
                                                int currValue = Convert.ToInt32(CardId);
                                                currValue++;

                                                string strcurrValue = string.Empty;
                                                if (currValue >= 0 && currValue < 10)
                                                {
                                                    strcurrValue = "CUS00000" + currValue.ToString();
                                                }
                                                else if (currValue >= 10 && currValue < 100)
                                                {
                                                    strcurrValue = "CUS0000" + currValue.ToString();
                                                }
                                                else if (currValue >= 100 && currValue < 1000)
                                                {
                                                    strcurrValue = "CUS000" + currValue.ToString();
                                                }
                                                else if (currValue >= 1000 && currValue < 10000)
                                                {
                                                    strcurrValue = "CUS00" + currValue.ToString();
                                                }
                                                else if (currValue >= 10000 && currValue < 100000)
                                                {
                                                    strcurrValue = "CUS0" + currValue.ToString();
                                                }
                                                else if (currValue >= 100000 && currValue < 1000000)
                                                {
                                                    strcurrValue = "CUS" + currValue.ToString();
                                                }
                                                else
                                                {
                                                    strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                                }

                                                CardId = strcurrValue;
                                            }
                                            catch { }
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("AddressLine1"))
                                    {
                                        if (dr["AddressLine1"] != null)
                                        {
                                            AddressLine1 = dr["AddressLine1"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("AddressLine2"))
                                    {
                                        if (dr["AddressLine2"] != null)
                                        {
                                            AddressLine2 = dr["AddressLine2"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("AddressLine3"))
                                    {
                                        if (dr["AddressLine3"] != null)
                                        {
                                            AddressLine3 = dr["AddressLine3"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("AddressLine4"))
                                    {
                                        if (dr["AddressLine4"] != null)
                                        {
                                            AddressLine4 = dr["AddressLine4"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("Phone1"))
                                    {
                                        if (dr["Phone1"] != null)
                                        {
                                            Phone1 = dr["Phone1"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("Phone2"))
                                    {
                                        if (dr["Phone2"] != null)
                                        {
                                            Phone2 = dr["Phone2"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("Phone3"))
                                    {
                                        if (dr["Phone3"] != null)
                                        {
                                            Phone3 = dr["Phone3"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("Fax"))
                                    {
                                        if (dr["Fax"] != null)
                                        {
                                            Fax = dr["Fax"].ToString();
                                        }
                                    }

                                    if (dr.Table.Columns.Contains("Email"))
                                    {
                                        if (dr["Email"] != null)
                                        {
                                            Email = dr["Email"].ToString();
                                        }
                                    }

                                    // Insert for the name-pair branch. It uses the same twelve
                                    // columns and the same quoting as the other inserts.
                                    string query = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", CoLastName, FirstName, CardId, AddressLine1, AddressLine2, AddressLine3, AddressLine4, Phone1, Phone2, Phone3, Fax, Email);
                                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(query);
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Adds a card when no customer has this last name, whatever their first name. Reading
        /// CoLastName throws when the column is absent, and that ends the method without adding
        /// anything. The card ID is taken from the row, or generated from the highest CUS number in
        /// the same way as in CreateCustomerByFirstName.
        /// </summary>
        public void CreateCustomerByLastName(DataRow dr)
        {
            try
            {
                // The count is read as text and must be exactly 0 for the card to be added. Any
                // other count, or a null result, means the method does nothing further.
                object obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT COUNT(*) FROM CUSTOMERS WHERE LASTNAME ='{0}'", dr["CoLastName"].ToString()));
                if (obj != null)
                {
                    if (obj.ToString() == "0")
                    {
                        string FirstName = string.Empty;
                        string CoLastName = string.Empty;
                        string CardId = string.Empty;

                        string AddressLine1 = string.Empty;
                        string AddressLine2 = string.Empty;
                        string AddressLine3 = string.Empty;
                        string AddressLine4 = string.Empty;

                        string Phone1 = string.Empty;
                        string Phone2 = string.Empty;
                        string Phone3 = string.Empty;

                        string Fax = string.Empty;
                        string Email = string.Empty;

                        if (dr.Table.Columns.Contains("FirstName"))
                        {
                            if (dr["FirstName"] != null)
                            {
                                FirstName = dr["FirstName"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("CoLastName"))
                        {
                            if (dr["CoLastName"] != null)
                            {
                                CoLastName = dr["CoLastName"].ToString();
                            }
                        }

                        // A present, non-empty CardId cell is used as given. An empty cell, or a
                        // missing column in the else branch below, leads to a generated ID.
                        if (dr.Table.Columns.Contains("CardId"))
                        {
                            if (dr["CardId"] != null && dr["CardId"].ToString() != string.Empty)
                            {
                                CardId = dr["CardId"].ToString();
                            }
                            else if (dr["CardId"] == null || dr["CardId"].ToString() == string.Empty)
                            {
                                // Finds the highest customer card identification so the new card
                                // can take the next number. For example, CUS000099 becomes
                                // CUS000100.
                                object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                                if (obj2 != null)
                                {
                                    try
                                    {
                                        CardId = obj2.ToString().Replace("CUS", string.Empty);
                                        int currValue = Convert.ToInt32(CardId);
                                        currValue++;

                                        string strcurrValue = string.Empty;
                                        if (currValue >= 0 && currValue < 10)
                                        {
                                            strcurrValue = "CUS00000" + currValue.ToString();
                                        }
                                        else if (currValue >= 10 && currValue < 100)
                                        {
                                            strcurrValue = "CUS0000" + currValue.ToString();
                                        }
                                        else if (currValue >= 100 && currValue < 1000)
                                        {
                                            strcurrValue = "CUS000" + currValue.ToString();
                                        }
                                        else if (currValue >= 1000 && currValue < 10000)
                                        {
                                            strcurrValue = "CUS00" + currValue.ToString();
                                        }
                                        else if (currValue >= 10000 && currValue < 100000)
                                        {
                                            strcurrValue = "CUS0" + currValue.ToString();
                                        }
                                        else if (currValue >= 100000 && currValue < 1000000)
                                        {
                                            strcurrValue = "CUS" + currValue.ToString();
                                        }
                                        else
                                        {
                                            strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                        }

                                        CardId = strcurrValue;
                                    }
                                    catch { }
                                }
                            }
                        }
                        else
                        {
                            // No CardId column: the same next-number generation is used.
                            object obj2 = MYOBConnection.GetInstance().GetSingleValues("SELECT MAX(CARDIDENTIFICATION) FROM CARDS WHERE CARDTYPEID = 'C'");
                            if (obj2 != null)
                            {
                                try
                                {
                                    CardId = obj2.ToString().Replace("CUS", string.Empty);
                                    int currValue = Convert.ToInt32(CardId);
                                    currValue++;

                                    string strcurrValue = string.Empty;
                                    if (currValue >= 0 && currValue < 10)
                                    {
                                        strcurrValue = "CUS00000" + currValue.ToString();
                                    }
                                    else if (currValue >= 10 && currValue < 100)
                                    {
                                        strcurrValue = "CUS0000" + currValue.ToString();
                                    }
                                    else if (currValue >= 100 && currValue < 1000)
                                    {
                                        strcurrValue = "CUS000" + currValue.ToString();
                                    }
                                    else if (currValue >= 1000 && currValue < 10000)
                                    {
                                        strcurrValue = "CUS00" + currValue.ToString();
                                    }
                                    else if (currValue >= 10000 && currValue < 100000)
                                    {
                                        strcurrValue = "CUS0" + currValue.ToString();
                                    }
                                    else if (currValue >= 100000 && currValue < 1000000)
                                    {
                                        strcurrValue = "CUS" + currValue.ToString();
                                    }
                                    else
                                    {
                                        strcurrValue = "CUS" + DateTime.Now.Millisecond;
                                    }

                                    CardId = strcurrValue;
                                }
                                catch { }
                            }
                        }
                        // The address and contact columns follow. Each is optional and defaults to
                        // an empty string.
                        if (dr.Table.Columns.Contains("AddressLine1"))
                        {
                            if (dr["AddressLine1"] != null)
                            {
                                AddressLine1 = dr["AddressLine1"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine2"))
                        {
                            if (dr["AddressLine2"] != null)
                            {
                                AddressLine2 = dr["AddressLine2"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine3"))
                        {
                            if (dr["AddressLine3"] != null)
                            {
                                AddressLine3 = dr["AddressLine3"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("AddressLine4"))
                        {
                            if (dr["AddressLine4"] != null)
                            {
                                AddressLine4 = dr["AddressLine4"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone1"))
                        {
                            if (dr["Phone1"] != null)
                            {
                                Phone1 = dr["Phone1"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone2"))
                        {
                            if (dr["Phone2"] != null)
                            {
                                Phone2 = dr["Phone2"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Phone3"))
                        {
                            if (dr["Phone3"] != null)
                            {
                                Phone3 = dr["Phone3"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Fax"))
                        {
                            if (dr["Fax"] != null)
                            {
                                Fax = dr["Fax"].ToString();
                            }
                        }

                        if (dr.Table.Columns.Contains("Email"))
                        {
                            if (dr["Email"] != null)
                            {
                                Email = dr["Email"].ToString();
                            }
                        }

                        // Inserts the new card with the same twelve columns as the other
                        // CreateCustomer methods.
                        string query = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", CoLastName, FirstName, CardId, AddressLine1, AddressLine2, AddressLine3, AddressLine4, Phone1, Phone2, Phone3, Fax, Email);
                        MYOBConnection.GetInstance().MYOBExecuteNonQuery(query);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Adds a card under the row's CardID when no customer has that value as its card
        /// identification.
        /// </summary>
        public void CreateCustomerByCardId(DataRow dr)
        {
            // The lookup reads the CardID column directly. If the column is absent, the read
            // throws and the catch returns without inserting. The value is compared with
            // CUSTOMERS.CARDIDENTIFICATION, so a match there means a card with that ID already
            // exists and nothing is added.
            try
            {
                object obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT Count(*) FROM CUSTOMERS WHERE CARDIDENTIFICATION ='{0}'", dr["CardID"].ToString()));
                if (obj != null && obj.ToString() == "0")
                {
                    // No card ID variable is declared here, because the row's own CardID value is
                    // written directly into the insert below.
                    string FirstName = string.Empty;
                    string CoLastName = string.Empty;
                    string AddressLine1 = string.Empty;
                    string AddressLine2 = string.Empty;
                    string AddressLine3 = string.Empty;
                    string AddressLine4 = string.Empty;
                    string Phone1 = string.Empty;
                    string Phone2 = string.Empty;
                    string Phone3 = string.Empty;
                    string Fax = string.Empty;
                    string Email = string.Empty;

                    if (dr.Table.Columns.Contains("FirstName"))
                    {
                        if (dr["FirstName"] != null)
                        {
                            FirstName = dr["FirstName"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("CoLastName"))
                    {
                        if (dr["CoLastName"] != null)
                        {
                            CoLastName = dr["CoLastName"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine1"))
                    {
                        if (dr["AddressLine1"] != null)
                        {
                            AddressLine1 = dr["AddressLine1"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine2"))
                    {
                        if (dr["AddressLine2"] != null)
                        {
                            AddressLine2 = dr["AddressLine2"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine3"))
                    {
                        if (dr["AddressLine3"] != null)
                        {
                            AddressLine3 = dr["AddressLine3"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("AddressLine4"))
                    {
                        if (dr["AddressLine4"] != null)
                        {
                            AddressLine4 = dr["AddressLine4"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone1"))
                    {
                        if (dr["Phone1"] != null)
                        {
                            Phone1 = dr["Phone1"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone2"))
                    {
                        if (dr["Phone2"] != null)
                        {
                            Phone2 = dr["Phone2"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Phone3"))
                    {
                        if (dr["Phone3"] != null)
                        {
                            Phone3 = dr["Phone3"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Fax"))
                    {
                        if (dr["Fax"] != null)
                        {
                            Fax = dr["Fax"].ToString();
                        }
                    }

                    if (dr.Table.Columns.Contains("Email"))
                    {
                        if (dr["Email"] != null)
                        {
                            Email = dr["Email"].ToString();
                        }
                    }

                    // The CardID cell goes into the CardId column exactly as read, so its length
                    // is not checked here. ImportMYOBMoneyReceivedData calls this method for IDs
                    // of up to 15 characters, and also for longer ones after an Ignore or Abort
                    // answer or while isIgnoreAll is set.
                    string query = FormatSql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName,FirstName,CardId,Address1AddressLine1,Address1AddressLine2,Address1AddressLine3,Address1AddressLine4,Address1Phone1,Address1Phone2,Address1Phone3,Address1Fax,Address1Email) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}')", CoLastName, FirstName, dr["CardID"].ToString(), AddressLine1, AddressLine2, AddressLine3, AddressLine4, Phone1, Phone2, Phone3, Fax, Email);
                    MYOBConnection.GetInstance().MYOBExecuteNonQuery(query);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// This is the method to Import the MoneyReceived to the MYOB.
        /// </summary>
        /// <param name="dt">DataTable  type</param>
        ///<param name="isSkip">bool type</param>
        /// <returns>MYOBMoneyReceivedCollection type value to return.</returns>
        public MYOBMoneyReceivedCollection ImportMYOBMoneyReceivedData(DataTable dt, bool isSkip)
        {
            // Builds one MYOBMoneyReceivedEntry for each row that is not blank, reading only the
            // columns the table actually has. It returns null when the user answers No to any
            // prompt, or when the worker's cancellation is pending. Otherwise it returns the
            // collection in row order. Rows dropped by a Cancel answer and all-null rows are left
            // out. Fields whose columns are absent are never assigned, so they keep the entry's
            // initial values.
            MYOBMoneyReceivedCollection MYOBmoneyreceiveds = new MYOBMoneyReceivedCollection();
            // The flag is cleared for each run, so an Abort chosen in an earlier run does not
            // suppress the prompts in this one.
            isIgnoreAll = false;
            int k;
            int skipcount = 0;
            string skipRowNo = string.Empty;
            // Numbers the rows in the progress text, starting at 1. It advances before validation
            // begins, so blank and cancelled rows still count. For a 10-row table the text runs
            // from Validating row 1 of 10 to Validating row 10 of 10.
            int rowcount = 1;
            // A form named TransactionImporter must be open, because its BackgroundWorker supplies
            // both the cancellation flag and progress reporting. If no open form has that name,
            // OpenForms returns null and reading the worker throws before any row is processed.
            TransactionImporter.TransactionImporter im = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            System.ComponentModel.BackgroundWorker worker = im.backgroundWorkerProcessLoader;
            foreach (DataRow dr in dt.Rows)
            {

                // Cancellation is checked once per row, before any work on that row. A pending
                // cancel makes the whole method return null rather than the entries gathered so
                // far.
                if (!worker.CancellationPending)
                {

                    // Each row waits 100 milliseconds and then reports progress as 0 percent. The
                    // row text in ValidateRowCount is what carries the actual position. For 50
                    // rows the waits alone add about 5 seconds.
                    System.Threading.Thread.Sleep(100);
                    worker.ReportProgress(0);
                    // validate data for entry
                    CommonUtilities.GetInstance().ValidateRowCount = "Validating row " + rowcount++ + " of " + dt.Rows.Count + "...";
                    try
                    {
                        // A row in which every column is DBNull is treated as blank and skipped.
                        // nullcount counts the null cells, so a row with three of three null
                        // columns is skipped, while a row with two of three null columns is kept
                        // and validated.
                        int nullcount = 0;
                        bool val = false;
                        for (k = 0; k < dt.Columns.Count; k++)
                        {
                            val = dr.IsNull(dt.Columns[k]);
                            if (val == true)
                            {
                                nullcount++;
                                // val is reset to false on every null cell except the one that
                                // brings nullcount up to the column count. After the loop, val is
                                // therefore true only when all the cells are null.
                                if (nullcount != dt.Columns.Count)
                                {
                                    val = false;
                                }

                            }

                        }
                        if (val == true && nullcount == dt.Columns.Count)
                        { continue; }

                    }
                    catch { }

                    // lOut only receives the result of TryParse. The formatted dates are rebuilt
                    // from the row text or from the ParseExact result.
                    System.DateTime lOut = new DateTime();
                    string dateRes = string.Empty;
                    MYOBMoneyReceivedEntry MYOBmoneyreceivedEntry = new MYOBMoneyReceivedEntry();
                    // Each text field follows the same pattern. An empty cell gives an empty
                    // string, a value within the limit is copied, and a longer value prompts
                    // unless isIgnoreAll is set. For DepositAccount the limit is 5 characters, so
                    // 1-1100, which has 6, prompts, while 11100 is copied.
                    if (dt.Columns.Contains("DepositAccount"))
                    {
                        if (dr["DepositAccount"].ToString() != string.Empty)
                        {
                            if (dr["DepositAccount"].ToString().Length > 5)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This DepositAccount is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    // The prompt's result is compared by its enum name. Cancel
                                    // skips the whole row, Ignore keeps the value, No abandons the
                                    // import and returns null, and Abort keeps the value and sets
                                    // isIgnoreAll so that no further prompts appear. Any other
                                    // result leaves this field unset and the row goes on.
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        // continue moves straight to the next DataRow, so this
                                        // partly filled entry is never added to the collection.
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.DepositAccount = dr["DepositAccount"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        // Returning null discards every entry gathered so far, not
                                        // just this row, and skips publishing the skip count.
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.DepositAccount = dr["DepositAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.DepositAccount = dr["DepositAccount"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.DepositAccount = dr["DepositAccount"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.DepositAccount = string.Empty;
                        }
                    }

                    // TransactionID allows 8 characters. A value such as 123456789 triggers the
                    // prompt; the same Cancel, Ignore, No and Abort handling applies.
                    if (dt.Columns.Contains("TransactionID"))
                    {
                        if (dr["TransactionID"].ToString() != string.Empty)
                        {
                            if (dr["TransactionID"].ToString().Length > 8)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This TransactionID is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.TransactionID = dr["TransactionID"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.TransactionID = dr["TransactionID"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.TransactionID = dr["TransactionID"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.TransactionID = dr["TransactionID"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.TransactionID = string.Empty;
                        }
                    }

                    // The literal text <None> is treated the same as an empty cell, and gives an
                    // empty ReceiptDate.
                    if (dt.Columns.Contains("ReceiptDate"))
                    {
                        if (dr["ReceiptDate"].ToString() != "<None>" && dr["ReceiptDate"].ToString() != string.Empty)
                        {
                            // The output format is the regional pattern with single d and M
                            // widened. When that pattern comes back empty, dd/MM/yyyy is used
                            // instead.
                            string currRegionalFormat = GetMYOBRegionalDateFormat();
                            dateRes = dr["ReceiptDate"].ToString();
                            // The first attempt uses DateTime.TryParse with the current culture.
                            // Any text that culture accepts passes here and goes straight to the
                            // formatting branch at the end of this block.
                            Boolean convert1 = DateTime.TryParse(dateRes, out lOut);
                            if (convert1 == false)
                            {
                                DateTime ReceiptDate = new DateTime();
                                Boolean isConvert1 = false;
                                try
                                {
                                    // Second attempt: an exact match to the regional format, read
                                    // with the invariant culture. When the regional format is
                                    // empty, ParseExact throws FormatException, so this attempt
                                    // fails and the next one is tried.
                                    ReceiptDate = DateTime.ParseExact(dateRes, currRegionalFormat, CultureInfo.InvariantCulture);
                                    isConvert1 = true;
                                }
                                catch
                                {
                                    isConvert1 = false;
                                }
                                if (!isConvert1)
                                {
                                    try
                                    {
                                        // Third attempt: an exact day-first form with a two-digit
                                        // year. Worked case on a US English machine: 25/12/24
                                        // fails TryParse because there is no month 25, and it
                                        // fails MM/dd/yyyy. It then parses here as 25 December
                                        // 2024 and is written as 12/25/2024.
                                        ReceiptDate = DateTime.ParseExact(dateRes, "dd/MM/yy", CultureInfo.InvariantCulture);
                                        isConvert1 = true;
                                    }
                                    catch
                                    {
                                        isConvert1 = false;
                                    }

                                    if (!isConvert1)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // When all three attempts fail, the prompt shows the
                                            // raw text. Ignore and Abort store that text
                                            // unchanged, so ReceiptDate can then hold a value that
                                            // is not in the regional format.
                                            string confirm = "This ReceiptDate (" + dateRes + ") is not valid for this mapping." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";

                                            DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(res) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(res) == "Ignore")
                                            {
                                                MYOBmoneyreceivedEntry.ReceiptDate = dr["ReceiptDate"].ToString();
                                            }
                                            else if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                MYOBmoneyreceivedEntry.ReceiptDate = dr["ReceiptDate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            MYOBmoneyreceivedEntry.ReceiptDate = dr["ReceiptDate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Success on the third attempt: the date is written in the
                                        // regional format, or day-first with a four-digit year
                                        // when no regional format was found.
                                        if (currRegionalFormat != string.Empty)
                                        {
                                            MYOBmoneyreceivedEntry.ReceiptDate = ((DateTime)ReceiptDate).ToString(currRegionalFormat);
                                        }
                                        else
                                        {
                                            MYOBmoneyreceivedEntry.ReceiptDate = ((DateTime)ReceiptDate).ToString("dd/MM/yyyy");
                                        }
                                    }
                                }
                                else
                                {
                                    // Success on the second attempt leads here. The parsed value
                                    // is written out again in the same regional format, which also
                                    // widens any single-digit day or month.
                                    if (currRegionalFormat != string.Empty)
                                    {
                                        MYOBmoneyreceivedEntry.ReceiptDate = Convert.ToDateTime(ReceiptDate).ToString(currRegionalFormat);
                                    }
                                    else
                                    {
                                        MYOBmoneyreceivedEntry.ReceiptDate = Convert.ToDateTime(ReceiptDate).ToString("dd/MM/yyyy");
                                    }
                                }
                            }
                            else if (convert1 == true)
                            {
                                // TryParse succeeded. The text is parsed again by
                                // Convert.ToDateTime, which uses the same current culture and so
                                // gives the same date, and is then written in the regional format.
                                if (currRegionalFormat != string.Empty)
                                {
                                    MYOBmoneyreceivedEntry.ReceiptDate = Convert.ToDateTime(dr["ReceiptDate"].ToString()).ToString(currRegionalFormat);
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.ReceiptDate = Convert.ToDateTime(dr["ReceiptDate"].ToString()).ToString("dd/MM/yyyy");
                                }
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.ReceiptDate = string.Empty;
                        }
                    }

                    // CoLastName allows 50 characters. Each path that stores the name first calls
                    // CreateCustomerByFirstNameLastName, so a missing customer card is inserted
                    // before the rest of the row is checked. A later Cancel or No answer for this
                    // row does not remove that inserted card.
                    if (dt.Columns.Contains("CoLastName"))
                    {
                        if (dr["CoLastName"].ToString() != string.Empty)
                        {
                            if (dr["CoLastName"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This CoLastName is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        // The card is inserted before the entry's CoLastName is
                                        // set. A failure inside the call is swallowed there, so
                                        // the entry is still filled in.
                                        CreateCustomerByFirstNameLastName(dr);
                                        MYOBmoneyreceivedEntry.CoLastName = dr["CoLastName"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        MYOBmoneyreceivedEntry.CoLastName = dr["CoLastName"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    MYOBmoneyreceivedEntry.CoLastName = dr["CoLastName"].ToString();
                                }
                            }
                            else
                            {
                                CreateCustomerByFirstNameLastName(dr);
                                MYOBmoneyreceivedEntry.CoLastName = dr["CoLastName"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.CoLastName = string.Empty;
                        }
                    }

                    // FirstName allows 20 characters. When the table has both name columns,
                    // CreateCustomerByFirstNameLastName runs a second time here for the same row,
                    // and its count check is repeated.
                    if (dt.Columns.Contains("FirstName"))
                    {
                        if (dr["FirstName"].ToString() != string.Empty)
                        {
                            if (dr["FirstName"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This FirstName is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        CreateCustomerByFirstNameLastName(dr);
                                        MYOBmoneyreceivedEntry.FirstName = dr["FirstName"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByFirstNameLastName(dr);
                                        MYOBmoneyreceivedEntry.FirstName = dr["FirstName"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByFirstNameLastName(dr);
                                    MYOBmoneyreceivedEntry.FirstName = dr["FirstName"].ToString();
                                }
                            }
                            else
                            {
                                CreateCustomerByFirstNameLastName(dr);
                                MYOBmoneyreceivedEntry.FirstName = dr["FirstName"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.FirstName = string.Empty;
                        }
                    }

                    // Memo allows 255 characters. Longer text prompts in the same way as the other
                    // fields.
                    if (dt.Columns.Contains("Memo"))
                    {
                        if (dr["Memo"].ToString() != string.Empty)
                        {
                            if (dr["Memo"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This Memo is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.Memo = dr["Memo"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.Memo = dr["Memo"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.Memo = dr["Memo"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.Memo = dr["Memo"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.Memo = string.Empty;
                        }
                    }

                    // An empty Inclusive cell defaults to 1, unlike the other fields, which
                    // default to empty text. Any value longer than one character prompts, so Y or
                    // 0 passes, while Yes does not.
                    if (dt.Columns.Contains("Inclusive"))
                    {
                        if (dr["Inclusive"].ToString() != string.Empty)
                        {
                            if (dr["Inclusive"].ToString().Length > 1)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This Inclusive is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.Inclusive = dr["Inclusive"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.Inclusive = dr["Inclusive"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.Inclusive = dr["Inclusive"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.Inclusive = dr["Inclusive"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.Inclusive = "1";
                        }
                    }

                    if (dt.Columns.Contains("AllocationAccount"))
                    {
                        if (dr["AllocationAccount"].ToString() != string.Empty)
                        {
                            if (dr["AllocationAccount"].ToString().Length > 5)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This AllocationAccount is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.AllocationAccount = dr["AllocationAccount"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.AllocationAccount = dr["AllocationAccount"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.AllocationAccount = dr["AllocationAccount"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.AllocationAccount = dr["AllocationAccount"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.AllocationAccount = string.Empty;
                        }
                    }

                    // Only the presence of an ExTaxAmount column matters here, because its cell is
                    // never read. The value always comes from IncTaxAmount and TaxCode through
                    // CalculateExTaxAmount, which returns empty text on any failure.
                    if (dt.Columns.Contains("ExTaxAmount"))
                    {
                        //Applying Calculaion for ExTaxAmount

                        MYOBmoneyreceivedEntry.ExTaxAmount = CalculateExTaxAmount(dr);
                    }

                    if (dt.Columns.Contains("IncTaxAmount"))
                    {
                        if (dr["IncTaxAmount"].ToString() != string.Empty)
                        {
                            decimal convamt;
                            // The amount is checked with decimal.TryParse in the current culture.
                            // Text that fails, such as 12,34.5x, prompts, and Ignore or Abort keep
                            // that raw text as the amount.
                            if (!decimal.TryParse(dr["IncTaxAmount"].ToString(), out convamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This IncTaxAmount ( " + dr["IncTaxAmount"].ToString() + " ) is not valid .If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.IncTaxAmount = dr["IncTaxAmount"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.IncTaxAmount = string.Format("{0:000000.00}", Math.Abs(Convert.ToDouble(dr["IncTaxAmount"].ToString())));
                            }
                        }
                        else
                        {
                            // An empty IncTaxAmount becomes zero in the same padded form rather
                            // than empty text.
                            MYOBmoneyreceivedEntry.IncTaxAmount = "000000.00";
                        }
                    }

                    // Job allows 30 characters. Longer text prompts in the same way as the other
                    // fields.
                    if (dt.Columns.Contains("Job"))
                    {
                        if (dr["Job"].ToString() != string.Empty)
                        {
                            if (dr["Job"].ToString().Length > 30)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This Job is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.Job = dr["Job"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.Job = dr["Job"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.Job = dr["Job"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.Job = dr["Job"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.Job = string.Empty;
                        }
                    }

                    // TaxCode allows 3 characters. The value stored here is separate from the one
                    // CalculateExTaxAmount uses, which reads the row's cell again on its own.
                    if (dt.Columns.Contains("TaxCode"))
                    {
                        if (dr["TaxCode"].ToString() != string.Empty)
                        {
                            if (dr["TaxCode"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This TaxCode is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.TaxCode = dr["TaxCode"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.TaxCode = dr["TaxCode"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.TaxCode = dr["TaxCode"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.TaxCode = dr["TaxCode"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.TaxCode = string.Empty;
                        }
                    }

                    // CurrencyCode allows 3 characters. A code such as AUDX prompts.
                    if (dt.Columns.Contains("CurrencyCode"))
                    {
                        if (dr["CurrencyCode"].ToString() != string.Empty)
                        {
                            if (dr["CurrencyCode"].ToString().Length > 3)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This CurrencyCode is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.CurrencyCode = dr["CurrencyCode"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.CurrencyCode = dr["CurrencyCode"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.CurrencyCode = dr["CurrencyCode"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.CurrencyCode = dr["CurrencyCode"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.CurrencyCode = string.Empty;
                        }
                    }

                    // Unlike IncTaxAmount, an empty ExchangeRate stays empty rather than becoming
                    // zeros. A non-numeric value prompts, and Ignore or Abort keep the raw text.
                    if (dt.Columns.Contains("ExchangeRate"))
                    {
                        if (dr["ExchangeRate"].ToString() != string.Empty)
                        {
                            decimal convamt;
                            if (!decimal.TryParse(dr["ExchangeRate"].ToString(), out convamt))
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This ExchangeRate ( " + dr["ExchangeRate"].ToString() + " ) is not valid .If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.ExchangeRate = dr["ExchangeRate"].ToString();
                                }
                            }
                            else
                            {
                                // The exchange rate uses the same padded, sign-dropped form as the
                                // amounts but keeps every decimal place given. For example, 1.2345
                                // becomes "000001.2345".
                                MYOBmoneyreceivedEntry.ExchangeRate = string.Format("{0:000000.00##########################}", Math.Abs(convamt));
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.ExchangeRate = string.Empty;
                        }
                    }

                    // PaymentMethod allows 20 characters. Longer text prompts in the same way as
                    // the other fields.
                    if (dt.Columns.Contains("PaymentMethod"))
                    {
                        if (dr["PaymentMethod"].ToString() != string.Empty)
                        {
                            if (dr["PaymentMethod"].ToString().Length > 20)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This PaymentMethod is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.PaymentMethod = dr["PaymentMethod"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.PaymentMethod = dr["PaymentMethod"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.PaymentMethod = dr["PaymentMethod"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.PaymentMethod = dr["PaymentMethod"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.PaymentMethod = string.Empty;
                        }
                    }

                    // DrawerAccountName allows 32 characters. Longer text prompts in the same way
                    // as the other fields.
                    if (dt.Columns.Contains("DrawerAccountName"))
                    {
                        if (dr["DrawerAccountName"].ToString() != string.Empty)
                        {
                            if (dr["DrawerAccountName"].ToString().Length > 32)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This DrawerAccountName is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.DrawerAccountName = dr["DrawerAccountName"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.DrawerAccountName = dr["DrawerAccountName"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.DrawerAccountName = dr["DrawerAccountName"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.DrawerAccountName = dr["DrawerAccountName"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.DrawerAccountName = string.Empty;
                        }
                    }

                    // DrawerBSB is copied without any length check or prompt, so any text in the
                    // cell reaches the entry.
                    if (dt.Columns.Contains("DrawerBSB"))
                    {
                        if (dr["DrawerBSB"].ToString() != string.Empty)
                        {
                            MYOBmoneyreceivedEntry.DrawerBSB = dr["DrawerBSB"].ToString();
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.DrawerBSB = string.Empty;
                        }
                    }

                    // DrawerAccountNumber allows 9 characters. A ten-digit number prompts.
                    if (dt.Columns.Contains("DrawerAccountNumber"))
                    {
                        if (dr["DrawerAccountNumber"].ToString() != string.Empty)
                        {
                            if (dr["DrawerAccountNumber"].ToString().Length > 9)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This DrawerAccountNumber is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.DrawerAccountNumber = dr["DrawerAccountNumber"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.DrawerAccountNumber = dr["DrawerAccountNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.DrawerAccountNumber = dr["DrawerAccountNumber"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.DrawerAccountNumber = dr["DrawerAccountNumber"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.DrawerAccountNumber = string.Empty;
                        }
                    }

                    // DrawerChequeNumber allows 25 characters. Longer text prompts in the same way
                    // as the other fields.
                    if (dt.Columns.Contains("DrawerChequeNumber"))
                    {
                        if (dr["DrawerChequeNumber"].ToString() != string.Empty)
                        {
                            if (dr["DrawerChequeNumber"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This DrawerChequeNumber is exceeded maximum length of MYOB."
                                                      + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.DrawerChequeNumber = dr["DrawerChequeNumber"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.DrawerChequeNumber = dr["DrawerChequeNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.DrawerChequeNumber = dr["DrawerChequeNumber"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.DrawerChequeNumber = dr["DrawerChequeNumber"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.DrawerChequeNumber = string.Empty;
                        }
                    }

                    // CardNumber allows 25 characters. Longer text prompts in the same way as the
                    // other fields.
                    if (dt.Columns.Contains("CardNumber"))
                    {
                        if (dr["CardNumber"].ToString() != string.Empty)
                        {
                            if (dr["CardNumber"].ToString().Length > 25)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This CardNumber is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.CardNumber = dr["CardNumber"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.CardNumber = dr["CardNumber"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.CardNumber = dr["CardNumber"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.CardNumber = dr["CardNumber"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.CardNumber = string.Empty;
                        }
                    }

                    // NameOnCard allows 50 characters, the same limit as CoLastName.
                    if (dt.Columns.Contains("NameOnCard"))
                    {
                        if (dr["NameOnCard"].ToString() != string.Empty)
                        {
                            if (dr["NameOnCard"].ToString().Length > 50)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This NameOnCard is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.NameOnCard = dr["NameOnCard"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.NameOnCard = dr["NameOnCard"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.NameOnCard = dr["NameOnCard"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.NameOnCard = dr["NameOnCard"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.NameOnCard = string.Empty;
                        }
                    }

                    // Parsed with the same three attempts as ReceiptDate. When no regional format
                    // is found, the output is month-first, MM/dd/yyyy, rather than day-first.
                    if (dt.Columns.Contains("ExpiryDate"))
                    {
                        if (dr["ExpiryDate"].ToString() != "<None>" && dr["ExpiryDate"].ToString() != string.Empty)
                        {
                            // The regional format is worked out again here, separately from the
                            // ReceiptDate block, from the same current culture.
                            string currRegionalFormat = GetMYOBRegionalDateFormat();
                            dateRes = dr["ExpiryDate"].ToString();
                            Boolean convert1 = DateTime.TryParse(dateRes, out lOut);
                            if (convert1 == false)
                            {
                                DateTime ExpiryDate = new DateTime();
                                Boolean isConvert2 = false;
                                try
                                {
                                    ExpiryDate = DateTime.ParseExact(dateRes, currRegionalFormat, CultureInfo.InvariantCulture);
                                    isConvert2 = true;
                                }
                                catch
                                {
                                    isConvert2 = false;
                                }
                                if (!isConvert2)
                                {
                                    try
                                    {
                                        // Third attempt, day-first with a two-digit year, read
                                        // with the invariant culture: 03/11/25 gives 3 November
                                        // 2025.
                                        ExpiryDate = DateTime.ParseExact(dateRes, "dd/MM/yy", CultureInfo.InvariantCulture);
                                        isConvert2 = true;
                                    }
                                    catch
                                    {
                                        isConvert2 = false;
                                    }
                                    if (!isConvert2)
                                    {
                                        if (!isIgnoreAll)
                                        {
                                            // Reached when every attempt failed. Ignore and Abort
                                            // store the raw text, so the expiry date is then not
                                            // reformatted.
                                            string confirm = "This ExpiryDate (" + dateRes + ") is not valid for this mapping." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";

                                            DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                            if (Convert.ToString(res) == "Cancel")
                                            {
                                                continue;
                                            }
                                            else if (Convert.ToString(res) == "Ignore")
                                            {
                                                MYOBmoneyreceivedEntry.ExpiryDate = dr["ExpiryDate"].ToString();
                                            }
                                            else if (Convert.ToString(res) == "No")
                                            {
                                                return null;
                                            }
                                            else if (Convert.ToString(res) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                MYOBmoneyreceivedEntry.ExpiryDate = dr["ExpiryDate"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            MYOBmoneyreceivedEntry.ExpiryDate = dr["ExpiryDate"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (currRegionalFormat != string.Empty)
                                        {
                                            MYOBmoneyreceivedEntry.ExpiryDate = ((DateTime)ExpiryDate).ToString(currRegionalFormat);
                                        }
                                        else
                                        {
                                            // With an empty regional format, the third-attempt
                                            // result is written month-first: 3 November 2025
                                            // becomes 11/03/2025.
                                            MYOBmoneyreceivedEntry.ExpiryDate = ((DateTime)ExpiryDate).ToString("MM/dd/yyyy");
                                        }
                                    }
                                }
                                else
                                {
                                    if (currRegionalFormat != string.Empty)
                                    {
                                        MYOBmoneyreceivedEntry.ExpiryDate = Convert.ToDateTime(ExpiryDate).ToString(currRegionalFormat);
                                    }
                                    else
                                    {
                                        MYOBmoneyreceivedEntry.ExpiryDate = Convert.ToDateTime(ExpiryDate).ToString("MM/dd/yyyy");
                                    }
                                }
                            }
                            else
                            {
                                if (currRegionalFormat != string.Empty)
                                {
                                    MYOBmoneyreceivedEntry.ExpiryDate = Convert.ToDateTime(dr["ExpiryDate"].ToString()).ToString(currRegionalFormat);
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.ExpiryDate = Convert.ToDateTime(dr["ExpiryDate"].ToString()).ToString("MM/dd/yyyy");
                                }
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.ExpiryDate = string.Empty;
                        }
                    }

                    // AuthorisationCode allows 255 characters. Longer text prompts in the same way
                    // as the other fields.
                    if (dt.Columns.Contains("AuthorisationCode"))
                    {
                        if (dr["AuthorisationCode"].ToString() != string.Empty)
                        {
                            if (dr["AuthorisationCode"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This AuthorisationCode is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.AuthorisationCode = dr["AuthorisationCode"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.AuthorisationCode = dr["AuthorisationCode"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.AuthorisationCode = dr["AuthorisationCode"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.AuthorisationCode = dr["AuthorisationCode"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.AuthorisationCode = string.Empty;
                        }
                    }

                    // PaymentNotes allows 255 characters. Longer text prompts in the same way as
                    // the other fields.
                    if (dt.Columns.Contains("PaymentNotes"))
                    {
                        if (dr["PaymentNotes"].ToString() != string.Empty)
                        {
                            if (dr["PaymentNotes"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This PaymentNotes is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.PaymentNotes = dr["PaymentNotes"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.PaymentNotes = dr["PaymentNotes"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.PaymentNotes = dr["PaymentNotes"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.PaymentNotes = dr["PaymentNotes"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.PaymentNotes = string.Empty;
                        }
                    }

                    // AllocationMemo allows 255 characters. Longer text prompts in the same way as
                    // the other fields.
                    if (dt.Columns.Contains("AllocationMemo"))
                    {
                        if (dr["AllocationMemo"].ToString() != string.Empty)
                        {
                            if (dr["AllocationMemo"].ToString().Length > 255)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This AllocationMemo is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.AllocationMemo = dr["AllocationMemo"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.AllocationMemo = dr["AllocationMemo"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.AllocationMemo = dr["AllocationMemo"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.AllocationMemo = dr["AllocationMemo"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.AllocationMemo = string.Empty;
                        }
                    }

                    // Category allows 15 characters. Longer text prompts in the same way as the
                    // other fields.
                    if (dt.Columns.Contains("Category"))
                    {
                        if (dr["Category"].ToString() != string.Empty)
                        {
                            if (dr["Category"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This Category is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.Category = dr["Category"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.Category = dr["Category"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.Category = dr["Category"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.Category = dr["Category"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.Category = string.Empty;
                        }
                    }

                    // With a CardID column, a non-empty ID that is kept first goes through
                    // CreateCustomerByCardId, which adds a card when no customer has that
                    // identification. The limit is 15 characters. An empty cell gives an empty
                    // CardID, and no card is added.
                    if (dt.Columns.Contains("CardID"))
                    {
                        if (dr["CardID"].ToString() != string.Empty)
                        {
                            if (dr["CardID"].ToString().Length > 15)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This CardID is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        CreateCustomerByCardId(dr);
                                        MYOBmoneyreceivedEntry.CardID = dr["CardID"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        CreateCustomerByCardId(dr);
                                        MYOBmoneyreceivedEntry.CardID = dr["CardID"].ToString();
                                    }
                                }
                                else
                                {
                                    CreateCustomerByCardId(dr);
                                    MYOBmoneyreceivedEntry.CardID = dr["CardID"].ToString();
                                }
                            }
                            else
                            {
                                CreateCustomerByCardId(dr);
                                MYOBmoneyreceivedEntry.CardID = dr["CardID"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.CardID = string.Empty;
                        }
                    }
                    else
                    {
                        // Without a CardID column, the card is looked up by the row's names
                        // instead, and no card is created on this path.
                        string firstName = string.Empty;
                        string LastName = string.Empty;
                        if (dt.Columns.Contains("CoLastName"))
                        {
                            if (dr["CoLastName"] != null)
                            {
                                LastName = dr["CoLastName"].ToString();
                            }
                        }

                        if (dt.Columns.Contains("FirstName"))
                        {
                            if (dr["FirstName"] != null)
                            {
                                firstName = dr["FirstName"].ToString();
                            }
                        }

                        // The inner query must return at most one customer for this pair to give a
                        // single card. If several customers share the name, the lookup fails and
                        // CardID is set to null.
                        object obj = null;
                        try
                        {
                            obj = MYOBConnection.GetInstance().GetSingleValues(FormatSql("SELECT CARDIDENTIFICATION FROM CARDS WHERE CARDRECORDID = (SELECT CARDRECORDID FROM CUSTOMERS WHERE FIRSTNAME='{0}' AND LASTNAME='{1}')", firstName, LastName));
                        }
                        catch { }
                        // A null result, from a failed lookup or a swallowed exception, leaves
                        // CardID null. This differs from the empty string set when the column
                        // exists but the cell is blank.
                        if (obj != null)
                        {
                            MYOBmoneyreceivedEntry.CardID = obj.ToString();
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.CardID = null;
                        }
                    }

                    if (dt.Columns.Contains("RecordID"))
                    {
                        if (dr["RecordID"].ToString() != string.Empty)
                        {
                            if (dr["RecordID"].ToString().Length > 10)
                            {
                                if (!isIgnoreAll)
                                {
                                    string confirm = "This RecordID is exceeded maximum length of MYOB." + "If you press cancel this record will not be added to MYOB." + "If Ignore it will proceed.";
                                    DialogResult res = CommonUtilities.ShowMessage(confirm, MessageBoxIcon.Exclamation);
                                    if (Convert.ToString(res) == "Cancel")
                                    {
                                        continue;
                                    }
                                    else if (Convert.ToString(res) == "Ignore")
                                    {
                                        MYOBmoneyreceivedEntry.RecordID = dr["RecordID"].ToString();
                                    }
                                    else if (Convert.ToString(res) == "No")
                                    {
                                        return null;
                                    }
                                    else if (Convert.ToString(res) == "Abort")
                                    {
                                        isIgnoreAll = true;
                                        MYOBmoneyreceivedEntry.RecordID = dr["RecordID"].ToString();
                                    }
                                }
                                else
                                {
                                    MYOBmoneyreceivedEntry.RecordID = dr["RecordID"].ToString();
                                }
                            }
                            else
                            {
                                MYOBmoneyreceivedEntry.RecordID = dr["RecordID"].ToString();
                            }
                        }
                        else
                        {
                            MYOBmoneyreceivedEntry.RecordID = string.Empty;
                        }
                    }

                    // The entry is added once every present column has been handled. A prompt
                    // answer other than the four named ones leaves that field unset but still lets
                    // the entry through.
                    MYOBmoneyreceiveds.Add(MYOBmoneyreceivedEntry);
                }
                else
                {
                    // Reached when cancellation is pending for the current row. Callers get null
                    // both for a cancel and for a No answer, and cannot tell the two apart from
                    // the return value.
                    return null;
                }

            }

            // The skip count and message are published only when the loop finishes normally, since
            // every null return leaves the method before this point.
            DataProcessingBlocks.CommonUtilities.GetInstance().MYOBSkipCount = skipcount;
            DataProcessingBlocks.CommonUtilities.GetInstance().MYOBSkipCountMessage = skipRowNo;
            return MYOBmoneyreceiveds;
        }

        /// <summary>
        /// This is the method to to calculate ExTaxAmount.
        /// </summary>
        /// <param name="drow">DataRow type</param>
        /// <returns>String type value to return.</returns>
        public string CalculateExTaxAmount(DataRow drow)
        {
            // Works out the tax-exclusive amount from the row's IncTaxAmount and the rate of its
            // TaxCode. The code's type, threshold and rate are read from TAXCODES through separate
            // single-value queries. With a zero threshold, the tax is removed as a share of the
            // inclusive amount; with a nonzero threshold, the inclusive text is returned as given.
            // Any exception, such as a non-numeric amount on the calculation path, yields empty
            // text.
            try
            {
                double taxamount, extaxamount;
                string ExTaxAmount=string.Empty;
                string IncTaxAmount=string.Empty;
                object tcRate = null;
                object objthres = null;
                object tcType = null;
                object drtaxcode = null;
                object taxcodeid = null;
                if (drow.Table.Columns.Contains("IncTaxAmount"))
                {
                    // The inclusive amount is kept as raw text here. It is converted to a number
                    // only on the zero-threshold path below.
                    IncTaxAmount = drow["IncTaxAmount"].ToString();
                }

                if (drow.Table.Columns.Contains("TaxCode"))
                {
                    // The TaxCode cell is read as text, so an empty cell becomes empty text, and
                    // the queries then look for a code equal to that empty text.
                    drtaxcode = drow["TaxCode"].ToString();
                    if (drtaxcode != null)
                    {
                        // Type and threshold come from two separate queries on the same code, and
                        // are read before the rate.
                        string q = FormatSql("SELECT TAXCODETYPEID FROM TAXCODES WHERE TAXCODE = '{0}'", drtaxcode);
                        tcType = MYOBConnection.GetInstance().GetSingleValues(q);
                        string w = FormatSql("SELECT TAXTHRESHOLD FROM TAXCODES WHERE TAXCODE = '{0}'", drtaxcode);
                        objthres = MYOBConnection.GetInstance().GetSingleValues(w);
                        // Equals compares the returned object with the string C. A code of any
                        // other type takes its own percentage rate in the else branch.
                        if (tcType.Equals("C"))
                        {
                            string query1 = FormatSql("select taxcodeid from taxcodes where taxcode = '{0}'", drtaxcode);
                            taxcodeid = MYOBConnection.GetInstance().GetSingleValues(query1);
                            // For a type C code, the rate is the sum of the percentage rates of
                            // the codes it combines. Worked example: elements of 10 and 5 give 15,
                            // and an inclusive 115 then splits as tax 115 × 15 / 115 = 15 and
                            // ex-tax 100, written as 000100.00.
                            string query2 = FormatSql("select sum(TaxPercentageRate) from TaxCodeConsolidations t JOIN TaxCodes c ON t.ElementTaxCodeID = c.TaxCodeID where consolidatedTaxcodeId = '{0}'", taxcodeid);
                            tcRate = MYOBConnection.GetInstance().GetSingleValues(query2);
                        }
                        else
                        {
                            string query3 = FormatSql("SELECT TAXPERCENTAGERATE FROM TAXCODES WHERE TAXCODE = '{0}'", drtaxcode);
                            // For other codes the rate is read directly. A 10 percent code returns
                            // 10, not 0.10, which the formula below relies on.
                            tcRate = MYOBConnection.GetInstance().GetSingleValues(query3);
                        }
                    }
                }
                if (Convert.ToDouble(tcRate) != 0 || tcRate != null)
                {
                    if (Convert.ToDouble(objthres) == 0)
                    {
                        // Worked example with a 10 percent rate: 110 × 10 / 110 = 10 tax, and 110
                        // − 10 = 100, formatted as 000100.00. A negative amount such as −110 gives
                        // −100, and Math.Abs turns it into 000100.00.
                        taxamount = Convert.ToDouble(IncTaxAmount) * (Convert.ToDouble(tcRate) / (100 + Convert.ToDouble(tcRate)));
                        extaxamount = Convert.ToDouble(IncTaxAmount) - taxamount;
                        ExTaxAmount = string.Format("{0:000000.00}", Math.Abs(extaxamount));
                    }
                    else
                    {
                        // With a nonzero threshold, the inclusive text is returned unformatted, so
                        // it keeps the row's own form, such as 110 rather than 000110.00.
                        ExTaxAmount = drow["IncTaxAmount"].ToString();
                    }
                }
                else
                {
                    // The inclusive text is returned unformatted here as well, exactly as it
                    // appears in the row.
                    ExTaxAmount = drow["IncTaxAmount"].ToString();
                }
                return ExTaxAmount;
            }
            catch
            {
                // Any failure in the queries or conversions returns empty text, which
                // ImportMYOBMoneyReceivedData stores as the entry's ExTaxAmount without prompting.
                return string.Empty;
            }
        }
    }
}
