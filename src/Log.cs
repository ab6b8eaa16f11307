/*
 * Process-wide logger held in a static instance. Init creates it and may open a file in ./Logs,
 * Line writes through it and does nothing before Init, and Dispose only flushes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

public class Log : IDisposable {
    public static Log instance;

    public StreamWriter streamToFile;

    public static IDisposable Init(bool logToFile) {
        instance = new Log();
        if(logToFile) {
            try {
                var logDir = "./Logs";
                if(!Directory.Exists(logDir)) {
                    Directory.CreateDirectory(logDir);
                }
                // Any directory or file error leaves streamToFile null, so logging carries on
                // without a file.
                instance.streamToFile = new StreamWriter(Path.Combine(logDir, $"log_{DateTime.UtcNow.Ticks}.txt"));
            }
            catch {

            }
        }

        return instance;
    }

    public static void Line(object obj) {
        instance?._Line(obj);
    }

    void _Line(object obj) {
        // Console echo happens only when the Debug flag is on, on macOS, with no debugger
        // attached.
        if(FeatureFlags.Debug && RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && !Debugger.IsAttached) {
            Console.WriteLine(obj);
        }
        streamToFile?.WriteLine(obj);
    }

    public void Flush() {
        streamToFile?.Flush();
    }

    public void Dispose() {
        Flush();
    }
}
