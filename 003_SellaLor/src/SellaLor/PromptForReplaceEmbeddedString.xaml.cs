/*
 * Dialog that replaces one substring inside a full line and shows the finished line as the user
 * types. The constructor splits the original line into the text before and after the first match.
 * The preview is then always rebuilt from those two parts with the replacement box between them.
 * VerifyResults always succeeds, so OK always closes with the action marked OK. The caller then
 * reads GetReplacementFullLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RepackageAppV;

namespace SellaLor
{
    public partial class ReplaceSubValue : Window
    {
        public bool IsFinalActionIsOK { get { return _finalActionIsOK; } }

        /// <summary>
        /// Despite the name, this returns only the replacement text, not the rebuilt line.
        /// </summary>
        public string GetReplacementFullLine { get { return Replacement_TextBox.Text; } }

        SolidColorBrush BorderBad = new SolidColorBrush(Colors.Maroon);
        SolidColorBrush BorderOK = new SolidColorBrush(Colors.Black);
        Thickness BorderWide = new Thickness(5, 2, 5, 2);
        Thickness BorderThin = new Thickness(1);

        private bool _finalActionIsOK = false;

        /// <summary>
        /// Must not be null, because the preview-input handler loops over it.
        /// </summary>
        private List<char> DisallowedChars;

        /// <summary>
        /// Index 0 holds the text before the match and index 1 the text after it.
        /// </summary>
        private string[] original_parts = new string[2];

        /// <summary>
        /// originalstring must occur in originalfullline. Otherwise IndexOf gives -1 and the
        /// Substring calls throw.
        /// </summary>
        public ReplaceSubValue(string topnotice, string originalstring, string originalfullline, string replacementstring, string replacementfullline, List<char> disallowedchars)
        {

            InitializeComponent();

            TopNotice.Text = topnotice;
            OrigStr_TextBox.Text = originalstring;
            OrigFullLine.Text = originalfullline;
            Replacement_TextBox.Text = replacementstring;
            UpdatedFullLine.Text = replacementfullline;

            DisallowedChars = disallowedchars;

            // create one backup string for each side of the replacement match
            int matchidx = originalfullline.IndexOf(originalstring);
            // Only the first occurrence is used. For "C:\Old\app.exe" with "Old", the index is 3,
            // so part 0 is "C:\".
            if (matchidx == 0)
            {
                original_parts[0] = "";
            }
            else
            { 
                original_parts[0] = originalfullline.Substring(0, matchidx);
            }
            // With that example, 3 + 3 = 6, which is not 14, so part 1 becomes "\app.exe".
            if (matchidx + originalstring.Length == originalfullline.Length) // match runs to the end of the line
            {
                original_parts[1] = "";
            }
            else // anything else keeps the remainder of the line
            { 
                original_parts[1] = originalfullline.Substring(matchidx + originalstring.Length);
            }

            // keep the preview line in step with every change to the replacement box
            Replacement_TextBox.TextChanged += (s, args) => UpdatedFullLine.Text = original_parts[0] + Replacement_TextBox.Text + original_parts[1];
    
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

        internal bool VerifyResults()
        {
            // No check is made, so OK always closes the dialog.
            return true;
        }

        // cancel was clicked
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _finalActionIsOK = false;

            // pass the changes back to the calling parent
            Close();
        }

        private void Replacement_TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed input that contains any disallowed character is rejected outright.
            foreach (var each in DisallowedChars)
            {
                if (e.Text.Contains(each))
                {
                    e.Handled = true;
                    return;
                }
            }
            // This runs before the text is inserted, so the preview briefly shows only the typed
            // characters. The TextChanged handler then rebuilds the preview from the whole box.
            UpdatedFullLine.Text = original_parts[0] + e.Text + original_parts[1];
        }
    }
}
