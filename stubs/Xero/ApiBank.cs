// Replacement for the bank-transaction calls of Xero.NetStandard.OAuth2's AccountingApi (the Xero
// SDK is not served here), answering from the local organisation store (Store.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Model.Accounting;

namespace Xero.NetStandard.OAuth2.Api
{
    public partial class AccountingApi
    {
        public Task<BankTransactions> GetBankTransactionsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new BankTransactions { _BankTransactions = store.Query<BankTransaction>(where) });
        }

        /// <summary>
        /// Adds the bank transactions; each needs a type, a contact (an unknown contact name is
        /// added as a new contact), a bank account and at least one line.
        /// </summary>
        public Task<BankTransactions> CreateBankTransactionsAsync(string accessToken, string xeroTenantId, BankTransactions bankTransactions, bool? summarizeErrors = null, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new BankTransactions
            {
                _BankTransactions = bankTransactions._BankTransactions.Select(bank =>
                {
                    CheckBankTransaction(store, bank);
                    bank.BankTransactionID = Guid.NewGuid();
                    bank.Status = bank.Status ?? BankTransaction.StatusEnum.AUTHORISED;
                    return store.Save(bank, "BankTransactionID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the bank transaction with the id by the values the given one sets.
        /// </summary>
        public Task<BankTransactions> UpdateBankTransactionAsync(string accessToken, string xeroTenantId, Guid bankTransactionID, BankTransactions bankTransactions, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                BankTransaction stored = store.Find<BankTransaction>("BankTransactionID", bankTransactionID);
                BankTransaction bank = bankTransactions._BankTransactions.Single();
                bank.BankTransactionID = bankTransactionID;
                bank = store.Merge(stored, bank);
                CheckBankTransaction(store, bank);
                return new BankTransactions { _BankTransactions = new List<BankTransaction> { store.Save(bank, "BankTransactionID") } };
            });
        }

        private static void CheckBankTransaction(TenantStore store, BankTransaction bank)
        {
            if (bank.Type == null)
            {
                throw new ApiException(400, "A validation exception occurred: The BankTransaction Type must be specified.");
            }
            if (bank.LineItems == null || bank.LineItems.Count == 0)
            {
                throw new ApiException(400, "A validation exception occurred: At least one line item is required.");
            }
            bank.Contact = ContactOf(store, bank.Contact);
            bank.BankAccount = BankAccountOf(store, bank.BankAccount);
            decimal subTotal, totalTax, total;
            Totals(bank.LineItems, bank.LineAmountTypes, out subTotal, out totalTax, out total);
            bank.SubTotal = subTotal;
            bank.TotalTax = totalTax;
            bank.Total = total;
            bank.IsReconciled = bank.IsReconciled ?? false;
            bank.UpdatedDateUTC = DateTime.UtcNow;
        }

        /// <summary>
        /// The bank account a transaction names, by AccountID or by code; a code the organisation
        /// has no account with yet is added as a new bank account.
        /// </summary>
        private static Account BankAccountOf(TenantStore store, Account named)
        {
            if (named == null || (named.AccountID == null && string.IsNullOrEmpty(named.Code)))
            {
                throw new ApiException(400, "A validation exception occurred: A valid BankAccount must be specified.");
            }
            Account account = named.AccountID != null
                ? store.Query<Account>("AccountID == \"" + named.AccountID + "\"").FirstOrDefault()
                : store.Query<Account>("Code == \"" + named.Code + "\"").FirstOrDefault();
            if (account == null)
            {
                if (named.AccountID != null)
                {
                    throw new ApiException(400, "A validation exception occurred: The account " + named.AccountID + " was not found.");
                }
                account = store.Save(new Account { AccountID = Guid.NewGuid(), Code = named.Code, Name = named.Name ?? named.Code, Type = AccountType.BANK }, "AccountID");
            }
            return account;
        }
    }
}
