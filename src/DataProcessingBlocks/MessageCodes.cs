using System.Collections.Generic;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Message texts for the codes that the program shows or logs.
    /// </summary>
    public static class MessageCodes
    {
        #region Private Members
        private static readonly Dictionary<string, string> m_Messages = new Dictionary<string, string>
        {
            { "ProductName", "Transaction Importer" },
            { "Weltevia Axis ER020", "The folder of the saved mappings could not be found." },
            { "Weltevia Axis ER021", "No saved mapping was found." },
            { "Weltevia Axis MSG094", "The MYOB account settings of the company file are saved, unless an error stopped the save." },
            { "Weltevia Axis MSG098", "Default account settings could not be read. Please set the default accounts and tax code before importing." },
            { "Weltevia Axis MSG126", "The bill that the payment applies to (ApplyToBillRef) is not in QuickBooks. The import is stopped." },
            { "Zed Axis MSG125", "The credit memo to set against the invoice (SetCreditMemoRef) is not in QuickBooks for this customer. The import is stopped." },
            { "Zed Axis MSG0144", "Skip this payment or cancel the import: no invoice in QuickBooks has the reference number" },
        };
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the text of a message code, or the code itself where no text is known.
        /// </summary>
        public static string GetValue(string code)
        {
            string text;
            return m_Messages.TryGetValue(code, out text) ? text : code;
        }
        #endregion
    }
}
