/*
 * Helpers shared by the tests, working in two ways. Host runs the plug-in host as a child process,
 * feeds it a semicolon-separated script on standard input, and returns what it printed. Unless one
 * is given, each run gets a fresh user data folder. Section and Shows then cut printed trees out
 * of that text. Package starts the same program once inside the test process, so tests can reach
 * its presenters and visual tree directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Silverlight.Hosting;
using TransitionCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TransitionHelper.Tests
{
    /// <summary>Runs the start command (the plug-in host) with a script on standard input.</summary>
    internal static class Host
    {
        /// <summary>
        /// Folder of the test assembly, where SilverlightHost.dll and OutlookResources.zip are
        /// looked up.
        /// </summary>
        public static string Dir => AppContext.BaseDirectory;

        /// <summary>A fresh folder for the user's isolated store.</summary>
        public static string NewUserData() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "th-" + Guid.NewGuid().ToString("N"))).FullName;

        public static string Run(string script, string args = "", string userData = null, string prefix = null)
        {
            // A prefix runs dotnet under another command: "unshare -n" splits into unshare, -n,
            // dotnet, so unshare is started and the other two lead the argument list ahead of the
            // host dll.
            string[] command = (prefix == null ? "dotnet" : prefix + " dotnet").Split(' ');
            var info = new ProcessStartInfo(command[0])
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            var argv = command.Skip(1).ToList();
            argv.Add(Path.Combine(Dir, "SilverlightHost.dll"));
            argv.AddRange(Split(args));
            foreach (string a in argv) info.ArgumentList.Add(a);
            // The host's user data follows XDG_DATA_HOME, so passing one folder to several runs
            // lets a later run see what an earlier one saved.
            info.Environment["XDG_DATA_HOME"] = userData ?? NewUserData();
            using (Process p = Process.Start(info))
            {
                // Semicolons become line breaks, so "wait 4000;show" is two script lines; the
                // final quit and the closed input let the host end by itself.
                p.StandardInput.Write(script.Replace(";", "\n") + "\nquit\n");
                p.StandardInput.Close();
                string stderr = p.StandardError.ReadToEndAsync().Result;
                string output = p.StandardOutput.ReadToEnd();
                // The host must exit within 60 seconds and with code 0; standard error is kept
                // only to explain a failure.
                Assert.True(p.WaitForExit(60000), "host did not stop");
                Assert.True(p.ExitCode == 0, "host failed: " + stderr);
                return output;
            }
        }

        /// <summary>Splits options, keeping "" as an empty argument.</summary>
        private static IEnumerable<string> Split(string args)
        {
            // Splits on spaces and drops empty pieces, so a literal "" token is the only way to
            // pass an empty argument, as in --initparams "".
            foreach (string a in args.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                yield return a == "\"\"" ? string.Empty : a;
        }

        /// <summary>The printed subtree that starts at the line of the named element.</summary>
        public static string Section(string output, string name)
        {
            string[] lines = output.Split('\n');
            // The element name is the second token when a line is split on spaces and colons:
            // "MenuItem MailMenubarFile: File" yields MenuItem, then MailMenubarFile.
            int start = Array.FindIndex(lines, l => l.TrimStart().Split(' ', ':').ElementAtOrDefault(1) == name);
            Assert.True(start >= 0, name + " is not shown");
            int indent = lines[start].Length - lines[start].TrimStart().Length;
            // Following lines belong while they are indented deeper than the start line; the first
            // line at the same or a lesser indent, or an empty line, ends the section.
            var section = lines.Skip(start + 1).TakeWhile(l => l.Length - l.TrimStart().Length > indent);
            return string.Join("\n", new[] { lines[start] }.Concat(section));
        }

        /// <summary>Each printed tree whose first line is that line (a show of the whole screen: "LoadingPresenter").</summary>
        public static string[] Shows(string output, string firstLine = "LoadingPresenter")
        {
            var blocks = new List<List<string>>();
            bool open = false;
            foreach (string line in output.Split('\n'))
            {
                // A line equal to firstLine opens a new block, and indented lines extend the open
                // block. Any other line closes it until the next match.
                if (line == firstLine) { blocks.Add(new List<string> { line }); open = true; }
                else if (open && line.StartsWith(" ")) blocks[blocks.Count - 1].Add(line);
                else open = false;
            }
            return blocks.Select(b => string.Join("\n", b)).ToArray();
        }

        /// <summary>The script that starts the program and presses Start.</summary>
        public const string Started = "wait 4000;click buttonRun;wait 3000;";
    }

    /// <summary>The resource package loaded in this process, as the program loads it.</summary>
    internal static class Package
    {
        /// <summary>
        /// Set once the program has started. Tests run one at a time by the assembly setting, so
        /// nothing else guards it.
        /// </summary>
        private static bool loaded;

        public static void Load()
        {
            if (loaded) return;
            // The user data folder is set before start-up, because the program's store location
            // follows this variable.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Host.NewUserData());
            PluginHost.Output = TextWriter.Null;
            // Start-up printing goes to TextWriter.Null. The App receives the package name through
            // the ResourceZIP init parameter.
            PluginHost.Start(() => new WordTransitionHelper.App(), new Dictionary<string, string> { ["ResourceZIP"] = "OutlookResources.zip" });
            PluginHost.Run(0);
            loaded = true;
        }

        /// <summary>
        /// First throws when no descendant of type T has that name.
        /// </summary>
        public static T Find<T>(DependencyObject root, string name) where T : FrameworkElement
            => Descendants(root).OfType<T>().First(e => e.Name == name);

        /// <summary>
        /// Depth-first order, each child before its own descendants, recursing through
        /// VisualTreeHelper.
        /// </summary>
        public static IEnumerable<DependencyObject> Descendants(DependencyObject root)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                yield return child;
                foreach (DependencyObject d in Descendants(child)) yield return d;
            }
        }
    }
}
