/*
 * Formats coins with invariant comma grouping; beyond 7 characters it cuts the text and adds '+',
 * so 1000000 gives "1,000,0+".
 */
using UnityEngine;

public class FormatCoin
{
    public static string Format(int value)
    {
        string rs = formatNumber(value);
        if (rs.Length > 7)
        {
            rs = rs.Substring(0, 7) + "+";
        }
        return rs;
    }

    public static string formatNumber(decimal valueIn = 0)
    {
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:N0}", valueIn);
    }
}
