/*
 * About window showing a version and an application name, with an image and a hyperlink that start
 * web addresses through the shell, and a menu item that opens the settings dialog. The owner must
 * assign formSettings before that item is used. The settings dialog's outcome becomes this
 * window's DialogResult, which closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// Interaction logic for Info_Window.xaml
    /// </summary>
    public partial class Info_Window : Window
    {
        public string CurrentVersion
        {
            get{return Version_label.Text;}
            set{ Version_label.Text =  value;}

        }

        public string SWName
        {
            get{ return label_AppName.Text;}
            set{ label_AppName.Text = value;}
        }
        
        public Form_Settings formSettings;

        public Info_Window()
        {

            InitializeComponent();
        }

        private void InfoWindow_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ProgramSetting_Items_Click(object sender, RoutedEventArgs e)
        {
            try
            {
             
                // A true result closes this window with true and then shows the confirmation; any
                // other result, including the dialog being closed without OK, closes it with
                // false.
                bool? _windowReturn = formSettings.ShowDialog();

                if (_windowReturn == true)
                {
                    this.DialogResult = true;
                    MessageBox.Show("The Setting have been saved", "Save Settings");
                }
                else
                {
                    this.DialogResult = false;

                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException, which ShowDialog and setting DialogResult can
                // raise, is shown in a message box instead of propagating.
                MessageBox.Show(ex.ToString(), "Exception");
            }
        }

        private void image1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("www.vendor.example");
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                // Failures starting the link target are ignored, so the click just does nothing.
                Process.Start(e.Uri.ToString());
            }
            catch { }
        }
    }
}
