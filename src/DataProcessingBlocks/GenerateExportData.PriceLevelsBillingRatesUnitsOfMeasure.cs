/*
 * Flattens three kinds of list records into DataTables for export: price levels, billing rates and
 * units of measure. Each method creates a table of string columns, walks its input collection and
 * adds one row per per-item or per-unit entry, repeating the record's own fields on every such
 * row. When a record has no entries, it gets a single row of only those fields. A null record
 * field is written as an empty string, and that empty string is also assigned back onto the source
 * object, so the call changes its input. Cells a row never assigns stay DBNull rather than empty.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QueryPair = System.Collections.Generic.KeyValuePair<string, string>;
using QueryPairList = System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>;
using System.Xml.XPath;
using System.Management;



namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// This is the public function for creating PriceLevel datatable.
        /// </summary>
        /// <param name="QbPriceLevelListColl"></param>
        /// <returns>System.Data.DataTable</returns>
        public System.Data.DataTable  CreatePriceLevelDataTable(Streams.PriceLevelListCollection QbPriceLevelListColl)
        {
            // Columns are added by name only, so every column holds strings and values such as
            // CustomPrice are stored as text; the order of these calls is the column order of the
            // returned table.
            System.Data.DataTable dataTable = new System.Data.DataTable();

            dataTable.Columns.Add("ListID");
            dataTable.Columns.Add("TimeCreated");
            dataTable.Columns.Add("TimeModified");
            dataTable.Columns.Add("EditSequence");
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("IsActive");
            dataTable.Columns.Add("PriceLevelType");
            dataTable.Columns.Add("PriceLevelFixedPercentage");
            dataTable.Columns.Add("ItemRefFullName");
            dataTable.Columns.Add("CustomPrice");
            dataTable.Columns.Add("CustomPricePercent");
            dataTable.Columns.Add("CurrencyRef");

            // Each price level yields either one row per leading non-null ItemRef entry, or one
            // row of its own fields only.
            foreach (Streams.PriceLevelList QbPriceLevel in QbPriceLevelListColl)
            {
                // itemrefcount advances in step with i, so it always equals i. It indexes ItemRef,
                // CustomPrice and CustomPricePercent at the same position, so entry k of each
                // array describes the same item. CustomPrice and CustomPricePercent must therefore
                // be at least as long as the part of ItemRef that is read.
                int itemrefcount = 0;
                // Set to 1 once any item row is added. The block after the loop reads it to decide
                // whether this price level still needs a row of its own.
                int coutRow = 0;
                for (int i = 0; i < (QbPriceLevel.ItemRef).Length; i++)
                {

                    // The first null entry ends the scan, and entries after it are never emitted.
                    // Example: ItemRef {"A","B",null,"C"} gives rows for A and B only, and C is
                    // skipped.
                    if (QbPriceLevel.ItemRef[itemrefcount] == null)
                        break;

                    System.Data.DataRow ravi = dataTable.NewRow();
                    coutRow = 1;
                    string val;
                    // The chained assignment puts the value, or an empty string for null, into the
                    // row and then stores that same value back on the source object. Later rows
                    // for this price level therefore read the already-replaced value.
                    ravi["ListID"] = val = QbPriceLevel.ListID == null ? string.Empty : QbPriceLevel.ListID; QbPriceLevel.ListID = val;
                    ravi["TimeCreated"] = val = QbPriceLevel.TimeCreated == null ? string.Empty : QbPriceLevel.TimeCreated; QbPriceLevel.TimeCreated = val;
                    ravi["TimeModified"] = val = QbPriceLevel.TimeModified == null ? string.Empty : QbPriceLevel.TimeModified; QbPriceLevel.TimeModified = val;
                    ravi["EditSequence"] = val = QbPriceLevel.EditSequence == null ? string.Empty : QbPriceLevel.EditSequence; QbPriceLevel.EditSequence = val;
                    ravi["Name"] = val = QbPriceLevel.Name == null ? string.Empty : QbPriceLevel.Name; QbPriceLevel.Name = val;
                    ravi["IsActive"] = val = QbPriceLevel.IsActive == null ? string.Empty : QbPriceLevel.IsActive; QbPriceLevel.IsActive = val;
                    ravi["PriceLevelType"] = val = QbPriceLevel.PriceLevelType == null ? string.Empty : QbPriceLevel.PriceLevelType; QbPriceLevel.PriceLevelType = val;
                    ravi["PriceLevelFixedPercentage"] = val = QbPriceLevel.PriceLevelFixedPercentage == null ? string.Empty : QbPriceLevel.PriceLevelFixedPercentage; QbPriceLevel.PriceLevelFixedPercentage = val;
                    ravi["CurrencyRef"] = val = QbPriceLevel.CurrencyRef == null ? string.Empty : QbPriceLevel.CurrencyRef; QbPriceLevel.CurrencyRef = val;

                    if (QbPriceLevel.ItemRef[itemrefcount] != null)
                    {
                        if (QbPriceLevel.ItemRef[itemrefcount] == null)
                            ravi["ItemRefFullName"] = string.Empty;
                        else
                            ravi["ItemRefFullName"] = QbPriceLevel.ItemRef[itemrefcount];

                        // CustomPrice holds nullable values. A missing value becomes an empty
                        // string, and a present one is converted to text by the string column.
                        if (QbPriceLevel.CustomPrice[itemrefcount].HasValue==false)
                            ravi["CustomPrice"] = string.Empty;
                        else
                            ravi["CustomPrice"] = QbPriceLevel.CustomPrice[itemrefcount];

                        // CustomPricePercent is tested against null directly, and a null entry
                        // becomes an empty string.
                        if (QbPriceLevel.CustomPricePercent[itemrefcount] == null)
                            ravi["CustomPricePercent"] = string.Empty;
                        else
                            ravi["CustomPricePercent"] = QbPriceLevel.CustomPricePercent[itemrefcount];

                    }

                    // One row per item entry, each repeating the price level's own fields
                    // alongside that item's name and prices.
                    dataTable.Rows.Add(ravi);
                    itemrefcount++;
                }


                // This runs when no item row was added, that is, when ItemRef is empty or its
                // first entry is null. The row carries only the price level's own fields, and
                // ItemRefFullName, CustomPrice and CustomPricePercent stay DBNull.
                if (coutRow != 1)
                {
                    System.Data.DataRow ravi = dataTable.NewRow();
                    string val;
                    ravi["ListID"] = val = QbPriceLevel.ListID == null ? string.Empty : QbPriceLevel.ListID; QbPriceLevel.ListID = val;
                    ravi["TimeCreated"] = val = QbPriceLevel.TimeCreated == null ? string.Empty : QbPriceLevel.TimeCreated; QbPriceLevel.TimeCreated = val;
                    ravi["TimeModified"] = val = QbPriceLevel.TimeModified == null ? string.Empty : QbPriceLevel.TimeModified; QbPriceLevel.TimeModified = val;
                    ravi["EditSequence"] = val = QbPriceLevel.EditSequence == null ? string.Empty : QbPriceLevel.EditSequence; QbPriceLevel.EditSequence = val;
                    ravi["Name"] = val = QbPriceLevel.Name == null ? string.Empty : QbPriceLevel.Name; QbPriceLevel.Name = val;
                    ravi["IsActive"] = val = QbPriceLevel.IsActive == null ? string.Empty : QbPriceLevel.IsActive; QbPriceLevel.IsActive = val;
                    ravi["PriceLevelType"] = val = QbPriceLevel.PriceLevelType == null ? string.Empty : QbPriceLevel.PriceLevelType; QbPriceLevel.PriceLevelType = val;
                    ravi["PriceLevelFixedPercentage"] = val = QbPriceLevel.PriceLevelFixedPercentage == null ? string.Empty : QbPriceLevel.PriceLevelFixedPercentage; QbPriceLevel.PriceLevelFixedPercentage = val;
                    ravi["CurrencyRef"] = val = QbPriceLevel.CurrencyRef == null ? string.Empty : QbPriceLevel.CurrencyRef; QbPriceLevel.CurrencyRef = val;
                    dataTable.Rows.Add(ravi);
                }

            }
            // The name is set after the rows are filled and is carried by the returned table.
            dataTable.TableName = "Price Level";
            return dataTable;
        }

        /// <summary>
        /// This is the public function for creating BillingRate datatable.
        /// </summary>
        /// <param name="QbBillingRateListColl"></param>
        /// <returns>System.Data.DataTable</returns>
        public System.Data.DataTable CreateBillingRateDataTable(Streams.QBBillingRateListCollection QbBillingRateListColl)
        {
            // Same layout as the price level table: string columns, with the item columns last and
            // filled per entry.
            System.Data.DataTable dataTable = new System.Data.DataTable();

            dataTable.Columns.Add("ListID");
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("BillingRateType");
            dataTable.Columns.Add("FixedBillingRate");
            dataTable.Columns.Add("ItemRefFullName");
            dataTable.Columns.Add("CustomRate");
            dataTable.Columns.Add("CustomRatePercent");

            // Each billing rate yields one row per leading non-null ItemRefFullName entry, or one
            // row of its own fields when there are none.
            foreach (Streams.BillingRateList QbBillingRate in QbBillingRateListColl)
            {
                // itemrefcount always equals i. It indexes ItemRefFullName, CustomRate and
                // CustomRatePercent at the same position, so the rate arrays must be at least as
                // long as the part of ItemRefFullName that is read.
                int itemrefcount = 0;
                int coutRow = 0;
                for (int i = 0; i < (QbBillingRate.ItemRefFullName).Length; i++)
                {

                    // Stops at the first null name. Example: {"X",null,"Y"} emits a row for X
                    // only.
                    if (QbBillingRate.ItemRefFullName[itemrefcount] == null)
                        break;

                    System.Data.DataRow ravi = dataTable.NewRow();
                    coutRow = 1;
                    string val;
                    // Null fields become empty strings both in the row and on the source billing
                    // rate.
                    ravi["ListID"] = val = QbBillingRate.ListID == null ? string.Empty : QbBillingRate.ListID; QbBillingRate.ListID = val;
                    ravi["Name"] = val = QbBillingRate.Name == null ? string.Empty : QbBillingRate.Name; QbBillingRate.Name = val;
                    ravi["BillingRateType"] = val = QbBillingRate.BillingRateType == null ? string.Empty : QbBillingRate.BillingRateType; QbBillingRate.BillingRateType = val;
                    ravi["FixedBillingRate"] = val = QbBillingRate.FixedBillingRate == null ? string.Empty : QbBillingRate.FixedBillingRate; QbBillingRate.FixedBillingRate = val;

                    if (QbBillingRate.ItemRefFullName[itemrefcount] != null)
                    {
                        if (QbBillingRate.ItemRefFullName[itemrefcount] == null)
                            ravi["ItemRefFullName"] = string.Empty;
                        else
                            ravi["ItemRefFullName"] = QbBillingRate.ItemRefFullName[itemrefcount];

                        // CustomRate entries are nullable. An absent value is written as an empty
                        // string, and a present one is stored as text.
                        if (QbBillingRate.CustomRate[itemrefcount].HasValue == false)
                            ravi["CustomRate"] = string.Empty;
                        else
                            ravi["CustomRate"] = QbBillingRate.CustomRate[itemrefcount];

                        // CustomRatePercent entries are tested against null directly.
                        if (QbBillingRate.CustomRatePercent[itemrefcount] == null)
                            ravi["CustomRatePercent"] = string.Empty;
                        else
                            ravi["CustomRatePercent"] = QbBillingRate.CustomRatePercent[itemrefcount];

                    }

                    // Adds one row for this item entry. itemrefcount is then advanced so the next
                    // pass reads the next position in all three arrays.
                    dataTable.Rows.Add(ravi);
                    itemrefcount++;
                }


                // This runs when ItemRefFullName is empty or starts with null. The row holds
                // ListID, Name, BillingRateType and FixedBillingRate, and the item columns stay
                // DBNull.
                if (coutRow != 1)
                {
                    System.Data.DataRow ravi = dataTable.NewRow();
                    string val;
                    ravi["ListID"] = val = QbBillingRate.ListID == null ? string.Empty : QbBillingRate.ListID; QbBillingRate.ListID = val;
                    ravi["Name"] = val = QbBillingRate.Name == null ? string.Empty : QbBillingRate.Name; QbBillingRate.Name = val;
                    ravi["BillingRateType"] = val = QbBillingRate.BillingRateType == null ? string.Empty : QbBillingRate.BillingRateType; QbBillingRate.BillingRateType = val;
                    ravi["FixedBillingRate"] = val = QbBillingRate.FixedBillingRate == null ? string.Empty : QbBillingRate.FixedBillingRate; QbBillingRate.FixedBillingRate = val;

                    dataTable.Rows.Add(ravi);
                }

            }
            // The returned table carries this name.
            dataTable.TableName = "Billing Rate";
            return dataTable;
        }

        /// <summary>
        /// This is the public function for creating UnitOfMeasureList datatable.
        /// </summary>
        /// <param name="QbUnitOfMeasureListColl"></param>
        /// <returns>System.Data.DataTable</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public System.Data.DataTable CreateUnitOfMeasureDataTable(Streams.QBUnitOfMeasureListCollection QbUnitOfMeasureListColl)
        {
            // The MethodImpl attribute on this method keeps the JIT from optimizing it. Rows are
            // built in three separate groups, and a single unit can contribute to more than one
            // group.
            System.Data.DataTable dataTable = new System.Data.DataTable();

            dataTable.Columns.Add("ListID");
            dataTable.Columns.Add("TimeCreated");
            dataTable.Columns.Add("TimeModified");
            dataTable.Columns.Add("Name");
            dataTable.Columns.Add("IsActive");
            dataTable.Columns.Add("UnitOfMeasureType");
            dataTable.Columns.Add("BaseUnitName");
            dataTable.Columns.Add("BaseUnitAbbreviation");

            // These three columns are filled only on related-unit rows.
            dataTable.Columns.Add("RelatedUnitName");
            dataTable.Columns.Add("RelatedUnitAbbreviation");
            dataTable.Columns.Add("RelatedUnitConversionRatio");

            // These two columns are filled only on default-unit rows.
            dataTable.Columns.Add("DefaultUnitUsedFor");
            dataTable.Columns.Add("DefaultUnit");




            // Example: a unit with two related units and one default unit yields three rows, two
            // related rows then one default row, and no base-only row.
            foreach (Streams.UnitOfMeasureList QbUnit in QbUnitOfMeasureListColl)
            {
                // Each counter advances once per pass of its own loop, so it equals that loop's i.
                // It indexes the parallel lists of that group.
                int RelatedCount = 0;
                int DefaultCount = 0;

                // The base-only row is added only when the unit has neither related units nor
                // default units. All related and default columns stay DBNull.
                if (QbUnit.RelatedUnitName.Count == 0 && QbUnit.DefaultUnitUsedFor.Count == 0)
                {
                    System.Data.DataRow ravi = dataTable.NewRow();
                    string val;
                    // Null fields are replaced with empty strings in the row and on the source
                    // unit, so the later groups read empty strings for them.
                    ravi["ListID"] = val = QbUnit.ListID == null ? string.Empty : QbUnit.ListID; QbUnit.ListID = val;
                    ravi["TimeCreated"] = val = QbUnit.TimeCreated == null ? string.Empty : QbUnit.TimeCreated; QbUnit.TimeCreated = val;
                    ravi["TimeModified"] = val = QbUnit.TimeModified == null ? string.Empty : QbUnit.TimeModified; QbUnit.TimeModified = val;
                    ravi["Name"] = val = QbUnit.Name == null ? string.Empty : QbUnit.Name; QbUnit.Name = val;
                    ravi["IsActive"] = val = QbUnit.IsActive == null ? string.Empty : QbUnit.IsActive; QbUnit.IsActive = val;
                    ravi["UnitOfMeasureType"] = val = QbUnit.UnitOfMeasureType == null ? string.Empty : QbUnit.UnitOfMeasureType; QbUnit.UnitOfMeasureType = val;
                    ravi["BaseUnitName"] = val = QbUnit.BaseUnitName == null ? string.Empty : QbUnit.BaseUnitName; QbUnit.BaseUnitName = val;
                    ravi["BaseUnitAbbreviation"] = val = QbUnit.BaseUnitAbbreviation == null ? string.Empty : QbUnit.BaseUnitAbbreviation; QbUnit.BaseUnitAbbreviation = val;
                    dataTable.Rows.Add(ravi);
                }

                // One row per entry in RelatedUnitName, with the unit's base fields repeated on
                // each row.
                if (QbUnit.RelatedUnitName.Count!=0)
                {
                    for (int i = 0; i < QbUnit.RelatedUnitName.Count; i++)
                    {
                        System.Data.DataRow ravi = dataTable.NewRow();
                        string val;
                        ravi["ListID"] = val = QbUnit.ListID == null ? string.Empty : QbUnit.ListID; QbUnit.ListID = val;
                        ravi["TimeCreated"] = val = QbUnit.TimeCreated == null ? string.Empty : QbUnit.TimeCreated; QbUnit.TimeCreated = val;
                        ravi["TimeModified"] = val = QbUnit.TimeModified == null ? string.Empty : QbUnit.TimeModified; QbUnit.TimeModified = val;
                        ravi["Name"] = val = QbUnit.Name == null ? string.Empty : QbUnit.Name; QbUnit.Name = val;
                        ravi["IsActive"] = val = QbUnit.IsActive == null ? string.Empty : QbUnit.IsActive; QbUnit.IsActive = val;
                        ravi["UnitOfMeasureType"] = val = QbUnit.UnitOfMeasureType == null ? string.Empty : QbUnit.UnitOfMeasureType; QbUnit.UnitOfMeasureType = val;
                        ravi["BaseUnitName"] = val = QbUnit.BaseUnitName == null ? string.Empty : QbUnit.BaseUnitName; QbUnit.BaseUnitName = val;
                        ravi["BaseUnitAbbreviation"] = val = QbUnit.BaseUnitAbbreviation == null ? string.Empty : QbUnit.BaseUnitAbbreviation; QbUnit.BaseUnitAbbreviation = val;


                        // ElementAtOrDefault gives null when the list has no entry at that
                        // position, so a shorter list yields an empty string instead of an
                        // exception. Example: names {"box","case"} with abbreviations {"bx"} gives
                        // an empty abbreviation on the "case" row.
                        if (QbUnit.RelatedUnitName.Count == 0 || QbUnit.RelatedUnitName.ElementAtOrDefault(RelatedCount) == null)
                            ravi["RelatedUnitName"] = string.Empty;
                        else
                            ravi["RelatedUnitName"] = QbUnit.RelatedUnitName[RelatedCount];

                        // RelatedUnitAbbreviation is paired with RelatedUnitName by position.
                        if (QbUnit.RelatedUnitAbbreviation.Count == 0 || QbUnit.RelatedUnitAbbreviation.ElementAtOrDefault(RelatedCount) == null)
                            ravi["RelatedUnitAbbreviation"] = string.Empty;
                        else
                            ravi["RelatedUnitAbbreviation"] = QbUnit.RelatedUnitAbbreviation[RelatedCount];

                        // RelatedUnitConversionRatio is paired with RelatedUnitName by the same
                        // position.
                        if (QbUnit.RelatedUnitConversionRatio.Count == 0 || QbUnit.RelatedUnitConversionRatio.ElementAtOrDefault(RelatedCount) == null)
                            ravi["RelatedUnitConversionRatio"] = string.Empty;
                        else
                            ravi["RelatedUnitConversionRatio"] = QbUnit.RelatedUnitConversionRatio[RelatedCount];


                        // The Default columns of this row stay DBNull, because default units get
                        // rows of their own below.
                        dataTable.Rows.Add(ravi);
                        RelatedCount++;
                    }
                }

                // One row per entry in DefaultUnitUsedFor. These rows are added after every
                // related row of the same unit and do not share rows with it.
                if (QbUnit.DefaultUnitUsedFor.Count != 0)
                {
                    for (int i = 0; i < QbUnit.DefaultUnitUsedFor.Count; i++)
                    {
                        System.Data.DataRow ravi = dataTable.NewRow();
                        string val;
                        ravi["ListID"] = val = QbUnit.ListID == null ? string.Empty : QbUnit.ListID; QbUnit.ListID = val;
                        ravi["TimeCreated"] = val = QbUnit.TimeCreated == null ? string.Empty : QbUnit.TimeCreated; QbUnit.TimeCreated = val;
                        ravi["TimeModified"] = val = QbUnit.TimeModified == null ? string.Empty : QbUnit.TimeModified; QbUnit.TimeModified = val;
                        ravi["Name"] = val = QbUnit.Name == null ? string.Empty : QbUnit.Name; QbUnit.Name = val;
                        ravi["IsActive"] = val = QbUnit.IsActive == null ? string.Empty : QbUnit.IsActive; QbUnit.IsActive = val;
                        ravi["UnitOfMeasureType"] = val = QbUnit.UnitOfMeasureType == null ? string.Empty : QbUnit.UnitOfMeasureType; QbUnit.UnitOfMeasureType = val;
                        ravi["BaseUnitName"] = val = QbUnit.BaseUnitName == null ? string.Empty : QbUnit.BaseUnitName; QbUnit.BaseUnitName = val;
                        ravi["BaseUnitAbbreviation"] = val = QbUnit.BaseUnitAbbreviation == null ? string.Empty : QbUnit.BaseUnitAbbreviation; QbUnit.BaseUnitAbbreviation = val;

                        // Reads by position with ElementAtOrDefault, so an absent or null entry
                        // becomes an empty string.
                        if (QbUnit.DefaultUnitUsedFor.Count == 0 || QbUnit.DefaultUnitUsedFor.ElementAtOrDefault(DefaultCount) == null)
                            ravi["DefaultUnitUsedFor"] = string.Empty;
                        else
                            ravi["DefaultUnitUsedFor"] = QbUnit.DefaultUnitUsedFor[DefaultCount];

                        // DefaultUnit is paired with DefaultUnitUsedFor by position. A shorter
                        // DefaultUnit list leaves the later rows with an empty DefaultUnit.
                        if (QbUnit.DefaultUnit.Count == 0 || QbUnit.DefaultUnit.ElementAtOrDefault(DefaultCount) == null)
                            ravi["DefaultUnit"] = string.Empty;
                        else
                            ravi["DefaultUnit"] = QbUnit.DefaultUnit[DefaultCount];



                        // The Related columns of this row stay DBNull.
                        dataTable.Rows.Add(ravi);
                        DefaultCount++;
                    }
                }
            }

            // The returned table carries this name.
            dataTable.TableName = "UnitOfMeasureSet";
            return dataTable;
        }


    }
}
