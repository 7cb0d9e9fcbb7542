/*
 * Debug entry points whose bodies are all empty. Calls to the Conditional methods are dropped,
 * argument expressions included, unless CORGI_DEBUG is defined; calls to Assert and the Force
 * variants are always made.
 */
using System.Diagnostics;

public class DebugUtils
{
    public static void Assert(bool condition)
    {
    }

    [Conditional("CORGI_DEBUG")]
    public static void Log(object msg)
    {
    }

    [Conditional("CORGI_DEBUG")]
    public static void Log(object msg, bool condition)
    {
    }

    public static void LogForce(object msg)
    {
    }

    [Conditional("CORGI_DEBUG")]
    public static void LogWarning(object msg)
    {
    }

    [Conditional("CORGI_DEBUG")]
    public static void LogWarning(object msg, bool condition)
    {
    }

    public static void LogWarningForce(object msg)
    {
    }

    [Conditional("CORGI_DEBUG")]
    public static void LogError(object msg)
    {
    }
}
