using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TransitionCommon
{
    /// <summary>
    /// A 2003 view: its toolbars' commands raise Click, hovering them raises MouseOver with
    /// their 2010 path, and it moves to other views through GoToView.
    /// </summary>
    public abstract class Office2003ControlBase : UserControl, ITransitionViewInteractive
    {
        private readonly List<Office2003ToolBarBase> toolbars = new List<Office2003ToolBarBase>();
        private readonly List<FrameworkElement> childWindows = new List<FrameworkElement>();

        public event ViewClickEventHandler Click;
        public event ToolTipHandler MouseOver;
        public event ToolTipHandler MouseOff;

        /// <summary>The top-level view of the same area; its Home button goes there.</summary>
        public ITransitionView ParentView { get; set; }

        /// <summary>The 2010 view that shows where this view's commands went.</summary>
        public ITransitionView PartnerView { get; set; }

        /// <summary>Menu items (by name) that open another view (by name) instead of running their command.</summary>
        public Dictionary<string, string> HijackMenuItems { get; } = new Dictionary<string, string>();

        /// <summary>Toolbar buttons (by name) that open another view (by name) instead of running their command.</summary>
        public Dictionary<string, string> HijackButtons { get; } = new Dictionary<string, string>();

        public abstract void Localize(string culture);

        public ITransitionView GetPartnerView()
        {
            return PartnerView;
        }

        public ITransitionView GetParentView()
        {
            return ParentView;
        }

        /// <summary>Marks this view's button in the left navigation; views without one have nothing to mark.</summary>
        public virtual void SetLeftNav()
        {
        }

        /// <summary>Places a drop-down in the view at a point of its own root panel.</summary>
        public virtual void AddChildWindow(FrameworkElement ele, Point point)
        {
            ((Panel)Content).Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        /// <summary>Routes a toolbar's command clicks and hovers through this view.</summary>
        public void AddToolBarClickHandling(Office2003ToolBarBase toolbar)
        {
            toolbar.CommandClicked += Toolbar_CommandClicked;
            toolbar.ItemEntered += Toolbar_ItemEntered;
            toolbar.ItemLeft += Toolbar_ItemLeft;
            toolbars.Add(toolbar);
        }

        public void RemoveToolBarClickHandling(Office2003ToolBarBase toolbar)
        {
            toolbar.CommandClicked -= Toolbar_CommandClicked;
            toolbar.ItemEntered -= Toolbar_ItemEntered;
            toolbar.ItemLeft -= Toolbar_ItemLeft;
            toolbars.Remove(toolbar);
        }

        /// <summary>Asks the presenter to move to the destination view.</summary>
        protected void GoToView(string senderName, string pathText, string destination)
        {
            if (Click != null) Click(senderName, pathText, this, destination);
        }

        /// <summary>The menu item then opens the destination view instead of running its command.</summary>
        protected void HijackMenuItemClick(Office2003ToolBarBase toolbar, string itemName, string destination)
        {
            MenuItem item = toolbar.GetChildMenuItemRemoveClick(itemName);
            if (item != null) item.Clicked += (sender, e) => GoToView(Name, string.Empty, destination);
        }

        /// <summary>The toolbar button then opens the destination view instead of running its command.</summary>
        protected void HijackButtonClick(Office2003ToolBarBase toolbar, string buttonName, string destination)
        {
            HijackMenuItemClick(toolbar, buttonName, destination);
        }

        /// <summary>Opens the view named by the sender's Tag.</summary>
        protected void NavToChild(object sender, EventArgs e)
        {
            GoToView(Name, string.Empty, ((FrameworkElement)sender).Tag.ToString());
        }

        /// <summary>An element of this view's XAML, else an item of its toolbars.</summary>
        public virtual DependencyObject FindItem(string name)
        {
            DependencyObject found = FindName(name) as DependencyObject;
            for (int i = 0; found == null && i < toolbars.Count; i++) found = toolbars[i].FindItem(name);
            return found;
        }

        /// <summary>Shows a toolbar's drop-down; the view places it the first time.</summary>
        internal void ShowChildWindow(FrameworkElement ele, Point point)
        {
            ele.Visibility = Visibility.Visible;
            if (ele.Parent == null) AddChildWindow(ele, point);
            if (!childWindows.Contains(ele)) childWindows.Add(ele);
        }

        internal void HideChildWindows()
        {
            foreach (FrameworkElement ele in childWindows) ele.Visibility = Visibility.Collapsed;
        }

        private void Toolbar_CommandClicked(MenuItem item)
        {
            if (Click != null) Click(item.Name, string.Empty, this, null);
        }

        private void Toolbar_ItemEntered(MenuItem item)
        {
            if (MouseOver != null) MouseOver(item.Path ?? string.Empty);
        }

        private void Toolbar_ItemLeft(MenuItem item)
        {
            if (MouseOff != null) MouseOff(item.Path ?? string.Empty);
        }
    }
}
