/*
 * Code-behind for a user control that exposes two label strings, a text value and two content
 * slots as dependency properties, so each can be set in XAML, styled or bound. Each CLR property
 * only wraps GetValue and SetValue on its registered property.
 */
using System.Windows.Controls;
using System.Windows;

namespace syraRio.Utils.WPF
{
    /// <summary>
    /// Interaction logic for LabelledTextBox.xaml
    /// </summary>
    public partial class LabelledTextBox : UserControl
    {
        /// <summary>
        /// Loads the control's XAML and builds its child elements; it must run before any named
        /// element is used.
        /// </summary>
        public LabelledTextBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Defaults to null; the metadata gives no change callback, so setting it only stores the
        /// value.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(
                "Label",
                 typeof(string),
                 typeof(LabelledTextBox),
                 new FrameworkPropertyMetadata((string) null, null));

        public static readonly DependencyProperty TrailingLabelProperty =
            DependencyProperty.Register(
                "TrailingLabel",
                 typeof(string),
                 typeof(LabelledTextBox),
                 new FrameworkPropertyMetadata((string) null, null));

        /// <summary>
        /// Registered to bind two-way by default, so a binding on Text writes edits back to its
        /// source without stating Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                "Text",
                 typeof(string),
                 typeof(LabelledTextBox),
                 new FrameworkPropertyMetadata((string)null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Typed as object so any element or plain value can be placed here.
        /// </summary>
        public static readonly DependencyProperty LeadingControlProperty =
            DependencyProperty.Register(
                "LeadingControl",
                 typeof(object),
                 typeof(LabelledTextBox),
                 new FrameworkPropertyMetadata((object)null, null));

        public static readonly DependencyProperty TrailingControlProperty =
            DependencyProperty.Register(
                "TrailingControl",
                 typeof(object),
                 typeof(LabelledTextBox),
                 new FrameworkPropertyMetadata((object)null, null));

        /// <summary>
        /// Bindings and styles set the value through the property system without calling these
        /// accessors, so logic added to them would be skipped.
        /// </summary>
        public object LeadingControl
        {
            get { return GetValue(LeadingControlProperty); }
            set { SetValue(LeadingControlProperty, value); }
        }

        public string Label
        {
            get { return (string) GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string TrailingLabel
        {
            get { return (string)GetValue(TrailingLabelProperty); }
            set { SetValue(TrailingLabelProperty, value); }
        }

        public object TrailingControl
        {
            get { return GetValue(TrailingControlProperty); }
            set { SetValue(TrailingControlProperty, value); }
        }
    }
}
