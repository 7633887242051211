using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Infusion.Silverlight.Controls.Ribbon;

namespace TransitionCommon
{
    /// <summary>
    /// A 2010 view or backstage panel: a click leaves it for its partner. Its texts come from
    /// its package XML, which names elements and gives each its text.
    /// </summary>
    public abstract class Office2010ControlBase : UserControl, ITransitionViewPassive
    {
        private readonly List<KeyValuePair<string, string>> metaData = new List<KeyValuePair<string, string>>();

        protected Office2010ControlBase()
        {
            MouseLeftButtonUp += Office2010ControlBase_MouseLeftButtonUp;
        }

        public event ViewClickEventHandler Click;

        /// <summary>Raised when the panel has been brought in.</summary>
        public event EventHandler OnAnimatedIn;

        /// <summary>Raised when the panel has been taken out.</summary>
        public event EventHandler OnAnimatedOut;

        public ITransitionView PartnerView { get; set; }
        public ITransitionView ParentView { get; set; }

        /// <summary>For a backstage panel: the 2010 view it belongs to.</summary>
        public ITransitionView BackstageParentView { get; set; }

        /// <summary>For the sequence editor: a click on an element raises Click with that element's name.</summary>
        public bool IsAdminMode { get; set; }

        public abstract void Localize(string culture);

        public ITransitionView GetPartnerView()
        {
            return PartnerView;
        }

        public ITransitionView GetParentView()
        {
            return ParentView;
        }

        /// <summary>2010 views have no left navigation to mark.</summary>
        public virtual void SetLeftNav()
        {
        }

        /// <summary>Leaves this view for its partner.</summary>
        public void ClickMe()
        {
            FrameworkElement partner = PartnerView as FrameworkElement;
            if (Click != null) Click(Name, string.Empty, this, partner == null ? null : partner.Name);
        }

        public virtual DependencyObject FindItem(string findName)
        {
            return FindName(findName) as DependencyObject;
        }

        /// <summary>Reads the view's XML: the named elements and their texts.</summary>
        protected void Localize(Stream xml)
        {
            metaData.Clear();
            foreach (XElement item in XDocument.Load(xml).Root.Elements("Item"))
                metaData.Add(new KeyValuePair<string, string>((string)item.Attribute("Name"), (string)item.Attribute("Text")));
        }

        /// <summary>Gives each element named in the view's XML its text.</summary>
        protected void ApplyRibbonMetaData()
        {
            foreach (KeyValuePair<string, string> item in metaData)
            {
                DependencyObject element = FindItem(item.Key);
                if (element is TextBlock) ((TextBlock)element).Text = item.Value;
                else if (element is ContentControl) ((ContentControl)element).Content = item.Value;
                else if (element != null)
                {
                    PropertyInfo text = element.GetType().GetProperty("Text");
                    if (text != null) text.SetValue(element, item.Value);
                }
            }
        }

        internal void RaiseAnimatedIn()
        {
            if (OnAnimatedIn != null) OnAnimatedIn(this, EventArgs.Empty);
        }

        internal void RaiseAnimatedOut()
        {
            if (OnAnimatedOut != null) OnAnimatedOut(this, EventArgs.Empty);
        }

        private void Office2010ControlBase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsAdminMode) return;
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            while (element != null && element != this && string.IsNullOrEmpty(element.Name)) element = element.Parent as FrameworkElement;
            if (element == null || Click == null) return;
            e.Handled = true;
            Click(element.Name, string.Empty, this, null);
        }
    }

    /// <summary>A 2010 ribbon view: its Ribbon and the names of its XAML.</summary>
    public class OfficeRibbonBase : UserControl
    {
        public Ribbon RibbonControl { get; set; }

        public DependencyObject FindObject(string name)
        {
            return FindName(name) as DependencyObject;
        }
    }

    /// <summary>An area of the backstage menu (Info, Open, Print, Help): selected by a click.</summary>
    public class BackstageAreaItem : Control
    {
        public string Text { get; set; }

        public bool IsSelected { get; private set; }

        public void DeSelect()
        {
            IsSelected = false;
            VisualStateManager.GoToState(this, "Normal", true);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            IsSelected = true;
            VisualStateManager.GoToState(this, "Selected", true);
        }
    }
}
