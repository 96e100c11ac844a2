/*
 * Runs the Python script beside the launcher with that folder's pythonw.exe, without a console
 * window, and waits until the script ends.
 */
using System;
using System.Diagnostics;
using System.IO;

internal static class POSLauncher
{
    private static void Main()
    {
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string pythonw = Path.Combine(baseDir, "pythonw.exe");
        string script = Path.Combine(baseDir, "dralalor.py");

        // If either file is missing, the exception ends the launcher before any process starts.
        if (!File.Exists(pythonw) || !File.Exists(script))
        {
            throw new FileNotFoundException("No se encontró el runtime de DralaLor.");
        }

        ProcessStartInfo startInfo = new ProcessStartInfo();
        startInfo.FileName = pythonw;
        // The quotes keep a path with spaces as one argument.
        startInfo.Arguments = "\"" + script + "\"";
        startInfo.WorkingDirectory = baseDir;
        // CreateNoWindow only takes effect when UseShellExecute is false.
        startInfo.UseShellExecute = false;
        startInfo.CreateNoWindow = true;

        using (Process process = Process.Start(startInfo))
        {
            // Waiting keeps the launcher running for as long as the script runs.
            process.WaitForExit();
        }
    }
}
