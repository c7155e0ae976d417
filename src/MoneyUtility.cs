/*
 * Shortens money with a suffix per thousand: 1500 becomes 1K, 2,500,000 becomes 2M, and 10^15 or
 * more uses Q.
 */
using UnityEngine;


public static class MoneyUtility
{
    static readonly string Tail = "KMBTQ";
    public static string Money2Show(this long money)
    {
        int i = -1;
        for (; money >= 1000 && i < 4; money /= 1000, i++) ;
        return money + ((i>=0) ? Tail[i].ToString() : string.Empty);
    }


}
