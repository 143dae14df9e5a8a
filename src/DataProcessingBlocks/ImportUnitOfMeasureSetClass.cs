/*
 * Converts the rows of a DataTable into a UnitOfMeasureSetEntryCollection, where each entry holds
 * a name, an active flag, a type and lists of base, related and default units. A background worker
 * taken from the open TransactionImporter form drives two passes over the rows. The first pass
 * builds the entries and reports progress; the second only reports progress again. When a Name
 * column exists, a row whose name matches a stored entry adds its related and default units to
 * that entry instead of making a new one. Over-length or invalid values raise a warning dialog,
 * and the answer decides what happens to the row or the whole import.
 */
using EDI.Constant;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the row-to-entry conversion for unit of measure sets. The prompt state in isIgnoreAll
    /// lives on the instance, so every caller going through GetInstance shares one object. Each
    /// import call resets that state when it starts.
    /// </summary>
    public class ImportUnitOfMeasureSetClass
    {
        /// <summary>
        /// Shared instance handed out by GetInstance. It stays null until the first call there and
        /// is reused after that, because nothing else in the class assigns it.
        /// </summary>
        private static ImportUnitOfMeasureSetClass m_ImportUnitOfMeasureSetClass;
        /// <summary>
        /// Set to true when the user answers Abort to any warning. From then until the end of the
        /// current call, over-length values are stored in full and unrecognised IsActive text is
        /// stored raw, with no further dialog. It is public, so callers can read it after an
        /// import.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        /// <summary>
        /// The constructor is public, so code can also build separate instances. Each such instance
        /// keeps its own isIgnoreAll, independent of the shared one.
        /// </summary>
        public ImportUnitOfMeasureSetClass()
        {
        }

        /// <summary>
        /// Lazily creates the shared instance on the first call and hands back that same object
        /// afterwards. Any state left by one import, such as isIgnoreAll, is therefore visible to
        /// every holder of the instance until the next import resets it.
        /// </summary>
        public static ImportUnitOfMeasureSetClass GetInstance()
        {
            if (m_ImportUnitOfMeasureSetClass == null)
            {
                m_ImportUnitOfMeasureSetClass = new ImportUnitOfMeasureSetClass();
            }
            return m_ImportUnitOfMeasureSetClass;
        }


        /// <summary>
        /// Builds and returns the collection for the table. It returns null when the user answers
        /// No to a warning or when the background worker is cancelled during either pass. The
        /// attribute tells the JIT not to optimise this method. A table with zero rows skips both
        /// loops and returns an empty collection, so the progress division is never reached with a
        /// zero row count.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public UnitOfMeasureSetEntryCollection ImportUnitOfMeasureSetData(string QBFileName, DataTable dt, ref string logDirectory, DefaultAccountSettings defaultSettings)
        {
            // Result collection. New entries are added only after every field of their row has
            // passed its prompts. On the Name path, later rows may append units to entries that
            // are already in it.
            UnitOfMeasureSetEntryCollection UnitOfMeasureCollection = new UnitOfMeasureSetEntryCollection();

            // Reset on every call so that an Abort answer from an earlier import, possibly on the
            // shared singleton, does not silence the prompts of this one.
            isIgnoreAll = false;
            isQuit = false;
            // Separate row counters for the two passes. Each starts at 1 so the first row already
            // reports a non-zero percentage and the last row reaches exactly 100.
            int CmpCount = 1;
            int Count = 1;
            // Precondition: a form named TransactionImporter must be open and must be of type
            // TransactionImporter. Otherwise the OpenForms lookup yields null, or the cast fails,
            // and the method throws before any row is read. The worker supplies both progress
            // reporting and cancellation for the whole method.
            System.ComponentModel.BackgroundWorker bkWorker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;
            // First pass. Each row becomes a new entry, adds units to an entry found by its name,
            // or is skipped. Fields are checked in a fixed order, so a Cancel answer on an early
            // field leaves the later fields of that row unread.
            foreach (DataRow drCSVRow in dt.Rows)
            {
                // Checked before each row. Once cancellation is requested, the next row makes the
                // method return null, and the entries built so far are discarded rather than
                // returned.
                if (bkWorker.CancellationPending != true)
                {
                    // A fixed 100 ms pause per row, so this pass alone takes at least 0.1 s per
                    // row. For example, 50 rows take at least 5 seconds.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer percentage of rows reached. With 3 rows, CmpCount gives 1 × 100
                        // / 3 = 33, then 66, then 100. Any exception from ReportProgress, such as
                        // the one thrown when the worker is not set to report progress, is
                        // swallowed and the import carries on.
                        bkWorker.ReportProgress(CmpCount * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    // Publishes status text such as "2 of 3 records" on the CommonUtilities
                    // instance, using the same counter as the progress figure.
                    CommonUtilities.GetInstance().ValidateRowCount = CmpCount + " of " + dt.Rows.Count + " records";
                    // Incremented before the empty-row test, so a row that is later skipped as
                    // empty still advances both the percentage and the status text.
                    CmpCount++;

                    try
                    {
                        // j counts DBNull cells. isRowEmpty is recalculated for each column and
                        // forced back to false while j is still below the column count. It can
                        // therefore only end true when the last column is null and brings j up to
                        // the count.
                        int j = 0;
                        bool isRowEmpty = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // IsNull is true only for DBNull. A cell holding an empty string
                            // counts as filled and keeps the row.
                            isRowEmpty = drCSVRow.IsNull(dt.Columns[i]);
                            if (isRowEmpty == true)
                            {
                                j = j + 1;
                                // Trace with 3 columns that are all null: j becomes 1, then 2, and
                                // isRowEmpty is reset each time. On the last column j becomes 3
                                // and isRowEmpty stays true. If only the middle column holds a
                                // value, j ends at 2 and the row is kept.
                                if (j != dt.Columns.Count)
                                {
                                    isRowEmpty = false;
                                }
                            }
                        }
                        // Only rows where every column is DBNull are skipped. A table with no
                        // columns never enters the loop, so its rows are not skipped here. Any
                        // error inside this check is swallowed and the row is processed as usual.
                        if ((isRowEmpty == true) && j == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch { }

                    try
                    {
                        // Chooses the path for the row. With a Name column, rows are grouped by
                        // name into shared entries. Without one, every row that gets through its
                        // prompts becomes a separate entry.
                        if (dt.Columns.Contains("Name") == true)
                        {
                            UnitOfMeasureSetEntry UnitOfMeasureEntry = new UnitOfMeasureSetEntry();
                            // The lookup uses the raw cell text first. A name stored truncated to
                            // 31 characters is tried next, so a later row with the same long name
                            // merges into the stored entry.
                            UnitOfMeasureEntry = UnitOfMeasureCollection.FindUnitOfMeasureSetEntry(drCSVRow["Name"].ToString());
                            if (UnitOfMeasureEntry == null && drCSVRow["Name"].ToString().Length > 31)
                            {
                                UnitOfMeasureEntry = UnitOfMeasureCollection.FindUnitOfMeasureSetEntry(drCSVRow["Name"].ToString().Substring(0, 31));
                            }
                            // No stored entry matches this name, so a fresh entry is built from
                            // every mapped column. It joins the collection at the end of this
                            // block.
                            if (UnitOfMeasureEntry == null)
                            {

                                UnitOfMeasureEntry = new UnitOfMeasureSetEntry();
                                // An empty Name cell leaves the entry's Name unset, while the rest
                                // of the row is still mapped and the entry is still added.
                                if (dt.Columns.Contains("Name") == true && drCSVRow["Name"].ToString() != string.Empty)
                                {
                                    // Names are limited to 31 characters here. A 40-character name
                                    // triggers the warning; a name of exactly 31 characters is
                                    // stored without a prompt.
                                    if (drCSVRow["Name"].ToString().Length > 31)
                                    {
                                        // The dialog appears only until the user has answered
                                        // Abort once in this call. After that, the else branch
                                        // stores the full name without asking.
                                        if (isIgnoreAll == false)
                                        {
                                            // The dialog result is compared by the name of its
                                            // enum value. Only Cancel, No, Ignore and Abort are
                                            // tested; any other result leaves Name as it was and
                                            // the row continues.
                                            DialogResult result = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            // Cancel skips the rest of this row. The new entry has
                                            // not been added to the collection yet, so nothing
                                            // from the row is kept.
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            // No ends the whole import. The method returns null,
                                            // and every entry built so far is dropped together
                                            // with the rows not yet read.
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            // Ignore keeps the first 31 characters, so a
                                            // 40-character name loses its last 9. That shortened
                                            // name is the one the truncated lookup above matches
                                            // when a later row carries the same long name.
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString().Substring(0, 31);
                                            }
                                            // Abort stores the full value and sets isIgnoreAll.
                                            // That suppresses every later length and IsActive
                                            // prompt in this call, for all fields and all
                                            // remaining rows.
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Reached when isIgnoreAll is already true: the
                                            // over-length name is stored whole without asking.
                                            UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                    }
                                }

                                // IsActive is mapped only when its column exists. The text <None>
                                // and an empty cell both leave IsActive unset on the entry.
                                if (dt.Columns.Contains("IsActive") == true)
                                {
                                    if (drCSVRow["IsActive"].ToString() != "<None>" && drCSVRow["IsActive"].ToString() != string.Empty)
                                    {
                                        int result;
                                        // Integer text is read as a flag by sign: any value above
                                        // zero gives true, and zero or a negative value gives
                                        // false. So 1 becomes true, 0 false and -3 false. A number
                                        // too large for Int32, such as 99999999999, fails TryParse
                                        // and falls through to the text checks, where it is
                                        // treated as invalid.
                                        if (Int32.TryParse(drCSVRow["IsActive"].ToString(), out result))
                                        {
                                            UnitOfMeasureEntry.IsActive = Convert.ToInt32(drCSVRow["IsActive"].ToString()) > 0 ? "true" : "false";
                                        }
                                        else
                                        {
                                            string isActive = string.Empty;
                                            // The text true or false in any letter case is stored
                                            // lowercased, so TRUE becomes true. Anything else
                                            // marks the value invalid and leads to the prompt
                                            // below.
                                            if (drCSVRow["IsActive"].ToString().ToLower() == "true")
                                            {
                                                UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString().ToLower();
                                            }
                                            else if (drCSVRow["IsActive"].ToString().ToLower() == "false")
                                            {
                                                UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString().ToLower();
                                            }
                                            else
                                            {
                                                isActive = "invalid";
                                            }
                                            // isActive is non-empty only when the text matched
                                            // neither true nor false. The dialog therefore appears
                                            // only for unrecognised values such as yes.
                                            if (isActive != string.Empty)
                                            {
                                                if (isIgnoreAll == false)
                                                {
                                                    DialogResult dlgrslt = CommonUtilities.ShowMessage("This IsActive (" + drCSVRow["IsActive"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                    if (Convert.ToString(dlgrslt) == "Cancel")
                                                    {
                                                        continue;
                                                    }
                                                    if (Convert.ToString(dlgrslt) == "No")
                                                    {
                                                        return null;
                                                    }
                                                    if (Convert.ToString(dlgrslt) == "Ignore")
                                                    {
                                                        // Ignore stores the raw text unchanged, so a value
                                                        // like yes reaches the entry as yes, not as a
                                                        // boolean word.
                                                        UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                                    }
                                                    if (Convert.ToString(dlgrslt) == "Abort")
                                                    {
                                                        isIgnoreAll = true;
                                                        // Abort also stores the raw text, and it silences
                                                        // every later prompt in this call.
                                                        UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                                }
                                            }
                                        }
                                    }
                                }

                                // The type is mapped only from a non-empty cell in an existing
                                // column. Otherwise the entry's UnitOfMeasureType stays as the new
                                // entry left it.
                                if (dt.Columns.Contains("UnitOfMeasureType") == true && drCSVRow["UnitOfMeasureType"].ToString() != string.Empty)
                                {
                                    try
                                    {
                                        // Enum.Parse with ignoreCase set to true normalises the
                                        // spelling, so text matching a member in any letter case
                                        // is stored as that member's own name. Numeric text also
                                        // parses: it becomes the member name when that number is
                                        // defined, and plain digits otherwise.
                                        UnitOfMeasureEntry.UnitOfMeasureType = Convert.ToString((UnitOfMeasureType)Enum.Parse(typeof(UnitOfMeasureType), drCSVRow["UnitOfMeasureType"].ToString(), true));
                                    }
                                    catch
                                    {
                                        // Text that matches no member makes Enum.Parse throw. The
                                        // raw cell text is then stored instead, without any
                                        // prompt.
                                        UnitOfMeasureEntry.UnitOfMeasureType = drCSVRow["UnitOfMeasureType"].ToString();
                                    }
                                }

                                // One BaseUnit per row, filled from the BaseUnitName and
                                // BaseUnitAbbreviation cells. It is attached only if at least one
                                // of them was set.
                                BaseUnit baseUnit = new BaseUnit();
                                // Same 31-character rule and the same four dialog answers as for
                                // Name. Cancel here drops the whole new entry, because the entry
                                // is not yet in the collection.
                                if (dt.Columns.Contains("BaseUnitName") == true && drCSVRow["BaseUnitName"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["BaseUnitName"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This BaseUnitName is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore shortens the base unit name, for example
                                                // from 35 characters to 31.
                                                baseUnit.Name = drCSVRow["BaseUnitName"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort keeps the whole base unit name and stops
                                                // further prompts for this import.
                                                baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                    }
                                }

                                // On this path the abbreviation is read from the column named
                                // BaseUnitAbbreviation.
                                if (dt.Columns.Contains("BaseUnitAbbreviation") == true && drCSVRow["BaseUnitAbbreviation"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["BaseUnitAbbreviation"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This BaseUnitAbbreviation is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 31 characters of the
                                                // abbreviation; a 33-character value loses its last
                                                // 2.
                                                baseUnit.Abbreviation = drCSVRow["BaseUnitAbbreviation"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                baseUnit.Abbreviation = drCSVRow["BaseUnitAbbreviation"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            baseUnit.Abbreviation = drCSVRow["BaseUnitAbbreviation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        baseUnit.Abbreviation = drCSVRow["BaseUnitAbbreviation"].ToString();
                                    }
                                }
                                // A BaseUnit with both fields null is not attached. A row with no
                                // base unit cells therefore leaves the new entry's BaseUnit list
                                // as it started.
                                if (baseUnit.Name != null || baseUnit.Abbreviation != null)
                                {
                                    UnitOfMeasureEntry.BaseUnit.Add(baseUnit);
                                }

                                // One RelatedUnit per row, built from three columns. On the Name
                                // path, each later row with the same name can add another
                                // RelatedUnit to the stored entry.
                                RelatedUnit relatedUnit = new RelatedUnit();
                                if (dt.Columns.Contains("RelatedUnitName") == true && drCSVRow["RelatedUnitName"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["RelatedUnitName"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            // Related unit names over 31 characters raise the same
                                            // warning. A Cancel answer here discards the base unit
                                            // already attached above, together with the unsaved
                                            // entry.
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitName is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                // Abort keeps the full related unit name and sets
                                                // isIgnoreAll for the rest of the call.
                                                relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                    }
                                }

                                if (dt.Columns.Contains("RelatedUnitAbbreviation") == true && drCSVRow["RelatedUnitAbbreviation"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["RelatedUnitAbbreviation"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitAbbreviation is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore cuts the related abbreviation to 31
                                                // characters before it is stored.
                                                relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                    }
                                }

                                // The conversion ratio is kept as text, with its own limit of 5000
                                // characters instead of 31. It is not parsed or checked as a
                                // number here.
                                if (dt.Columns.Contains("RelatedUnitConversionRatio") == true && drCSVRow["RelatedUnitConversionRatio"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["RelatedUnitConversionRatio"].ToString().Length > 5000)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitConversionRatio is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 5000 characters, so a
                                                // 5200-character ratio loses its last 200.
                                                relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString().Substring(0, 5000);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Once isIgnoreAll is set, a ratio of any length is
                                            // stored whole.
                                            relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                    }
                                }
                                // The RelatedUnit is attached when any of its three fields was
                                // set. A row with only a ratio still produces a RelatedUnit whose
                                // name and abbreviation are null.
                                if (relatedUnit.Name != null || relatedUnit.Abbreviation != null || relatedUnit.ConversionRatio != null)
                                {
                                    UnitOfMeasureEntry.RelatedUnit.Add(relatedUnit);
                                }

                                // One DefaultUnit per row, built from DefaultUnitUsedFor and
                                // DefaultUnit. Both fields are limited to 31 characters.
                                DefaultUnit defaultUnit = new DefaultUnit();
                                if (dt.Columns.Contains("DefaultUnitUsedFor") == true && drCSVRow["DefaultUnitUsedFor"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["DefaultUnitUsedFor"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This DefaultUnitUsedFor is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore shortens DefaultUnitUsedFor to 31
                                                // characters.
                                                defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                    }
                                }

                                if (dt.Columns.Contains("DefaultUnit") == true && drCSVRow["DefaultUnit"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["DefaultUnit"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This DefaultUnit is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore shortens the DefaultUnit value to 31
                                                // characters.
                                                defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                    }
                                }

                                // The DefaultUnit is left off when both of its fields are null, as
                                // happens when both cells are empty or their columns are missing.
                                if (defaultUnit.UnitUsedFor != null || defaultUnit.Unit != null)
                                {
                                    UnitOfMeasureEntry.DefaultUnit.Add(defaultUnit);
                                }
                                // The entry joins the collection only here, after every prompt for
                                // the row. A Cancel anywhere above therefore leaves the collection
                                // untouched. Later rows with the same name reach the else branch
                                // below.
                                UnitOfMeasureCollection.Add(UnitOfMeasureEntry);
                            }
                            else
                            {
                                // A row whose name matches a stored entry adds no base unit. This
                                // BaseUnit has no fields set, so the null check below leaves the
                                // entry's BaseUnit list as it was. The name, IsActive and type
                                // cells of such a row are not read either.
                                BaseUnit baseUnit = new BaseUnit();
                                if (baseUnit.Name != null || baseUnit.Abbreviation != null)
                                {
                                    UnitOfMeasureEntry.BaseUnit.Add(baseUnit);
                                }

                                // The related unit cells of a repeat row are read with the same
                                // rules as for a new entry. The result is appended to the stored
                                // entry, which is how one set gathers several related units across
                                // rows.
                                RelatedUnit relatedUnit = new RelatedUnit();
                                if (dt.Columns.Contains("RelatedUnitName") == true && drCSVRow["RelatedUnitName"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["RelatedUnitName"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitName is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel here skips the rest of the row. Nothing
                                                // from this row has been attached yet, so the stored
                                                // entry is unchanged.
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore truncates the related name to 31 characters
                                                // before it is appended to the stored entry.
                                                relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                    }
                                }

                                if (dt.Columns.Contains("RelatedUnitAbbreviation") == true && drCSVRow["RelatedUnitAbbreviation"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["RelatedUnitAbbreviation"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitAbbreviation is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore truncates the related abbreviation to 31
                                                // characters on this path as well.
                                                relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                    }
                                }

                                if (dt.Columns.Contains("RelatedUnitConversionRatio") == true && drCSVRow["RelatedUnitConversionRatio"].ToString() != string.Empty)
                                {
                                    // The 5000-character ratio limit applies to repeat rows too.
                                    if (drCSVRow["RelatedUnitConversionRatio"].ToString().Length > 5000)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitConversionRatio is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore keeps the first 5000 characters of the
                                                // ratio for the appended related unit.
                                                relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString().Substring(0, 5000);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                    }
                                }
                                if (relatedUnit.Name != null || relatedUnit.Abbreviation != null || relatedUnit.ConversionRatio != null)
                                {
                                    // Appended directly to the entry that is already in the
                                    // collection. The change takes effect at once and stays even
                                    // if a later prompt on this row returns Cancel.
                                    UnitOfMeasureEntry.RelatedUnit.Add(relatedUnit);
                                }

                                // The default unit of a repeat row is read like the new-entry case
                                // and appended to the stored entry's DefaultUnit list.
                                DefaultUnit defaultUnit = new DefaultUnit();
                                if (dt.Columns.Contains("DefaultUnitUsedFor") == true && drCSVRow["DefaultUnitUsedFor"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["DefaultUnitUsedFor"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This DefaultUnitUsedFor is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore shortens DefaultUnitUsedFor to 31
                                                // characters before it is appended.
                                                defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                    }
                                }

                                if (dt.Columns.Contains("DefaultUnit") == true && drCSVRow["DefaultUnit"].ToString() != string.Empty)
                                {
                                    if (drCSVRow["DefaultUnit"].ToString().Length > 31)
                                    {
                                        if (isIgnoreAll == false)
                                        {
                                            DialogResult result = CommonUtilities.ShowMessage("This DefaultUnit is exceeded maximum length of quickbooks."
                                                    + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (Convert.ToString(result) == "Cancel")
                                            {
                                                // Cancel here leaves the related unit appended above
                                                // in place, because that Add has already run. Only
                                                // this row's default unit is lost.
                                                continue;
                                            }
                                            if (Convert.ToString(result) == "No")
                                            {
                                                return null;
                                            }
                                            if (Convert.ToString(result) == "Ignore")
                                            {
                                                // Ignore shortens DefaultUnit to 31 characters for
                                                // the appended default unit.
                                                defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString().Substring(0, 31);
                                            }
                                            if (Convert.ToString(result) == "Abort")
                                            {
                                                isIgnoreAll = true;
                                                defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                            }
                                        }
                                        else
                                        {
                                            defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                    }
                                }

                                if (defaultUnit.UnitUsedFor != null || defaultUnit.Unit != null)
                                {
                                    // Nothing is added to the collection here. A repeat row only
                                    // appends units to the entry that the lookup returned.
                                    UnitOfMeasureEntry.DefaultUnit.Add(defaultUnit);
                                }
                            }

                        }
                        else
                        {
                            // Without a Name column there is no lookup. Each row that gets through
                            // its prompts becomes its own entry, so two rows are never merged.
                            UnitOfMeasureSetEntry UnitOfMeasureEntry = new UnitOfMeasureSetEntry();

                            if (dt.Columns.Contains("Name") == true && drCSVRow["Name"].ToString() != string.Empty)
                            {
                                if (drCSVRow["Name"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This Name is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                    }
                                }
                                else
                                {
                                    UnitOfMeasureEntry.Name = drCSVRow["Name"].ToString();
                                }
                            }

                            // IsActive follows the same rules as on the Name path. Integers map to
                            // true or false by sign, the text true or false is lowercased, and any
                            // other text goes through the prompt.
                            if (dt.Columns.Contains("IsActive") == true)
                            {
                                if (drCSVRow["IsActive"].ToString() != "<None>" && drCSVRow["IsActive"].ToString() != string.Empty)
                                {
                                    int result;
                                    if (Int32.TryParse(drCSVRow["IsActive"].ToString(), out result))
                                    {
                                        UnitOfMeasureEntry.IsActive = Convert.ToInt32(drCSVRow["IsActive"].ToString()) > 0 ? "true" : "false";
                                    }
                                    else
                                    {
                                        string isActive = string.Empty;
                                        if (drCSVRow["IsActive"].ToString().ToLower() == "true")
                                        {
                                            UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString().ToLower();
                                        }
                                        else if (drCSVRow["IsActive"].ToString().ToLower() == "false")
                                        {
                                            UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString().ToLower();
                                        }
                                        else
                                        {
                                            isActive = "invalid";
                                        }
                                        if (isActive != string.Empty)
                                        {
                                            if (isIgnoreAll == false)
                                            {
                                                // For unrecognised IsActive text, Cancel drops this
                                                // row's entry, No returns null for the whole import,
                                                // and Ignore or Abort store the text as given.
                                                DialogResult dlgrslt = CommonUtilities.ShowMessage("This IsActive (" + drCSVRow["IsActive"].ToString() + ") is invalid for this mapping." + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                                if (Convert.ToString(dlgrslt) == "Cancel")
                                                {
                                                    continue;
                                                }
                                                if (Convert.ToString(dlgrslt) == "No")
                                                {
                                                    return null;
                                                }
                                                if (Convert.ToString(dlgrslt) == "Ignore")
                                                {
                                                    UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                                }
                                                if (Convert.ToString(dlgrslt) == "Abort")
                                                {
                                                    isIgnoreAll = true;
                                                    UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                UnitOfMeasureEntry.IsActive = drCSVRow["IsActive"].ToString();
                                            }
                                        }
                                    }
                                }
                            }

                            // The type is normalised through Enum.Parse exactly as on the Name
                            // path, falling back to the raw text when parsing fails.
                            if (dt.Columns.Contains("UnitOfMeasureType") == true && drCSVRow["UnitOfMeasureType"].ToString() != string.Empty)
                            {
                                try
                                {
                                    UnitOfMeasureEntry.UnitOfMeasureType = Convert.ToString((UnitOfMeasureType)Enum.Parse(typeof(UnitOfMeasureType), drCSVRow["UnitOfMeasureType"].ToString(), true));
                                }
                                catch
                                {
                                    UnitOfMeasureEntry.UnitOfMeasureType = drCSVRow["UnitOfMeasureType"].ToString();
                                }
                            }

                            // Base unit for this path. Cancel on any over-length base field drops
                            // the row's new entry before it is added.
                            BaseUnit baseUnit = new BaseUnit();
                            if (dt.Columns.Contains("BaseUnitName") == true && drCSVRow["BaseUnitName"].ToString() != string.Empty)
                            {
                                if (drCSVRow["BaseUnitName"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This BaseUnitName is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore keeps the first 31 characters of the base
                                            // unit name.
                                            baseUnit.Name = drCSVRow["BaseUnitName"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                    }
                                }
                                else
                                {
                                    baseUnit.Name = drCSVRow["BaseUnitName"].ToString();
                                }
                            }

                            // On this path the base abbreviation comes from the column named
                            // BaseAbbreviation; the Name path reads BaseUnitAbbreviation instead.
                            if (dt.Columns.Contains("BaseAbbreviation") == true && drCSVRow["BaseAbbreviation"].ToString() != string.Empty)
                            {
                                if (drCSVRow["BaseAbbreviation"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This BaseAbbreviation is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            baseUnit.Abbreviation = drCSVRow["BaseAbbreviation"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            // Abort keeps the full base abbreviation and silences
                                            // later prompts in this call.
                                            baseUnit.Abbreviation = drCSVRow["BaseAbbreviation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        baseUnit.Abbreviation = drCSVRow["BaseAbbreviation"].ToString();
                                    }
                                }
                                else
                                {
                                    baseUnit.Abbreviation = drCSVRow["BaseAbbreviation"].ToString();
                                }
                            }

                            // The BaseUnit is attached only when its name or abbreviation was set.
                            if (baseUnit.Name != null || baseUnit.Abbreviation != null)
                            {
                                UnitOfMeasureEntry.BaseUnit.Add(baseUnit);
                            }

                            // Related unit for a row without a Name column. Name and abbreviation
                            // are limited to 31 characters and the ratio to 5000.
                            RelatedUnit relatedUnit = new RelatedUnit();

                            if (dt.Columns.Contains("RelatedUnitName") == true && drCSVRow["RelatedUnitName"].ToString() != string.Empty)
                            {
                                if (drCSVRow["RelatedUnitName"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitName is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                    }
                                }
                                else
                                {
                                    relatedUnit.Name = drCSVRow["RelatedUnitName"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("RelatedUnitAbbreviation") == true && drCSVRow["RelatedUnitAbbreviation"].ToString() != string.Empty)
                            {
                                if (drCSVRow["RelatedUnitAbbreviation"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitAbbreviation is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore cuts the related abbreviation to 31
                                            // characters.
                                            relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                    }
                                }
                                else
                                {
                                    relatedUnit.Abbreviation = drCSVRow["RelatedUnitAbbreviation"].ToString();
                                }
                            }

                            // Ratio text over 5000 characters raises the prompt; Ignore cuts it to
                            // exactly 5000.
                            if (dt.Columns.Contains("RelatedUnitConversionRatio") == true && drCSVRow["RelatedUnitConversionRatio"].ToString() != string.Empty)
                            {
                                if (drCSVRow["RelatedUnitConversionRatio"].ToString().Length > 5000)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This RelatedUnitConversionRatio is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString().Substring(0, 5000);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                    }
                                }
                                else
                                {
                                    relatedUnit.ConversionRatio = drCSVRow["RelatedUnitConversionRatio"].ToString();
                                }
                            }
                            // Attached when at least one of name, abbreviation or ratio was set.
                            if (relatedUnit.Name != null || relatedUnit.Abbreviation != null || relatedUnit.ConversionRatio != null)
                            {
                                UnitOfMeasureEntry.RelatedUnit.Add(relatedUnit);
                            }

                            // Default unit fields use the 31-character limit here, as on the Name
                            // path.
                            DefaultUnit defaultUnit = new DefaultUnit();

                            if (dt.Columns.Contains("DefaultUnitUsedFor") == true && drCSVRow["DefaultUnitUsedFor"].ToString() != string.Empty)
                            {
                                if (drCSVRow["DefaultUnitUsedFor"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This DefaultUnitUsedFor is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore shortens DefaultUnitUsedFor to 31 characters.
                                            defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                    }
                                }
                                else
                                {
                                    defaultUnit.UnitUsedFor = drCSVRow["DefaultUnitUsedFor"].ToString();
                                }
                            }

                            if (dt.Columns.Contains("DefaultUnit") == true && drCSVRow["DefaultUnit"].ToString() != string.Empty)
                            {
                                if (drCSVRow["DefaultUnit"].ToString().Length > 31)
                                {
                                    if (isIgnoreAll == false)
                                    {
                                        DialogResult result = CommonUtilities.ShowMessage("This DefaultUnit is exceeded maximum length of quickbooks."
                                                + "If you press cancel this record will not be added to QuickBooks." + "If Ignore it will proceed.", System.Windows.Forms.MessageBoxIcon.Warning);
                                        if (Convert.ToString(result) == "Cancel")
                                        {
                                            continue;
                                        }
                                        if (Convert.ToString(result) == "No")
                                        {
                                            return null;
                                        }
                                        if (Convert.ToString(result) == "Ignore")
                                        {
                                            // Ignore shortens DefaultUnit to 31 characters.
                                            defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString().Substring(0, 31);
                                        }
                                        if (Convert.ToString(result) == "Abort")
                                        {
                                            isIgnoreAll = true;
                                            defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                        }
                                    }
                                    else
                                    {
                                        defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                    }
                                }
                                else
                                {
                                    defaultUnit.Unit = drCSVRow["DefaultUnit"].ToString();
                                }
                            }
                            // An entry that ends up with no default unit still reaches the
                            // collection. Only a DefaultUnit with both fields null is left out.
                            if (defaultUnit.UnitUsedFor != null || defaultUnit.Unit != null)
                            {
                                UnitOfMeasureEntry.DefaultUnit.Add(defaultUnit);
                            }
                            // Each surviving row is added as a separate entry, so the collection
                            // can hold several entries with identical field values.
                            UnitOfMeasureCollection.Add(UnitOfMeasureEntry);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while mapping a row shows its message in a box and skips
                        // that row. On the Name path, units already appended to a stored entry
                        // stay there.
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                        continue;
                    }
                }
                else
                {
                    // Cancellation during the first pass returns null, discarding the partly built
                    // collection.
                    return null;
                }
            }
            // A second pass over the same rows that changes no data. It pauses 100 ms per row and
            // reports progress again from the start, so a 3-row table shows 33, 66 and 100 a
            // second time.
            foreach (DataRow drCSVRow in dt.Rows)
            {
                if (bkWorker.CancellationPending != true)
                {
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Same integer percentage as the first pass, driven by Count. Exceptions
                        // from ReportProgress are again swallowed.
                        bkWorker.ReportProgress(Count * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    Count++;
                }
                else
                {
                    // Cancellation during this pass also returns null, even though the collection
                    // is complete by then.
                    return null;
                }
            }
            // Reached only after both passes finish without cancellation and without a No answer.
            // The collection may be empty, for example when every row was all DBNull or was
            // skipped by Cancel.
            return UnitOfMeasureCollection;
        }

    }
}
