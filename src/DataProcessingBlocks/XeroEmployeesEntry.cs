/*
 * Holds one employee row for import, serializable to XML, and sends it to Xero Payroll for the
 * country that CommonUtilities reports: AU, NZ or UK. CheckAndGetEmployeeExistsInXeroAsync looks
 * the employee up by name and stores the result in the shared TransactionImporter.refnoflag and
 * CommonUtilities.existTxnId. The export methods read those values together with rdbuttonoverwrite
 * to choose between create and update, so the lookup has to run first. Each export maps the
 * properties onto the country's SDK employee model and resolves names such as payroll calendars
 * and earnings rates to IDs with extra API calls. It then stores the status message and employee
 * ID in CommonUtilities.xeroMessage and xeroTxnId.
 */
using Newtonsoft.Json;
using QuickBookEntities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Model.PayrollAu;
namespace DataProcessingBlocks
{
	/// <summary>
	/// Serialized with root element XeroEmployeesEntry and no namespace. The collection-valued
	/// properties are written under element names that end in REM.
	/// </summary>
	[XmlRoot("XeroEmployeesEntry", Namespace = "", IsNullable = false)]
	public class XeroEmployeesEntry
	{
		#region member variables
		#region Normal
		private string m_Title;
		private string m_FirstName;
		private string m_MiddleNames;
		private string m_LastName;
		private string m_Status;
		private string m_Email;
		DateTime? m_DateOfBirth;

		private string m_JobTitle;
		private string m_Gender;
		/// <summary>
		/// Starts empty rather than null, so the export loops can enumerate it without a null
		/// check.
		/// </summary>
		Collection<Addresses> m_Addresses = new Collection<Addresses>();
		private string m_Phone;
		private string m_Mobile;

		DateTime? m_StartDate;
		private string m_PayrollCalendar;
		/// <summary>
		/// Not nullable, so an unset value is DateTime.MinValue. The NZ and UK exports read it, and
		/// the AU export does not.
		/// </summary>
		private DateTime m_EndDate;
		private string m_Classification;
		private string m_TwitterUserName;

		private bool? m_IsAuthorisedToApproveLeave;
		private bool? m_IsAuthorisedToApproveTimesheets;
		private string m_EmployeeGroupName;

		/// <summary>
		/// Read only by the AU export. The first account may become the remainder account there.
		/// </summary>
		Collection<XeroBankAccounts> m_BankAccounts = new Collection<XeroBankAccounts>();
		Collection<XeroOpeningBalances> m_OpeningBalances = new Collection<XeroOpeningBalances>();

		/// <summary>
		/// Created up front. Its EarningsLines and SuperLines lists drive the AU pay template loop.
		/// </summary>
		XeroPayTemplate m_xeroPayTemplate = new XeroPayTemplate();
		/// <summary>
		/// Sent only by the UK export, as NationalInsuranceNumber.
		/// </summary>
		private string m_InsuranceNumber;

		#endregion
		#endregion

		public XeroEmployeesEntry() { }

		#region Properties



		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}
		public string FirstName
		{
			get { return m_FirstName; }
			set { m_FirstName = value; }
		}
		public string MiddleNames
		{
			get { return m_MiddleNames; }
			set { m_MiddleNames = value; }
		}
		public string LastName
		{
			get { return m_LastName; }
			set { m_LastName = value; }
		}
		public string Status
		{
			get { return m_Status; }
			set { m_Status = value; }
		}
		public string Email
		{
			get { return m_Email; }
			set { m_Email = value; }
		}
		public DateTime? DateOfBirth
		{
			get { return m_DateOfBirth; }
			set { m_DateOfBirth = value; }
		}
		public string JobTitle
		{
			get { return m_JobTitle; }
			set { m_JobTitle = value; }
		}
		public string Gender
		{
			get { return m_Gender; }
			set { m_Gender = value; }
		}

		[XmlArray("AddressesREM")]
		public Collection<Addresses> Addresses
		{
			get { return m_Addresses; }
			set { m_Addresses = value; }
		}

		public string Phone
		{
			get { return m_Phone; }
			set { m_Phone = value; }
		}
		public string Mobile
		{
			get { return m_Mobile; }
			set { m_Mobile = value; }
		}
		public DateTime? StartDate
		{
			get { return m_StartDate; }
			set { m_StartDate = value; }
		}
		public DateTime EndDate
		{
			get { return m_EndDate; }
			set { m_EndDate = value; }
		}

		public string Classification
		{
			get { return m_Classification; }
			set { m_Classification = value; }
		}
		public string PayrollCalendar
		{
			get { return m_PayrollCalendar; }
			set { m_PayrollCalendar = value; }
		}
		public string TwitterUserName
		{
			get { return m_TwitterUserName; }
			set { m_TwitterUserName = value; }
		}

		public bool? IsAuthorisedToApproveLeave
		{
			get { return m_IsAuthorisedToApproveLeave; }
			set { m_IsAuthorisedToApproveLeave = value; }
		}
		public bool? IsAuthorisedToApproveTimesheets
		{
			get { return m_IsAuthorisedToApproveTimesheets; }
			set { m_IsAuthorisedToApproveTimesheets = value; }
		}
		public string EmployeeGroupName
		{
			get { return m_EmployeeGroupName; }
			set { m_EmployeeGroupName = value; }
		}

