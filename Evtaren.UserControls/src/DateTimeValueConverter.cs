namespace Evtaren.UserControls
{
    /// <summary>
    /// The shared date and time settings used by the date converters and GsDatePicker. An empty
    /// date format means "use the culture's patterns"; none of the fields may be null.
    /// </summary>
    public static class DateTimeValueConverter
    {
        public static string stringDateFormat = "";
        public static string stringTimeFormat = "";
        public static string stringTimeSeparator = "";
        public static string stringAMSymbol = "";
        public static string stringPMSymbol = "";
    }
}
