/*
 * Holds one unit-of-measure set as settable properties over protected fields. Single values such
 * as the name, type and base unit are strings, and the default-unit and related-unit values are
 * lists that start empty. No property checks, copies or converts anything, so a caller reading a
 * list gets the very instance the object keeps, and any change it makes shows through.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One UnitOfMeasureSetRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class UnitOfMeasureList
    {
        #region Private Members
        protected string m_BaseUnitAbbreviation;
        protected string m_BaseUnitName;
        /// <summary>
        /// The list fields start as empty lists, so a new object can be added to at once without a
        /// null check; they become null only if a caller sets them to null.
        /// </summary>
        protected List<string> m_DefaultUnit = new List<string>();
        protected List<string> m_DefaultUnitUsedFor = new List<string>();
        protected string m_IsActive;
        protected string m_ListID;
        protected string m_Name;
        /// <summary>
        /// Nothing here ties the three related-unit lists together or keeps their lengths equal, so
        /// code that pairs a name, abbreviation and ratio by one index must check each list's Count
        /// first.
        /// </summary>
        protected List<string> m_RelatedUnitAbbreviation = new List<string>();
        /// <summary>
        /// The conversion ratios are stored as text, so each must be parsed before it is used in
        /// arithmetic.
        /// </summary>
        protected List<string> m_RelatedUnitConversionRatio = new List<string>();
        protected List<string> m_RelatedUnitName = new List<string>();
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_UnitOfMeasureType;
        #endregion

        #region Properties
        public string BaseUnitAbbreviation
        {
            get { return m_BaseUnitAbbreviation; }
            set { m_BaseUnitAbbreviation = value; }
        }

        public string BaseUnitName
        {
            get { return m_BaseUnitName; }
            set { m_BaseUnitName = value; }
        }

        public List<string> DefaultUnit
        {
            get { return m_DefaultUnit; }
            set { m_DefaultUnit = value; }
        }

        public List<string> DefaultUnitUsedFor
        {
            get { return m_DefaultUnitUsedFor; }
            set { m_DefaultUnitUsedFor = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public List<string> RelatedUnitAbbreviation
        {
            get { return m_RelatedUnitAbbreviation; }
            set { m_RelatedUnitAbbreviation = value; }
        }

        public List<string> RelatedUnitConversionRatio
        {
            get { return m_RelatedUnitConversionRatio; }
            set { m_RelatedUnitConversionRatio = value; }
        }

        public List<string> RelatedUnitName
        {
            get { return m_RelatedUnitName; }
            set { m_RelatedUnitName = value; }
        }

        public string TimeCreated
        {
            get { return m_TimeCreated; }
            set { m_TimeCreated = value; }
        }

        public string TimeModified
        {
            get { return m_TimeModified; }
            set { m_TimeModified = value; }
        }

        public string UnitOfMeasureType
        {
            get { return m_UnitOfMeasureType; }
            set { m_UnitOfMeasureType = value; }
        }
        #endregion
    }
}
