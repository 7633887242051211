// The plug-in side of the Silverlight stand-in: what the host program (and tests) use to
// start an application, run its dispatcher, deliver the mouse and read what it printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Silverlight.Hosting
{
    public static class PluginHost
    {
        /// <summary>Where the host prints page calls, messages, clipboard text and navigation.</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>The application package folder.</summary>
        public static string PackageDirectory { get; set; } = AppContext.BaseDirectory;

        /// <summary>The address the application was loaded from.</summary>
        public static Uri Source { get; set; } = new Uri(Path.Combine(AppContext.BaseDirectory, "TransitionHelper.xap"));

        public static bool OutOfBrowser { get; set; }

        public static string ClipboardText { get; internal set; }

        private static Dispatcher Dispatcher => Deployment.Current.Dispatcher;

        internal static void Print(string line) => Output.WriteLine(line);

        internal static T UserStore<T>(Func<IsolatedStorageFile, T> use)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication()) return use(store);
        }

        /// <summary>Creates the application and raises Startup with the init parameters.</summary>
        public static Application Start(Func<Application> create, IDictionary<string, string> initParams)
        {
            Application app = null;
            Dispatcher.Execute(() => app = create());
            Dispatcher.Execute(() => app.RaiseStartup(initParams));
            return app;
        }

        /// <summary>Runs queued work, then lets the dispatcher's clock run for the given time.</summary>
        public static void Run(int milliseconds) => Dispatcher.Run(TimeSpan.FromMilliseconds(milliseconds));

        public static void Exit() => Dispatcher.Execute(() => Application.Current?.RaiseExit());

        /// <summary>What the plug-in's own "remove this application" does.</summary>
        public static void Uninstall() => Dispatcher.Execute(() => Application.Current.Uninstall());

        /// <summary>The state VisualStateManager last recorded for a control.</summary>
        public static string GetState(Control control) => control.CurrentState;

        /// <summary>Left button down and up on an element, bubbling to its parents.</summary>
        public static void Click(UIElement element)
        {
            Point at = UIElement.RootOffset(element);
            MouseDown(element, at);
            MouseUp(element, at);
        }

        public static void MouseDown(UIElement element, Point at) => Bubble(element, at, (e, a) => e.RaiseMouseLeftButtonDown(a));

        public static void MouseUp(UIElement element, Point at) => Bubble(element, at, (e, a) => e.RaiseMouseLeftButtonUp(a));

        public static void MouseMove(UIElement element, Point at) => Dispatcher.Execute(() =>
        {
            var args = new MouseEventArgs { OriginalSource = element, Position = at };
            for (UIElement e = element; e != null; e = e.VisualParent) e.RaiseMouseMove(args);
        });

        public static void MouseEnter(UIElement element) => Dispatcher.Execute(() => element.RaiseMouseEnter(new MouseEventArgs { OriginalSource = element, Position = UIElement.RootOffset(element) }));

        public static void MouseLeave(UIElement element) => Dispatcher.Execute(() => element.RaiseMouseLeave(new MouseEventArgs { OriginalSource = element, Position = UIElement.RootOffset(element) }));

        private static void Bubble(UIElement element, Point at, Action<UIElement, MouseButtonEventArgs> raise) => Dispatcher.Execute(() =>
        {
            var args = new MouseButtonEventArgs { OriginalSource = element, Position = at };
            for (UIElement e = element; e != null && !args.Handled; e = e.VisualParent) raise(e, args);
        });
    }
}
