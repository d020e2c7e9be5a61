/*
 * Pairs a progress bar with a text label so callers can set the bar's value and the percentage
 * text separately. Neither property updates the other, so both must be set for them to agree.
 * Hovering over the label copies its current text into its tooltip.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace iID_MPCDataLoad.CustomsControls
{
    /// <summary>
    /// Interaction logic for ProgressBarWithLabel.xaml
    /// </summary>
    public partial class ProgressBarWithLabel : UserControl
    {
        public ProgressBarWithLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// read properties and set properties
        /// </summary>
        public string Percent
        {
            get
            {
                return label_Percent.Content.ToString();
            }
            set
            {
                label_Percent.Content = value;
            }
        }

        /// <summary>
        /// read properties and set properties
        /// </summary>
        public double Value
        {
            get
            {
                return ProgressBar.Value;
            }
            set
            {
                ProgressBar.Value = value;
            }

        }

        private void label_Percent_MouseEnter(object sender, MouseEventArgs e)
        {
            // The tooltip is refreshed on each hover, so it shows the label text as it is when the
            // mouse enters, even if Percent changed after an earlier hover.
            label_Percent.ToolTip = label_Percent.Content.ToString();
        }
    }
}
