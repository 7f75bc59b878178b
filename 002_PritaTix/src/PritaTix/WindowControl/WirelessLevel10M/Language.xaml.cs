using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PritaTix.WindowControl.WirelessLevel10M
{
    /// <summary>
    /// Chooses the language of the program. LanList lists the languages of the Lan list in
    /// WirelessLevel10M.xaml, in the same order.
    /// </summary>
    public partial class Language : Window
    {
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// LanList starts on the language in force.
        /// </summary>
        public Language()
        {
            InitializeComponent();
            MainPage.Functions.PathUIString(MainG.Children);
            LanList.SelectedIndex = MainPage.Functions.LanNumberReturn();
        }

        /// <summary>
        /// The borderless window is dragged from a strip 33 pixels high along the top.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.GetPosition(this).Y < 33)
                {
                    DragMove();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Shared by the Cancel and OK labels.
        /// </summary>
        private void CancelB_MouseEnter(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonON.png"), Color1);
        }

        private void CancelB_MouseLeave(object sender, MouseEventArgs e)
        {
            MainPage.LabelSet.BackGround((Label)sender, new Uri("pack://application:,,,/Resources/VENTUSX/KeyButtonOFF.png"), Color1);
        }

        /// <summary>
        /// Marking the press handled keeps it from reaching the window's drag handler.
        /// </summary>
        private void CancelB_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void CancelB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Makes the chosen language the one in force and stores it, where PathUIString and
        /// LanguageReturn read it.
        /// </summary>
        private void OKB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (LanList.SelectedIndex > -1)
            {
                MainPage.Language.LanguageSelect(MainPage.Language.Lcids[LanList.SelectedIndex], false);
            }

            DialogResult = true;
        }
    }
}
