/*
 * Shortens counts: from 10,000 one decimal K (12,345 → 12.3K), from 100,000 whole K, from
 * 10,000,000 one decimal M, from 100,000,000 whole M.
 */
using UnityEngine;

public class FormatCurrency
{
    public static string KiloFormat(int num)
    {
        if (num >= 100000000)
        {
            return (num / 1000000).ToString("#,0M");
        }
        if (num >= 10000000)
        {
            return (num / 1000000D).ToString("0.#") + "M";
        }
        if (num >= 100000)
        {
            return (num / 1000).ToString("#,0K");
        }
        if (num >= 10000)
        {
            return (num / 1000D).ToString("0.#") + "K";
        }
        return num.ToString("#,0");
    }
}
