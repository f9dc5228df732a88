/*
 * Formats log lines as "[LEVEL] message [key=value, ...]" and writes them to the Unity console at
 * the matching severity. Each public level method calls PerformLog, which builds the text with
 * GetLogEntry and BuildArgumentsString and then calls the matching Unity log method. For Debug and
 * Info outside the editor, PerformLog sets the global Application.stackTraceLogType to None for
 * that one call and then restores it. Format builds a similar key=value string without a level tag
 * and logs nothing.
 */
using System;
using System.Text;
using UnityEngine;
public class Log
{
    private enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }

    const string INFO_NAME = "INFO";
    const string DEBUG_NAME = "DEBUG";
    const string WARNING_NAME = "WARNING";
    const string ERROR_NAME = "ERROR";
    const string ARGUMENTS_DELIMITER = ", ";
    const string KEY_VALUE_DELIMITER = "=";

    const string ARGUMENTS_START = "[";
    const string ARGUMENTS_END = "]";

    public static void Debug(string message, params object[] args)
    {
        // In non-development builds Debug calls are dropped before any string is built.
        if (UnityEngine.Debug.isDebugBuild)
        {
            //Debug logs shouldn't have stack traces, if built for device
            PerformLog(LogLevel.Debug, message, args, Application.isEditor);
        }
    }


    public static void Info(string message, params object[] args)
    {
        //Info logs shouldn't have stack traces, if built for device
        PerformLog(LogLevel.Info, message, args, Application.isEditor);
    }


    public static void Warning(string message, params object[] args)
    {
        //Warnings should always have stack traces
        PerformLog(LogLevel.Warning, message, args, true);
    }


    public static void Error(string message, params object[] args)
    {
        //Errors should always have stack traces
        PerformLog(LogLevel.Error, message, args, true);
    }

    static void PerformLog(LogLevel logLevel, string message, object[] arguments, bool includeStackTrace)
    {
        //Grab the original stack trace level before we override it. This gives us the ability restore it later
        var originalStackTraceLevel = Application.stackTraceLogType;

        string entry = GetLogEntry(logLevel, message, arguments);

        // stackTraceLogType is global and applies to every Unity log, so it is suppressed only
        // around this one call.
        if (!includeStackTrace)
        {
            //Override stackTrace level to none so the log entry doesn't show a stack trace
            Application.stackTraceLogType = StackTraceLogType.None;
        }

        switch (logLevel)
        {
            case LogLevel.Info:
            case LogLevel.Debug:
                UnityEngine.Debug.Log(entry);
                break;

            case LogLevel.Warning:
                UnityEngine.Debug.LogWarning(entry);
                break;

            // An unexpected level falls through to Error, so it is still logged at the highest
            // severity.
            default:
            case LogLevel.Error:
                UnityEngine.Debug.LogError(entry);
                break;
        }

        if (!includeStackTrace)
        {
            //Return our app stack trace level back to it's original level
            Application.stackTraceLogType = originalStackTraceLevel;
        }
    }

    static string GetLogEntry(LogLevel logLevel, string message, object[] arguments)
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("[{0}]", GetLogLevelName(logLevel));

        // A null or empty message leaves just the level tag, e.g. "[INFO] [id=5]".
        if (!string.IsNullOrEmpty(message))
        {
            builder.AppendFormat(" {0}", message);
        }

        if (arguments != null && arguments.Length > 0)
        {
            builder.Append(" ");
            BuildArgumentsString(builder, arguments);
        }

        return builder.ToString();
    }

    static string GetLogLevelName(LogLevel logLevel)
    {
        switch (logLevel)
        {
            case LogLevel.Info:
                return INFO_NAME;

            case LogLevel.Debug:
                return DEBUG_NAME;

            case LogLevel.Warning:
                return WARNING_NAME;

            case LogLevel.Error:
                return ERROR_NAME;

            default:
                // An unknown level yields an empty tag, "[]".
                return "";
        }
    }

    static void BuildArgumentsString(StringBuilder builder, object[] arguments)
    {
        if (arguments == null || arguments.Length == 0)
        {
            return;
        }
        builder.Append(ARGUMENTS_START);

        var addedFirstArgument = false;

        // Arguments are read as alternating key, value pairs. With ("x", 1, "y") the output is
        // "[x=1, y]": a trailing key with no value is printed alone, without "=".
        for (int i = 0; i < arguments.Length; i += 2)
        {
            if (addedFirstArgument)
            {
                builder.Append(ARGUMENTS_DELIMITER);
            }
            else
            {
                addedFirstArgument = true;
            }

            AppendArgument(builder, arguments[i]);

            //If we have another argument, output it as well
            if (i + 1 < arguments.Length)
            {
                builder.Append(KEY_VALUE_DELIMITER);
                AppendArgument(builder, arguments[i + 1]);
            }
        }

        builder.Append(ARGUMENTS_END);
    }


    static void AppendArgument(StringBuilder builder, object argument)
    {
        // Convert.ToString may call a user ToString override that throws; the exception text is
        // written inline so one bad argument does not abort the log call.
        try
        {
            builder.Append(Convert.ToString(argument));
        }
        catch (Exception exc)
        {
            builder.Append("<ToString() failure when on log argument: ").Append(exc).Append('>');
        }
    }

    public static string Format(string mainMsg, params object[] args)
    {
        var ret = new StringBuilder(mainMsg);
        var hasAddedArgs = false;
        // Fewer than two arguments add nothing, leaving just the message.
        if (args != null && args.Length > 1)
        {
            // Unlike BuildArgumentsString, an odd trailing argument is dropped here: 5 arguments
            // round down to 4, giving pairs (0,1) and (2,3).
            for (int i = 0, numPairedArgs = args.Length - (args.Length % 2); i < numPairedArgs; i += 2)
            {
                if (hasAddedArgs)
                {
                    ret.Append(ARGUMENTS_DELIMITER);
                }
                else
                {
                    // The separating space is added only when there is a message, so an empty
                    // message gives just "[k=v]".
                    if (ret.Length > 0)
                    {
                        ret.Append(' ');
                    }

                    ret.Append('[');
                    hasAddedArgs = true;
                }
                // The key is appended outside the try, so only the value's conversion is guarded.
                ret.Append(args[i]).Append('=');
                //The value part of parameter.
                try
                {
                    ret.Append(Convert.ToString(args[i + 1]));
                }
                catch (Exception exc)
                {
                    ret.Append("<ToString() failure: ").Append(exc).Append('>');
                }
            }
        }
        if (hasAddedArgs)
        {
            ret.Append("]");
        }

        return ret.ToString();
    }
}
