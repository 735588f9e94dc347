using System.Windows;
using System.Windows.Media.Animation;

namespace IBookReader
    {
    public partial class GoPage 
        {
       

        }
    }
