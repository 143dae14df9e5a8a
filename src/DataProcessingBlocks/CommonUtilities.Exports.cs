using System.Collections.Generic;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The lists of names that the export collections gather for the name pickers, and the row
    /// dialog of the file writers.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Name lists
        /// <summary>
        /// Account names, each with its account type after a separator.
        /// </summary>
        public List<string> AccountListWithType { get; set; }

        /// <summary>
        /// Customer names, each with its kind after a separator.
        /// </summary>
        public List<string> CustomerListWithType { get; set; }

        /// <summary>
        /// Vendor names, each with its kind after a separator.
        /// </summary>
        public List<string> VendorListWithType { get; set; }

        /// <summary>
        /// Employee names, each with its kind after a separator.
        /// </summary>
        public List<string> EmployeeListWithType { get; set; }

        /// <summary>
        /// Billing rate names, each with its kind after a separator.
        /// </summary>
        public List<string> BillingrateListWithType { get; set; }

        /// <summary>
        /// Build assembly names, each with its kind after a separator.
        /// </summary>
        public List<string> BuildAssemblyListWithType { get; set; }

        /// <summary>
        /// Item names of every item type.
        /// </summary>
        public List<string> CombinedItemList { get; set; }

        /// <summary>
        /// Item names with their item type, one row per item.
        /// </summary>
        public string[,] CombinedItemListArray { get; set; }
        #endregion

        #region Dialogs
        /// <summary>
        /// Asks what to do with a mapped row that can not be written as it is: Cancel leaves the
        /// row out, Ignore goes on with it.
        /// </summary>
        public static DialogResult ShowMappingMessage(string message, MessageBoxIcon icon)
        {
            return ShowMessage(message, icon);
        }
        #endregion
    }
}