		[XmlArray("BankAccountsREM")]
		public Collection<XeroBankAccounts> BankAccounts
		{
			get { return m_BankAccounts; }
			set { m_BankAccounts = value; }
		}

		[XmlArray("OpeningBalancesREM")]
		public Collection<XeroOpeningBalances> OpeningBalances
		{
			get { return m_OpeningBalances; }
			set { m_OpeningBalances = value; }
		}

		[XmlArray("XeroPayTemplateREM")]
		public XeroPayTemplate XeroPayTemplate
		{
			get { return m_xeroPayTemplate; }
			set { m_xeroPayTemplate = value; }
		}

		public string InsuranceNumber
		{
			get { return m_InsuranceNumber; }
			set { m_InsuranceNumber = value; }
		}




		#endregion
		/// <summary>
		/// Looks up an employee by first and last name in the payroll API for the current country
		/// version. The first match's ID goes into existTxnId and refnoflag is set; with no match,
		/// existTxnId is Guid.Empty and refnoflag is false. If an exception occurs it is logged,
		/// existTxnId is Guid.Empty and refnoflag is false.
		/// </summary>
		public async Task<bool> CheckAndGetEmployeeExistsInXeroAsync(string firstName, string lastName)
		{
			try
			{
				// Connection details, including the access token and tenant ID, are reloaded on
				// every call.
				var xeroConnectionDetails = await new XeroConnection.XeroConnectionInfo().GetXeroConnectionDetailsFromXml();
				// Names are placed inside double quotes in a Xero where-expression. For example,
				// "Jane" and "Doe" give FirstName == "Jane" and LastName == "Doe". Only the AU
				// branch uses this filter.
				var filter = $"FirstName == \"{firstName}\" and LastName == \"{lastName}\"";
				Employees getEmployee = new Employees();
				var getEmployeesAPIcall = new PayrollAuApi();
				var getEmployeesNZAPIcall = new Xero.NetStandard.OAuth2.Api.PayrollNzApi();
				var getEmployeesUKAPIcall = new Xero.NetStandard.OAuth2.Api.PayrollUkApi();
				// The three country checks are separate ifs. For any other CountryVersion,
				// refnoflag and existTxnId keep their values from an earlier call, and that
				// earlier flag is returned.
				if (CommonUtilities.GetInstance().CountryVersion == "AU")
				{
					var GetEmployee = getEmployeesAPIcall.GetEmployeesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, null, filter,null);
					// Wait blocks until the request finishes. A failed request surfaces here as an
					// exception and is handled by the catch below.
					GetEmployee.Wait();
					getEmployee = GetEmployee.Result;
					// The server applies the filter, and the first returned employee is used. A
					// null employee list counts as no match.
					if (getEmployee._Employees?.Count>0)
					{
						TransactionImporter.TransactionImporter.refnoflag = true;
						// EmployeeID is a nullable Guid, and a missing ID is stored as Guid.Empty.
						CommonUtilities.GetInstance().existTxnId = getEmployee._Employees[0].EmployeeID != null ? getEmployee._Employees[0].EmployeeID.GetValueOrDefault() : Guid.Empty;
						
					}
					else
					{
						CommonUtilities.GetInstance().existTxnId = Guid.Empty; 
						TransactionImporter.TransactionImporter.refnoflag = false;
					}
				}

				if (CommonUtilities.GetInstance().CountryVersion == "UK")
				{
					// The UK API takes the first and last names as query arguments. The result is
					// then matched again on the client below.
					var getEmployeesUK = getEmployeesUKAPIcall.GetEmployeesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, firstName, lastName, null);
					getEmployeesUK.Wait();
					var ukEmployees = getEmployeesUK.Result;

					// Matching is ordinal and ignores case, so "jane" matches "Jane". The first
					// match is used.
					var getEmployeeUK = ukEmployees?._Employees.FirstOrDefault(x => x.FirstName.Equals(firstName, StringComparison.OrdinalIgnoreCase) && x.LastName.Equals(lastName, StringComparison.OrdinalIgnoreCase));
					if (getEmployeeUK != null)
					{
						TransactionImporter.TransactionImporter.refnoflag = true;
						CommonUtilities.GetInstance().existTxnId = getEmployeeUK.EmployeeID != null ? getEmployeeUK.EmployeeID.GetValueOrDefault() : Guid.Empty;

					}
					else
					{
						CommonUtilities.GetInstance().existTxnId = Guid.Empty; ;
						TransactionImporter.TransactionImporter.refnoflag = false;
					}

				}

				if (CommonUtilities.GetInstance().CountryVersion == "NZ")
				{
					// NZ follows the same pattern as UK: names are passed as query arguments and
					// then re-matched ignoring case.
					var getEmployeesNZ = getEmployeesNZAPIcall.GetEmployeesAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, firstName, lastName, null);
					getEmployeesNZ.Wait();
					var nzEmployees = getEmployeesNZ.Result;

