/*
 * Checks that a bank transaction sent to the connected Xero organisation can be found by its
 * account code and then overwritten in place.
 */
using System.Linq;
using DataProcessingBlocks;
using Xero.NetStandard.OAuth2.Model.Accounting;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The Xero bank entry's own lookup and send over the local organisation store.
    /// </summary>
    public class XeroBankTests
    {
        [Fact]
        public void BankEntryIsAddedThenOverwrittenThroughItsLookup()
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                // Sends 40 to account code 090; the utility singleton's xeroMessage becomes the
                // failure text.
                Assert.True(window.SendXeroBank("090", 40m), CommonUtilities.GetInstance().xeroMessage);
                BankTransaction added = window.XeroBankTransactions("BankAccount.Code == \"090\"").Single();
                Assert.Equal(40m, added.Total);
                // The send is also expected to store the bank account's AccountID in the shared
                // utility instance.
                Assert.Equal(added.BankAccount.AccountID.ToString(), CommonUtilities.GetInstance().xeroBankAccountTxnId);

                Assert.True(window.SendXeroBank("090", 55m, true), CommonUtilities.GetInstance().xeroMessage);
                BankTransaction updated = window.XeroBankTransactions("BankAccount.Code == \"090\"").Single();
                // A matching ID found through Single() shows the overwrite changed the first
                // record instead of adding a second.
                Assert.Equal(added.BankTransactionID, updated.BankTransactionID);
                Assert.Equal(55m, updated.Total);
            }
        }
    }
}
