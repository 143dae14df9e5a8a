using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A vehicle of the vehicle list. Property order sets element order in the VehicleAdd and
    /// VehicleMod bodies.
    /// </summary>
    [XmlRoot("VehicleListQBEntry", Namespace = "", IsNullable = false)]
    public class VehicleListQBEntry
    {
        #region Private Members
        private string m_Name;
        private string m_IsActive;
        private string m_Desc;
        #endregion

        #region Public Properties
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the vehicle (VehicleAddRq) and appends any error text to statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "VehicleAdd", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofVehicle(this));
        }

        /// <summary>
        /// Changes an existing vehicle (VehicleModRq) found by its ListID and EditSequence.
        /// </summary>
        public bool UpdateVehicleInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "VehicleMod", listID, editSequence, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofVehicle(this));
        }
        #endregion
    }

    /// <summary>
    /// The vehicles read from a file.
    /// </summary>
    public class VehicleListQBEntryCollection : Collection<VehicleListQBEntry>
    {
        /// <summary>
        /// Returns the first vehicle of the given name (case-sensitive), or null.
        /// </summary>
        public VehicleListQBEntry FindAccountEntry(string name)
        {
            foreach (VehicleListQBEntry vehicle in this)
            {
                if (vehicle.Name == name)
                {
                    return vehicle;
                }
            }
            return null;
        }
    }
}
