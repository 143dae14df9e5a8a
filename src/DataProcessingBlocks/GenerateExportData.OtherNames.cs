/*
 * Flattens a collection of Streams.OtherList records into a DataTable named "Other".
 * CreateOtherDataTable first defines 28 fixed text columns. It then walks each record's ListID
 * slots and adds one row per non-null ID, copying the record's other fields with nulls turned into
 * empty strings. Custom field names found in DataExtName become extra columns the first time they
 * appear, so the column set grows while rows are being added.
 */
using DataProcessingBlocks;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region Functions
        /// <summary>
        /// Returns a new table, but also changes the collection passed in: each null field on a
        /// record that yields a row is overwritten with an empty string on the record itself. An
        /// empty collection gives a table with the 28 fixed columns and no rows.
        /// </summary>
        public DataTable CreateOtherDataTable(Streams.QBOtherListCollection QbOtherListColl)
        {
            DataTable OtherTable = new DataTable();

            // Columns.Add with only a name creates a string column, so every fixed column holds
            // text.
            OtherTable.Columns.Add("ListID");
            OtherTable.Columns.Add("Name");
            OtherTable.Columns.Add("IsActive");
            OtherTable.Columns.Add("CompanyName");
            OtherTable.Columns.Add("Salutation");
            OtherTable.Columns.Add("FirstName");
            OtherTable.Columns.Add("MiddleName");
            OtherTable.Columns.Add("LastName");
            OtherTable.Columns.Add("Addr1");
            OtherTable.Columns.Add("Addr2");
            OtherTable.Columns.Add("Addr3");
            OtherTable.Columns.Add("Addr4");
            OtherTable.Columns.Add("Addr5");
            OtherTable.Columns.Add("City");
            OtherTable.Columns.Add("State");
            OtherTable.Columns.Add("PostalCode");
            OtherTable.Columns.Add("Country");
            OtherTable.Columns.Add("Note");
            OtherTable.Columns.Add("Phone");
            OtherTable.Columns.Add("AltPhone");
            OtherTable.Columns.Add("Fax");
            OtherTable.Columns.Add("Email");
            OtherTable.Columns.Add("Contact");
            OtherTable.Columns.Add("AltContact");
            OtherTable.Columns.Add("AccountNumber");
            OtherTable.Columns.Add("Notes");
            OtherTable.Columns.Add("ExternalGUID");
            OtherTable.Columns.Add("OwnerID");

            foreach (Streams.OtherList QbOther in QbOtherListColl)
            {
                // num advances in step with z, so slots 0 through 199 of ListID are read in order,
                // and one record can yield up to 200 rows.
                int num = 0;
                for (int z = 0; z < 200; z++)
                {
                    // Null slots are skipped. Only ListID differs between rows built from the same
                    // record, because every other fixed field repeats that record's single value.
                    if (QbOther.ListID[num] != null)
                    {
                        DataRow dtRow = OtherTable.NewRow();

                        // Each line is a chained assignment: the null check rewrites the record's
                        // property to an empty string, and the same value is stored in the row.
                        // For ListID the empty branch is never taken, because the enclosing if has
                        // already excluded null.
                        dtRow["ListID"] = QbOther.ListID[num] = QbOther.ListID[num] == null ? string.Empty : QbOther.ListID[num];
                        dtRow["Name"] = QbOther.Name = QbOther.Name == null ? string.Empty : QbOther.Name;
                        dtRow["IsActive"] = QbOther.IsActive = QbOther.IsActive == null ? string.Empty : QbOther.IsActive;
                        dtRow["CompanyName"] = QbOther.CompanyName = QbOther.CompanyName == null ? string.Empty : QbOther.CompanyName;
                        dtRow["Salutation"] = QbOther.Salutation = QbOther.Salutation == null ? string.Empty : QbOther.Salutation;
                        dtRow["FirstName"] = QbOther.FirstName = QbOther.FirstName == null ? string.Empty : QbOther.FirstName;
                        dtRow["MiddleName"] = QbOther.MiddleName = QbOther.MiddleName == null ? string.Empty : QbOther.MiddleName;
                        dtRow["LastName"] = QbOther.LastName = QbOther.LastName == null ? string.Empty : QbOther.LastName;
                        dtRow["Addr1"] = QbOther.Addr1 = QbOther.Addr1 == null ? string.Empty : QbOther.Addr1;
                        dtRow["Addr2"] = QbOther.Addr2 = QbOther.Addr2 == null ? string.Empty : QbOther.Addr2;
                        dtRow["Addr3"] = QbOther.Addr3 = QbOther.Addr3 == null ? string.Empty : QbOther.Addr3;
                        dtRow["Addr4"] = QbOther.Addr4 = QbOther.Addr4 == null ? string.Empty : QbOther.Addr4;
                        dtRow["Addr5"] = QbOther.Addr5 = QbOther.Addr5 == null ? string.Empty : QbOther.Addr5;
                        dtRow["City"] = QbOther.City = QbOther.City == null ? string.Empty : QbOther.City;
                        dtRow["State"] = QbOther.State = QbOther.State == null ? string.Empty : QbOther.State;
                        dtRow["PostalCode"] = QbOther.PostalCode = QbOther.PostalCode == null ? string.Empty : QbOther.PostalCode;
                        dtRow["Country"] = QbOther.Country = QbOther.Country == null ? string.Empty : QbOther.Country;
                        dtRow["Note"] = QbOther.Note = QbOther.Note == null ? string.Empty : QbOther.Note;
                        dtRow["Phone"] = QbOther.Phone = QbOther.Phone == null ? string.Empty : QbOther.Phone;
                        dtRow["AltPhone"] = QbOther.AltPhone = QbOther.AltPhone == null ? string.Empty : QbOther.AltPhone;
                        dtRow["Fax"] = QbOther.Fax = QbOther.Fax == null ? string.Empty : QbOther.Fax;
                        dtRow["Email"] = QbOther.Email = QbOther.Email == null ? string.Empty : QbOther.Email;
                        dtRow["Contact"] = QbOther.Contact = QbOther.Contact == null ? string.Empty : QbOther.Contact;
                        dtRow["AltContact"] = QbOther.AltContact = QbOther.AltContact == null ? string.Empty : QbOther.AltContact;
                        dtRow["AccountNumber"] = QbOther.AccountNumber = QbOther.AccountNumber == null ? string.Empty : QbOther.AccountNumber;
                        dtRow["Notes"] = QbOther.Notes = QbOther.Notes == null ? string.Empty : QbOther.Notes;
                        dtRow["ExternalGUID"] = QbOther.ExternalGUID = QbOther.ExternalGUID == null ? string.Empty : QbOther.ExternalGUID;
                        dtRow["OwnerID"] = QbOther.OwnerID = QbOther.OwnerID == null ? string.Empty : QbOther.OwnerID;

                        // DataExtName and DataExtValue are read as parallel arrays, so the value
                        // at index a belongs to the name at index a. Null or empty names are
                        // ignored.
                        for (int a = 0; a < QbOther.DataExtName.Length; a++)
                        {
                            if (!String.IsNullOrEmpty(QbOther.DataExtName[a]))
                            {
                                // A name first seen on a later row adds its column at that point,
                                // and rows already in the table hold DBNull there. If one record
                                // repeats a name, the later value overwrites the earlier one in
                                // the same row.
                                if (!OtherTable.Columns.Contains(QbOther.DataExtName[a]))
                                {
                                    OtherTable.Columns.Add(QbOther.DataExtName[a]);
                                }
                                dtRow[QbOther.DataExtName[a]] = QbOther.DataExtValue[a];
                            }
                        }
                        OtherTable.Rows.Add(dtRow);
                    }
                    num++;
                }
            }
            // The name is set after all rows are built and does not depend on them, so an empty
            // result is also named Other.
            OtherTable.TableName = "Other";
            return OtherTable;
        }

        #endregion
    }
}
