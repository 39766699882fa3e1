/*
 * Holds a static lookup from service file names to integer ids, plus a second map that stays null
 * until assigned.
 */
using System.Collections.Generic;
using System.Windows;

internal class ServiceMap
{
    /// <summary>
    /// Keys use the default case-sensitive comparer, so "Customer.asmx" misses "customer.asmx"; a
    /// duplicate key here would throw during type initialization.
    /// </summary>
    internal static Dictionary<string, int> ServiceIds = new Dictionary<string, int>
        {
            {"customerservice.asmx",119},{"systemsettings.asmx",112},{"customer.asmx",110},{"user.asmx",109},{"SalesInquiry.asmx",108},{"SalesQuotation.asmx",107},{"SalesOrder.asmx",106},
            {"DeliveryNoteScheduling.asmx",105},{"PromotionalQuote.asmx",104},{"DeliveryNote.asmx",103},{"NVOI.asmx",102},
            {"VOI.asmx",101},{"CustomerMessage.asmx",99},{"globalsettings.asmx",98},
            {"equipment.asmx",117},{"inventory.asmx",118}
        };

    internal static Dictionary<string, int> SecondaryServiceIds;
}
