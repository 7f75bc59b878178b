/*
 * Paints WPF controls with an image loaded from a Uri and keeps static flags for which page and
 * button labels are pressed. Each BackGround overload builds a BitmapImage from the Uri and puts
 * it on the control: wrapped in an ImageBrush as the Background, or for Image directly as its
 * Source. Page_Select and Button_Select overwrite every flag in one call.
 */
using System;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MainPage
{
    static class LabelSet
    {
        #region Variables

        // Page Control
        internal static Boolean Page1S;
        internal static Boolean Page2S;
        internal static Boolean Page3S;
        internal static Boolean Page4S;
        internal static Boolean Page5S;
        internal static Boolean Page6S;

        // Button Control
        internal static Boolean B1C;
        internal static Boolean B2C;
        internal static Boolean B3C;
        internal static Boolean B4C;
        internal static Boolean B5C;
        internal static Boolean B6C;
        internal static Boolean B7C;
        internal static Boolean B8C;


        #endregion

        #region Function

        #region Background Set
        /// <summary>
        /// Sets a Label's Background to the image and, only if loading succeeds, its Foreground to
        /// LC. A null Source makes the BitmapImage constructor throw ArgumentNullException, which
        /// is swallowed and leaves the control unchanged. Any other load failure is not caught and
        /// reaches the caller.
        /// </summary>
        internal static void BackGround(Label Control, Uri Source, SolidColorBrush LC)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                Control.Foreground = LC;
                // Clearing the local only drops this reference; the control keeps the brush.
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        /// <summary>
        /// Works like the Label overload without a foreground change; the brush fills the window's
        /// background.
        /// </summary>
        internal static void BackGround(Window Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        /// <summary>
        /// Image needs no brush: the bitmap becomes its Source directly. A null Source leaves the
        /// previous image in place.
        /// </summary>
        internal static void BackGround(Image Control, Uri Source)
        {
            try
            {
                Control.Source = new BitmapImage(Source);
            }
            catch (System.ArgumentNullException) { }
        }
        /// <summary>
        /// The Slider, CheckBox, Grid, ComboBox, RadioButton and TextBlock overloads repeat the
        /// brush pattern and differ only in the control type.
        /// </summary>
        internal static void BackGround(Slider Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(CheckBox Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(Grid Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(ComboBox Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(RadioButton Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        /// <summary>
        /// Both TextBox overloads share the image step. This one also sets the text colour LC,
        /// which is skipped when the image fails.
        /// </summary>
        internal static void BackGround(TextBox Control, Uri Source, SolidColorBrush LC)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                Control.Foreground = LC;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(TextBox Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        internal static void BackGround(TextBlock Control, Uri Source)
        {
            ImageBrush ImgBrush = new ImageBrush();
            try
            {
                ImgBrush.ImageSource = new BitmapImage(Source);
                Control.Background = ImgBrush;
                ImgBrush = null;
            }
            catch (System.ArgumentNullException) { }
        }
        #endregion
        #region Panel_Function
        /// <summary> Page_Select - Page Label Pressed status change. </summary>
        internal static void Page_Select(bool P1, bool P2, bool P3, bool P4, bool P5, bool P6)
        {
            // Every page flag is overwritten, so a page passed false is cleared even if it was
            // pressed before.
            Page1S = P1;
            Page2S = P2;
            Page3S = P3;
            Page4S = P4;
            Page5S = P5;
            Page6S = P6;
        }
        /// <summary> Button_Select- Button Label Pressed status change. </summary>
        internal static void Button_Select(bool P1, bool P2, bool P3, bool P4, bool P5, bool P6, bool P7, bool P8)
        {
            // All eight button flags are replaced together, as in Page_Select, so only the buttons
            // passed true remain pressed.
            B1C = P1;
            B2C = P2;
            B3C = P3;
            B4C = P4;
            B5C = P5;
            B6C = P6;
            B7C = P7;
            B8C = P8;
        }
        #endregion
        #endregion
    }
}
