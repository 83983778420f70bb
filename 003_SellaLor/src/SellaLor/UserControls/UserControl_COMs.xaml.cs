/*
 * Lists COM entries and lets the user set a three-state ActiveX control flag on each entry's
 * class, separately for its x86 and x64 parts. Each row's ButtonSpinner shows the current state
 * through SetTbValue_NsTF when it gets its data. Each spin step moves the flag between not
 * specified, false and true, writing into the entry's CtItem and then refreshing the label.
 * SetComsList binds the entries and switches between the list and placeholder text, and a resize
 * handler keeps the one column as wide as the list.
 */
namespace SellaLor.UserControls
{
    using AppVManifestClasses;
    using RepackageAppV.IAPP;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Xceed.Wpf.Toolkit;
    using SellaLor;
    using SellaLor.UserControls;

    public partial class UserControl_COMs : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Bound list of entries; null until SetComsList is called.
        /// </summary>
        private List<IAPP_COM> _IaComList;
        /// <summary>
        /// A grey brush for the "Not Specified" label and a dark blue one for an explicit True or
        /// False, so a set value stands apart.
        /// </summary>
        private SolidColorBrush SpinnerBrushNotSpecified = new SolidColorBrush(Color.FromRgb(106, 106, 106));
        private SolidColorBrush SpinnerBrushSpecified = new SolidColorBrush(Colors.DarkBlue);

        public UserControl_COMs()
        {
            this.InitializeComponent();
        }

        public void SetComsList(List<IAPP_COM> iacomlist)
        {
            this._IaComList = iacomlist;
            this.T_COMsList.ItemsSource = this._IaComList;
            // A null list and an empty list both show the placeholder text and hide the list.
            if ((this._IaComList == null) || (this._IaComList.Count == 0))
            {
                this.T_NoCOMs.Visibility = System.Windows.Visibility.Visible;
                this.T_COMsList.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.T_NoCOMs.Visibility = System.Windows.Visibility.Hidden;
                this.T_COMsList.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Fires when a row's spinner receives its data. The spinner's DataContext is taken to be
        /// the ListViewItem, and the IAPP_COM entry is that item's own DataContext. If the entry
        /// has no x86 class yet, the label is left untouched.
        /// </summary>
        private void Com_x86_ActiveControl_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner spinner = sender as ButtonSpinner;
            IAPP_COM dataContext = ((spinner.DataContext as ListViewItem).DataContext) as IAPP_COM;
            TextBlock content = spinner.Content as TextBlock;
            if (((dataContext != null) && (dataContext.CtItem != null)) && ((dataContext.CtItem.x86 != null) && (dataContext.CtItem.x86.Class != null)))
            {
                this.SetTbValue_NsTF(content, dataContext.CtItem.x86.Class.ActiveXControlAsInt);
            }
        }

        private void Com_x86_ActiveXControl_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = sender as ButtonSpinner;
            IAPP_COM dataContext = ((spinner.DataContext as ListViewItem).DataContext) as IAPP_COM;
            TextBlock content = spinner.Content as TextBlock;
            // Creates the class object on demand, so the first spin on an entry without an x86
            // class has somewhere to store the flag.
            if (((dataContext != null) && (dataContext.CtItem != null)) && ((dataContext.CtItem.x86 != null) && (dataContext.CtItem.x86.Class == null)))
            {
                dataContext.CtItem.x86.Class = new CT_ComClass();
            }
            // With no entry, no CtItem or no x86 part there is nothing to change, so the spin is
            // ignored.
            if (((dataContext == null) || (dataContext.CtItem == null)) || (dataContext.CtItem.x86 == null))
            {
                return;
            }
            // Going up, the arms treat -1 as unspecified, 0 as false and 1 as true, and cycle -1
            // to 0 to 1 and back to -1. For example, an unspecified flag becomes False, then True,
            // then unspecified again. The last step clears only Specified and leaves the stored
            // bool at true.
            if (e.Direction == SpinDirection.Increase)
            {
                switch (dataContext.CtItem.x86.Class.ActiveXControlAsInt)
                {
                    case -1:
                        dataContext.CtItem.x86.Class.ActiveXControlSpecified = true;
                        dataContext.CtItem.x86.Class.ActiveXControl = false;
                        break;

                    case 0:
                        dataContext.CtItem.x86.Class.ActiveXControl = true;
                        break;

                    case 1:
                        dataContext.CtItem.x86.Class.ActiveXControlSpecified = false;
                        break;
                }
            }
            else
            {
                // Going down runs the other way: unspecified jumps straight to True, True drops to
                // False, and False becomes unspecified.
                switch (dataContext.CtItem.x86.Class.ActiveXControlAsInt)
                {
                    case -1:
                        dataContext.CtItem.x86.Class.ActiveXControlSpecified = true;
                        dataContext.CtItem.x86.Class.ActiveXControl = true;
                        break;

                    case 0:
                        dataContext.CtItem.x86.Class.ActiveXControlSpecified = false;
                        break;

                    case 1:
                        dataContext.CtItem.x86.Class.ActiveXControl = false;
                        break;
                }
            }
            // Redraws the label from the updated value so the spinner shows the change at once.
            this.SetTbValue_NsTF(content, dataContext.CtItem.x86.Class.ActiveXControlAsInt);
        }

