/*
 * At construction, fills the name and version labels from the running assembly's name. Close_Click
 * only closes the window.
 */
using System.Reflection;
using System.Windows;

namespace bigprogramme.Views
{
    /// <summary>
    /// 关于：程序名和版本
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            ProductName.Content = assemblyName.Name;
            // Shows every part of the assembly version, for example Version 1.0.0.0.
            ProductVersion.Content = "Version " + assemblyName.Version;
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
