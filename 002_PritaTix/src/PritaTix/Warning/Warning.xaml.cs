/*
 * Shows a warning dialog with a title and message, which closes with true or false when a label
 * button is clicked and can be dragged from a strip along its top.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PritaTix.Warning
{
    public partial class Warning : Window
    {
        /// <summary>
        /// Last pointer position relative to this window, read when a press decides whether to
        /// drag.
        /// </summary>
        Point WindowMouseXY = new Point(0.0, 0.0);
        SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        public Warning(string Title,string message)
        {
            InitializeComponent();
            WarningL.Content = Title;
            WarningL.ToolTip = Title;
            MessageT.Text = message;
            MainPage.Functions.PathUIString(MainG.Children);
        }
        private void LightOptionB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handling the press stops it bubbling to the window, so a button press never starts a
            // drag.
            e.Handled = true;
        }
        private void LightOptionB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround(sender as Label, new Uri("pack://application:,,,/Resources/VENTUSX/BattleON.png", UriKind.Absolute), Color1);
        }
        private void LightOptionB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround(sender as Label, new Uri("pack://application:,,,/Resources/VENTUSX/BattleOFF.png", UriKind.Absolute), Color1);
        }
        private void LightOptionB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            string Name = (sender as Label).Name;
            // Only a label named CANCEL yields false; any other name yields true, closing a dialog
            // opened with ShowDialog.
            if(Name == "CANCEL")    DialogResult = false;
            else                    DialogResult = true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Drag only inside the 545 by 33 top-left strip, e.g. pointer at (100, 20) but not
                // at (100, 40).
                if (WindowMouseXY.X < 545 && WindowMouseXY.Y < 33)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException) { }
        }
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            try
            {
                // Any exception here, such as when no owner is set, is ignored.
                Owner.Opacity = MainPage.Define.Opacity;
            }
            catch (System.Exception) { }
        }
    }
}