        /// <summary>
        /// Same as the x86 data-context handler, but it reads the x64 part of CtItem.
        /// </summary>
        private void Com_x64_ActiveControl_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner spinner = sender as ButtonSpinner;
            IAPP_COM dataContext = ((spinner.DataContext as ListViewItem).DataContext) as IAPP_COM;
            TextBlock content = spinner.Content as TextBlock;
            if (((dataContext != null) && (dataContext.CtItem != null)) && ((dataContext.CtItem.x64 != null) && (dataContext.CtItem.x64.Class != null)))
            {
                this.SetTbValue_NsTF(content, dataContext.CtItem.x64.Class.ActiveXControlAsInt);
            }
        }

        /// <summary>
        /// Mirrors the x86 spin handler on the x64 part; the two cycles must be changed together to
        /// stay in step.
        /// </summary>
        private void Com_x64_ActiveXControl_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner spinner = sender as ButtonSpinner;
            IAPP_COM dataContext = ((spinner.DataContext as ListViewItem).DataContext) as IAPP_COM;
            TextBlock content = spinner.Content as TextBlock;
            if (((dataContext != null) && (dataContext.CtItem != null)) && ((dataContext.CtItem.x64 != null) && (dataContext.CtItem.x64.Class == null)))
            {
                dataContext.CtItem.x64.Class = new CT_ComClass();
            }
            if (((dataContext == null) || (dataContext.CtItem == null)) || (dataContext.CtItem.x64 == null))
            {
                return;
            }
            if (e.Direction == SpinDirection.Increase)
            {
                switch (dataContext.CtItem.x64.Class.ActiveXControlAsInt)
                {
                    case -1:
                        dataContext.CtItem.x64.Class.ActiveXControlSpecified = true;
                        dataContext.CtItem.x64.Class.ActiveXControl = false;
                        break;

                    case 0:
                        dataContext.CtItem.x64.Class.ActiveXControl = true;
                        break;

                    case 1:
                        dataContext.CtItem.x64.Class.ActiveXControlSpecified = false;
                        break;
                }
            }
            else
            {
                switch (dataContext.CtItem.x64.Class.ActiveXControlAsInt)
                {
                    case -1:
                        dataContext.CtItem.x64.Class.ActiveXControlSpecified = true;
                        dataContext.CtItem.x64.Class.ActiveXControl = true;
                        break;

                    case 0:
                        dataContext.CtItem.x64.Class.ActiveXControlSpecified = false;
                        break;

                    case 1:
                        dataContext.CtItem.x64.Class.ActiveXControl = false;
                        break;
                }
            }
            this.SetTbValue_NsTF(content, dataContext.CtItem.x64.Class.ActiveXControlAsInt);
        }

        /// <summary>
        /// Maps the three-state integer to a label and a brush; any value other than -1, 0 or 1
        /// leaves the TextBlock unchanged.
        /// </summary>
        private void SetTbValue_NsTF(TextBlock tb, int boolasint)
        {
            switch (boolasint)
            {
                case -1:
                    tb.Text = "Not Specified";
                    tb.Foreground = this.SpinnerBrushNotSpecified;
                    break;

                case 0:
                    tb.Text = "False";
                    tb.Foreground = this.SpinnerBrushSpecified;
                    break;

                case 1:
                    tb.Text = "True";
                    tb.Foreground = this.SpinnerBrushSpecified;
                    break;
            }
        }

        private void T_COMsList_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // Taking 2 off the list's new width lets the single column fill the list without
                // overflowing.
                this.T_COMsList_Column.Width = e.NewSize.Width - 2.0;
            }
            catch (Exception exception)
            {
                MainWindow.DumpToEventlog(3, "T_COMsList_SizeChanged: " + exception.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
