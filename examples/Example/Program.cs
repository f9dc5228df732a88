// Calls each job of Log as a Unity script would, on the stand-in's defaults: a development build on a device.
using System;

// Arguments after the message alternate key and value, giving [id=7, x=1.5, y=-2].
Log.Debug("Player spawned", "id", 7, "x", 1.5, "y", -2);
Log.Info("Level loaded", "name", "Forest", "seconds", 3.2);
Log.Warning("Low health", "id", 7, "health", 12);
Log.Error("Save failed", "slot", 2, "reason", "disk full");
Console.WriteLine(Log.Format("Score changed", "id", 7, "score", 1200));
