using UnityEngine;

/// <summary>
/// The on-screen debug log: each line is printed to standard output (the host's screen); IsOpen
/// is whether the console is shown.
/// </summary>
public static class DebugConsole
{
    public enum MessageType { NORMAL, OUTPUT, INPUT, WARNING, ERROR }

    public static bool IsOpen = false;

    public static void Log(string message) { Log(message, MessageType.NORMAL); }
    public static void Log(string message, Color color) { System.Console.WriteLine("[Console] " + message); }
    public static void Log(string message, MessageType type)
    {
        System.Console.WriteLine(type == MessageType.NORMAL ? "[Console] " + message : "[Console " + type + "] " + message);
    }
    public static void LogWarning(string message) { Log(message, MessageType.WARNING); }
    public static void LogError(string message) { Log(message, MessageType.ERROR); }
}
