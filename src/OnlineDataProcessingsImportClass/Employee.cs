/*
 * Holds one employee record as plain strings and small collections, and its XmlRoot attribute lets
 * XmlSerializer read or write it as an Employee element. CreateQBOEmployee and UpdateQBOEmployee
 * copy each non-null field onto an Intuit.Ipp.Data.Employee, converting text to dates, booleans, a
 * decimal and the gender enum, then call the data service's Add or Update. Both methods report
 * through the shared CommonUtilities singleton. On failure, getError receives a message. On
 * success with a result whose domain is "QBO", TxnId and SyncToken receive the saved record's id
 * and version. The boolean each method returns is read back from getError after the finally block.
 */
using System;
using System.Threading.Tasks;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using DataProcessingBlocks;
using System.Net;
using System.Xml.Serialization;
using OnlineEntities;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Serializes the class as a root element named Employee with no XML namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Employee", Namespace = "", IsNullable = false)]
    public class Employee
    {
        #region Members

        private string m_EmployeeNumber;
        /// <summary>
        /// Held as text like m_Active and m_BillableTime; the create and update methods pass it to
        /// Convert.ToBoolean, which accepts only "true" or "false" in any letter case, so "yes"
        /// throws FormatException.
        /// </summary>
        private string m_Organization;
        private string m_Title;
        private string m_GivenName;
        private string m_MiddleName;
        private string m_FamilyName;
        private string m_Suffix;
        private string m_DisplayName;
        private string m_PrintOnCheckName;
        private string m_Active;
        /// <summary>
        /// The four contact collections start empty rather than null, so the Count checks in the
        /// create and update methods work on a fresh instance unless a setter assigns null.
        /// </summary>
        private System.Collections.ObjectModel.Collection<TelephoneNumber> m_PrimaryPhone = new System.Collections.ObjectModel.Collection<TelephoneNumber>();
        private System.Collections.ObjectModel.Collection<TelephoneNumber> m_Mobile = new System.Collections.ObjectModel.Collection<TelephoneNumber>();
        private System.Collections.ObjectModel.Collection<EmailAddressEmployee> m_PrimaryEmailAddr = new System.Collections.ObjectModel.Collection<EmailAddressEmployee>();
        private System.Collections.ObjectModel.Collection<BillAddr> m_PrimaryAddr = new System.Collections.ObjectModel.Collection<BillAddr>();
        private string m_SSN;
        private string m_BillableTime;
        /// <summary>
        /// Converted with Convert.ToDecimal at send time, so its meaning depends on the current
        /// culture.
        /// </summary>
        private string m_BillRate;
        /// <summary>
        /// Dates stay as text until sent; Convert.ToDateTime reads them by the current culture, so
        /// day and month order depends on the machine.
        /// </summary>
        private string m_BirthDate;
        private string m_Gender;
        private string m_HiredDate;
        private string m_ReleasedDate;
        /// <summary>
        /// When true, UpdateQBOEmployee edits the previously fetched record as a sparse update
        /// instead of starting from a blank one.
        /// </summary>
        private bool m_isAppend;


        #endregion
        #region Constructors

        public Employee()
        {

        }
        #endregion

        #region Public Properties

        public string EmployeeNumber
        {
            get { return m_EmployeeNumber; }
            set { m_EmployeeNumber = value; }
        }
        public string Organization
        {
            get { return m_Organization; }
            set { m_Organization = value; }
        }
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string GivenName
        {
            get { return m_GivenName; }
            set { m_GivenName = value; }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }
        public string FamilyName
        {
            get { return m_FamilyName; }
            set { m_FamilyName = value; }
        }
        public string Suffix
        {
            get { return m_Suffix; }
            set { m_Suffix = value; }
        }
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }
        public string PrintOnCheckName
        {
            get { return m_PrintOnCheckName; }
            set { m_PrintOnCheckName = value; }
        }
        public string Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }
        public System.Collections.ObjectModel.Collection<TelephoneNumber> PrimaryPhone
        {
            get { return m_PrimaryPhone; }
            set { m_PrimaryPhone = value; }
        }
        public System.Collections.ObjectModel.Collection<TelephoneNumber> Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }
        public System.Collections.ObjectModel.Collection<EmailAddressEmployee> PrimaryEmailAddr
        {
            get { return m_PrimaryEmailAddr; }
            set { m_PrimaryEmailAddr = value; }
        }
        public System.Collections.ObjectModel.Collection<BillAddr> PrimaryAddr
        {
            get { return m_PrimaryAddr; }
            set { m_PrimaryAddr = value; }
        }
        public string SSN
        {
            get { return m_SSN; }
            set { m_SSN = value; }
        }
        public string BillableTime
        {
            get { return m_BillableTime; }
            set { m_BillableTime = value; }
        }
        public string BillRate
        {
            get { return m_BillRate; }
            set { m_BillRate = value; }
        }
        public string BirthDate
        {
            get { return m_BirthDate; }
            set { m_BirthDate = value; }
        }
        public string Gender
        {
            get { return m_Gender; }
            set { m_Gender = value; }
        }
        public string HiredDate
        {
            get { return m_HiredDate; }
            set { m_HiredDate = value; }
        }
        public string ReleasedDate
        {
            get { return m_ReleasedDate; }
            set { m_ReleasedDate = value; }
        }
        public bool isAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Grows or shrinks the array to linecount and stores line in the last slot, e.g. a
        /// 2-element array with linecount 3 becomes length 3 with line at index 2; a linecount of 0
        /// makes the index -1 and throws IndexOutOfRangeException.
        /// </summary>
        public static Intuit.Ipp.Data.Line[] AddLine(Intuit.Ipp.Data.Line[] lines, Intuit.Ipp.Data.Line line, int linecount)
        {
        
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;

            return lines;
        }

        /// <summary>
        /// This function Add the QBO Employee.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CreateQBOEmployee(Employee coll)
        {
            DataService service = null;
            // The service context is awaited outside the try, so a failure here is not handled by
            // the catch clauses below and leaves getError untouched.
            service = new DataService(await CommonUtilities.GetQBOServiceContext());
            Intuit.Ipp.Data.Employee employee = null;
            // employee1 is the outgoing request; employee stays null until Add returns, which is
            // how the finally block tells a completed call from a failed one.
            Intuit.Ipp.Data.Employee employee1 = new Intuit.Ipp.Data.Employee();
         
            Employee Employee = new Employee();
            // From here Employee refers to the caller's own object, not a copy.
            Employee = coll;
           try
            {
                // Each scalar is copied only when non-null, so absent input leaves the SDK
                // property unset.
                if (Employee.EmployeeNumber != null)
                {
                    employee1.EmployeeNumber = Employee.EmployeeNumber;
                }
                if (Employee.Title != null)
                {
                    employee1.Title = Employee.Title;
                }
                if (Employee.GivenName != null)
                {
                    employee1.GivenName = Employee.GivenName;
                }
                if (Employee.MiddleName != null)
                {
                    employee1.MiddleName = Employee.MiddleName;
                }
                if (Employee.FamilyName != null)
                {
                    employee1.FamilyName = Employee.FamilyName;
                }
                if (Employee.Suffix != null)
                {
                    employee1.Suffix = Employee.Suffix;
                }
                if (Employee.DisplayName != null)
                {
                    employee1.DisplayName = Employee.DisplayName;
                }

                if (Employee.SSN != null)
                {
                    employee1.SSN = Employee.SSN;
                }

                if (Employee.PrintOnCheckName != null)
                {
                    employee1.PrintOnCheckName = Employee.PrintOnCheckName;
                }
                // Matches the enum names exactly and case-sensitively: "Male" sets Male, while
                // "male" or "M" leaves Gender unset.
                if (Employee.Gender == Intuit.Ipp.Data.gender.Male.ToString())
                {
                    employee1.Gender = Intuit.Ipp.Data.gender.Male;
                }
                else if (Employee.Gender == Intuit.Ipp.Data.gender.Female.ToString())
                {
                    employee1.Gender = Intuit.Ipp.Data.gender.Female;
                }
                if (Employee.BirthDate != null)
                {
                    // A date that fails to parse is dropped by the empty catch, leaving BirthDate
                    // unset while the rest of the record is still sent; the same holds for the
                    // hired and released dates below.
                    try { employee1.BirthDate = Convert.ToDateTime(Employee.BirthDate); } catch { }
                }
                if (Employee.HiredDate != null)
                {
                    try { employee1.HiredDate = Convert.ToDateTime(Employee.HiredDate); } catch { }
                }
                if (Employee.ReleasedDate != null)
                {
                    try { employee1.ReleasedDate = Convert.ToDateTime(Employee.ReleasedDate); } catch { }
                }
                if (Employee.Organization != null)
                {
                    // Text other than true or false throws FormatException here, which neither
                    // catch clause handles, so it leaves the method after the finally block runs.
                    employee1.Organization = Convert.ToBoolean(Employee.Organization);
                }
                if (Employee.Active != null)
                {
                    employee1.Active = Convert.ToBoolean(Employee.Active);
                }
                if (Employee.BillableTime != null)
                {
                    employee1.BillableTime = Convert.ToBoolean(Employee.BillableTime);
                }
                // The phone object is always built but is attached only when the list has entries,
                // and each pass overwrites the number, so entries "A" then "B" send only "B";
                // mobile and email below follow the same rule.
                Intuit.Ipp.Data.TelephoneNumber phone = null;
                phone = new Intuit.Ipp.Data.TelephoneNumber();
                if (Employee.PrimaryPhone.Count > 0)
                {
                    foreach (TelephoneNumber nwPorps in Employee.PrimaryPhone)
                    {
                        phone.FreeFormNumber = nwPorps.PrimaryPhone;
                    }
                    employee1.PrimaryPhone = phone;
                }


                Intuit.Ipp.Data.TelephoneNumber phone1 = null;

                phone1 = new Intuit.Ipp.Data.TelephoneNumber();
                if (Employee.Mobile.Count > 0)
                {
                    foreach (TelephoneNumber nwPorps in Employee.Mobile)
                    {
                        phone1.FreeFormNumber = nwPorps.Mobile;
                    }
                    employee1.Mobile = phone1;
                }

                Intuit.Ipp.Data.EmailAddress email = null;
                email = new Intuit.Ipp.Data.EmailAddress();
                if (Employee.PrimaryEmailAddr.Count > 0)
                {
                    foreach (EmailAddressEmployee nwPorps in Employee.PrimaryEmailAddr)
                    {
                        email.Address = nwPorps.EmailAddress;
                    }
                    employee1.PrimaryEmailAddr = email;
                }

                // Under en-US "12,50" parses as 1250, under de-DE as 12.5; text that does not
                // parse throws FormatException, which escapes the method.
                if (Employee.BillRate != null)
                {
                    employee1.BillRate = Convert.ToDecimal(Employee.BillRate);
                }

                Intuit.Ipp.Data.PhysicalAddress address = null;
                address = new Intuit.Ipp.Data.PhysicalAddress();
                // Every address field is overwritten on each pass, so with several entries the
                // last one is sent wholesale, including its null lines.
                if (Employee.PrimaryAddr.Count > 0)
                {
                    foreach (BillAddr nwPorps in Employee.PrimaryAddr)
                    {
                        address.Line1 = nwPorps.BillLine1;
                        address.Line2 = nwPorps.BillLine2;
                        address.Line3 = nwPorps.BillLine3;
                        address.City = nwPorps.BillCity;
                        address.Country = nwPorps.BillCountry;
                        address.CountrySubDivisionCode = nwPorps.BillCountrySubDivisionCode;
                        address.PostalCode = nwPorps.BillPostalCode;
                        address.Note = nwPorps.BillNote;
                        address.Line4 = nwPorps.BillLine4;
                        address.Line5 = nwPorps.BillLine5;
                        address.Lat = nwPorps.BillAddrLat;
                        address.Long = nwPorps.BillAddrLong;
                    }
                    employee1.PrimaryAddr = address;
                }
                employee = new Intuit.Ipp.Data.Employee();
                // Add returns the record as the service saved it, carrying the Id and SyncToken
                // the finally block records.
                employee = service.Add(employee1);


            }
            catch (Intuit.Ipp.Exception.IdsException idsexception)
            {
                // Only the exact message "Unauthorized-401" clears the importer's shared connected
                // flag; any other IdsException just records its message.
                if (idsexception.Message == "Unauthorized-401")
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                CommonUtilities.GetInstance().getError = string.Empty;
                // The detail is taken from the first inner error of the inner IdsException, or is
                // the exception's own message when there is no inner IdsException; getError is
                // cleared first so a previous message never lingers if this line throws.
                Intuit.Ipp.Exception.IdsException innerIds = idsexception.InnerException as Intuit.Ipp.Exception.IdsException;
                CommonUtilities.GetInstance().getError = innerIds != null ? innerIds.InnerExceptions[0].Detail.ToString() : idsexception.Message;
            }
            // error handling for WebException
            catch (WebException webexp)
            {
                // Every network failure is reduced to this one fixed message; the WebException's
                // own detail is not kept.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Runs on every exit, including an unhandled FormatException; the id and version
                // are stored only when no error is set and the returned record's domain is "QBO".
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (employee != null && employee.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = employee.Id;
                        CommonUtilities.GetInstance().SyncToken = employee.SyncToken;
                    }
                }
            }
            // This method sets getError only on failure, so a true result also requires getError
            // to have been empty on entry.
            if (CommonUtilities.GetInstance().getError != String.Empty)
            {

                return false;
            }
            else
            {


                return true;
            }

        }

        /// <summary>
        /// This function Update QBO Employee.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> UpdateQBOEmployee(Employee coll, string employeeid, string syncToken, Intuit.Ipp.Data.Employee PreviousData = null)
        {
            Intuit.Ipp.Data.Employee emplyeeAdded = null;

            DataService service = null;
            // As in CreateQBOEmployee, a failure while getting the context happens outside the try
            // and is not caught here.
            service = new DataService(await CommonUtilities.GetQBOServiceContext());
       
            Intuit.Ipp.Data.Employee employeeToBeUpdate1 = new Intuit.Ipp.Data.Employee();
            Employee employeeToBeUpdate = new Employee();
            employeeToBeUpdate = coll;

            try
            {
                // With isAppend the request becomes PreviousData itself, so the caller's object is
                // changed in place, and it is flagged sparse so the service changes only the
                // fields sent; sparseSpecified must also be set or the serializer leaves the
                // sparse flag out. PreviousData must be non-null here, otherwise
                // NullReferenceException is thrown and no catch handles it.
                if (employeeToBeUpdate.isAppend)
                {
                    employeeToBeUpdate1 = PreviousData;
                    employeeToBeUpdate1.sparse = true;
                    employeeToBeUpdate1.sparseSpecified = true;
                }
                // Applied after the branch so they override whatever PreviousData held; SyncToken
                // names the version being replaced, and a stale one makes the service reject the
                // update with an IdsException.
                employeeToBeUpdate1.Id = employeeid;
                employeeToBeUpdate1.SyncToken = syncToken;

                // Non-null fields overwrite the base, while null ones keep PreviousData's value in
                // append mode or stay unset otherwise.
                if (employeeToBeUpdate.EmployeeNumber != null)
                {
                    employeeToBeUpdate1.EmployeeNumber = employeeToBeUpdate.EmployeeNumber;
                }
                if (employeeToBeUpdate.Title != null)
                {
                    employeeToBeUpdate1.Title = employeeToBeUpdate.Title;
                }
                if (employeeToBeUpdate.GivenName != null)
                {
                    employeeToBeUpdate1.GivenName = employeeToBeUpdate.GivenName;
                }
                if (employeeToBeUpdate.MiddleName != null)
                {
                    employeeToBeUpdate1.MiddleName = employeeToBeUpdate.MiddleName;
                }
                if (employeeToBeUpdate.FamilyName != null)
                {
                    employeeToBeUpdate1.FamilyName = employeeToBeUpdate.FamilyName;
                }
                if (employeeToBeUpdate.Suffix != null)
                {
                    employeeToBeUpdate1.Suffix = employeeToBeUpdate.Suffix;
                }
                if (employeeToBeUpdate.DisplayName != null)
                {
                    employeeToBeUpdate1.DisplayName = employeeToBeUpdate.DisplayName;
                }
                if (employeeToBeUpdate.SSN != null)
                {
                    employeeToBeUpdate1.SSN = employeeToBeUpdate.SSN;
                }

                if (employeeToBeUpdate.PrintOnCheckName != null)
                {
                    employeeToBeUpdate1.PrintOnCheckName = employeeToBeUpdate.PrintOnCheckName;
                }
                // Gender, date, boolean and decimal conversion follow the same rules as
                // CreateQBOEmployee.
                if (employeeToBeUpdate.Gender == Intuit.Ipp.Data.gender.Male.ToString())
                {
                    employeeToBeUpdate1.Gender = Intuit.Ipp.Data.gender.Male;
                }
                else if (employeeToBeUpdate.Gender == Intuit.Ipp.Data.gender.Female.ToString())
                {
                    employeeToBeUpdate1.Gender = Intuit.Ipp.Data.gender.Female;
                }
                if (employeeToBeUpdate.BirthDate != null)
                {
                    try { employeeToBeUpdate1.BirthDate = Convert.ToDateTime(employeeToBeUpdate.BirthDate); } catch { }
                }
                if (employeeToBeUpdate.HiredDate != null)
                {
                    try { employeeToBeUpdate1.HiredDate = Convert.ToDateTime(employeeToBeUpdate.HiredDate); } catch { }
                }
                if (employeeToBeUpdate.ReleasedDate != null)
                {
                    try { employeeToBeUpdate1.ReleasedDate = Convert.ToDateTime(employeeToBeUpdate.ReleasedDate); } catch { }
                }
                if (employeeToBeUpdate.Organization != null)
                {
                    employeeToBeUpdate1.Organization = Convert.ToBoolean(employeeToBeUpdate.Organization);
                }
                if (employeeToBeUpdate.Active != null)
                {
                    employeeToBeUpdate1.Active = Convert.ToBoolean(employeeToBeUpdate.Active);
                }
                if (employeeToBeUpdate.BillableTime != null)
                {
                    employeeToBeUpdate1.BillableTime = Convert.ToBoolean(employeeToBeUpdate.BillableTime);
                }
                Intuit.Ipp.Data.TelephoneNumber phone = null;
                phone = new Intuit.Ipp.Data.TelephoneNumber();
                // As in CreateQBOEmployee, only the last entry of each contact list is sent.
                if (employeeToBeUpdate.PrimaryPhone.Count > 0)
                {
                    foreach (TelephoneNumber nwPorps in employeeToBeUpdate.PrimaryPhone)
                    {
                        phone.FreeFormNumber = nwPorps.PrimaryPhone;
                    }
                    employeeToBeUpdate1.PrimaryPhone = phone;
                }


                Intuit.Ipp.Data.TelephoneNumber phone1 = null;

                phone1 = new Intuit.Ipp.Data.TelephoneNumber();
                if (employeeToBeUpdate.Mobile.Count > 0)
                {
                    foreach (TelephoneNumber nwPorps in employeeToBeUpdate.Mobile)
                    {
                        phone1.FreeFormNumber = nwPorps.Mobile;
                    }
                    employeeToBeUpdate1.Mobile = phone1;
                }

                Intuit.Ipp.Data.EmailAddress email = null;
                email = new Intuit.Ipp.Data.EmailAddress();
                if (employeeToBeUpdate.PrimaryEmailAddr.Count > 0)
                {
                    foreach (EmailAddressEmployee nwPorps in employeeToBeUpdate.PrimaryEmailAddr)
                    {
                        email.Address = nwPorps.EmailAddress;
                    }
                    employeeToBeUpdate1.PrimaryEmailAddr = email;
                }

                if (employeeToBeUpdate.BillRate != null)
                {
                    employeeToBeUpdate1.BillRate = Convert.ToDecimal(employeeToBeUpdate.BillRate);
                }

                Intuit.Ipp.Data.PhysicalAddress address = null;
                address = new Intuit.Ipp.Data.PhysicalAddress();
                if (employeeToBeUpdate.PrimaryAddr.Count > 0)
                {
                    foreach (BillAddr nwPorps in employeeToBeUpdate.PrimaryAddr)
                    {
                        address.Line1 = nwPorps.BillLine1;
                        address.Line2 = nwPorps.BillLine2;
                        address.Line3 = nwPorps.BillLine3;
                        address.City = nwPorps.BillCity;
                        address.Country = nwPorps.BillCountry;
                        address.CountrySubDivisionCode = nwPorps.BillCountrySubDivisionCode;
                        address.PostalCode = nwPorps.BillPostalCode;
                        address.Note = nwPorps.BillNote;
                        address.Line4 = nwPorps.BillLine4;
                        address.Line5 = nwPorps.BillLine5;
                        address.Lat = nwPorps.BillAddrLat;
                        address.Long = nwPorps.BillAddrLong;
                    }
                    employeeToBeUpdate1.PrimaryAddr = address;
                }
                emplyeeAdded = new Intuit.Ipp.Data.Employee();
                // Update returns the saved record with its new SyncToken, which the finally block
                // stores for the next update of this employee.
                emplyeeAdded = service.Update(employeeToBeUpdate1);
            }
            catch (Intuit.Ipp.Exception.IdsException idsexception)
            {
                // The 401 handling and the choice of error detail match CreateQBOEmployee.
                if (idsexception.Message == "Unauthorized-401")
                    TransactionImporter.TransactionImporter.isOnlineConnected = false;
                CommonUtilities.GetInstance().getError = string.Empty;
                Intuit.Ipp.Exception.IdsException innerIds = idsexception.InnerException as Intuit.Ipp.Exception.IdsException;
                CommonUtilities.GetInstance().getError = innerIds != null ? innerIds.InnerExceptions[0].Detail.ToString() : idsexception.Message;
            }
            // error handling for WebException
            catch (WebException webexp)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Stores the new id and version only when no error is set and the result's domain
                // is "QBO".
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (emplyeeAdded != null && emplyeeAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = emplyeeAdded.Id;
                        CommonUtilities.GetInstance().SyncToken = emplyeeAdded.SyncToken;
                    }
                }
            }
            // As in CreateQBOEmployee, true also requires getError to have been empty on entry.
            if (CommonUtilities.GetInstance().getError != String.Empty)
            {
              
                return false;
            }
            else
            {

              
                return true;
            }

        }

        #endregion
    }
}
