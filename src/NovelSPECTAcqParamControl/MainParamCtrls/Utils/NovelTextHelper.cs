/*
 * Adds an attached NumberType property that turns a TextBox into a numeric entry box by filtering
 * keys before they reach it. Setting the property to anything other than NumberType.None hooks a
 * PreviewKeyDown handler and turns off the input method. The handler marks every key outside the
 * allowed set as handled, so the TextBox never receives it. The Decimal type additionally lets
 * through one decimal point.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    public class NovelTextHelper
    {

        public static readonly DependencyProperty NumberTypeProperty =
           DependencyProperty.RegisterAttached("NumberType", typeof(int),
           typeof(NovelTextHelper), new FrameworkPropertyMetadata((int)NumberType.None, NumberTypePropertyChangedCallback));

        private static void NumberTypePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler is detached before it is attached, which keeps at most one handler on
            // the box however many times the value changes; setting None only detaches it.
            if (e.NewValue != e.OldValue)
            {
                var textBox = d as TextBox;
                // The input method is switched off on every change of the value, including a
                // change back to None, and nothing here switches it on again.
                InputMethod.SetIsInputMethodEnabled(textBox, false);
                var numberType = (int)e.NewValue;
                textBox.PreviewKeyDown -= TextBoxControl_PreviewKeyDown;
                if (numberType != (int)NumberType.None)
                    textBox.PreviewKeyDown += new KeyEventHandler(TextBoxControl_PreviewKeyDown);
            }
        }

        public static int GetNumberType(DependencyObject dpo)
        {
            return (int)dpo.GetValue(NumberTypeProperty);
        }

        public static void SetNumberType(DependencyObject dpo, int value)
        {
            dpo.SetValue(NumberTypeProperty, value);
        }

        private static void TextBoxControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The base set allows digits on both the main row and the number pad, Delete,
            // Backspace, the arrow keys, Tab, Return and both minus keys; every other key is
            // blocked unless a rule below adds it.
            var isAllowedKey = (e.Key == Key.Delete ||
                e.Key == Key.Back ||
                (e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                e.Key == Key.Tab ||
                e.Key == Key.OemBackTab ||
                e.Key == Key.Left ||
                e.Key == Key.Right ||
                e.Key == Key.Up ||
                e.Key == Key.Down ||
                e.Key == Key.OemMinus ||
                e.Key == Key.Subtract||
                e.Key==Key.Return);

            // Ctrl+A is allowed only when Control is the sole modifier, so Ctrl+Shift+A is
            // blocked.
            isAllowedKey = isAllowedKey || (e.KeyboardDevice.Modifiers == ModifierKeys.Control &&
                e.Key == Key.A);

            var textBox = sender as TextBox;
            var numberType = (NumberType)GetNumberType(textBox);
            if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                if (textBox.Text.Length >= 1)
                    e.Handled = false;
            }


            if (numberType == NumberType.Decimal)
            {
                var text = textBox.Text;
                // Both decimal point keys are accepted only in Decimal boxes.
                isAllowedKey = isAllowedKey || e.Key == Key.OemPeriod || e.Key == Key.Decimal;

                if (e.Key == Key.OemPeriod || e.Key == Key.Decimal)
                {
                    // A decimal point is refused when the text already has one or is empty or
                    // whitespace: "12" accepts it, while "" and "1.5" do not. The check looks at
                    // the whole text, not at the caret position or the selection.
                    if (text.Contains(".") || string.IsNullOrWhiteSpace(text))
                    {
                        isAllowedKey = false;
                    }
                }
            }

            // This single assignment decides the outcome and overrides any earlier value of
            // e.Handled.
            e.Handled = !isAllowedKey;
        }
    }

}
