using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;

namespace TransitionCommon
{
    /// <summary>A click in a view: the clicked item, its 2010 path, the view, and the view to go to (null: the partner).</summary>
    public delegate void ViewClickEventHandler(string senderName, string pathText, ITransitionView sender, string destination);

    /// <summary>The 2010 path of the command under the mouse.</summary>
    public delegate void ToolTipHandler(string toolTip);

    /// <summary>A screen the presenter shows.</summary>
    public interface ITransitionView
    {
        void Localize(string culture);
        ITransitionView GetPartnerView();
        ITransitionView GetParentView();
        void SetLeftNav();
    }

    /// <summary>A 2003 view: its commands are clicked and hovered.</summary>
    public interface ITransitionViewInteractive : ITransitionView
    {
        event ViewClickEventHandler Click;
        event ToolTipHandler MouseOver;
        event ToolTipHandler MouseOff;
    }

    /// <summary>A 2010 view: a click leaves it.</summary>
    public interface ITransitionViewPassive : ITransitionView
    {
        event ViewClickEventHandler Click;
    }

    /// <summary>A view registered with a presenter, and where and how it is shown.</summary>
    public class TransitionViewMetaData
    {
        private readonly FrameworkElement control;

        public TransitionViewMetaData(bool isDefault, bool isBackstage, bool isChildWindow, FrameworkElement control, Point location, int zIndex)
        {
            IsDefault = isDefault;
            IsBackstage = isBackstage;
            IsChildWindow = isChildWindow;
            this.control = control;
            Location = location;
            ZIndex = zIndex;
        }

        /// <summary>Shown when the presenter starts.</summary>
        public bool IsDefault { get; private set; }

        /// <summary>A backstage panel: collapsed until a sequence brings it in.</summary>
        public bool IsBackstage { get; private set; }

        public bool IsChildWindow { get; private set; }
        public Point Location { get; private set; }
        public int ZIndex { get; private set; }

        public FrameworkElement GetControl()
        {
            return control;
        }

        public override string ToString()
        {
            return control.Name;
        }
    }

    /// <summary>What a step of a sequence does.</summary>
    public enum TransitionCommandType
    {
        /// <summary>Show the first tab of the shown view's ribbon.</summary>
        Home,
        /// <summary>Show the named ribbon tab.</summary>
        SelectTab,
        /// <summary>Put the named element in its highlighted state.</summary>
        Highlight,
        /// <summary>Show the named menu, or the menu holding the named item.</summary>
        ShowMenu,
        /// <summary>Bring in the named backstage panel.</summary>
        ShowBackstage,
    }

    /// <summary>One step: the element or view it acts on, and what it does.</summary>
    public class TransitionSequenceItem
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public TransitionCommandType CommandType { get; set; }
    }

    /// <summary>
    /// Where a 2003 command went: its name (the 2003 item's), its 2003 path and the steps that
    /// show it in the 2010 ribbon. Any property change is announced; setting Played after the
    /// steps ran tells listeners it has been shown.
    /// </summary>
    public class TransitionSequence : INotifyPropertyChanged
    {
        private string name;
        private string menuItemText;
        private bool played;

        public event PropertyChangedEventHandler PropertyChanged;

        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>The 2003 path of the command, as the breadcrumb shows it.</summary>
        [XmlAttribute]
        public string MenuItemText
        {
            get { return menuItemText; }
            set { menuItemText = value; OnPropertyChanged("MenuItemText"); }
        }

        [XmlElement("Item")]
        public List<TransitionSequenceItem> Items { get; set; } = new List<TransitionSequenceItem>();

        [XmlIgnore]
        public bool Played
        {
            get { return played; }
            set { played = value; OnPropertyChanged("Played"); }
        }

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
