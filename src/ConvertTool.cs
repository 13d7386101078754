/*
 * String and list conversions used by the data readers and the save strings: "1;2;3" to a list of
 * ints or strings and back, and "x;y;z" to a Vector3. Numbers use the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class ConvertTool
{
    /// <summary>
    /// Splits the string and converts each part to T. A null or empty string gives null, which
    /// callers read as "no list" (TaskController: no prerequisites).
    /// </summary>
    public static List<T> StringToAnyTypeList<T>(this string str, char separator)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        string[] parts = str.Split(separator);
        List<T> list = new List<T>(parts.Length);
        for (int i = 0; i < parts.Length; i++)
        {
            list.Add((T)Convert.ChangeType(parts[i], typeof(T), CultureInfo.InvariantCulture));
        }
        return list;
    }

    /// <summary>
    /// Joins the items with the separator; a null list gives "".
    /// </summary>
    public static string AnyTypeListToString<T>(List<T> list, string separator)
    {
        if (list == null)
        {
            return string.Empty;
        }
        string[] parts = new string[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            parts[i] = Convert.ToString(list[i], CultureInfo.InvariantCulture);
        }
        return string.Join(separator, parts);
    }

    /// <summary>
    /// "x;y;z" 转 Vector3
    /// </summary>
    public static Vector3 StringToVector3(string str, char separator)
    {
        string[] parts = str.Split(separator);
        float x = float.Parse(parts[0], CultureInfo.InvariantCulture);
        float y = float.Parse(parts[1], CultureInfo.InvariantCulture);
        float z = float.Parse(parts[2], CultureInfo.InvariantCulture);
        return new Vector3(x, y, z);
    }
}
