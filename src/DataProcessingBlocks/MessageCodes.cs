/*
 * Maps message codes to the texts the program shows or logs, using one static table and a single
 * lookup that falls back to the code itself. Callers such as MessageDialog, which takes its title
 * from the "ProductName" entry, pass a code and get display text, so an unknown code still shows
 * something instead of failing.
 */
using System.Collections.Generic;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Message texts for the codes that the program shows or logs.
    /// </summary>
    public static class MessageCodes
    {
        #region Private Members
        /// <summary>
        /// The table is filled once, when the class is first used, and is only read after that.
        /// Keys use the default case-sensitive ordinal comparer, so a code must match exactly,
        /// including its prefix and any leading zeros. A duplicate key in this initializer would
        /// throw when the class is first touched.
        /// </summary>
        private static readonly Dictionary<string, string> m_Messages = new Dictionary<string, string>
        {
            { "ProductName", "Transaction Importer" },
            { "Weltevia Axis ER016", "The settings database could not be reached. Please check the MySQLConnectionString setting." },
            { "Weltevia Axis ER017", "The connection to the settings database could not be closed." },
            { "Weltevia Axis ER018", "The settings database could not run the query." },
            { "Weltevia Axis MSG105", "Please select the folder that the service monitors." },
            { "Weltevia Axis MSG106", "Please select how often the folder is checked." },
            { "Weltevia Axis MSG107", "Please enter the name of the service." },
            { "Weltevia Axis MSG108", "The program's log folder can not be monitored. Please select a different folder." },
            { "Weltevia Axis MSG109", "Do you want to delete the selected monitoring service?" },
            { "Weltevia Axis MSG110", "A monitoring service of this name already exists. Please enter a different name." },
            { "Weltevia Axis MSG112", "The monitoring service will now be built and installed." },
            { "Weltevia Axis MSG113", "[SC] DeleteService SUCCESS" },
            { "Weltevia Axis MSG115", "The monitoring service could not be built." },
            { "Weltevia Axis MSG116", "The monitoring service has been installed." },
            { "Weltevia Axis MSG117", "The monitoring service could not be installed: installing a service needs Windows' service manager and administrative privileges." },
            { "Weltevia Axis MSG118", "The monitoring service could not be built again." },
            { "Weltevia Axis MSG119", "The monitoring service has been updated." },
            { "Weltevia Axis ER020", "The folder of the saved mappings could not be found." },
            { "Weltevia Axis ER021", "No saved mapping was found." },
            { "Weltevia Axis MSG090", "The accounts and tax codes of the MYOB company file could not be loaded." },
            { "Weltevia Axis MSG091", "Please select an income account." },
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
            // TryGetValue looks the code up once and reports a miss instead of throwing, as the
            // indexer would. For example, GetValue("ProductName") returns "Transaction Importer",
            // while an unlisted code such as "ER999" comes back unchanged, so the caller shows the
            // raw code.
            return m_Messages.TryGetValue(code, out text) ? text : code;
        }
        #endregion
    }
}
