/*
 * Joins the items of numeric arrays, string arrays and lists into one text with ", " between
 * items, e.g. {1, 2, 3} gives "1, 2, 3". The list overloads copy to an array and reuse the array
 * versions.
 */
using System.Collections.Generic;

/// <summary>
/// 陣列轉字串
/// </summary>
public class iG_ArrayToString {
    public static string toString(int[] arr) {
        // An empty array returns an empty string; each number is appended through its default
        // ToString, so floats follow the current culture.
        string str = string.Empty;
        for (int i = 0, cnt = arr.Length; i < cnt; ++i) {
            str += arr[i];
            // The separator is skipped after the last item so the text has no trailing comma.
            if (i < cnt - 1)
                str += ", ";
        }
        return str;
    }

    public static string toString(uint[] arr) {
        string str = string.Empty;
        for (int i = 0, cnt = arr.Length; i < cnt; ++i) {
            str += arr[i];
            if (i < cnt - 1)
                str += ", ";
        }
        return str;
    }

    public static string toString(float[] arr) {
        string str = string.Empty;
        for (int i = 0, cnt = arr.Length; i < cnt; ++i) {
            str += arr[i];
            if (i < cnt - 1)
                str += ", ";
        }
        return str;
    }

    public static string toString(short[] arr) {
        string str = string.Empty;
        for (int i = 0, cnt = arr.Length; i < cnt; ++i) {
            str += arr[i];
            if (i < cnt - 1)
                str += ", ";
        }
        return str;
    }

    public static string toString(sbyte[] arr) {
        string str = string.Empty;
        for (int i = 0, cnt = arr.Length; i < cnt; ++i) {
            str += arr[i];
            if (i < cnt - 1)
                str += ", ";
        }
        return str;
    }

    public static string toString(List<int> arr) {
        return toString(arr.ToArray());
    }

    public static string toString(string[] arr) {
        // string.Join treats null elements as empty text.
        return string.Join(", ", arr);
    }

    public static string toString(List<string> arr) {
        return toString(arr.ToArray());
    }

    public static string toString(List<float> arr) {
        return toString(arr.ToArray());
    }

    public static string toString(List<sbyte> arr) {
        return toString(arr.ToArray());
    }

    public static string toString(List<short> arr) {
        return toString(arr.ToArray());
    }

    public static string toString(List<uint> arr) {
        return toString(arr.ToArray());
    }

}
