// Stand-in for the Silverlight browser plug-in: creates the application, raises Startup with
// the init parameters, shows RootVisual, runs the dispatcher and delivers the mouse. It reads
// commands from standard input, one a line: click/enter/leave NAME, wait MS, show [NAME],
// uninstall, quit. NAME may be a path A/B (B searched inside A).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Silverlight.Hosting;

namespace SilverlightHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var initParams = new Dictionary<string, string> { ["ResourceZIP"] = "OutlookResources.zip" };
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--initparams":
                        initParams = args[++i].Split(',', StringSplitOptions.RemoveEmptyEntries)
                            .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty);
                        break;
                    case "--package": PluginHost.PackageDirectory = args[++i]; break;
                    case "--source": PluginHost.Source = new Uri(args[++i]); break;
                    case "--out-of-browser": PluginHost.OutOfBrowser = true; break;
                    default: Console.Error.WriteLine("unknown option: " + args[i]); return 2;
                }
            }

            PluginHost.Start(() => new WordTransitionHelper.App(), initParams);
            PluginHost.Run(0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                string arg = parts.Length > 1 ? parts[1].Trim() : null;
                switch (parts[0])
                {
                    case "click": Hit(arg, PluginHost.Click); break;
                    case "enter": Hit(arg, PluginHost.MouseEnter); break;
                    case "leave": Hit(arg, PluginHost.MouseLeave); break;
                    case "wait": PluginHost.Run(int.Parse(arg)); break;
                    case "show": Show(arg); break;
                    case "uninstall": PluginHost.Uninstall(); break;
                    case "quit": PluginHost.Exit(); return 0;
                    default: Console.WriteLine("unknown command: " + parts[0]); break;
                }
                PluginHost.Run(0);
            }
            PluginHost.Exit();
            return 0;
        }

        private static UIElement Root => Application.Current.RootVisual;

        private static void Hit(string path, Action<UIElement> action)
        {
            // The target is the first named match whose whole ancestor chain is visible, not
            // transparent and hit-testable, with no check of position or of elements lying on top.
            // Silverlight hit-tests at the pointer's position, where an element with Opacity 0
            // still takes the mouse but a covered one does not.
            UIElement target = Find(path).FirstOrDefault(e => Along(e, a => a.Visibility == Visibility.Visible && a.Opacity > 0 && a.IsHitTestVisible));
            if (target == null) Console.WriteLine("no hit: " + path);
            else action(target);
        }

        private static void Show(string path)
        {
            UIElement start = path == null ? Root : Find(path).FirstOrDefault(e => Along(e, a => a.Visibility == Visibility.Visible && a.Opacity > 0));
            if (start == null) Console.WriteLine("no element: " + path);
            else Print(start, 0);
        }

        /// <summary>The elements matching a path A/B/C: each part named inside a match of the part before.</summary>
        private static IEnumerable<UIElement> Find(string path)
        {
            IEnumerable<UIElement> matches = new[] { Root };
            foreach (string name in path.Split('/'))
            {
                string n = name;
                matches = matches.SelectMany(Descendants).Where(e => (e as FrameworkElement)?.Name == n).Distinct().ToList();
            }
            return matches;
        }

        private static IEnumerable<UIElement> Descendants(UIElement element)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = (UIElement)VisualTreeHelper.GetChild(element, i);
                yield return child;
                foreach (UIElement d in Descendants(child)) yield return d;
            }
        }

        private static bool Along(UIElement element, Func<UIElement, bool> test)
        {
            for (DependencyObject e = element; e != null; e = VisualTreeHelper.GetParent(e))
                if (!test((UIElement)e)) return false;
            return true;
        }

        /// <summary>One element a line: "Type Name: text [state]", two spaces a level; only what is visible.</summary>
        private static void Print(UIElement element, int level)
        {
            if (element.Visibility != Visibility.Visible || element.Opacity <= 0) return;
            var line = new StringBuilder(new string(' ', 2 * level)).Append(element.GetType().Name);
            string name = (element as FrameworkElement)?.Name;
            if (!string.IsNullOrEmpty(name)) line.Append(' ').Append(name);
            string text = Text(element);
            if (!string.IsNullOrEmpty(text)) line.Append(": ").Append(text);
            string state = element is Control c ? PluginHost.GetState(c) : null;
            if (state != null) line.Append(" [").Append(state).Append(']');
            Console.WriteLine(line);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++) Print((UIElement)VisualTreeHelper.GetChild(element, i), level + 1);
        }

        /// <summary>A text block's runs joined by '|', bold runs in '*'; else the element's text or string content.</summary>
        private static string Text(UIElement element)
        {
            if (element is TextBlock tb)
                return string.Join("|", tb.Inlines.OfType<Run>().Select(r => r.FontWeight == FontWeights.Bold ? "*" + r.Text + "*" : r.Text));
            if (element is ContentControl cc) return cc.Content as string;
            PropertyInfo text = element.GetType().GetProperty("Text");
            return text?.PropertyType == typeof(string) ? (string)text.GetValue(element) : null;
        }
    }
}
