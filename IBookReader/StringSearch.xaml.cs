using System.Windows;
using System.Windows.Threading;

namespace IBookReader
    {
    public partial class StringSearch 
        {
       

        }
    }
