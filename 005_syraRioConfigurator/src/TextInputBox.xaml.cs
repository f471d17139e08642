/*
 * A modal dialog asks for one line of text; the field takes focus, and any given default is
 * preselected so typing replaces it. Enter or OK copies the input into Text and sets DialogResult
 * to true, while Escape closes without setting Text. Callers should read Text only after a true
 * result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace syraRio.Configurator
{
    /// <summary>
    /// Interaction logic for TextInputBox.xaml
    /// </summary>
    public partial class TextInputBox : Window
    {
        public string Text { get; protected set; }

        public TextInputBox()
        {
            InitializeComponent();
            Input.Focus();
        }

        public TextInputBox(string defaultText, Window owner = null)
            : this()
        {
            Input.Text = defaultText;
            Input.SelectAll();

            Owner = owner;
        }

        /// <summary>
        /// The prompt and title are set after the chained constructors have filled in and selected
        /// the default.
        /// </summary>
        public TextInputBox(string prompt, string title, string defaultText, Window owner = null)
            : this(defaultText, owner)
        {
            PromptBlock.Text = prompt;
            Title = title;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Text = Input.Text;
            DialogResult = true;
            Close();
        }

        private void Input_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    // Marking the key handled keeps Return from reaching other handlers once it
                    // has confirmed the dialog.
                    e.Handled = true;
                    Ok_Click(null, null);
                    break;
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    e.Handled = true;
                    Close();
                    break;
            }
        }
    }
}
