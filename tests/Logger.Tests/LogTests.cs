using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogTests : IDisposable
{
    /// <summary>
    /// Each entry ends with the newline that WriteLine appends.
    /// </summary>
    static readonly string NL = Environment.NewLine;
    readonly StringWriter output = new StringWriter();
    readonly StringWriter error = new StringWriter();
    readonly TextWriter originalOutput = Console.Out;
    readonly TextWriter originalError = Console.Error;

    public LogTests()
    {
        // These settings are static and some tests change them, so each test resets them to the
        // device defaults.
        UnityEngine.Debug.isDebugBuild = true;
        Application.isEditor = false;
        Application.stackTraceLogType = StackTraceLogType.ScriptOnly;
        Console.SetOut(output);
        Console.SetError(error);
    }

    public void Dispose()
    {
        Console.SetOut(originalOutput);
        Console.SetError(originalError);
    }

    /// <summary>
    /// Stands in for an argument whose ToString throws.
    /// </summary>
    class Unprintable
    {
        public override string ToString() => throw new InvalidOperationException("boom");
    }

    [Fact]
    public void DebugWritesEntryWithoutStackTraceOnDevice()
    {
        Log.Debug("spawned", "id", 7, "x", 1.5);
        // With the ScriptOnly default, an empty error stream and no trailing trace show that Debug
        // entries carry no stack trace on a device.
        Assert.Equal("[DEBUG] spawned [id=7, x=1.5]" + NL, output.ToString());
        Assert.Equal("", error.ToString());
    }

    [Fact]
    public void DebugWritesNothingInReleaseBuild()
    {
        UnityEngine.Debug.isDebugBuild = false;
        Log.Debug("spawned", "id", 7);
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void InfoWritesEntryWithStackTraceOnlyInEditorAndRestoresLevel()
    {
        Log.Info("loaded", "name", "Forest");
        Assert.Equal("[INFO] loaded [name=Forest]" + NL, output.ToString());
        // The trace setting must be back to ScriptOnly after the call.
        Assert.Equal(StackTraceLogType.ScriptOnly, Application.stackTraceLogType);

        output.GetStringBuilder().Clear();
        Application.isEditor = true;
        Log.Info("loaded");
        Assert.StartsWith("[INFO] loaded" + NL, output.ToString());
        Assert.Contains("at Log.Info(", output.ToString());
        Assert.Equal(StackTraceLogType.ScriptOnly, Application.stackTraceLogType);
    }

    [Fact]
    public void WarningWritesEntryWithStackTrace()
    {
        Log.Warning("low health", "health", 12);
        Assert.StartsWith("[WARNING] low health [health=12]" + NL, error.ToString());
        Assert.Contains("at Log.Warning(", error.ToString());
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void ErrorWritesEntryWithStackTrace()
    {
        Log.Error("save failed", "slot", 2);
        Assert.StartsWith("[ERROR] save failed [slot=2]" + NL, error.ToString());
        Assert.Contains("at Log.Error(", error.ToString());
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void FormatBuildsMessageWithPairs()
    {
        Assert.Equal("score [id=7, score=1200]", Log.Format("score", "id", 7, "score", 1200));
    }

    [Fact]
    public void OddArgumentCountKeepsLastKeyInEntryAndDropsItInFormat()
    {
        // With "a", 1, "b", the entry keeps "b" with no value, giving "a=1, b", while Format drops
        // it, giving "a=1".
        Log.Info("m", "a", 1, "b");
        Assert.Equal("[INFO] m [a=1, b]" + NL, output.ToString());
        Assert.Equal("m [a=1]", Log.Format("m", "a", 1, "b"));
    }

    [Fact]
    public void EmptyMessageHasNoLeadingSpace()
    {
        Log.Info("", "a", 1);
        Assert.Equal("[INFO] [a=1]" + NL, output.ToString());
        Assert.Equal("[a=1]", Log.Format("", "a", 1));
    }

    [Fact]
    public void ThrowingToStringIsReportedInPlaceOfTheValue()
    {
        Log.Info("m", "v", new Unprintable());
        // The entry and Format report the failure with different prefixes.
        Assert.StartsWith("[INFO] m [v=<ToString() failure when on log argument: System.InvalidOperationException: boom", output.ToString());
        Assert.StartsWith("m [v=<ToString() failure: System.InvalidOperationException: boom", Log.Format("m", "v", new Unprintable()));
    }

    [Fact]
    public void FormatWithFewerThanTwoArgumentsReturnsMessage()
    {
        Assert.Equal("m", Log.Format("m", "a"));
        // A null argument array gives back the bare message.
        Assert.Equal("m", Log.Format("m", null));
    }
}
