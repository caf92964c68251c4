/*
 * Uppercases the first character of a string, returning an empty string for null or empty input.
 */
using System;
using UnityEngine;
using Object = System.Object;

public static class UtilStrings
{
    public static string CapitalizeFirstLetter(string nonCap)
    {
        if (string.IsNullOrEmpty(nonCap)) return string.Empty;
        if (nonCap.Length < 2) return nonCap.ToUpper();
        return nonCap[0].ToString().ToUpper() + nonCap.Substring(1);
    }
}
