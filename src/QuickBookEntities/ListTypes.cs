namespace QuickBookEntities
{
    #region Addresses of list records
    /// <summary>
    /// A vendor's address; sent as the VendorAddress element.
    /// </summary>
    public class VendorAddress : BaseAddress
    {
    }

    /// <summary>
    /// The address of an other-name record; sent as the OtherNameAddress element.
    /// </summary>
    public class OtherNameAddress : BaseAddress
    {
    }

    /// <summary>
    /// An employee's address; qbXML takes two street lines for it.
    /// </summary>
    public class EmployeeAddress
    {
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
    }
    #endregion

    #region Items
    /// <summary>
    /// An item's bar code. An empty string leaves the value null, so no element is written.
    /// </summary>
    public class BarCode
    {
        public BarCode()
        {
        }

        public BarCode(string barCodeValue)
        {
            if (barCodeValue != string.Empty)
            {
                BarCodeValue = barCodeValue;
            }
        }

        public string BarCodeValue { get; set; }
    }
    #endregion

    #region Enums
    /// <summary>
    /// What an item's billing rate adjustment is relative to.
    /// </summary>
    public enum AdjustBillingRateRelative
    {
        StandardRate,
        CurrentCustomRate
    }
    #endregion

    #region Employee enums
    /// <summary>
    /// How an emergency contact is related to the employee.
    /// </summary>
    public enum Relation
    {
        Brother,
        Daughter,
        Father,
        Friend,
        Mother,
        Other,
        Partner,
        Sister,
        Son,
        Spouse
    }

    public enum EmployeeType
    {
        Officer,
        Owner,
        Regular,
        Statutory
    }

    public enum PartOrFullTime
    {
        PartTime,
        FullTime
    }

    public enum Exempt
    {
        Exempt,
        NonExempt
    }

    public enum KeyEmployee
    {
        Yes,
        No
    }

    public enum Gender
    {
        Male,
        Female
    }

    public enum USCitizen
    {
        Yes,
        No
    }

    public enum Ethnicity
    {
        AmericanIndian,
        Asian,
        Black,
        Hawaiian,
        Hispanic,
        White,
        TwoOrMoreRaces
    }

    public enum Disabled
    {
        Yes,
        No
    }

    /// <summary>
    /// Whether the employee's I-9 form is on file.
    /// </summary>
    public enum OnFile
    {
        Yes,
        No
    }

    public enum USVeteran
    {
        Yes,
        No
    }

    public enum MilitaryStatus
    {
        Active,
        Reserve
    }

    public enum PayPeriod
    {
        Daily,
        Weekly,
        Biweekly,
        Semimonthly,
        Monthly,
        Quarterly,
        Yearly
    }

    public enum UseTimeDataToCreatePaychecks
    {
        NotSet,
        UseTimeData,
        DoNotUseTimeData
    }

    /// <summary>
    /// When sick or vacation hours accrue.
    /// </summary>
    public enum AccrualPeriod
    {
        BeginningOfYear,
        EveryHourOnPaycheck,
        EveryPaycheck
    }
    #endregion
}
