// Stand-in for the Windows Python runtime (python.exe, pythonw.exe): runs this machine's python3
// with the same arguments, waits for it and returns its exit code.
using System.Diagnostics;
using System.Linq;

internal static class Python
{
    private static int Main(string[] args)
    {
        // Each argument is quoted and escaped so it reaches python3 whole.
        string arguments = string.Join(" ", args.Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""));
        ProcessStartInfo startInfo = new ProcessStartInfo("python3", arguments);
        startInfo.UseShellExecute = false;
        using (Process process = Process.Start(startInfo))
        {
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
