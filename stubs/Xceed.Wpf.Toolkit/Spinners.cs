// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit): ButtonSpinner with its Spin event,
// SpinEventArgs and SpinDirection, and IntegerUpDown, as SellaLor's window and user controls use them.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(SpinDirection direction)
        {
            Direction = direction;
        }

        public SpinDirection Direction { get; private set; }
    }

    /// <summary>
    /// Content beside an up and a down button; each press raises Spin.
    /// </summary>
    public class ButtonSpinner : ContentControl
    {
        /// <summary>
        /// The toolkit's spinner can turn off a direction through ValidSpinDirection. This stub has
        /// no such property, so both buttons always raise Spin.
        /// </summary>
        public event EventHandler<SpinEventArgs> Spin;

        public ButtonSpinner()
        {
            FrameworkElementFactory up = new FrameworkElementFactory(typeof(RepeatButton));
            up.SetValue(ContentProperty, "\u25B2");
            up.SetValue(TagProperty, SpinDirection.Increase);
            up.SetValue(FontSizeProperty, 7.0);
            FrameworkElementFactory down = new FrameworkElementFactory(typeof(RepeatButton));
            down.SetValue(ContentProperty, "\u25BC");
            down.SetValue(TagProperty, SpinDirection.Decrease);
            down.SetValue(FontSizeProperty, 7.0);

            FrameworkElementFactory buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            buttons.AppendChild(up);
            buttons.AppendChild(down);

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(buttons);
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(content);

            Template = new ControlTemplate(typeof(ButtonSpinner)) { VisualTree = panel };

            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnSpinButtonClick));
        }

        private void OnSpinButtonClick(object sender, RoutedEventArgs e)
        {
            RepeatButton button = e.OriginalSource as RepeatButton;
            if (button != null && button.Tag is SpinDirection)
            {
                e.Handled = true;
                OnSpin(new SpinEventArgs((SpinDirection)button.Tag));
            }
        }

        protected virtual void OnSpin(SpinEventArgs e)
        {
            Spin?.Invoke(this, e);
        }
    }

    /// <summary>
    /// A nullable integer typed in a text box or stepped by one with the spinner buttons.
    /// </summary>
    public class IntegerUpDown : ButtonSpinner
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private readonly TextBox _text = new TextBox();

        public IntegerUpDown()
        {
            Content = _text;
            _text.LostFocus += (s, e) => Value = int.TryParse(_text.Text, out int v) ? v : (int?)null;
        }

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnSpin(SpinEventArgs e)
        {
            // The toolkit's IntegerUpDown steps by its Increment and keeps Value within Minimum
            // and Maximum. This stub has neither, so each spin adds or takes exactly one with no
            // bound, starting from zero when Value is null.
            Value = (Value ?? 0) + (e.Direction == SpinDirection.Increase ? 1 : -1);
            base.OnSpin(e);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((IntegerUpDown)d)._text.Text = e.NewValue == null ? "" : e.NewValue.ToString();
        }
    }
}
