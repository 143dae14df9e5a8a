namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// The columns of a recurring transaction file that the recurring import reads by name.
    /// </summary>
    public enum OnlineRecurringHeaders
    {
        TemplateName,
        TxnType,
        RecurType,
        Active,
        EntityName,
        DisplayName,
        DocNumber,
        CurrencyRef,
        IntervalType,
        NumInterval,
        DayOfMonth,
        DayOfWeek,
        WeekOfMonth,
        MonthOfYear,
        StartDate,
        EndDate,
        NextDate,
        PreviousDate,
        MaxOccurences,
        DaysBefore,
        RemindDays
    }
}
