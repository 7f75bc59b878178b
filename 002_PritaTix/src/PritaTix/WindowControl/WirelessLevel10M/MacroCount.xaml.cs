using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    /// <summary>
    /// Asks how many times a macro button plays its macro. OK stores the count, 1 to 255, in
    /// Define.RepeatCount and closes with true; Cancel closes with false and leaves it as it was.
    /// </summary>
    public partial class MacroCount : Window
    {
        private Point WindowMouseXY = new Point(0, 0);
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// The box starts with the last count entered.
        /// </summary>
        public MacroCount()
        {
            InitializeComponent();
            MainPage.Functions.PathUIString(MainG.Children);
            CountText.Text = MainPage.Define.RepeatCount.ToString();
        }

        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MainPage.Define.RepeatCount = Convert.ToInt32(CountText.Text);
            this.DialogResult = true;
        }

        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Keeps the text a number from 1 to 255. Empty, zero or non-numeric text resets to "1",
        /// and anything larger becomes "255".
        /// </summary>
        private void CountText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (255 < Convert.ToInt32(CountText.Text))
                { CountText.Text = "255"; }
                else if (1 > Convert.ToInt32(CountText.Text))
                { CountText.Text = "1"; }
            }
            catch (SystemException)
            { CountText.Text = "1"; }
            CountText.Select(CountText.Text.Length, 0);
        }

        private void CountText_KeyDown(object sender, KeyEventArgs e)
        {
            // Only digit keys reach the box.
            if ((Key.D0 > e.Key || Key.D9 < e.Key) && (Key.NumPad0 > e.Key || Key.NumPad9 < e.Key))
            {
                e.Handled = true;
            }
        }

        private void OKB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png", UriKind.Absolute), Color1);
        }

        private void OKB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png", UriKind.Absolute), Color1);
        }

        private void OKB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled so it does not start a window drag.
            e.Handled = true;
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The window has no frame, so a press in the top 30 pixels drags it.
                if (30 > WindowMouseXY.Y)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException) { }
        }
    }
}
