using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace TransitionCommon
{
    /// <summary>
    /// A 2003 toolbar built from the package XML of its name: a row of items, each with its
    /// text, its 2010 path and its children. An item with children opens them as a drop-down
    /// through the hosting view; any other item is a command.
    /// </summary>
    public abstract class Office2003ToolBarBase : UserControl
    {
        private readonly List<MenuItem> items = new List<MenuItem>();
        private readonly List<FrameworkElement> openMenus = new List<FrameworkElement>();
        private string toolbarName;

        protected Office2003ToolBarBase()
        {
            Bar = new StackPanel { Orientation = Orientation.Horizontal, Background = new SolidColorBrush(Color.FromArgb(255, 212, 208, 200)) };
            Content = Bar;
        }

        /// <summary>Items (by name) whose state a hover leaves alone, so that an animation on them keeps running.</summary>
        public List<string> AnimatedElements { get; } = new List<string>();

        protected StackPanel Bar { get; private set; }

        internal event Action<MenuItem> CommandClicked;
        internal event Action<MenuItem> ItemEntered;
        internal event Action<MenuItem> ItemLeft;

        /// <summary>Names the toolbar; Load reads the package XML of that name.</summary>
        public void Init(string name, string culture)
        {
            toolbarName = name;
        }

        public void Load()
        {
            Bar.Children.Clear();
            items.Clear();
            XDocument xml = XDocument.Load(System.Windows.Application.GetResourceStream(ConfigManager.ResourceZIP, new Uri(ConfigManager.GetXMLURI(toolbarName), UriKind.Relative)).Stream);
            foreach (XElement e in xml.Root.Elements("Item")) Bar.Children.Add(Build(e, false));
        }

        private MenuItem Build(XElement e, bool inDropDown)
        {
            MenuItem item = new MenuItem(this, inDropDown) { Name = (string)e.Attribute("Name"), Text = (string)e.Attribute("Text"), Path = (string)e.Attribute("Path") };
            foreach (XElement child in e.Elements("Item")) item.DropDown.Children.Add(Build(child, true));
            if (item.DropDown.Children.Count == 0) item.Clicked += Item_Clicked;
            items.Add(item);
            return item;
        }

        /// <summary>Closes every drop-down this toolbar has open.</summary>
        public void closeMenus()
        {
            foreach (FrameworkElement menu in openMenus) menu.Visibility = Visibility.Collapsed;
            openMenus.Clear();
        }

        /// <summary>The item of that name with its command click taken off; null when there is none.</summary>
        public MenuItem GetChildMenuItemRemoveClick(string name)
        {
            MenuItem item = FindItem(name);
            if (item != null) item.Clicked -= Item_Clicked;
            return item;
        }

        internal MenuItem FindItem(string name)
        {
            return items.FirstOrDefault(i => i.Name == name);
        }

        private void Item_Clicked(object sender, EventArgs e)
        {
            if (CommandClicked != null) CommandClicked((MenuItem)sender);
        }

        internal void OnItemClick(MenuItem item)
        {
            if (item.DropDown.Children.Count == 0)
            {
                item.RaiseClicked();
                closeMenus();
            }
            else if (openMenus.Contains(item.DropDown)) CloseFrom(item.DropDown);
            else Open(item);
        }

        internal void OnItemEnter(MenuItem item)
        {
            if (!AnimatedElements.Contains(item.Name)) VisualStateManager.GoToState(item, "MouseOver", true);
            if (item.InDropDown && item.DropDown.Children.Count > 0 && !openMenus.Contains(item.DropDown)) Open(item);
            if (ItemEntered != null) ItemEntered(item);
        }

        internal void OnItemLeave(MenuItem item)
        {
            if (!AnimatedElements.Contains(item.Name)) VisualStateManager.GoToState(item, "Normal", true);
            if (ItemLeft != null) ItemLeft(item);
        }

        /// <summary>Opens an item's drop-down below it (beside it inside a drop-down), closing the ones open at its level.</summary>
        private void Open(MenuItem item)
        {
            FrameworkElement level = (FrameworkElement)item.Parent;
            int at = openMenus.IndexOf(level);
            CloseFrom(at < 0 ? null : openMenus.ElementAtOrDefault(at + 1));
            if (at < 0) closeMenus();
            Office2003ControlBase view = HostingView();
            Point p = item.TransformToVisual(view).Transform(item.InDropDown ? new Point(item.ActualWidth, 0) : new Point(0, item.ActualHeight));
            view.ShowChildWindow(item.DropDown, p);
            openMenus.Add(item.DropDown);
        }

        private void CloseFrom(FrameworkElement menu)
        {
            int at = menu == null ? -1 : openMenus.IndexOf(menu);
            if (at < 0) return;
            foreach (FrameworkElement m in openMenus.Skip(at)) m.Visibility = Visibility.Collapsed;
            openMenus.RemoveRange(at, openMenus.Count - at);
        }

        private Office2003ControlBase HostingView()
        {
            DependencyObject e = Parent;
            while (!(e is Office2003ControlBase)) e = ((FrameworkElement)e).Parent;
            return (Office2003ControlBase)e;
        }
    }

    /// <summary>The menu bar: File, Edit, View and the rest, each opening its menu.</summary>
    public class Office2003RootMenuToolBar : Office2003ToolBarBase
    {
    }

    /// <summary>A toolbar of buttons.</summary>
    public class Office2003ButtonMenuToolbar : Office2003ToolBarBase
    {
        /// <summary>True draws the toolbar without its background.</summary>
        public bool BackgroundOff
        {
            get { return Bar.Background == null; }
            set { Bar.Background = value ? null : new SolidColorBrush(Color.FromArgb(255, 212, 208, 200)); }
        }
    }

    /// <summary>A toolbar of a single button.</summary>
    public class Office2003ButtonMenuToolbarSingle : Office2003ButtonMenuToolbar
    {
    }

    /// <summary>A toolbar of buttons that open drop-downs.</summary>
    public class Office2003RootMenuButtonToolBar : Office2003ToolBarBase
    {
    }

    /// <summary>A 2003 menu item or toolbar button: its text, its 2010 path and its drop-down.</summary>
    public class MenuItem : Control
    {
        private readonly Office2003ToolBarBase toolbar;

        internal MenuItem(Office2003ToolBarBase toolbar, bool inDropDown)
        {
            this.toolbar = toolbar;
            InDropDown = inDropDown;
            Width = 120;
            Height = 22;
        }

        public string Text { get; set; }

        /// <summary>Where the command is in the 2010 ribbon; "/b" marks the bold parts.</summary>
        public string Path { get; set; }

        /// <summary>Raised when the item is clicked as a command.</summary>
        public event EventHandler Clicked;

        internal StackPanel DropDown { get; } = new StackPanel();
        internal bool InDropDown { get; private set; }

        internal void RaiseClicked()
        {
            if (Clicked != null) Clicked(this, EventArgs.Empty);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            toolbar.OnItemClick(this);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            toolbar.OnItemEnter(this);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            toolbar.OnItemLeave(this);
        }
    }
}
