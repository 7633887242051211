/*
 * Shows an existing-contact screen with a root menu bar and ten button toolbars, built on
 * Office2003ControlBase. The constructor records each toolbar's margin as laid out in XAML.
 * Localize then discards every toolbar, builds a fresh one for the given culture and restores that
 * saved margin, so calling it again for another culture keeps the layout. Click handling is
 * detached from each old bar and attached to each new one after Load. The navigation handlers pass
 * a view name to GoToView, taken from an element's Tag, from the parent view or from a fixed name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TransitionCommon;
using Infusion.Silverlight.Controls;

namespace WordTransitionHelper
{
    public partial class RootMenuToolbar_ContactsExisting : Office2003ControlBase
    {
        //Store toolbars' default margins
        Thickness rootToolbarMargin;
        Thickness questionToolbarMargin;
        Thickness standardToolbarMargin;
        Thickness contactsToolbarMargin;
        Thickness categoriesToolbarMargin;
        Thickness privateToolbarMargin;
        Thickness addPicToolbarMargin;
        Thickness detailsToolbarMargin;
        Thickness activitiesToolbarMargin;
        Thickness certificatesToolbarMargin;
        Thickness allFieldsToolbarMargin;

        public RootMenuToolbar_ContactsExisting()
        {
            // InitializeComponent must run first, because the margins below are read from the
            // named elements it creates.
            InitializeComponent();

            //Save toolbars' default margins
            rootToolbarMargin = RootMenuToolbarContactsExisting.Margin;
            questionToolbarMargin = QuestionToolbar.Margin;
            standardToolbarMargin = StandardToolbar.Margin;
            contactsToolbarMargin = CEContactsToolbar.Margin;
            categoriesToolbarMargin = CECategoriesToolbar.Margin;
            privateToolbarMargin = CEPrivateToolbar.Margin;
            addPicToolbarMargin = CEAddPicToolbar.Margin;
            detailsToolbarMargin = CEDetailsToolbar.Margin;
            activitiesToolbarMargin = CEActivitiesToolbar.Margin;
            certificatesToolbarMargin = CECertificatesToolbar.Margin;
            allFieldsToolbarMargin = CEAllFieldsToolbar.Margin;

        }

        #region IOffice2003ViewBase Members

        /// <summary>
        /// The element is added to ChildPopupCanvas and positioned at point, measured from that
        /// canvas's top-left corner.
        /// </summary>
        public override void AddChildWindow(FrameworkElement ele, Point point)
        {
            // for new pop-up window
            ChildPopupCanvas.Children.Add(ele);
            Canvas.SetLeft(ele, point.X);
            Canvas.SetTop(ele, point.Y);
        }

        /// <summary>
        /// Takes effect once per call: images and strings are reloaded, and every toolbar is
        /// rebuilt from scratch for the given culture.
        /// </summary>
        public override void Localize(string culture)
        {
            // Set resource string properties
            ImageBackground.Source = TransitionCommon.ConfigManager.GetIcon("Images/Large/2003_Existing_Contact_Background.png");
            TryAnother2.Text = LibraryStringManager.GetStringByName("StartOver");

            // Remove and reset Root Menu Bar
            this.RemoveToolBarClickHandling(RootMenuToolbarContactsExisting);
            // The old bar's handlers are detached and it is removed before the field points to a
            // new bar, so the visual tree never holds two root bars.
            Word2003.Children.Remove(RootMenuToolbarContactsExisting);
            RootMenuToolbarContactsExisting = new Office2003RootMenuToolBar();
            RootMenuToolbarContactsExisting.VerticalAlignment = VerticalAlignment.Top;
            RootMenuToolbarContactsExisting.HorizontalAlignment = HorizontalAlignment.Left;

            // reset default margin
            RootMenuToolbarContactsExisting.Margin = rootToolbarMargin;
            // The high ZIndex keeps the root bar above the button toolbars, which are added later
            // and would otherwise draw on top of it.
            Canvas.SetZIndex(this.RootMenuToolbarContactsExisting, 20000);
            Word2003.Children.Add(RootMenuToolbarContactsExisting);

            // Init runs after the bar is in the tree and before Load, and handlers are attached
            // only after Load, the same order the helpers below follow.
            RootMenuToolbarContactsExisting.Init("RootMenuToolbarContactsExisting", culture);
            RootMenuToolbarContactsExisting.Load();
            this.AddToolBarClickHandling(RootMenuToolbarContactsExisting);

            // Passing the fields by ref lets the helper replace them with the new instances. The
            // overload is picked by each field's declared type. Only QuestionToolbar is
            // right-aligned.
            UpdateButtonToolBar(ref StandardToolbar, "StandardToolbarContactsExisting", culture, HorizontalAlignment.Left, standardToolbarMargin);
            UpdateButtonToolBar(ref CEContactsToolbar, "ContactsToolbarContactsExisting", culture, HorizontalAlignment.Left, contactsToolbarMargin);
            UpdateButtonToolBar(ref CECategoriesToolbar, "CategoriesToolbarContactsExisting", culture, HorizontalAlignment.Left, categoriesToolbarMargin);
            UpdateButtonToolBar(ref CEPrivateToolbar, "PrivateToolbarContactsExisting", culture, HorizontalAlignment.Left, privateToolbarMargin);
            UpdateButtonToolBar(ref CEAddPicToolbar, "AddPicToolbarContactsExisting", culture, HorizontalAlignment.Left, addPicToolbarMargin);
            UpdateButtonToolBar(ref CEDetailsToolbar, "DetailsToolbarContactsExisting", culture, HorizontalAlignment.Left, detailsToolbarMargin);
            UpdateButtonToolBar(ref CEActivitiesToolbar, "ActivitiesToolbarContactsExisting", culture, HorizontalAlignment.Left, activitiesToolbarMargin);
            UpdateButtonToolBar(ref CECertificatesToolbar, "CertificatesToolbarContactsExisting", culture, HorizontalAlignment.Left, certificatesToolbarMargin);
            UpdateButtonToolBar(ref CEAllFieldsToolbar, "AllFieldsToolbarContactsExisting", culture, HorizontalAlignment.Left, allFieldsToolbarMargin);
            UpdateButtonToolBar(ref QuestionToolbar, "QuestionToolbarContactsExisting", culture, HorizontalAlignment.Right, questionToolbarMargin);

            // Set here because the QuestionToolbar instance was just replaced, so a value set on
            // the old instance no longer applies.
            QuestionToolbar.BackgroundOff = true;

            tbHowToUse.Text = LibraryStringManager.GetStringByName("HowToUse");
            tbHowToUse.FontSource = FontManager.FontSource;

            // A parent view exists only when this screen was reached from another one. In that
            // case the second grid row opens to 40 and the home button is shown.
            if (ParentView != null)
            {
                gridHowToUse.RowDefinitions[1].Height = new GridLength(40.0);
                this.btnHome.Visibility = Visibility.Visible;
            }

            // Redirect the File->New menu item to the new appointment view
            TransitionCommon.MenuItem menuItem = RootMenuToolbarContactsExisting.GetChildMenuItemRemoveClick("MenubarFileNewMailMessage");
            // The lookup can return null, and then nothing is redirected. The Tag set here is the
            // view name that NavToChild later passes to GoToView.
            if (menuItem != null)
            {
                menuItem.Tag = "CalendarNewAppointmentMenuCtrl";
                menuItem.Clicked += NavToChild;
            }

        }

        #endregion

        #region private methods
        /// <summary>
        /// Replaces toolbar with a new instance in the same steps as the root bar: unhook, remove,
        /// create, restore margin, add, Init, Load, hook.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbar toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            this.RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbar();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;

            // reset default margin
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            this.AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// Same steps for the single-button type. A separate overload is needed because a ref
        /// argument must match the parameter type exactly.
        /// </summary>
        private void UpdateButtonToolBar(ref Office2003ButtonMenuToolbarSingle toolbar, string barName, string culture, HorizontalAlignment hortAlign, Thickness margin)
        {
            this.RemoveToolBarClickHandling(toolbar);
            Word2003.Children.Remove(toolbar);
            toolbar = new Office2003ButtonMenuToolbarSingle();
            toolbar.VerticalAlignment = VerticalAlignment.Top;
            toolbar.HorizontalAlignment = hortAlign;

            // reset default margin
            toolbar.Margin = margin;
            Word2003.Children.Add(toolbar);
            toolbar.Init(barName, culture);
            toolbar.Load();
            this.AddToolBarClickHandling(toolbar);
        }

        /// <summary>
        /// Adapter for MenuItem.Clicked, which supplies plain EventArgs. Passing a RoutedEventArgs
        /// selects the private overload, so this method does not call itself.
        /// </summary>
        protected void NavToChild(object sender, EventArgs e)
        {
            this.NavToChild(sender, new RoutedEventArgs());
        }

        #endregion

        #region button events

        /// <summary>
        /// A sender that is not a FrameworkElement is ignored. Otherwise its Tag must be set, since
        /// its text becomes the target view name.
        /// </summary>
        private void NavToChild(object sender, RoutedEventArgs e)
        {
            FrameworkElement frameworkElement = sender as FrameworkElement;
            if (frameworkElement != null)
                this.GoToView(this.Name, string.Empty, frameworkElement.Tag.ToString());
        }

        /// <summary>
        /// Returns to the parent view by its Name when there is one. Open root menus are closed
        /// either way.
        /// </summary>
        private void Button_ClickHome(object sender, RoutedEventArgs e)
        {
            FrameworkElement parent = this.GetParentView() as FrameworkElement;
            if (parent != null)
                this.GoToView(this.Name, string.Empty, parent.Name);

            RootMenuToolbarContactsExisting.closeMenus();
        }

        /// <summary>
        /// On mouse leave, the checked visual state is applied again for a checked button, so the
        /// checked look stays in place after the pointer leaves.
        /// </summary>
        private void ToggleButton_MouseLeave(object sender, MouseEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb.IsChecked.Value)
                VisualStateManager.GoToState(tb, "IsChecked", true);
        }

        /// <summary>
        /// Always navigates to CalendarMenuCtrl, whatever sent the event.
        /// </summary>
        private void ToggleButtonCalendar(object sender, RoutedEventArgs e)
        {
            this.GoToView(this.Name, string.Empty, "CalendarMenuCtrl");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
           // A null argument selects the private RoutedEventArgs overload, the more specific of
           // the two. The Tag of the clicked element names the target view.
           NavToChild(sender, null);
        }
        #endregion
    }
}
