using System;
using System.IO;

namespace EDI.Constant
{
    /// <summary>
    /// Folders and fixed values shared by the whole program.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Writable per-user base folder; the program keeps its settings, mappings and logs in its
        /// "Axis" subfolder.
        /// </summary>
        public static string xpmsgPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }
    }

    /// <summary>
    /// The answers of the row dialog, as Convert.ToString(DialogResult) gives them.
    /// </summary>
    public static class TransactionImporterConstant
    {
        public const string BUTTON_CANCEL = "Cancel";
        public const string BUTTON_NO = "No";
        public const string BUTTON_IGNORE = "Ignore";
        public const string BUTTON_ABORT = "Abort";
    }
}
