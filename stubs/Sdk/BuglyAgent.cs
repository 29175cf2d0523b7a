// Stand-in for Tencent Bugly's crash-report agent: it records its settings and reports unhandled
// exceptions to the log instead of a server.
using UnityEngine;

public static class BuglyAgent
{
    public static bool DebugMode { get; private set; }
    public static bool ExceptionHandlerEnabled { get; private set; }

    public static void ConfigDebugMode(bool enable)
    {
        DebugMode = enable;
    }

    public static void EnableExceptionHandler()
    {
        if (ExceptionHandlerEnabled)
            return;
        ExceptionHandlerEnabled = true;
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (type == LogType.Exception)
                System.Console.WriteLine("[Bugly] report: " + text);
        };
    }
}
