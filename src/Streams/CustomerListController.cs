/*
 * Prepares customer data for a pipe-delimited .ism text file. ISMCustomerValidation walks a
 * DataTable, and for each row with a blank required field or an over-long email it asks the user
 * through a dialog whether to drop the row. The header overload of ConvertToISISstreams creates a
 * new timestamped file and writes its HD line, and the record overload appends one RC line per
 * customer to a given path. Both overloads store the path they used in FileName, and both log the
 * error and throw a plain Exception on failure.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;

namespace Streams
{
	public class CustomerListController : CollectionBase
	{
		/// <summary>
		/// Receives customers from Add; this is a separate list, so the inherited CollectionBase
		/// Count and indexer do not see them.
		/// </summary>
		private List<MYOBCustomerList> customerList;
        private string m_FileName = string.Empty;

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }



		public CustomerListController()
		{
			this.customerList = new List<MYOBCustomerList>();
		}

		public void Add(MYOBCustomerList customer)
		{
			customerList.Add(customer);
		}

        /// <summary>
        /// The validations are added as per ISM Message description
        /// </summary>
        public System.Data.DataTable ISMCustomerValidation(System.Data.DataTable CustomerData)
        {

            // The row count is re-read on every pass. Column names are enum member names
            // upper-cased, and each check runs only when that column exists.
            for (int rows = 0; rows < CustomerData.Rows.Count; rows++)
            {

                // Checking for null value in CustomerID
                if (CustomerData.Columns.Contains(MyobCustomerColumns.CUSTOMERID.ToString().ToUpper()) && CustomerData.Rows[rows][MyobCustomerColumns.CUSTOMERID.ToString().ToUpper()].ToString() == string.Empty)
                {
                    string Msg1 = "The Customer ID should not be blank.If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    // A DBNull cell converts to an empty string, so null values count as blank.
                    // Only a result whose name is Cancel drops the row; any other choice keeps it
                    // and moves on to the next check.
                    DialogResult result = CommonUtilities.ShowMappingMessage(Msg1, MessageBoxIcon.Exclamation);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        CustomerData.Rows.Remove(CustomerData.Rows[rows]);
                        CustomerData.AcceptChanges();
                        // The decrement offsets the loop's increment, so the next pass revisits
                        // this index, which now holds the following row. The continue is needed
                        // because the remaining checks would otherwise read the decremented index,
                        // the previous row or -1.
                        rows--;
                        continue;
                    }
                }
                // Checking for null value in StreetLine1
                if (CustomerData.Columns.Contains(MyobCustomerColumns.StreetLine1.ToString().ToUpper()) && CustomerData.Rows[rows][MyobCustomerColumns.StreetLine1.ToString().ToUpper()].ToString() == string.Empty)
                {
                    // The message names the row by its CUSTOMERID value, so this check and the
                    // later ones need that column to exist.
                    string Msg1 = "The StreetLine1 value of CustomerID " + CustomerData.Rows[rows][MyobCustomerColumns.CUSTOMERID.ToString().ToUpper()].ToString() + " should not be blank .If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    DialogResult result = CommonUtilities.ShowMappingMessage(Msg1, MessageBoxIcon.Exclamation);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        CustomerData.Rows.Remove(CustomerData.Rows[rows]);
                        CustomerData.AcceptChanges();
                        rows--;
                        continue;
                    }
                }
                // Checking for null value in State
                if (CustomerData.Columns.Contains(MyobCustomerColumns.State.ToString().ToUpper()) && CustomerData.Rows[rows][MyobCustomerColumns.State.ToString().ToUpper()].ToString() == string.Empty)
                {
                    string Msg1 = "The State value of CustomerID " + CustomerData.Rows[rows][MyobCustomerColumns.CUSTOMERID.ToString().ToUpper()].ToString() + " should not be blank.If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    DialogResult result = CommonUtilities.ShowMappingMessage(Msg1, MessageBoxIcon.Exclamation);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        CustomerData.Rows.Remove(CustomerData.Rows[rows]);
                        CustomerData.AcceptChanges();
                        rows--;
                        continue;
                    }
                }
                // Checking for null value in PostCode
                if (CustomerData.Columns.Contains(MyobCustomerColumns.PostCode.ToString().ToUpper()) && CustomerData.Rows[rows][MyobCustomerColumns.PostCode.ToString().ToUpper()].ToString() == string.Empty)
                {
                    string Msg1 = "The Postcode value of CustomerID " + CustomerData.Rows[rows][MyobCustomerColumns.CUSTOMERID.ToString().ToUpper()].ToString() + " should not be blank.If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    DialogResult result = CommonUtilities.ShowMappingMessage(Msg1, MessageBoxIcon.Exclamation);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        CustomerData.Rows.Remove(CustomerData.Rows[rows]);
                        CustomerData.AcceptChanges();
                        rows--;
                        continue;
                    }
                }
                // Checking for length of Email
                if (CustomerData.Columns.Contains(MyobCustomerColumns.Email.ToString().ToUpper()) && CustomerData.Rows[rows][MyobCustomerColumns.Email.ToString().ToUpper()].ToString() != string.Empty && CustomerData.Rows[rows][MyobCustomerColumns.Email.ToString().ToUpper()].ToString().Length > 100)
                {
                    string Msg = "This EmailAddress value (" + CustomerData.Rows[rows][MyobCustomerColumns.Email.ToString().ToUpper()].ToString() + ") is exceeded maximum length of ISM Message.If you press cancel this record will not be added to ISM Message.If Ignore it will proceed.";
                    DialogResult result = CommonUtilities.ShowMappingMessage(Msg, MessageBoxIcon.Exclamation);
                    if (Convert.ToString(result) == "Cancel")
                    {
                        CustomerData.Rows.Remove(CustomerData.Rows[rows]);
                        CustomerData.AcceptChanges();
                        rows--;
                    }
                }
            }
            // The caller's table is changed in place, and the reference returned is that same
            // instance.
            CustomerData.AcceptChanges();
            return CustomerData;
        }
		
        /// <summary>
        /// To convert to ISM Message
        /// </summary>
		public string ConvertToISISstreams(MYOBCustomerList customerdata,string FilePath)
		{
			try
			{
				string strResult = FilePath;

                // Creates the file if it is absent; an existing file is kept and the line is
                // appended, so records accumulate after the header.
                if (!File.Exists(strResult))
                {
                    FileStream oFs = File.Create(strResult);
                    oFs.Close();
                }
                
                StreamWriter oSw = new StreamWriter(strResult, true);
                oSw.WriteLine("RC" + "|".ToString() + "U" + "|".ToString() + customerdata.Name + "|".ToString() + customerdata.CustomerId + "|".ToString() + string.Empty + "|".ToString() + customerdata.ContactName + "|".ToString() + customerdata.Phone1 + "|".ToString() + customerdata.StreetLine1 + "|".ToString() + customerdata.StreetLine2 + "|".ToString() + customerdata.City + "|".ToString() + customerdata.State + "|".ToString() + customerdata.PostCode + "|".ToString() + customerdata.Country + "|".ToString() + customerdata.Email);
                FileName = strResult;
                oSw.Close();
				return strResult;
			}
			catch(Exception ex)
			{	
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
				// Callers receive an Exception with no message or inner exception; the original
				// message and stack trace appear only in the error log.
				throw (new Exception());
			}
		}

        /// <summary>
        /// To add the header in ISM Message
        /// </summary>
        public string ConvertToISISstreams(string FilePath,string ClientID)
        {
            try
            {
                // The file name is RC plus a 14-digit local timestamp to the second and .ism,
                // joined to FilePath with a backslash; two calls within the same second resolve to
                // the same file.
                string strResult = FilePath + @"\RC" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".ism";

                if (!File.Exists(strResult))
                {
                    FileStream oFs = File.Create(strResult);
                    oFs.Close();
                }
               else
                {
                    // An existing file of that name is deleted and recreated, so the header is
                    // always the first line; writing the header after records to the same path
                    // would discard them.
                    File.Delete(strResult);
                    FileStream oFs = File.Create(strResult);
                    oFs.Close(); 
                }
                StreamWriter oSw = new StreamWriter(strResult, true);
                // The header line is HD, the client id and the record type RC, separated by pipes.
                oSw.WriteLine("HD" + "|".ToString() + ClientID + "|".ToString() + "RC");                
                FileName = strResult;
                oSw.Close();
                return strResult;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                throw (new Exception());
            }
        }
    }
}
