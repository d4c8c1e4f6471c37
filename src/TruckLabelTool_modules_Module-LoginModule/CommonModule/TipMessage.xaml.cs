/*
 * Modal message box. The constructor fills the title, the text and the icon from its arguments.
 * For the OK type it hides the Yes button and relabels the No button as the single button. Show
 * opens the window with ShowDialog and returns the result field once the window closes. Only the
 * Yes button sets Yes, so any other way of closing gives No.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace LabelWorkStation.CommonModule
{
    public enum WindowType
    {
        OK,
        YesNo
    }

    public enum WindowResultType
    {
        Yes,
        No
    }

    public partial class TipMessage : Window
    {
        private WindowResultType _result = WindowResultType.No;

        public TipMessage(string title, string message, string icon, WindowType type)
        {
            InitializeComponent();
            this.Title = title;
            this.Message.Text = message;
            // The icon is read as a relative URI, so an absolute path or URL string is rejected by
            // the Uri constructor.
            this.IconImage.Source = new BitmapImage(new Uri(icon, UriKind.Relative));
            if (type == WindowType.OK)
            {
                this.YesButton.Visibility = Visibility.Collapsed;
                this.NoButton.Content = "确定";
            }
        }

        public static WindowResultType Show(string title, string message, string icon, WindowType type)
        {
            var tip = new TipMessage(title, message, icon, type);
            tip.ShowDialog();
            return tip._result;
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            _result = WindowResultType.Yes;
            this.Close();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
