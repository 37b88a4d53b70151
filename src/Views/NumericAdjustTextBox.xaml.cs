/*
 * A numeric text box with add and subtract buttons. Each click parses the text and steps it by one
 * unit of its last decimal place, and that precision is re-read from the text each time the box
 * loses focus.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace bigprogramme.Views
{
    /// <summary>
    /// NumericAdjustTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class NumericAdjustTextBox : UserControl
    {
        /// <summary>
        /// Value is the last accepted number and is returned when the text is invalid. Digits
        /// starts at 0, so the step is 1 until the first loss of focus.
        /// </summary>
        private double Value;
        private double Digits;
        public NumericAdjustTextBox()
        {
            InitializeComponent();
        }

        private void ChangeValue_Click(object sender, RoutedEventArgs e)
        {
            NumberValue.Text = AdjustValue(NumberValue.Text, (sender as Button).Name.Equals("BtnAdd"));
        }

        /// <summary>
        /// 增值减值
        /// </summary>
        /// <param name="str"></param>
        /// <param name="add"></param>
        /// <returns></returns>
        private string AdjustValue(string str,bool add)
        {
            double parsed;
            // Accepted text is an optional minus sign, digits and at most one dot. "abc" is
            // replaced by the previous Value.
            if (!string.IsNullOrWhiteSpace(str)&&Regex.IsMatch(str,@"^[.][0-9]+$|^-?[0-9]*[.]{0,1}[0-9]*$")&&double.TryParse(str, out parsed))
            {
               Value= parsed;
                if (add)
                {
                    Value += 1 / (Math.Pow(10, Digits));
                }
                else
                {
                    Value -= 1 / (Math.Pow(10, Digits));
                }
            }
            return Value.ToString();
        }

        /// <summary>
        /// 失去焦点设置Digits小数点后0的个数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberValue_LostFocus(object sender, RoutedEventArgs e)
        {
            string[] DigitsSp = NumberValue.Text.Split(new char[] { '.' });

            // Digits counts the characters after the first dot, so "2.50" gives 2 and a step of
            // 0.01.
            Digits = DigitsSp.Count()>1? DigitsSp[1].Length: 0;
        }
    }
}
