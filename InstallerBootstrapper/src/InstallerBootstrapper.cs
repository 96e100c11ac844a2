/*
 * Unpacks a zip embedded in the assembly into a folder the user picks, then registers a daily
 * Windows scheduled task that runs the copied python.exe on backup_worker.py with a chosen backup
 * folder. Main runs the steps in order: pick the install folder, copy the resource to a temp zip,
 * extract it, merge it with CopyDirectory, pick the backup folder, call schtasks.exe, and report
 * the outcome. Cancelling the first dialog ends the program before anything is written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;

internal static class InstallerBootstrapper
{
    /// <summary>
    /// Windows Forms dialogs such as FolderBrowserDialog need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        string defaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuateLioPOS");
        using (FolderBrowserDialog browser = new FolderBrowserDialog())
        {
            browser.Description = "Elige la carpeta donde se instalará QuateLio POS";
            browser.SelectedPath = defaultFolder;
            if (browser.ShowDialog() != DialogResult.OK) return;
            Directory.CreateDirectory(browser.SelectedPath);

            string payloadResource = "QuateLioPOS.payload.zip";
            using (Stream source = Assembly.GetExecutingAssembly().GetManifestResourceStream(payloadResource))
            {
                // A null stream means no resource with this name is embedded, and the exception
                // ends the run before any temp file exists.
                if (source == null) throw new InvalidOperationException("No se encontró el paquete de instalación.");
                // The GUID in "N" format is 32 hex digits without hyphens, so each run gets its
                // own temp zip and folder.
                string archive = Path.Combine(Path.GetTempPath(), "QuateLioPOS_" + Guid.NewGuid().ToString("N") + ".zip");
                using (FileStream destination = File.Create(archive)) source.CopyTo(destination);
                string extractFolder = Path.Combine(Path.GetTempPath(), "QuateLioPOS_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(extractFolder);
                try
                {
                    // Extracting into a new empty folder and then copying with overwrite lets a
                    // reinstall replace files already in the target folder.
                    ZipFile.ExtractToDirectory(archive, extractFolder);
                    CopyDirectory(extractFolder, browser.SelectedPath);
                }
                finally
                {
                    // Removed even when the copy throws, so a failed install leaves no temp files.
                    Directory.Delete(extractFolder, true);
                    File.Delete(archive);
                }
            }

            string python = Path.Combine(browser.SelectedPath, "python.exe");
            string worker = Path.Combine(browser.SelectedPath, "backup_worker.py");
            string backupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Dropbox", "QuateLioPOS", "Respaldos");
            using (FolderBrowserDialog browserBackup = new FolderBrowserDialog())
            {
                browserBackup.Description = "Elige la carpeta de Dropbox para los respaldos diarios";
                browserBackup.SelectedPath = backupFolder;
                // If this dialog is cancelled, the default path is kept and still created.
                if (browserBackup.ShowDialog() == DialogResult.OK) backupFolder = browserBackup.SelectedPath;
            }
            Directory.CreateDirectory(backupFolder);

            string taskName = "QuateLio POS - Respaldo diario";
            string command = "\"" + python + "\" \"" + worker + "\" --destination \"" + backupFolder + "\"";
            // /TR takes the whole command as one quoted value, so its inner quotes become \". /SC
            // DAILY /ST 03:00 runs it every day at 03:00, and /F replaces a task with the same
            // name.
            string arguments = "/Create /TN \"" + taskName + "\" /TR \"" + command.Replace("\"", "\\\"") + "\" /SC DAILY /ST 03:00 /F";
            ProcessStartInfo startInfo = new ProcessStartInfo("schtasks.exe", arguments);
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            Process process = Process.Start(startInfo);
            // Starting at 1 makes a null process count as a failure.
            int exitCode = 1;
            if (process != null) { process.WaitForExit(); exitCode = process.ExitCode; }
            if (exitCode != 0)
            {
                MessageBox.Show("El programa se instaló, pero Windows no pudo registrar el respaldo diario. Ejecuta install_backup_task.ps1 como administrador.\n\nCódigo: " + exitCode, "QuateLio POS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show("QuateLio POS quedó instalado.\n\nCreado y desarrollado por Brideto.\n\nEl respaldo diario se programó para las 03:00 en:\n" + backupFolder + "\n\nPuedes iniciar el sistema desde launch_pos.cmd.", "QuateLio POS", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    static void CopyDirectory(string source, string destination)
    {
        // Directories are created first so that every File.Copy target folder exists. Paths are
        // mapped by text replacement, so C:\Tmp\X\lib\a.dll becomes destination\lib\a.dll.
        foreach (string directory in Directory.GetDirectories(source, "*", SearchOption.AllDirectories)) Directory.CreateDirectory(directory.Replace(source, destination));
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories)) File.Copy(file, file.Replace(source, destination), true);
    }
}
