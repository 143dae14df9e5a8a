using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// MYOB jobs from the main window against the MYOB stand-in company database.
    /// </summary>
    public class MYOBTests
    {
        /// <summary>
        /// Seeds one GST tax code at 10 percent, the cheque account 11110, the sales account 41000,
        /// and a single customer card CUS000007 for Anna Berg, who is CARDRECORDID 1 in CUSTOMERS.
        /// The amounts and card ids asserted below depend on these values.
        /// </summary>
        private const string Seed = "INSERT INTO TAXCODES (TAXCODE, TAXCODETYPEID, TAXPERCENTAGERATE) VALUES ('GST', 'G', 10);"
            + "INSERT INTO ACCOUNTCLASSIFICATION VALUES ('A', 'Asset'), ('I', 'Income');"
            + "INSERT INTO ACCOUNTS (ACCOUNTNUMBER, ACCOUNTNAME, ACCOUNTCLASSIFICATIONID, SUBACCOUNTCLASSIFICATIONID) VALUES ('11110', 'Cheque Account', 'A', 'B'), ('41000', 'Sales', 'I', 'I');"
            + "INSERT INTO CARDS (CARDIDENTIFICATION, CARDTYPEID, NAME, LASTNAME, FIRSTNAME) VALUES ('CUS000007', 'C', 'Berg, Anna', 'Berg', 'Anna');"
            + "INSERT INTO CUSTOMERS (CARDRECORDID, CARDIDENTIFICATION, NAME, LASTNAME, FIRSTNAME) VALUES (1, 'CUS000007', 'Berg, Anna', 'Berg', 'Anna');";

        [Fact]
        public void ReceiveMoneyImportAddsReceiptsAndCardsOfNewCustomers()
        {
            using (MYOBCompany company = new MYOBCompany(Seed))
            using (MainWindow window = new MainWindow(company))
            {
                // With a company open, the MYOB settings button is shown. The company file label
                // must end left of the button so that the two do not overlap.
                Assert.True(window.Control<Button>("buttonMYOBAccountSettings").Visible);
                Assert.True(window.Control<Label>("labelCompanyFile").Right < window.Control<Button>("buttonMYOBAccountSettings").Left);
                string summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.ReceiveMoney,
                    "DepositAccount,TransactionID,CoLastName,FirstName,AllocationAccount,ExTaxAmount,IncTaxAmount,TaxCode,Memo\n11110,R1,Berg,Anna,41000,,110,GST,First\n11110,R2,Ek,Bo,41000,,55,GST,Second\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                // The amount excluding tax is worked back from the 10 percent GST rate: 110 / 1.1
                // gives 100.00 for R1, and 55 / 1.1 gives 50.00 for R2. Amounts are stored with
                // six digits before the point. Berg, Anna matches the seeded card CUS000007. Ek Bo
                // is not on file, so a card EkBo is made from the last and first names and used.
                Assert.Equal("R1\tBerg\tCUS000007\t000100.00\t000110.00\nR2\tEk\tEkBo\t000050.00\t000055.00",
                    company.Sql("SELECT TransactionID, CoLastName, CardID, ExTaxAmount, IncTaxAmount FROM IMPORT_RECEIVE_MONEY ORDER BY TransactionID"));
                // CUSTOMERID > 1 skips the seeded customer, leaving only the card just added.
                Assert.Equal("EkBo\tEk\tBo", company.Sql("SELECT CARDIDENTIFICATION, LASTNAME, FIRSTNAME FROM CUSTOMERS WHERE CUSTOMERID > 1"));

                // The card id of a customer on file adds no card again; an empty card id adds the
                // new customer's card under the names; an exchange rate keeps its decimals.
                summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.ReceiveMoney,
                    "DepositAccount,TransactionID,CoLastName,FirstName,CardID,AllocationAccount,IncTaxAmount,TaxCode,ExchangeRate\n11110,R3,Berg,Anna,CUS000007,41000,22,GST,0.65432\n11110,R4,Lund,Ola,,41000,33,GST,1.5\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                // The rate 0.65432 keeps all five decimals, while 1.5 is padded to two. R4's empty
                // card id stays as empty text, not NULL, in the receipt, even though a LundOla
                // card is added.
                Assert.Equal("R3\tCUS000007\t000000.65432\nR4\t\t000001.50",
                    company.Sql("SELECT TransactionID, CardID, ExchangeRate FROM IMPORT_RECEIVE_MONEY WHERE TransactionID > 'R2' ORDER BY TransactionID"));
                // The cards are listed in the order they were created. R3, which gave the seeded
                // card id, added none.
                Assert.Equal("CUS000007\nEkBo\nLundOla", company.Sql("SELECT CARDIDENTIFICATION FROM CUSTOMERS ORDER BY CUSTOMERID"));

                // Two customers of the same name leave the receipt without a card id.
                company.Sql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName, FirstName, CardId) VALUES ('Ek', 'Bo', 'CUS000008')");
                // One extra card is enough to make Ek Bo ambiguous here, because the card EkBo was
                // already added by the first import.
                summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.ReceiveMoney,
                    "DepositAccount,TransactionID,CoLastName,FirstName,AllocationAccount,IncTaxAmount,TaxCode\n11110,R5,Ek,Bo,41000,44,GST\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // Sql returns the text NULL for a null column, unlike R4's empty card id above.
                Assert.Equal("NULL", company.Sql("SELECT CardID FROM IMPORT_RECEIVE_MONEY WHERE TransactionID = 'R5'"));
            }
        }

        [Fact]
        public void MYOBSettingsAreSavedAndShownWhenOpenedAgain()
        {
            // The settings file beside the program, which is the test host here.
            string settingsFile = System.IO.Path.Combine(Application.StartupPath, "Settings.xml");
            // made records whether this test put the settings file in place, so the finally block
            // deletes only a file that the test copied there.
            bool made = !System.IO.File.Exists(settingsFile);
            if (made)
            {
                System.IO.File.Copy(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"), settingsFile);
            }
            try
            {
                using (MYOBCompany company = new MYOBCompany(Seed))
                using (MainWindow window = new MainWindow(company))
                {
                    string income = null;
                    // Selects Sales and presses OK. Exactly one message must come back, and it
                    // must not contain MSG094.
                    Assert.DoesNotContain("MSG094", Assert.Single(window.MYOBSettings(settings => ((ComboBox)settings.Controls.Find("comboBoxIncomeAccount", true).Single()).SelectedItem = "Sales", "buttonOK")));
                    // Reopening the dialog and pressing Cancel only reads the selection back,
                    // which checks that OK saved it.
                    window.MYOBSettings(settings => income = (string)((ComboBox)settings.Controls.Find("comboBoxIncomeAccount", true).Single()).SelectedItem, "buttonCancel");
                    Assert.Equal("Sales", income);
                    // A saved account that is no longer in the company file is left blank.
                    company.Sql("UPDATE ACCOUNTS SET ACCOUNTNAME = 'Revenue' WHERE ACCOUNTNUMBER = '41000'");
                    // Only the name of account 41000 changes, while its number stays the same, yet
                    // after this no account is selected.
                    window.MYOBSettings(settings => income = (string)((ComboBox)settings.Controls.Find("comboBoxIncomeAccount", true).Single()).SelectedItem, "buttonCancel");
                    Assert.Null(income);
                }
            }
            finally
            {
                if (made)
                {
                    System.IO.File.Delete(settingsFile);
                }
            }
        }

        [Fact]
        public void AFieldLongerThanMYOBTakesAsksAndCancelLeavesTheRecordOut()
        {
            using (MYOBCompany company = new MYOBCompany(Seed))
            using (MainWindow window = new MainWindow(company))
            {
                // R1's deposit account 1111000 brings up the length dialog. Cancel drops that row
                // alone, and R2 still goes in, so the summary shows 1 added.
                string summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.ReceiveMoney,
                    "DepositAccount,TransactionID,CoLastName,FirstName,IncTaxAmount\n1111000,R1,Berg,Anna,10\n11110,R2,Berg,Anna,20\n", dialogButton: "buttonCancel");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.Contains("DepositAccount is exceeded maximum length", Assert.Single(window.Dialogs));
                Assert.Equal("R2", company.Sql("SELECT TransactionID FROM IMPORT_RECEIVE_MONEY"));
            }
        }

        [Fact]
        public void SpendMoneyImportAddsPayments()
        {
            using (MYOBCompany company = new MYOBCompany(Seed))
            using (MainWindow window = new MainWindow(company))
            {
                string summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.SpendMoney,
                    "ChequeAccount,ChequeNumber,CoLastName,FirstName,AllocationAccount,IncTaxAmount,TaxCode,Memo\n11110,900,Berg,Anna,41000,22,GST,Stamps\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                // Berg, Anna is matched to the seeded card as in receive money, and 22 is stored
                // padded as 000022.00.
                Assert.Equal("900\tBerg\tCUS000007\t000022.00\tStamps",
                    company.Sql("SELECT ChequeNumber, CoLastName, CardID, IncTaxAmount, Memo FROM IMPORT_SPEND_MONEY"));

                // The card id of a customer on file adds no card; a new card id adds a card under
                // that id; an exchange rate keeps its decimals.
                summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.SpendMoney,
                    "ChequeAccount,ChequeNumber,CardID,AllocationAccount,IncTaxAmount,TaxCode,ExchangeRate\n11110,901,CUS000007,41000,33,GST,0.65432\n11110,902,CUS000010,41000,44,GST,1.5\n");
                Assert.StartsWith("2 added, 0 updated, 0 failed", summary);
                Assert.Equal("901\tCUS000007\t000000.65432\n902\tCUS000010\t000001.50",
                    company.Sql("SELECT ChequeNumber, CardID, ExchangeRate FROM IMPORT_SPEND_MONEY WHERE ChequeNumber > '900' ORDER BY ChequeNumber"));
                // Only the seeded card and CUS000010 are listed, so the first spend import added
                // no card for Anna Berg.
                Assert.Equal("CUS000007\nCUS000010", company.Sql("SELECT CARDIDENTIFICATION FROM CUSTOMERS ORDER BY CUSTOMERID"));

                // Two customers of the same name leave the payment without a card id.
                company.Sql("INSERT INTO IMPORT_CUSTOMER_CARDS (CoLastName, FirstName, CardId) VALUES ('Ek', 'Bo', 'CUS000008'), ('Ek', 'Bo', 'CUS000009')");
                // Two cards are inserted here because, unlike in the receive-money test, no Ek Bo
                // card exists yet.
                summary = window.Import(global::TransactionImporter.MYOBTransactionImportType.SpendMoney,
                    "ChequeAccount,ChequeNumber,CoLastName,FirstName,AllocationAccount,IncTaxAmount,TaxCode\n11110,903,Ek,Bo,41000,55,GST\n");
                Assert.StartsWith("1 added, 0 updated, 0 failed", summary);
                Assert.Equal("NULL", company.Sql("SELECT CardID FROM IMPORT_SPEND_MONEY WHERE ChequeNumber = '903'"));
            }
        }
    }
}
