/*
 * TextBox that clears the Handled flag before passing left-button presses on to the base TextBox
 * handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace IBookReader
{
    public class MyTextBox : TextBox
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = false;
            base.OnMouseLeftButtonDown(e);
        }
    } 
}
