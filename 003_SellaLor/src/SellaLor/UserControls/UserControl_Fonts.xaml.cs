/*
 * Shows an application's fonts in a list, each row with a spinner that cycles the font's
 * delay-load setting among not specified, true and false. SetFontList replaces the whole list and
 * AddFontToList appends to it; both rebind the list and switch between the list and the
 * empty-state text. The two spinner handlers read and write font.CtItem.DelayLoadAsUint directly,
 * so a spin changes the font object itself. They show the text for that value, with one brush for
 * 0 and the DarkBlue brush for 1 and 2.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;


namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_Fonts.xaml
    /// </summary>
    public partial class UserControl_Fonts : UserControl
    {
        public List<IAPP_Font> Items { get { return _Items; } }
        private List<IAPP_Font> _Items = new List<IAPP_Font>();
        /// <summary>
        /// Brush for the not-specified state (value 0); SpinnerBrushSpecified below is used for
        /// values 1 and 2.
        /// </summary>
        SolidColorBrush SpinnerBrushNotSpecified = new SolidColorBrush(Color.FromRgb(0x6A, 0x6A, 0x6A));
        SolidColorBrush SpinnerBrushSpecified = new SolidColorBrush(Colors.DarkBlue);
        public UserControl_Fonts()
        {
            InitializeComponent();

            this.T_NoFonts.Visibility = Visibility.Visible;
            this.T_FontList.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Takes the caller's list as the control's own, so Items and later AddFontToList calls
        /// work on that same instance; null or empty input shows the placeholder.
        /// </summary>
        public void SetFontList( List<IAPP_Font> items)
        {
            this.T_FontList.ItemsSource = null;
            _Items = items;
            this.T_FontList.ItemsSource = this._Items;

            if (items == null || items.Count == 0)
            {
                this.T_NoFonts.Visibility = Visibility.Visible;
                this.T_FontList.Visibility = Visibility.Hidden;
            }
            else
            {
                this.T_NoFonts.Visibility = Visibility.Hidden;
                this.T_FontList.Visibility = Visibility.Visible;
            }

            this.T_FontList.InvalidateVisual();
        }
        /// <summary>
        /// If SetFontList was given null, a new list is started here, so the first added font
        /// becomes the only item. The ItemsSource reset to null is needed because the same
        /// List&lt;T&gt; is bound again, and a list of this type sends no change notices.
        /// </summary>
        public void AddFontToList( IAPP_Font item)
        {
            if (_Items == null)
            {
                _Items = new List<IAPP_Font>();   
            }
            _Items.Add(item);
            this.T_FontList.ItemsSource = null;
            this.T_FontList.ItemsSource = this._Items;

            if (_Items == null || _Items.Count == 0)
            {
                this.T_NoFonts.Visibility = Visibility.Visible;
                this.T_FontList.Visibility = Visibility.Hidden;
            }
            else
            {
                this.T_NoFonts.Visibility = Visibility.Hidden;
                this.T_FontList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs when a row's spinner gets its data. The spinner's DataContext is taken as its
        /// ListViewItem, whose DataContext is the IAPP_Font. Only values 0, 1 and 2 set the text;
        /// any other value leaves it as it is.
        /// </summary>
        private void Font_DelayLoad_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner button = sender as ButtonSpinner;
            ListViewItem lvi = button.DataContext as ListViewItem;
            IAPP_Font font = lvi.DataContext as IAPP_Font;
            TextBlock tb = button.Content as TextBlock;

            switch (font.CtItem.DelayLoadAsUint )
            {
                case 0:
                    tb.Text = font.CtItem.DelayLoad_NotSpecified;
                    tb.Foreground = SpinnerBrushNotSpecified;
                    break;

                case 1:
                    tb.Text = font.CtItem.DelayLoad_True;
                    tb.Foreground = SpinnerBrushSpecified;
                    break;

                case 2:
                    tb.Text = font.CtItem.DelayLoad_False;
                    tb.Foreground = SpinnerBrushSpecified;
                    break;
            }
        }
        /// <summary>
        /// Changes the stored value before updating the text, so the font keeps the new choice.
        /// Increase steps 0 to 1 to 2 and back to 0; decrease runs the other way, so from 0 it goes
        /// to 2.
        /// </summary>
        private void Font_DelayLoad_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner button = sender as ButtonSpinner;
            ListViewItem lvi = button.DataContext as ListViewItem;
            IAPP_Font font = lvi.DataContext as IAPP_Font;
            TextBlock tb = button.Content as TextBlock;

            if (e.Direction ==  SpinDirection.Increase)
            {
                switch (font.CtItem.DelayLoadAsUint)
                {
                    case 0:
                        font.CtItem.DelayLoadAsUint = 1;
                        tb.Text = font.CtItem.DelayLoad_True;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 1:
                        font.CtItem.DelayLoadAsUint = 2;
                        tb.Text = font.CtItem.DelayLoad_False;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 2:
                        font.CtItem.DelayLoadAsUint = 0;
                        tb.Text = font.CtItem.DelayLoad_NotSpecified;
                        tb.Foreground = SpinnerBrushNotSpecified;
                        break;
                }
            }
            else
            {
                switch (font.CtItem.DelayLoadAsUint)
                {
                    case 0:
                        font.CtItem.DelayLoadAsUint = 2;
                        tb.Text = font.CtItem.DelayLoad_False;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;

                    case 1:
                        font.CtItem.DelayLoadAsUint = 0;
                        tb.Text = font.CtItem.DelayLoad_NotSpecified;
                        tb.Foreground = SpinnerBrushNotSpecified;
                        break;

                    case 2:
                        font.CtItem.DelayLoadAsUint = 1;
                        tb.Text = font.CtItem.DelayLoad_True;
                        tb.Foreground = SpinnerBrushSpecified;
                        break;
                }
            }
        }

        private void T_FontList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is 20 less than the new width, so a width of 300 gives a 280-wide
                // column; any exception is logged rather than raised.
                this.T_FontList_Column.Width = e.NewSize.Width - 20;
                this.T_FontList.Height = e.NewSize.Height;
            }
            catch (System.Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_FontList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
