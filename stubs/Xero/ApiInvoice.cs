// Replacement for the invoice and manual-journal calls of Xero.NetStandard.OAuth2's AccountingApi
// (the Xero SDK is not served here), answering from the local organisation store (Store.cs).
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
        /// <summary>
        /// Only the where filter is applied in this stub. The SDK sends ifModifiedSince, order,
        /// iDs, invoiceNumbers, contactIDs, statuses, page, includeArchived, createdByMyApp and
        /// unitdp to Xero, which filters, sorts and pages the invoices by them; all of these are
        /// ignored here.
        /// </summary>
        public Task<Invoices> GetInvoicesAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, List<Guid> iDs = null, List<string> invoiceNumbers = null, List<Guid> contactIDs = null, List<string> statuses = null, int? page = null, bool? includeArchived = null, bool? createdByMyApp = null, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Invoices { _Invoices = store.Query<Invoice>(where) });
        }

        /// <summary>
        /// Adds the invoices; each needs a type, a contact (an unknown contact name is added as a
        /// new contact) and line items whose item codes exist.
        /// </summary>
        public Task<Invoices> CreateInvoicesAsync(string accessToken, string xeroTenantId, Invoices invoices, bool? summarizeErrors = null, int? unitdp = null)
        {
            // The stub ignores summarizeErrors and unitdp, and the first invoice that fails its
            // checks throws an ApiException for the whole call. The SDK passes both to Xero,
            // which, with summarizeErrors false, answers with each invoice and its own validation
            // errors.
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new Invoices
            {
                _Invoices = invoices._Invoices.Select(invoice =>
                {
                    CheckInvoice(store, invoice);
                    invoice.InvoiceID = Guid.NewGuid();
                    invoice.Status = invoice.Status ?? Invoice.StatusEnum.DRAFT;
                    return store.Save(invoice, "InvoiceID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the invoice with the id by the values the given invoice sets.
        /// </summary>
        public Task<Invoices> UpdateInvoiceAsync(string accessToken, string xeroTenantId, Guid invoiceID, Invoices invoices, int? unitdp = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                Invoice stored = store.Find<Invoice>("InvoiceID", invoiceID);
                Invoice invoice = invoices._Invoices.Single();
                invoice.InvoiceID = invoiceID;
                invoice = store.Merge(stored, invoice);
                CheckInvoice(store, invoice);
                return new Invoices { _Invoices = new List<Invoice> { store.Save(invoice, "InvoiceID") } };
            });
        }

        /// <summary>
        /// Only where is applied here; ifModifiedSince, order and page are ignored. The SDK's
        /// request has Xero filter, sort and page the journals by them.
        /// </summary>
        public Task<ManualJournals> GetManualJournalsAsync(string accessToken, string xeroTenantId, DateTime? ifModifiedSince = null, string where = null, string order = null, int? page = null)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new ManualJournals { _ManualJournals = store.Query<ManualJournal>(where) });
        }

        /// <summary>
        /// Adds the journals; each needs a narration and at least two lines that balance.
        /// </summary>
        public Task<ManualJournals> CreateManualJournalsAsync(string accessToken, string xeroTenantId, ManualJournals manualJournals, bool? summarizeErrors = null)
        {
            // As with invoices, summarizeErrors is ignored, so a journal that fails its checks
            // throws for the whole call.
            return TenantStore.UseAsync(accessToken, xeroTenantId, store => new ManualJournals
            {
                _ManualJournals = manualJournals._ManualJournals.Select(journal =>
                {
                    CheckJournal(journal);
                    journal.ManualJournalID = Guid.NewGuid();
                    journal.Status = journal.Status ?? ManualJournal.StatusEnum.DRAFT;
                    return store.Save(journal, "ManualJournalID");
                }).ToList()
            });
        }

        /// <summary>
        /// Changes the journal with the id by the values the given journal sets.
        /// </summary>
        public Task<ManualJournals> UpdateManualJournalAsync(string accessToken, string xeroTenantId, Guid manualJournalID, ManualJournals manualJournals)
        {
            return TenantStore.UseAsync(accessToken, xeroTenantId, store =>
            {
                ManualJournal stored = store.Find<ManualJournal>("ManualJournalID", manualJournalID);
                ManualJournal journal = manualJournals._ManualJournals.Single();
                journal.ManualJournalID = manualJournalID;
                journal = store.Merge(stored, journal);
                CheckJournal(journal);
                return new ManualJournals { _ManualJournals = new List<ManualJournal> { store.Save(journal, "ManualJournalID") } };
            });
        }

        private static void CheckInvoice(TenantStore store, Invoice invoice)
        {
            if (invoice.Type == null)
            {
                throw new ApiException(400, "A validation exception occurred: Invoice Type must be specified.");
            }
            invoice.Contact = ContactOf(store, invoice.Contact);
            invoice.LineItems = invoice.LineItems ?? new List<LineItem>();
            foreach (LineItem line in invoice.LineItems)
            {
                if (!string.IsNullOrEmpty(line.ItemCode) && !store.Query<Item>("Code == \"" + line.ItemCode + "\"").Any())
                {
                    throw new ApiException(400, "A validation exception occurred: Item code '" + line.ItemCode + "' is not valid.");
                }
            }
            decimal subTotal, totalTax, total;
            Totals(invoice.LineItems, invoice.LineAmountTypes, out subTotal, out totalTax, out total);
            invoice.Payments = invoice.Payments ?? new List<Payment>();
            invoice.SubTotal = subTotal;
            invoice.TotalTax = totalTax;
            invoice.Total = total;
            invoice.AmountPaid = invoice.Payments.Sum(p => p.Amount ?? 0);
            invoice.AmountDue = total - invoice.AmountPaid - (invoice.AmountCredited ?? 0);
            invoice.UpdatedDateUTC = DateTime.UtcNow;
        }

        /// <summary>
        /// The contact a transaction names, by ContactID or by name (an unknown name is added as a
        /// new contact), as the reference the transaction keeps.
        /// </summary>
        private static Contact ContactOf(TenantStore store, Contact named)
        {
            if (named == null || (named.ContactID == null && string.IsNullOrEmpty(named.Name)))
            {
                throw new ApiException(400, "A validation exception occurred: A Contact must be specified for this type of transaction.");
            }
            Contact contact = named.ContactID != null
                ? store.Query<Contact>("ContactID == \"" + named.ContactID + "\"").FirstOrDefault()
                : store.Query<Contact>("Name == \"" + named.Name + "\"").FirstOrDefault();
            if (contact == null)
            {
                if (named.ContactID != null)
                {
                    throw new ApiException(400, "A validation exception occurred: The contact " + named.ContactID + " was not found.");
                }
                contact = new Contact { ContactID = Guid.NewGuid(), Name = named.Name, ContactStatus = Contact.ContactStatusEnum.ACTIVE };
                store.Save(contact, "ContactID");
            }
            return new Contact { ContactID = contact.ContactID, Name = contact.Name };
        }

        /// <summary>
        /// Fills each line's amount (quantity times unit amount where it has none) and sums the
        /// lines: with tax-inclusive amounts the tax is part of the lines, else it is added to them.
        /// </summary>
        private static void Totals(List<LineItem> lines, LineAmountTypes? amountTypes, out decimal subTotal, out decimal totalTax, out decimal total)
        {
            foreach (LineItem line in lines)
            {
                line.LineAmount = line.LineAmount ?? (line.Quantity ?? 1) * (line.UnitAmount ?? 0);
            }
            decimal lineSum = lines.Sum(l => l.LineAmount.Value);
            totalTax = amountTypes == LineAmountTypes.NoTax ? 0 : lines.Sum(l => l.TaxAmount ?? 0);
            subTotal = amountTypes == LineAmountTypes.Inclusive ? lineSum - totalTax : lineSum;
            total = subTotal + totalTax;
        }

        private static void CheckJournal(ManualJournal journal)
        {
            if (string.IsNullOrEmpty(journal.Narration))
            {
                throw new ApiException(400, "A validation exception occurred: Description should be specified.");
            }
            if (journal.JournalLines == null || journal.JournalLines.Count < 2)
            {
                throw new ApiException(400, "A validation exception occurred: Journal must have at least two lines.");
            }
            if (journal.JournalLines.Sum(l => l.LineAmount ?? 0) != 0)
            {
                throw new ApiException(400, "A validation exception occurred: The total debits (" + journal.JournalLines.Where(l => l.LineAmount > 0).Sum(l => l.LineAmount) + ") must equal total credits (" + -journal.JournalLines.Where(l => l.LineAmount < 0).Sum(l => l.LineAmount) + ")");
            }
        }
    }
}
