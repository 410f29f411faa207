/*
 * Opens a fixed portal address, as an app-style window in Microsoft Edge if an Edge executable is
 * found, otherwise in the shell's default browser. Main first checks that the constant is
 * absolute, https and on the expected host, and returns 2 if not. A lone --self-test argument then
 * exits with 0 before anything launches. A failed launch shows a message and returns 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program
{
    private const string PlatformUrl = "https://freight-portal.example/";

    private static string FindEdge()
    {
        // Install folders are searched in this order, and the first match wins.
        string[] roots =
        {
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
        };

        foreach (string root in roots)
        {
            // GetFolderPath may return an empty string for an unavailable folder, so that root is
            // skipped rather than turned into a relative path.
            if (string.IsNullOrEmpty(root))
            {
                continue;
            }

            string path = Path.Combine(root, "Microsoft", "Edge", "Application", "msedge.exe");
            if (File.Exists(path))
            {
                return path;
            }
        }

        // A null result sends Main to the default-browser branch.
        return null;
    }

    [STAThread]
    private static int Main(string[] args)
    {
        Uri target;
        if (!Uri.TryCreate(PlatformUrl, UriKind.Absolute, out target) ||
            target.Scheme != "https" ||
            !string.Equals(target.Host, "freight-portal.example", StringComparison.OrdinalIgnoreCase))
        {
            return 2;
        }

        if (args.Length == 1 && args[0] == "--self-test")
        {
            return 0;
        }

        try
        {
            string edgePath = FindEdge();
            if (!string.IsNullOrEmpty(edgePath))
            {
                // --app opens the page in a window without the usual browser tabs and toolbar.
                ProcessStartInfo edge = new ProcessStartInfo(edgePath, "--app=" + PlatformUrl + " --new-window");
                edge.UseShellExecute = false;
                Process.Start(edge);
            }
            else
            {
                // With UseShellExecute set, the URL is handed to whatever handler is registered
                // for https.
                ProcessStartInfo browser = new ProcessStartInfo(PlatformUrl);
                browser.UseShellExecute = true;
                Process.Start(browser);
            }
            return 0;
        }
        catch (Exception)
        {
            // Any launch exception ends up here, and the message gives the address so the user can
            // open it by hand.
            MessageBox.Show(
                "Unable to open OBSANO Logistics. Open https://freight-portal.example in your browser.\nتعذر فتح المنصة. افتح freight-portal.example من متصفحك.",
                "OBSANO Logistics",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return 1;
        }
    }
}