					var getEmployeeNZ = nzEmployees?._Employees.FirstOrDefault(x => x.FirstName.Equals(firstName, StringComparison.OrdinalIgnoreCase) && x.LastName.Equals(lastName, StringComparison.OrdinalIgnoreCase));
					if (getEmployeeNZ != null)
					{
						TransactionImporter.TransactionImporter.refnoflag = true;
						CommonUtilities.GetInstance().existTxnId = getEmployeeNZ.EmployeeID != null ? getEmployeeNZ.EmployeeID.GetValueOrDefault() : Guid.Empty;

					}
					else
					{
						CommonUtilities.GetInstance().existTxnId = Guid.Empty;
						TransactionImporter.TransactionImporter.refnoflag = false;
					}

				}
			}
			catch (Exception ex)
			{
				// Only the exception message is logged. Resetting both shared values makes a
				// failed lookup behave like "not found".
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.GetInstance().existTxnId = Guid.Empty;
				TransactionImporter.TransactionImporter.refnoflag = false;
			}
			// The shared flag is returned, not a local value, so callers and the export methods
			// see the same answer.
			return TransactionImporter.TransactionImporter.refnoflag;
		}


		/// <summary>
		/// Sends the entry with the export method for the current CountryVersion. It returns false
		/// when the version is not AU, NZ or UK.
		/// </summary>
		public async Task<bool> ExportToXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
		{
			bool xeroOut = false;
			if (CommonUtilities.GetInstance().CountryVersion == "AU")
			{
				xeroOut = await ExportToAUXeroAsync(statusMessage, requestText, rowcount, txnid);
			}
			if (CommonUtilities.GetInstance().CountryVersion == "NZ")
			{
				xeroOut = await ExportToNZXeroAsync(statusMessage, requestText, rowcount, txnid);

			}
			if (CommonUtilities.GetInstance().CountryVersion == "UK")
			{
				xeroOut = await ExportToUKXeroAsync(statusMessage, requestText, rowcount, txnid);

			}

			return xeroOut;
		}

		/// <summary>
		/// Builds a PayrollAu employee from this entry. When overwriting an employee that was
		/// found, it first copies that employee's bank accounts and pay template lines from Xero.
		/// The entry's own accounts and lines are then appended, and the employee is created or
		/// updated.
		/// </summary>
		public async Task<bool> ExportToAUXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
		{
			bool status = false;

			try
			{
				var xeroConnectionDetails = await new XeroConnection.XeroConnectionInfo().GetXeroConnectionDetailsFromXml();


				var apiInstance = new PayrollAuApi();
				var responses = new Employees();

				var xeroEmployee = new Xero.NetStandard.OAuth2.Model.PayrollAu.Employee();


				// These checks skip only empty strings. A null value passes the check and is
				// assigned as null.
				if (Title != string.Empty)
					xeroEmployee.Title = Title;
				if (FirstName != string.Empty)
					xeroEmployee.FirstName = FirstName;
				if (MiddleNames != string.Empty)
					xeroEmployee.MiddleNames = MiddleNames;
				if (LastName != string.Empty)
					xeroEmployee.LastName = LastName;

				// The trimmed Status is written back to the property. It must equal an
				// EmployeeStatus member name exactly, because IsDefined with a string is
				// case-sensitive; otherwise Status is left unset.
				if (Status != string.Empty && Status != null)
				{
					Status = Status.Trim();
					if (Enum.IsDefined(typeof(EmployeeStatus), Status))
					{
						Enum.TryParse(Status, out EmployeeStatus enumStatus);
						xeroEmployee.Status = enumStatus;
					}
				}
				if (Email != null) { xeroEmployee.Email = Email; }

				xeroEmployee.DateOfBirth = DateOfBirth;
				if (JobTitle != null) { xeroEmployee.JobTitle = JobTitle; }

				// The full words are mapped ignoring case, so "female" becomes "F". Any other
				// value must already equal a GenderEnum name. The Gender property itself is
				// overwritten with the mapped value.
				if (Gender != string.Empty && Gender != null)
				{
					Gender = Gender.Trim();
					if (Gender.Equals("Female", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "F";
					}
					if (Gender.Equals("Male", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "M";
					}
					if (Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollAu.Employee.GenderEnum), Gender))
					{
						Enum.TryParse(Gender, out Xero.NetStandard.OAuth2.Model.PayrollAu.Employee.GenderEnum enumGender);
						xeroEmployee.Gender = enumGender;
					}
				}

				// One HomeAddress is filled from every address item in turn. With several items,
				// the last one's lines, city, postcode and country win.
				xeroEmployee.HomeAddress = new Xero.NetStandard.OAuth2.Model.PayrollAu.HomeAddress();

				foreach (Addresses item in Addresses)
				{

					// Full state names are turned into abbreviations, so "new south wales" becomes
					// "NSW". The abbreviation is written back to the item, and Region is set only
					// when the result names a State member. Otherwise the previous value stays.
					if (item.Region != string.Empty && item.Region != null)
					{
						item.Region = item.Region.Trim();
						if (item.Region.Equals("Australian Capital Territory", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "ACT";
						}
						if (item.Region.Equals("New South Wales", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "NSW";
						}
						if (item.Region.Equals("Northern Territory", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "NT";
						}
						if (item.Region.Equals("Queensland", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "QLD";
						}
						if (item.Region.Equals("South Australia", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "SA";
						}
						if (item.Region.Equals("Tasmania", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "TAS";
						}
						if (item.Region.Equals("Victoria", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "VIC";
						}
						if (item.Region.Equals("Western Australia", StringComparison.OrdinalIgnoreCase))
						{
							item.Region = "WA";
						}
						if (Enum.IsDefined(typeof(State), item.Region))
						{
							Enum.TryParse(item.Region, out State enumState);
							xeroEmployee.HomeAddress.Region = enumState;
						}

					}

					xeroEmployee.HomeAddress.AddressLine1 = item.Addr1;
					xeroEmployee.HomeAddress.AddressLine2 = item.Addr2;
					xeroEmployee.HomeAddress.City = item.City;
					xeroEmployee.HomeAddress.PostalCode = item.PostalCode;

					// Country is passed through as given, with no mapping.
					xeroEmployee.HomeAddress.Country = item.Country;

				}
				xeroEmployee.StartDate = StartDate;

				// The calendar is looked up by name with a where filter, and the first returned
				// calendar's ID is used. When the list comes back empty, no calendar ID is sent.
				if (PayrollCalendar != string.Empty)
				{
					var getpayrollCalendars = new PayrollCalendars();
					string filter = $"Name == \"{PayrollCalendar}\"";

					var payrollCalendar = apiInstance.GetPayrollCalendarsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, null, filter);
					payrollCalendar.Wait();
					getpayrollCalendars = payrollCalendar.Result;
					if (getpayrollCalendars._PayrollCalendars?.Count != 0)
					{
						xeroEmployee.PayrollCalendarID = getpayrollCalendars._PayrollCalendars[0].PayrollCalendarID != null ? getpayrollCalendars._PayrollCalendars[0].PayrollCalendarID.GetValueOrDefault() : Guid.Empty;

					}
					else
					{
						xeroEmployee.PayrollCalendarID = null;

					}
				}


				if (Phone != null)
				{
					xeroEmployee.Phone = Phone;
				}
				// As with the name fields, only empty strings are skipped here. Nulls are
				// assigned.
				if ((Mobile != string.Empty)) { xeroEmployee.Mobile = Mobile; }
				if ((Classification != string.Empty)) { xeroEmployee.Classification = Classification; }
				if ((TwitterUserName != string.Empty)) { xeroEmployee.TwitterUserName = TwitterUserName; }

				// Nullable flags are copied as they are, so a null leaves the setting unspecified
				// in the request.
				xeroEmployee.IsAuthorisedToApproveLeave = IsAuthorisedToApproveLeave;
				xeroEmployee.IsAuthorisedToApproveTimesheets = IsAuthorisedToApproveTimesheets;

				if ((EmployeeGroupName != string.Empty)) { xeroEmployee.EmployeeGroupName = EmployeeGroupName; }

				// The list is filled in order: existing accounts from Xero come first, then this
				// entry's accounts.
				xeroEmployee.BankAccounts = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.BankAccount>();

				// Existing earnings and super lines are added here first, followed by the lines
				// built from XeroPayTemplate.
				var payTemplate = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayTemplate
				{
					EarningsLines = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine>(),
					SuperLines = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.SuperLine>()
				};

				// Runs only in overwrite mode when the earlier lookup found the employee. The
				// current record is fetched by existTxnId so that its accounts and pay lines are
				// sent again next to the new ones.
				if (TransactionImporter.TransactionImporter.rdbuttonoverwrite && TransactionImporter.TransactionImporter.refnoflag)
				{

					var GetEmployee = apiInstance.GetEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId);
					GetEmployee.Wait();
					var currentEmp = GetEmployee.Result;
					if (currentEmp != null)
					{
						currentEmp._Employees.ForEach(item =>
						{
							item.BankAccounts.ForEach(x =>
							{
								Xero.NetStandard.OAuth2.Model.PayrollAu.BankAccount xeroBankAccount = new Xero.NetStandard.OAuth2.Model.PayrollAu.BankAccount();
								xeroBankAccount.StatementText = x.StatementText;
								xeroBankAccount.AccountName = x.AccountName;
								xeroBankAccount.BSB = x.BSB;
								xeroBankAccount.AccountNumber = x.AccountNumber;

								// The first existing account becomes the remainder account with no
								// amount. Every later account gets a fixed amount, and a missing
								// amount becomes 0.
								if (item.BankAccounts.IndexOf(x) == 0)
								{
									xeroBankAccount.Remainder = true;
									xeroBankAccount.Amount = null;
								}
								else
								{
									xeroBankAccount.Remainder = false;
									if (x.Amount == null)
										xeroBankAccount.Amount = new decimal();
									else
										xeroBankAccount.Amount = x.Amount;
								}
								// Skips accounts whose fields are all empty. The remainder account
								// has a null Amount, which does not equal default(decimal), so it
								// always passes this check.
								if (!(xeroBankAccount.AccountName == null && xeroBankAccount.AccountNumber == null && xeroBankAccount.Amount == default(decimal) && xeroBankAccount.BSB == null && xeroBankAccount.StatementText == null))
								{
									xeroEmployee.BankAccounts.Add(xeroBankAccount);
								}
							});

							item.PayTemplate.EarningsLines.ForEach(x =>
							{
								var payEarningLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine();
								payEarningLine.Amount = x.Amount;
								payEarningLine.AnnualSalary = x.AnnualSalary;
								payEarningLine.CalculationType = x.CalculationType;
								payEarningLine.EarningsRateID = x.EarningsRateID;
								payEarningLine.FixedAmount = x.FixedAmount;
								payEarningLine.NormalNumberOfUnits = x.NormalNumberOfUnits;
								payEarningLine.NumberOfUnits = x.NumberOfUnits;
								payEarningLine.NumberOfUnitsPerWeek = x.NumberOfUnitsPerWeek;
								payEarningLine.RatePerUnit = x.RatePerUnit;
								payTemplate.EarningsLines.Add(payEarningLine);
							});

							item.PayTemplate.SuperLines.ForEach(x =>
							{
								var paySuperLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.SuperLine();
								// A line with a super membership ID copies only that ID. Otherwise
								// the amount, types, account codes, minimum earnings and
								// percentage are copied.
								if (x.SuperMembershipID.HasValue)
								{
									paySuperLine.SuperMembershipID = x.SuperMembershipID;
								}
								else
								{
									paySuperLine.Amount = x.Amount;
									paySuperLine.CalculationType = x.CalculationType;
									paySuperLine.ContributionType = x.ContributionType;
									paySuperLine.ExpenseAccountCode = x.ExpenseAccountCode;
									paySuperLine.LiabilityAccountCode = x.LiabilityAccountCode;
									paySuperLine.MinimumMonthlyEarnings = x.MinimumMonthlyEarnings;
									paySuperLine.Percentage = x.Percentage;
								}
								payTemplate.SuperLines.Add(paySuperLine);
							});
						});


					}
				}

				// Only the entry's first account can become the remainder account, and only if no
				// existing accounts were added above. When accounts were carried over, every new
				// account is sent with a fixed amount.
				foreach (XeroBankAccounts item in this.BankAccounts)
				{
					Xero.NetStandard.OAuth2.Model.PayrollAu.BankAccount xeroBankAccount = new Xero.NetStandard.OAuth2.Model.PayrollAu.BankAccount();
					xeroBankAccount.StatementText = item.StatementText;
					xeroBankAccount.AccountName = item.AccountName;
					xeroBankAccount.BSB = item.BSB;
					xeroBankAccount.AccountNumber = item.AccountNumber;
					if (BankAccounts.IndexOf(item) == 0 && xeroEmployee.BankAccounts.Count == 0)
					{
						xeroBankAccount.Remainder = true;
						xeroBankAccount.Amount = null;
					}
					else
					{
						xeroBankAccount.Remainder = false;
						xeroBankAccount.Amount = (item.Amount);
					}
					if (!(xeroBankAccount.AccountName == null && xeroBankAccount.AccountNumber == null && xeroBankAccount.Amount == default(decimal) && xeroBankAccount.BSB == null && xeroBankAccount.StatementText == null))
					{
						xeroEmployee.BankAccounts.Add(xeroBankAccount);
					}
				}


				// The loop runs as many times as the longer list. For example, 3 earnings lines
				// and 1 super line give 3 passes, and the super line is built only on pass 0. If
				// both counts are null, Convert.ToInt32 turns the null into zero passes.
				var countOfRepetition = XeroPayTemplate.EarningsLines?.Count >= XeroPayTemplate.SuperLines?.Count ? XeroPayTemplate.EarningsLines?.Count : XeroPayTemplate.SuperLines?.Count;

				for (int i = 0; i < Convert.ToInt32(countOfRepetition); i++)
				{

					if (i < XeroPayTemplate.EarningsLines.Count)
					{
						var payEarningLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.EarningsLine()
						{
							Amount = XeroPayTemplate.EarningsLines[i].Amount,
							AnnualSalary = XeroPayTemplate.EarningsLines[i].AnnualSalary,
							FixedAmount = XeroPayTemplate.EarningsLines[i].FixedAmount,
							NormalNumberOfUnits = XeroPayTemplate.EarningsLines[i].NormalNumberOfUnits,
							NumberOfUnits = XeroPayTemplate.EarningsLines[i].NumberOfUnits,
							NumberOfUnitsPerWeek = XeroPayTemplate.EarningsLines[i].NumberOfUnitsPerWeek,
							RatePerUnit = XeroPayTemplate.EarningsLines[i].RatePerUnit
						};

						// The trimmed calculation type must match an EarningsRateCalculationType
						// name exactly. Otherwise CalculationType keeps its default.
						if (Enum.IsDefined(typeof(EarningsRateCalculationType), XeroPayTemplate.EarningsLines[i].CalculationType.Trim()))
						{
							Enum.TryParse(XeroPayTemplate.EarningsLines[i].CalculationType.Trim(), out EarningsRateCalculationType enumEarningsrateCalType);
							payEarningLine.CalculationType = enumEarningsrateCalType;
						}

						var getPayItems = new PayItems();
						// Each earnings line costs one extra API call, which looks up its rate by
						// name.
						string filter = $"Name == \"{XeroPayTemplate.EarningsLines[i].EarningsRate.Trim()}\"";

						var payItem = apiInstance.GetPayItemsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, null, filter);
						payItem.Wait();
						getPayItems = payItem.Result;
						if (getPayItems._PayItems?.EarningsRates.Count != 0)
						{
							// The returned rates are matched again by name, ordinally and ignoring
							// case. If none matches, EarningsRateID stays unset.
							var earningsRate = getPayItems?._PayItems?.EarningsRates.FirstOrDefault(x => x.Name.Equals(XeroPayTemplate.EarningsLines[i].EarningsRate.Trim(), StringComparison.OrdinalIgnoreCase));
							if (earningsRate != null)
							{
								payEarningLine.EarningsRateID = earningsRate.EarningsRateID;
							}
						}
						else
						{
							payEarningLine.EarningsRateID = null;
						}

						payTemplate.EarningsLines.Add(payEarningLine);

					}

					if (i < XeroPayTemplate.SuperLines.Count)
					{
						var paySuperLine = new Xero.NetStandard.OAuth2.Model.PayrollAu.SuperLine()
						{
							Amount = XeroPayTemplate.SuperLines[i].Amount,
							MinimumMonthlyEarnings = XeroPayTemplate.SuperLines[i].MinimumMonthlyEarnings,
							ExpenseAccountCode = XeroPayTemplate.SuperLines[i].ExpenseAccountCode,
							LiabilityAccountCode = XeroPayTemplate.SuperLines[i].LiabilityAccountCode,
							Percentage = XeroPayTemplate.SuperLines[i].Percentage

						};

						// The contribution and calculation types are mapped from their trimmed
						// names in the same way. Unknown names leave the defaults.
						if (Enum.IsDefined(typeof(SuperannuationContributionType), XeroPayTemplate.SuperLines[i].ContributionType.Trim()))
						{
							Enum.TryParse(XeroPayTemplate.SuperLines[i].ContributionType.Trim(), out SuperannuationContributionType enumSuperCont);
							paySuperLine.ContributionType = enumSuperCont;
						}
						if (Enum.IsDefined(typeof(SuperannuationCalculationType), XeroPayTemplate.SuperLines[i].CalculationType.Trim()))
						{
							Enum.TryParse(XeroPayTemplate.SuperLines[i].CalculationType.Trim(), out SuperannuationCalculationType enumSuperCalType);
							paySuperLine.CalculationType = enumSuperCalType;
						}
						// For a STATUTORY line, any percentage and amount from the input are
						// dropped before sending.
						if (paySuperLine.CalculationType == SuperannuationCalculationType.STATUTORY)
						{
							paySuperLine.Percentage = null;
							paySuperLine.Amount = null;

						}

						payTemplate.SuperLines.Add(paySuperLine);
					}
				}

				// The empty template is replaced at once by the one built above.
				xeroEmployee.PayTemplate = new Xero.NetStandard.OAuth2.Model.PayrollAu.PayTemplate();
				xeroEmployee.PayTemplate = payTemplate;

				// The AU create and update calls take a list, even for one employee.
				var EmpList = new List<Xero.NetStandard.OAuth2.Model.PayrollAu.Employee>() { xeroEmployee };

				try
				{
					// Records in shared state the kind of record being sent.
					CommonUtilities.GetInstance().Type = nameof(Employees);
					// When not overwriting, status becomes true only if the response contains
					// employees.
					if (!TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						var CreatedEmployee = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, EmpList);
						CreatedEmployee.Wait();
						responses = CreatedEmployee.Result;


						if (responses._Employees != null)
						{
							// txnid is a by-value parameter. The new ID reaches other code only
							// through xeroTxnId, set below.
							txnid = responses._Employees[0].EmployeeID.ToString();
							status = true;
						}
					}
					else if (TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						// Update uses the ID stored by the earlier lookup; without a match, a new
						// employee is created. In overwrite mode, status is true as soon as either
						// call returns.
						if (TransactionImporter.TransactionImporter.refnoflag)
						{
							var UpdateEmployee = apiInstance.UpdateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId, EmpList);
							UpdateEmployee.Wait();
							responses = UpdateEmployee.Result;
							status = true;

						}
						else
						{
							var CreatedEmployee = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, EmpList);
							CreatedEmployee.Wait();
							responses = CreatedEmployee.Result;
							status = true;
						}
						if (responses._Employees != null)
						{
							txnid = responses._Employees[0].EmployeeID.ToString();
						}
					}
				}
				catch (Exception ex)
				{
					// Logs the message, then the inner exception (or the exception itself), then
					// the stack trace. statusMessage is not changed, and status stays as it was
					// before the failure.
					CommonUtilities.WriteErrorLog(ex.Message);
					CommonUtilities.WriteErrorLog((ex.InnerException ?? ex).ToString());
					CommonUtilities.WriteErrorLog(ex.StackTrace);
				}
				// These are written after both success and a logged send failure. The caller reads
				// the result from here.
				CommonUtilities.GetInstance().xeroMessage = statusMessage;
				CommonUtilities.GetInstance().xeroTxnId = txnid;

			}
			catch (Exception ex)
			{
				// Failures before the send are shown in a message box, such as loading connection
				// details, lookups or mapping. In that case xeroMessage and xeroTxnId are not
				// updated, and false is returned.
				MessageBox.Show(ex.Message);
			}
			return status;
		}

		/// <summary>
		/// Maps a smaller set of fields than AU: there are no middle names, job title, bank
		/// accounts or pay template. The record is created or updated through the NZ payroll API.
		/// </summary>
		public async Task<bool> ExportToNZXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
		{
			bool status = false;
			try
			{
				var xeroConnectionDetails = await new XeroConnection.XeroConnectionInfo().GetXeroConnectionDetailsFromXml();



				var apiInstance = new Xero.NetStandard.OAuth2.Api.PayrollNzApi();
				var responses = new Xero.NetStandard.OAuth2.Model.PayrollNz.EmployeeObject();

				Xero.NetStandard.OAuth2.Model.PayrollNz.Employee xeroEmployee = new Xero.NetStandard.OAuth2.Model.PayrollNz.Employee();

				if (Title != string.Empty)
					xeroEmployee.Title = Title;
				if (FirstName != string.Empty)
					xeroEmployee.FirstName = FirstName;
				if (LastName != string.Empty)
					xeroEmployee.LastName = LastName;

				if (Email != null) { xeroEmployee.Email = Email; }

				xeroEmployee.DateOfBirth = DateOfBirth;

				if (Gender != string.Empty && Gender != null)
				{
					Gender = Gender.Trim();
					if (Gender.Equals("Female", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "F";
					}
					if (Gender.Equals("Male", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "M";
					}
					if (Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollNz.Employee.GenderEnum), Gender))
					{
						Enum.TryParse(Gender, out Xero.NetStandard.OAuth2.Model.PayrollNz.Employee.GenderEnum enumGender);
						xeroEmployee.Gender = enumGender;
					}
				}

				// As in AU, each address item overwrites the same fields, so the last item wins.
				xeroEmployee.Address = new Xero.NetStandard.OAuth2.Model.PayrollNz.Address();
				foreach (Addresses item in Addresses)
				{
					xeroEmployee.Address.AddressLine1 = item.Addr1;
					xeroEmployee.Address.AddressLine2 = item.Addr2;
					xeroEmployee.Address.City = item.City;
					// The NZ model has no region field, so Region is sent unchanged as Suburb,
					// without the AU abbreviation mapping.
					xeroEmployee.Address.Suburb = item.Region;
					xeroEmployee.Address.PostCode = item.PostalCode;
					xeroEmployee.Address.CountryName = item.Country;

				}
				if (Phone != null)
				{
					xeroEmployee.PhoneNumber = Phone;
				}
				xeroEmployee.StartDate = StartDate;
				// Every pay run calendar is fetched without a filter. The match below is an exact,
				// case-sensitive name comparison, and no match leaves PayrollCalendarID null.
				if (PayrollCalendar != string.Empty)
				{
					var getpayrollCalendars = new Xero.NetStandard.OAuth2.Model.PayrollNz.PayRunCalendars();


					var getCalendar = apiInstance.GetPayRunCalendarsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
					getCalendar.Wait();
					getpayrollCalendars = getCalendar.Result;

					if (getpayrollCalendars._PayRunCalendars?.Count != 0)
					{
						xeroEmployee.PayrollCalendarID = getpayrollCalendars._PayRunCalendars.FirstOrDefault(x => x.Name == PayrollCalendar)?.PayrollCalendarID;

					}
					else
					{
						xeroEmployee.PayrollCalendarID = null;

					}
				}
				// EndDate is not nullable, so an unset DateTime.MinValue is sent as no end date.
				xeroEmployee.EndDate = EndDate == DateTime.MinValue ? (DateTime?)null : EndDate;

				try
				{
					CommonUtilities.GetInstance().Type = nameof(Employees);
					if (!TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						// The NZ API takes a single employee and returns an object holding one
						// Employee.
						var CreateEmployeeRec = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, xeroEmployee);
						CreateEmployeeRec.Wait();
						responses = CreateEmployeeRec.Result;
						if (responses.Employee != null)
						{
							txnid = responses.Employee.EmployeeID.ToString();
							status = true;
						}
					}
					else if (TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						if (TransactionImporter.TransactionImporter.refnoflag)
						{
							var UpdateEmployeeRec = apiInstance.UpdateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId, xeroEmployee);
							UpdateEmployeeRec.Wait();
							responses = UpdateEmployeeRec.Result;
							status = true;
						}
						else
						{
							var CreateEmployeeRec = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, xeroEmployee);
							CreateEmployeeRec.Wait();
							responses = CreateEmployeeRec.Result;
							status = true;
						}
						if (responses.Employee != null)
						{
							txnid = responses.Employee.EmployeeID.ToString();
						}
					}
				}
				catch (Exception ex)
				{
					CommonUtilities.WriteErrorLog(ex.Message);
					CommonUtilities.WriteErrorLog(ex.StackTrace);
					// The error text is appended to statusMessage and status is forced false, so
					// xeroMessage carries the failure.
					statusMessage += "\n ";
					statusMessage += ex.Message;
					statusMessage += "\n ";
					status = false;
				}
				CommonUtilities.GetInstance().xeroMessage = statusMessage;
				CommonUtilities.GetInstance().xeroTxnId = txnid;

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return status;
		}

		/// <summary>
		/// Follows the NZ pattern and adds the national insurance number. The address region is not
		/// sent.
		/// </summary>
		public async Task<bool> ExportToUKXeroAsync(string statusMessage, string requestText, int rowcount, string txnid)
		{
			bool status = false;
			try
			{
				var xeroConnectionDetails = await new XeroConnection.XeroConnectionInfo().GetXeroConnectionDetailsFromXml();

				var apiInstance = new Xero.NetStandard.OAuth2.Api.PayrollUkApi();
				var responses = new Xero.NetStandard.OAuth2.Model.PayrollUk.EmployeeObject();

				var QBEmployee = new Xero.NetStandard.OAuth2.Model.PayrollUk.Employee();


				if (Title != string.Empty)
					QBEmployee.Title = Title;

				if (FirstName != string.Empty)
					QBEmployee.FirstName = FirstName;
				if (LastName != string.Empty)
					QBEmployee.LastName = LastName;

				if (Email != null) { QBEmployee.Email = Email; }

				QBEmployee.DateOfBirth = DateOfBirth;

				if (Gender != string.Empty && Gender != null)
				{
					Gender = Gender.Trim();
					if (Gender.Equals("Female", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "F";
					}
					if (Gender.Equals("Male", StringComparison.OrdinalIgnoreCase))
					{
						Gender = "M";
					}
					if (Enum.IsDefined(typeof(Xero.NetStandard.OAuth2.Model.PayrollUk.Employee.GenderEnum), Gender))
					{
						Enum.TryParse(Gender, out Xero.NetStandard.OAuth2.Model.PayrollUk.Employee.GenderEnum enumGender);
						QBEmployee.Gender = enumGender;
					}
				}

				QBEmployee.Address = new Xero.NetStandard.OAuth2.Model.PayrollUk.Address();
				foreach (Addresses item in Addresses)
				{
					QBEmployee.Address.AddressLine1 = item.Addr1;
					QBEmployee.Address.AddressLine2 = item.Addr2;
					QBEmployee.Address.City = item.City;
					QBEmployee.Address.PostCode = item.PostalCode;
					QBEmployee.Address.CountryName = item.Country;

				}
				if (Phone != null)
				{
					QBEmployee.PhoneNumber = Phone;
				}
				QBEmployee.StartDate = StartDate;
				if (PayrollCalendar != string.Empty)
				{
					var getpayrollCalendars = new Xero.NetStandard.OAuth2.Model.PayrollUk.PayRunCalendars();


					// As in NZ, all calendars are fetched and matched by exact, case-sensitive
					// name.
					var getCalendar = apiInstance.GetPayRunCalendarsAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID);
					getCalendar.Wait();
					getpayrollCalendars = getCalendar.Result;
					if (getpayrollCalendars._PayRunCalendars?.Count != 0)
					{
						QBEmployee.PayrollCalendarID = getpayrollCalendars._PayRunCalendars.FirstOrDefault(x => x.Name == PayrollCalendar)?.PayrollCalendarID;

					}
					else
					{
						QBEmployee.PayrollCalendarID = null;

					}
				}
				// As in NZ, an EndDate that was never set is sent as no end date.
				QBEmployee.EndDate = EndDate == DateTime.MinValue ? (DateTime?)null : EndDate;

				// An empty string is still sent; only null skips the field.
				if (InsuranceNumber != null)
				{
					QBEmployee.NationalInsuranceNumber = InsuranceNumber;
				}

				try
				{
					CommonUtilities.GetInstance().Type = nameof(Employees);
					// The create and update flow is the same as NZ: status is true on create only
					// when an employee comes back, and it is true on any completed call in
					// overwrite mode.
					if (!TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						var CreateEmployeeRec = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, QBEmployee);
						CreateEmployeeRec.Wait();
						responses = CreateEmployeeRec.Result;

						if (responses.Employee != null)
						{
							txnid = responses.Employee.EmployeeID.ToString();
							status = true;
						}
					}
					else if (TransactionImporter.TransactionImporter.rdbuttonoverwrite)
					{
						if (TransactionImporter.TransactionImporter.refnoflag)
						{
							var UpdateEmployeeRec = apiInstance.UpdateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, CommonUtilities.GetInstance().existTxnId, QBEmployee);
							UpdateEmployeeRec.Wait();
							responses = UpdateEmployeeRec.Result;
							status = true;
						}
						else
						{
							var CreateEmployeeRec = apiInstance.CreateEmployeeAsync(xeroConnectionDetails.AccessToken, xeroConnectionDetails.TenantID, QBEmployee);
							CreateEmployeeRec.Wait();
							responses = CreateEmployeeRec.Result;
							status = true;
						}
						if (responses.Employee != null)
						{
							txnid = responses.Employee.EmployeeID.ToString();
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are logged and appended to statusMessage, so the shared message
					// reports the failure and false is returned.
					CommonUtilities.WriteErrorLog(ex.Message);
					CommonUtilities.WriteErrorLog(ex.StackTrace);
					statusMessage += "\n ";
					statusMessage += ex.Message;
					statusMessage += "\n ";
					status = false;
				}
				CommonUtilities.GetInstance().xeroMessage = statusMessage;
				CommonUtilities.GetInstance().xeroTxnId = txnid;


			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return status;
		}
	}

    /// <summary>
    /// A list of entries with a lookup by name.
    /// </summary>
    public class XeroEmployeesEntryCollection : System.Collections.ObjectModel.Collection<XeroEmployeesEntry>
    {
        /// <summary>
        /// Scans in order and returns the first entry whose names are equal by ordinal,
        /// case-sensitive == comparison. Returns null when none matches. Two null arguments match
        /// an entry whose names are both null.
        /// </summary>
        public XeroEmployeesEntry FindEmployeeEntry(string firstName, string lastName)
        {
            foreach (XeroEmployeesEntry obj in this)
            {
                if (firstName == obj.FirstName && lastName == obj.LastName)
                    return obj;
            }
            return null;
        }
    }
}
