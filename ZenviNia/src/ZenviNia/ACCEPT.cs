namespace ZenviNia
{
    /// <summary>
    /// A yes or no field of a GWA record.
    /// </summary>
    public enum ACCEPT { NO, YES }
}
