namespace Evtaren.UserControls
{
    /// <summary>
    /// The shared "a user edited a control" flag. The Gs controls set it on user input, and the
    /// windows clear it while they load data, so only user changes mark a row as updated.
    /// </summary>
    public static class GsControlUpdated
    {
        public static bool boolUpdate = false;
    }
}
