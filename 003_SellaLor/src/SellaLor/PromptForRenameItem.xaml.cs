/*
 * Dialog that edits a long name and, optionally, a short name. OK closes the window only when
 * neither name matches an entry in the disallowed list. A failed check leaves the dialog open. The
 * caller reads DidRequestChange after the window closes, and only then reads the two names.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    public partial class RenamePopup : Window
    {
        /// <summary>
        /// This stays false for Cancel and for closing the window any other way.
        /// </summary>
        public bool DidRequestChange { get { return _finalActionIsOK; } }

        public string GetLongName { get { return LongName_TextBox.Text; } }
        public string GetShortName { get { return ShortName_TextBox.Text; } }

        private bool _showshortname = false;

        private bool _finalActionIsOK = false;
        /// <summary>
        /// The empty list stands in when the caller passes null, so the check loop never hits a
        /// null reference.
        /// </summary>
        List<string> _DisallowedList = new List<string>();

        public RenamePopup(string topnotice, string longname, bool showshortname, string shortname, List<string> disallowwedList)
        {

            InitializeComponent();

            TopNotice.Text = topnotice;
            LongName_TextBox.Text = longname;
            _showshortname = showshortname;
            if (showshortname)
            {
                ShortName_TextBox.Text = shortname;
            }
            else
            {
                ShortName_Label.Visibility = Visibility.Hidden;
                ShortName_TextBox.Visibility = Visibility.Hidden;
            }
            if (disallowwedList != null)
            {
                _DisallowedList = disallowwedList;
            }
        }

        // ok was clicked
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            if (VerifyResults())
            {
                _finalActionIsOK = true;
                Close();
            }
        }

        /// <summary>
        /// The first match returns false. The comparison is case-sensitive, so "App" does not clash
        /// with "app".
        /// </summary>
        internal bool VerifyResults()
        {
            // verify new file/folder/registry-key name is unique
            foreach (string each in _DisallowedList)
            {
                if (each.Equals(LongName_TextBox.Text)) { return false;  }
                // A hidden short-name box is not checked, even though its text may match an entry.
                if (_showshortname && each.Equals(ShortName_TextBox.Text)) { return false; }
            }
            return true;
        }

        // cancel was clicked
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _finalActionIsOK = false;
            Close();
        }
    }
}
