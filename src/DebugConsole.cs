using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The on-screen debug log. Each line is kept with its kind (up to MaxLines) for the console to draw
/// while IsOpen, and is printed to standard output as well.
/// </summary>
public static class DebugConsole
{
    public enum MessageType { NORMAL, OUTPUT, INPUT, WARNING, ERROR, SYSTEM }

    public const int MaxLines = 200;
    public static bool IsOpen = false;

    private static readonly List<string> m_vecLines = new List<string>();

    public static IList<string> Lines { get { return m_vecLines; } }

    public static void Log(string message) { Log(message, MessageType.NORMAL); }
    public static void Log(string message, Color color) { Write("[Console] " + message); }
    public static void Log(string message, MessageType type)
    {
        Write(type == MessageType.NORMAL ? "[Console] " + message : "[Console " + type + "] " + message);
    }
    public static void LogWarning(string message) { Log(message, MessageType.WARNING); }
    public static void LogError(string message) { Log(message, MessageType.ERROR); }
    public static void Clear() { m_vecLines.Clear(); }

    private static void Write(string line)
    {
        m_vecLines.Add(line);
        if (m_vecLines.Count > MaxLines) m_vecLines.RemoveAt(0);
        System.Console.WriteLine(line);
    }
}
