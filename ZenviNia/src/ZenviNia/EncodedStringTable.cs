using System.Globalization;

/// <summary>
/// The table of hidden strings. Their text is not available, so each id gives a placeholder
/// made from the id alone ("S21991" for 21991).
/// </summary>
internal static class EncodedStringTable
{
    internal static string GetString(int id)
    {
        return "S" + id.ToString(CultureInfo.InvariantCulture);
    }
}
