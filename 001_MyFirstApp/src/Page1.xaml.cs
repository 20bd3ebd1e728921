/*
 * Page1 is a second page with no behaviour beyond loading its XAML layout.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace MyFirstApp
{
    public partial class Page1 : PhoneApplicationPage
    {
        // 构造函数
        public Page1()
        {
            InitializeComponent();
        }
    }
}
