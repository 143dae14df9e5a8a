/*
 * Carries one exchange rate's fields and sends them to QuickBooks Online through the Intuit data
 * service. Both async methods copy an entry's properties into a new ExchangeRate and pass it to
 * DataService.Update. A caught failure is recorded as a message in the shared CommonUtilities
 * instance's getError instead of being thrown. On success they copy values from the returned
 * entity into that same shared instance, so callers read results from it after awaiting.
 */
namespace OnlineDataProcessingsImportClass
{
    using DataProcessingBlocks;
    using Intuit.Ipp.Core;
    using Intuit.Ipp.Data;
    using Intuit.Ipp.DataService;
    using Intuit.Ipp.Exception;
    using Intuit.Ipp.QueryFilter;
    using System;
    using System.Data.SqlClient;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    public class OnlineExchangeRateQBEntry
    {
        /// <summary>
        /// The create path copies SyncToken to the request only when it is non-null, while the
        /// update path ignores it.
        /// </summary>
        private string m_SyncToken;
        private DateTime m_AsOfDate;
        private string m_SourceCurrencyCode;
        private decimal m_Rate;
        private string m_TargetCurrencyCode;

        public string SyncToken
        {
            get
            {
                return m_SyncToken;
            }
            set
            {
                m_SyncToken = value;
            }
        }
        public DateTime AsOfDate
        {
            get
            {
                return m_AsOfDate;
            }
            set
            {
                m_AsOfDate = value;
            }
        }
        public string SourceCurrencyCode
        {
            get
            {
                return m_SourceCurrencyCode;
            }
            set
            {
                m_SourceCurrencyCode = value;
            }
        }
        public decimal Rate
        {
            get
            {
                return m_Rate;
            }
            set
            {
                m_Rate = value;
            }
        }

        public string TargetCurrencyCode
        {
            get
            {
                return m_TargetCurrencyCode;
            }
            set
            {
                m_TargetCurrencyCode = value;
            }
        }

        /// <summary>
        /// Grows the array to linecount, stores line in the last slot and returns the result,
        /// because Array.Resize replaces the reference. Example: a 2-element array with linecount 3
        /// becomes 3 elements with line at index 2. linecount must be at least 1, and a value below
        /// the current length drops trailing elements.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            System.Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }

        public async Task<bool> CreateQBOExchangeRate(OnlineExchangeRateQBEntry coll)
        {
            DataService dataService = null;

            // The context is awaited before the try block, so an exception while getting it
            // reaches the caller instead of being recorded in getError.
            dataService = new DataService(await CommonUtilities.GetQBOServiceContext());


            ExchangeRate ExchangeRateAdded = null;
            ExchangeRate ExchangeRateToAdd = new ExchangeRate();
            OnlineExchangeRateQBEntry ExchangeRateEntry = new OnlineExchangeRateQBEntry();
            ExchangeRateEntry = coll;

            try
            {
                if (ExchangeRateEntry.SyncToken != null)
                {

                    ExchangeRateToAdd.SyncToken = ExchangeRateEntry.SyncToken;
                }


                // AsOfDate is always sent and flagged as specified, even when the entry holds the
                // default DateTime.
                ExchangeRateToAdd.AsOfDate = ExchangeRateEntry.AsOfDate;
                ExchangeRateToAdd.AsOfDateSpecified = true;

                // Null string properties are left unset on the request rather than sent as null.
                if (ExchangeRateEntry.SourceCurrencyCode != null)
                    ExchangeRateToAdd.SourceCurrencyCode = ExchangeRateEntry.SourceCurrencyCode;

                if (ExchangeRateEntry.Rate != null)
                {
                    ExchangeRateToAdd.Rate = ExchangeRateEntry.Rate;
                    ExchangeRateToAdd.RateSpecified = true;
                }

                if (ExchangeRateEntry.TargetCurrencyCode != null)
                    ExchangeRateToAdd.TargetCurrencyCode = ExchangeRateEntry.TargetCurrencyCode;

                ExchangeRateAdded = new ExchangeRate();
                // The entity returned by Update, not the request, supplies the values that the
                // finally block copies.
                ExchangeRateAdded = dataService.Update(ExchangeRateToAdd);
            }

            catch (IdsException ex)
            {
                CommonUtilities.GetInstance().getError = "";
                // Prefers the Detail of the first nested error when the inner exception carries
                // any, and falls back to the outer message otherwise.
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? (ex.InnerException as IdsException).InnerExceptions[0].Detail.ToString() : ex.Message;
            }

            catch (WebException e)
            {

                // Every network failure becomes this one fixed message.
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Runs after either catch. Values are copied only when getError is empty and the
                // returned entity's domain is "QBO"; this path also copies SourceCurrencyCode.
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (ExchangeRateAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().SyncToken = ExchangeRateAdded.SyncToken;
                        CommonUtilities.GetInstance().SourceCurrencyCode = ExchangeRateAdded.SourceCurrencyCode;
                    }


                }
            }

            // The result reads the shared getError, which this method writes only when it catches
            // an exception, so true means that field is empty after the call.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoOptimization)]
        public async Task<bool> UpdateQBOExchangeRate(OnlineExchangeRateQBEntry coll)
        {
            DataService dataService = null;
            var serviceContext = await CommonUtilities.GetQBOServiceContext();
            dataService = new DataService(serviceContext);
            ExchangeRate ExchangeRateUpdated = null;
            ExchangeRate ExchangeRateToUpdate = new ExchangeRate();
            OnlineExchangeRateQBEntry ExchangeRateEntry = new OnlineExchangeRateQBEntry();
            ExchangeRateEntry = coll;

            QueryService<Account> accountQueryService = new QueryService<Account>(serviceContext);



            try

            {
                // SyncToken is always sent as "0" here instead of being taken from the entry.
                ExchangeRateToUpdate.SyncToken = "0";


                    // AsOfDate and Rate are sent unconditionally and marked as specified, while
                    // the currency codes stay null-guarded.
                    ExchangeRateToUpdate.AsOfDate = ExchangeRateEntry.AsOfDate;
                    ExchangeRateToUpdate.AsOfDateSpecified = true;

                if (ExchangeRateEntry.SourceCurrencyCode != null)
                    ExchangeRateToUpdate.SourceCurrencyCode = ExchangeRateEntry.SourceCurrencyCode;

                    ExchangeRateToUpdate.Rate = ExchangeRateEntry.Rate;
                    ExchangeRateToUpdate.RateSpecified = true;

                if (ExchangeRateEntry.TargetCurrencyCode != null)
                    ExchangeRateToUpdate.TargetCurrencyCode = ExchangeRateEntry.TargetCurrencyCode;

                ExchangeRateUpdated = new ExchangeRate();
                ExchangeRateUpdated = dataService.Update(ExchangeRateToUpdate);
            }

            catch (IdsException ex)
            {
                CommonUtilities.GetInstance().getError = "";
                CommonUtilities.GetInstance().getError = ex.InnerException != null && ex.InnerException.InnerExceptions.Count > 0 ? (ex.InnerException as IdsException).InnerExceptions[0].Detail.ToString() : ex.Message;
            }

            catch (WebException e)
            {

                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    // Only SyncToken is copied back on this path.
                    if (ExchangeRateUpdated.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().SyncToken = ExchangeRateUpdated.SyncToken;
                    }


                }
            }

            if (CommonUtilities.GetInstance().getError != string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

}
