using System;
using System.Windows;

namespace IBookReader
{
    /// <summary>
    /// The QQ reading site in a window of its own.
    /// </summary>
    public partial class QQReader : Window
    {
        private const string Address = "https://book.qq.com/";

        public QQReader()
        {
            InitializeComponent();
            wb.Navigate(new Uri(Address));
        }
    }
}
