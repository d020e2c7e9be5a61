/*
 * Wraps a button showing an image, a title and a description in one user control. It forwards the
 * inner button's click as its own ButtonClicked event. Its properties read and write the child
 * elements' text, image and brushes directly.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace iID_MPCDataLoad.CustomsControls
{
    /// <summary>
    /// Interaction logic for ButtonWithDescription.xaml
    /// </summary>
    public partial class ButtonWithDescription : UserControl
    {
        #region variables
        public static readonly DependencyProperty Button_TitleProperty =
        DependencyProperty.Register("Button_Title", typeof(string), typeof(ButtonWithDescription));
        public static readonly DependencyProperty Button_DescriptionProperty =
        DependencyProperty.Register("Button_Description", typeof(string), typeof(ButtonWithDescription));
        #endregion

        #region ButtonClicked_EventHandler
        public event EventHandler ButtonClicked;

        /// <summary>
        /// Re-raises the click with the inner button as sender and the routed arguments, so
        /// subscribers get the inner button rather than this control; nothing happens when no
        /// handler is attached.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Raise our own Click event
            if (ButtonClicked != null)
                ButtonClicked(sender, e);
        }
        #endregion

        #region Constructor
        public ButtonWithDescription()
        {
            InitializeComponent();
        }
        #endregion

        #region PropertyInterface
        public string Button_Title
        {
            get { return label_Title.Text; }
            set { label_Title.Text = value; }
        }

        public string Button_Description
        {
            get { return label_Description.Text; }
            set { label_Description.Text = value; }
        }

        public ImageSource Image_Source
        {
            get { return image.Source; }
            set { image.Source = value; }
        }

        /// <summary>
        /// One brush is applied to the button and both labels so title and description keep the
        /// button's text colour; the getter returns only the button's brush.
        /// </summary>
        public Brush Button_Foreground
        {
            get { return button.Foreground; }
            set
            {
                button.Foreground = value;
                this.label_Description.Foreground = value;
                this.label_Title.Foreground = value;
            }
        }

        public Brush Button_BorderBrush
        {
            get { return button.BorderBrush; }
            set
            {
                button.BorderBrush = value;
            }
        }

        #endregion

        /// <summary>
        /// Passes focus from the control to its inner button, so keyboard activation reaches the
        /// element that raises the click.
        /// </summary>
        private void ButtonWithDescriptionControl_GotFocus(object sender, RoutedEventArgs e)
        {
            this.button.Focus();
        }

     
    }
}
