/*
 * Defines transaction states stored as a short: default, insert or edit.
 */
namespace BrabeRix
{
    public enum TransactionStatus : short
    {
        Default = 0,
        Insert = 1,
        Edit = 2,
    }
}
