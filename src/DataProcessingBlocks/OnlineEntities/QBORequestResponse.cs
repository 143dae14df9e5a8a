using System;
using EDI.Constant;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Constants = EDI.Constant.Constants;
using System.Windows.Forms;
using DataProcessingBlocks;

using Intuit.Ipp.Exception;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Core;
using System.Threading.Tasks;

namespace DataProcessingBlocks.OnlineEntities {
	public class FromAccountRef {
		private string m_Name;

		public string Name {
			get { return m_Name; }
			set { m_Name = value; }
		}
	}
	internal class QBOReqResOperations {
		/// <summary>
		/// Resolves an account reference. A purely numeric value is taken as an account id.
		/// Otherwise the value is looked up by fully qualified name, and when no account has that
		/// name, a leading number before the first space, as in "120 Checking", is tried as an id.
		/// </summary>
		public async Task<ReferenceType> QBOGetAccountDetails(string AccName) {
			//** Create a QueryService object. **
			QueryService<Account> querySvc = new QueryService<Account>(await CommonUtilities.GetQBOServiceContext(null));
			ReferenceType accountref = new ReferenceType();
			int onlineId;

			if (int.TryParse(AccName, out onlineId)) {
				ReadOnlyCollection<Intuit.Ipp.Data.Account> entities = new ReadOnlyCollection<Intuit.Ipp.Data.Account>(querySvc.ExecuteIdsQuery("select * from Account where ID='" + onlineId + "'")); {
					// If several accounts come back, the last one wins. With no match, Value and
					// name stay null.
					foreach (Account account in entities) {

						accountref.Value = account.Id;
						accountref.name = account.Name;
					}
				}
			} else {
				// The number is taken from the original text, before apostrophes are escaped.
				int spaceIndex = AccName.IndexOf(" ");
				String AccountName = spaceIndex >= 0 ? AccName.Substring(0, spaceIndex) : AccName;

				// Escapes single quotes so a name like "Owner's Equity" does not end the quoted
				// value in the query.
				if (AccName.Contains("'")) {
					AccName = AccName.Replace("'", "\\'");
				}

				// The full name is looked up first; when no account has that name, the leading
				// number is tried as an id.
				ReadOnlyCollection<Intuit.Ipp.Data.Account> entities = new ReadOnlyCollection<Intuit.Ipp.Data.Account>(querySvc.ExecuteIdsQuery("select * from Account where FullyQualifiedName='" + AccName + "'")); {
					foreach (Account account in entities) {
						accountref.Value = account.Id;
						accountref.name = account.Name;
					}
				}
				if(accountref.Value == null && int.TryParse(AccountName, out onlineId)) {
					ReadOnlyCollection<Intuit.Ipp.Data.Account> entitiess = new ReadOnlyCollection<Intuit.Ipp.Data.Account>(querySvc.ExecuteIdsQuery("select * from Account where ID='" + onlineId + "'")); {
						foreach (Account account in entitiess) {

							accountref.Value = account.Id;
							accountref.name = account.Name;
						}
					}
				}
			}

			return accountref;
		}
	
	}
	public class ToAccountRef {
		private string m_Name;

		public string Name {
			get { return m_Name; }
			set { m_Name = value; }
		}
	}
}
