using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RepackageAppV;

namespace SellaLor
{
    public partial class RegItem : Window
    {
        public bool IsFinalActionIsOK { get { return _finalActionIsOK; } }

        public string GetName { get { return Name_TextBox.Text; } }
        /// <summary>
        /// The combo index is used as the registry type number, so the items must stay ordered by
        /// type: 3 binary, 4 dword, 7 multi string, 11 qword.
        /// </summary>
        public uint GetValueType { get { return (uint)Type_Combobox.SelectedIndex; } }

        /// <summary>
        /// An indeterminate (null) check state counts as false.
        /// </summary>
        public bool GetOverride
        {
            get
            {
                if (Override_CheckBox.IsChecked == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// In key mode this is always null. In value mode it starts as the given data and is
        /// replaced only by a conversion that succeeds.
        /// </summary>
        public byte[] Data { get; set; }

        private bool _ValueIsEditable = false;

        private bool _finalActionIsOK = false;

        List<string> _DisallowedList = new List<string>(); // only needed on rename, because new key by definition has to be unique

        SolidColorBrush BorderBad = new SolidColorBrush(Colors.Maroon);
        SolidColorBrush BorderOK = new SolidColorBrush(Colors.Black);
        Thickness BorderWide = new Thickness(5, 2, 5, 2);
        Thickness BorderThin = new Thickness(1);

        /// <summary>
        /// Key mode hides the type and value boxes and leaves _ValueIsEditable false, so
        /// VerifyResults checks only the name.
        /// </summary>
        public RegItem(string Name, bool isNew, bool AllowOverride, bool OverrideDefault, List<string> DisallowedList)
        {

            InitializeComponent();

            // setup for editing....just a key, not a value.
            if (isNew) { Title = "SellaLor: New Registry Key"; } else { Title = "SellaLor: Rename Registry Key"; }

            // enable override
            Override_Label.Visibility = System.Windows.Visibility.Visible;
            Override_CheckBox.Visibility = System.Windows.Visibility.Visible;
            // disable type box
            Type_Label.Visibility = System.Windows.Visibility.Hidden;
            Type_Combobox.Visibility = System.Windows.Visibility.Hidden;
            // disable data box
            Value_Label.Visibility = System.Windows.Visibility.Hidden;
            Value_TextBox.Visibility = System.Windows.Visibility.Hidden;

            // populate boxes with defaults
            Name_TextBox.Text = Name;
            Override_CheckBox.IsChecked = OverrideDefault;


            // handle when creating a new child of an override or not key (ie a merge key can allow both kind of children)
            if (AllowOverride)
            {
                Override_CheckBox.IsEnabled = true;
                TopNotice.Text = "Edit the registry key name set the Merge/Override setting.";
            }
            else
            {
                TopNotice.Text = "Edit the registry key name.";
                // since this is an override key, you cannot change its override setting
                Override_CheckBox.IsEnabled = false;
                Override_CheckBox.ToolTip = "You cannot change Override setting because the parent key is Override.";
            }


            _DisallowedList = DisallowedList;
            _ValueIsEditable = false;
            this.Data = null;
        }

        /// <summary>
        /// Value mode hides the override box, so GetOverride reports only the value passed in,
        /// never one the user chose.
        /// </summary>
        public RegItem(string Name, bool isNew, uint DefaultType, byte[] DefaultData, List<string> DisallowedList, string RelevantItemName)
        {

            InitializeComponent();

            // setup for editing....a value within a key.
            if (isNew) { Title = "SellaLor: New Registry Item under key " + RelevantItemName; TopNotice.Text = "Edit the registry item name, set the value type, and set the value data."; } else { Title = "SellaLor: Edit Registry Item " + RelevantItemName; TopNotice.Text = "Edit the registry item name, set the value type, and set the value data."; }

            // disable override
            Override_Label.Visibility = System.Windows.Visibility.Hidden;
            Override_CheckBox.Visibility = System.Windows.Visibility.Hidden;
            // enable type box
            Type_Label.Visibility = System.Windows.Visibility.Visible;
            Type_Combobox.Visibility = System.Windows.Visibility.Visible;
            // enable data box
            Value_Label.Visibility = System.Windows.Visibility.Visible;
            Value_TextBox.Visibility = System.Windows.Visibility.Visible;

            // populate boxes with defaults
            Name_TextBox.Text = Name;
            // Only the low byte picks the combo entry, but the switch below tests the full value.
            // A type with higher bits set falls to the default branch and is shown read-only.
            Type_Combobox.SelectedIndex = (int)(DefaultType) & 255;
            switch (DefaultType)
            {
                case 4:   // native dword
                    Value_TextBox.Text = StaticClass.Reg_DataArrayToDword(DefaultData).ToString();
                    _ValueIsEditable = true;
                    break;

                case 11: // qword
                    Value_TextBox.Text = StaticClass.Reg_DataArrayToQword(DefaultData).ToString();
                    _ValueIsEditable = true;
                    break;

                case StaticClass.REG_NONE:   // none
                case StaticClass.REG_SZ:   // string
                case StaticClass.REG_EXPAND_SZ:   // expand string
                    Value_TextBox.Text = StaticClass.Reg_DataArrayToString(DefaultData);
                    _ValueIsEditable = true;
                    break;

                case 7:   // multi string
                    Value_TextBox.Text = StaticClass.Reg_DataArrayToMultiString(DefaultData);
                    _ValueIsEditable = true;
                    this.Height = 260;
                    Value_TextBox.Height = 96;
                    Value_TextBox.AcceptsReturn = true;
                    Value_TextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    TopNotice.Text += "Use Multiple lines in value data.";
                    break;

                case 3:   // binary as a string
                    Value_TextBox.Text = StaticClass.Reg_DataArrayToBinaryAsString(DefaultData);
                    _ValueIsEditable = true;
                    break;

                // The box is disabled here and Data stays DefaultData, so OK returns the original
                // bytes unchanged.
                default: // everything else
                    Value_TextBox.Text = "TODO: un-handled registry value type.  Please report.";
                    _ValueIsEditable = false;
                    Value_TextBox.IsEnabled = false;
                    break;
            }


            // assign things into the local vars
            _DisallowedList = DisallowedList;
            this.Data = DefaultData;

        }

        private void Value_TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Each typed chunk is filtered on its own. Range and sign are enforced later, when
            // VerifyResults converts the text.
            if (Type_Combobox.SelectedIndex == 4 && !(StaticClass.IsTextNumericSignedDecimal32Only(e.Text)))  // dword can only be an unsigned integer
            {
                e.Handled = true;
            }
            if (Type_Combobox.SelectedIndex == 11 && !(StaticClass.IsTextNumericSignedDecimalOnly(e.Text))) // qword can only be an unsigned integer
            {
                e.Handled = true;
            }
        }

        // ok was clicked
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // On failure the window stays open with the bad boxes marked, and _finalActionIsOK
            // stays false.
            if (VerifyResults())
            {
                _finalActionIsOK = true;
                Close();
            }
        }

        /// <summary>
        /// Borders are reset first, then every check runs, so the name and value boxes can both be
        /// marked in one pass. Any failure returns false.
        /// </summary>
        internal bool VerifyResults()
        {
            // verify new name is unique

            // init things back to OK
            bool response = true;
            Name_TextBox.BorderBrush = BorderOK;
            Name_TextBox.BorderThickness = BorderThin;

            // loop through disallowed list to see if new name is in that list
            foreach (string each in _DisallowedList)
            {
                // The name comparison is exact and case-sensitive.
                if (each.Equals(Name_TextBox.Text))
                {
                    Name_TextBox.BorderBrush = BorderBad; // red
                    Name_TextBox.BorderThickness = BorderWide;
                    response = false;
                }
            }

            // handle any validation for a value within a key parent
            if (_ValueIsEditable)
            {
                // init things back to OK
                Value_TextBox.BorderBrush = BorderOK;
                Value_TextBox.BorderThickness = BorderThin;

                // convert content into a Data byte[]
                switch (Type_Combobox.SelectedIndex)
                {
                    // convert string to byte[]
                    case 0:
                    case 1:
                    case 2:
                        Data = StaticClass.Reg_StringToDataArray(Value_TextBox.Text);
                        break;

                    // convert string to multistring byte[]
                    case 7:
                        Data = StaticClass.Reg_MultiStringToDataArray(Value_TextBox.Text);
                        break;

                    // convert base10 numeric string to dword byte[]
                    case 4:
                        try
                        {
                            // Empty, non-numeric, negative or too-large text throws and marks the
                            // box. For example, "-1" and "4294967296" are both rejected.
                            uint myValue = Convert.ToUInt32(Value_TextBox.Text);
                            Data = StaticClass.Reg_DwordToDataArray(myValue);
                        }
                        catch
                        {
                            Value_TextBox.BorderBrush = BorderBad; // red
                            Value_TextBox.BorderThickness = BorderWide;
                            response = false;
                        }
                        break;
                    
                    // convert base10 numeric string to qword byte[]
                    case 11:
                        try
                        {
                            // Accepts 0 through 18446744073709551615. Anything else throws and
                            // marks the box.
                            ulong myValue = Convert.ToUInt64(Value_TextBox.Text);
                            Data = StaticClass.Reg_QwordToDataArray(myValue);
                        }
                        catch
                        {
                            Value_TextBox.BorderBrush = BorderBad; // red
                            Value_TextBox.BorderThickness = BorderWide;
                            response = false;
                        }
                        break;

                    // ' '-delimited string to byte[]
                    case 3:
                        try
                        {
                            // A null result and an exception are both treated as invalid input.
                            byte[] temp = StaticClass.Reg_BinaryAsStringToDataArray(Value_TextBox.Text);
                            if (temp != null)
                            {
                                Data = temp;
                            }
                            else
                            {
                                Value_TextBox.BorderBrush = BorderBad; // red
                                Value_TextBox.BorderThickness = BorderWide;
                                response = false;
                            }
                        }
                        catch
                        {
                            Value_TextBox.BorderBrush = BorderBad; // red
                            Value_TextBox.BorderThickness = BorderWide;
                            response = false;
                        }
                        break;
                }

            }

            // done
            return response;
        }

        // cancel was clicked
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _finalActionIsOK = false;

            // pass the changes back to the calling parent
            Close();
        }

        private void Type_Combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
