// Replacement for the third-party control library Infusion.Silverlight.Controls: the ribbon,
// menu and input controls and the font manager that the program calls, doing their work
// plainly on the Silverlight stand-in.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Infusion.Silverlight
{
    /// <summary>The library's root namespace; the program only imports it.</summary>
    public static class Library { }
}

namespace Infusion.Silverlight.Controls
{
    /// <summary>The font every localized text is drawn with.</summary>
    public static class FontManager
    {
        public static FontSource FontSource { get; set; }
        public static FontFamily FontFamily { get; set; }

        public static void SetTextBlockFonts(TextBlock textBlock)
        {
            textBlock.FontSource = FontSource;
            if (FontFamily != null) textBlock.FontFamily = FontFamily;
        }
    }
}

namespace Infusion.Silverlight.Controls.Ribbon
{
    public enum ButtonMenuStyle { Below, PlainIcon, MoveTo, SplitHorizontal }

    public delegate void ButtonClickEventHandler(object sender, MouseButtonEventArgs e);

    /// <summary>Tabs and other elements; only the tab at SelectedTabIndex is shown (-1: none).</summary>
    public class Ribbon : StackPanel
    {
        private int selectedTabIndex;

        /// <summary>True makes the ribbon's buttons ignore the mouse.</summary>
        public bool StopMouseEvents { get; set; }

        public int SelectedTabIndex
        {
            get => selectedTabIndex;
            set
            {
                selectedTabIndex = value;
                ShowSelectedTab();
            }
        }

        public override void OnApplyTemplate() => ShowSelectedTab();

        private void ShowSelectedTab()
        {
            RibbonTab[] tabs = Children.OfType<RibbonTab>().ToArray();
            for (int i = 0; i < tabs.Length; i++) tabs[i].Visibility = i == selectedTabIndex ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public class RibbonTab : StackPanel
    {
        public string Text { get; set; }
    }

    public class RibbonTabGroup : StackPanel
    {
        public string Text { get; set; }
    }

    /// <summary>Raises ButtonClick on a left click, unless its ribbon stops mouse events.</summary>
    public class RibbonButton : Control
    {
        public string Text { get; set; }
        public bool HasHardBorder { get; set; }
        public ButtonMenuStyle ButtonMenuStyle { get; set; }
        public event ButtonClickEventHandler ButtonClick;

        /// <summary>Back to the normal look after a click pressed the button.</summary>
        public void ResetVisualStyle() => VisualStateManager.GoToState(this, "Normal", false);

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (ButtonClick == null) return;
            for (DependencyObject p = Parent; p != null; p = (p as FrameworkElement)?.Parent)
                if (p is Ribbon ribbon && ribbon.StopMouseEvents) return;
            e.Handled = true;
            VisualStateManager.GoToState(this, "Pressed", false);
            ButtonClick(this, e);
        }
    }

    public class RibbonButtonGroupButton : RibbonButton { }
}

namespace Infusion.Silverlight.Controls.Menu
{
    /// <summary>A drop-down of items, hidden until Show places it.</summary>
    public class Menu : StackPanel
    {
        public Menu() { Visibility = Visibility.Collapsed; }

        public bool ShowIconBorder { get; set; } = true;

        /// <summary>The height of its items.</summary>
        public double RealHeight => Children.OfType<FrameworkElement>().Sum(item => item.ActualHeight);

        public void Show(bool animate, Point point)
        {
            Canvas.SetLeft(this, point.X);
            Canvas.SetTop(this, point.Y);
            Visibility = Visibility.Visible;
        }

        public void Hide(bool animate) => Visibility = Visibility.Collapsed;
    }

    public class PopupMenu : Menu { }

    public class MenuItem : Control
    {
        public MenuItem() { Height = 22; }
        public string Text { get; set; }
    }

    public class SingleImageMenuItem : MenuItem { }

    public class MenuTitleItem : MenuItem { }

    public class LargeMenuItem : MenuItem
    {
        public LargeMenuItem() { Height = 44; }
    }

    public class ButtonGroupMenuItem : StackPanel
    {
        public ButtonGroupMenuItem() { Height = 22; Orientation = Orientation.Horizontal; }
    }

    public class MenuButton : Control
    {
        public string Text { get; set; }
    }
}

namespace Infusion.Silverlight.Controls.Input
{
    public class DropDownList : Control
    {
        public string Text { get; set; }
    }

    public class CheckBox : Control
    {
        public string Text { get; set; }
        public bool IsChecked { get; set; }
    }

    public class NumericUpDown : Control
    {
        public string Text { get; set; }
        public double Value { get; set; }
    }
}
