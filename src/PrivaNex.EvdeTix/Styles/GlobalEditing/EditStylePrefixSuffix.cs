/*
 * Adds or strips a prefix and suffix on style names, controlled by an enabling checkbox and an Add
 * or Remove choice. Prefix, Suffix and Checked expose the text boxes and checkbox. Unchecking
 * disables the panel, and clicking the group box toggles the checkbox. AddRemovePrefixSuffix reads
 * the current settings each time it is called.
 */
using System;
using System.Windows.Forms;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public partial class EditStylePrefixSuffix : UserControl
    {
        public EditStylePrefixSuffix()
        {
            InitializeComponent();
        }

        #region Properties

        public string Prefix
        {
            get
            {
                return tbPrefix.Text;
            }
            set
            {
                tbPrefix.Text = value;
            }
        }

        public string Suffix
        {
            get
            {
                return tbSuffix.Text;
            }
            set
            {
                tbSuffix.Text = value;
            }
        }

        public bool Checked
        {
            get
            {
                return cbPrefixSuffix.Checked;
            }
            set
            {
                cbPrefixSuffix.Checked = value;
            }
        }

        #endregion

        #region Event Handlers

        private void EditStylePrefixSuffix_Load(object sender, EventArgs e)
        {

        }

        private void cbPrefixSuffix_CheckedChanged(object sender, EventArgs e)
        {
            pnlPrefixSuffix.Enabled = cbPrefixSuffix.Checked;
        }

        private void gbPrefixSuffix_Click(object sender, EventArgs e)
        {
            cbPrefixSuffix.Checked = !cbPrefixSuffix.Checked;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds or removes the entered prefix and suffix on the given name, depending on the selected option.
        /// Returns the name unchanged when the option is not checked.
        /// </summary>
        public string AddRemovePrefixSuffix(string name)
        {
            string result = name;

            if (cbPrefixSuffix.Checked)
            {
                if (rbAddPrefixSuffix.Checked)
                {
                    // With prefix "X-", suffix "-B" and name "Road" this gives "X-Road-B". Nothing
                    // checks whether they are already present, so adding twice gives
                    // "X-X-Road-B-B".
                    result = tbPrefix.Text + name + tbSuffix.Text;
                }
                else
                {
                    result = RemovePrefixSuffix(name, tbPrefix.Text, tbSuffix.Text);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the prefix and suffix from the name, ignoring case.
        /// </summary>
        public string RemovePrefixSuffix(string name, string prefix, string suffix)
        {
            string result;

            // Matching ignores case, so prefix "x-" matches "X-Road". An empty prefix always
            // matches and removes nothing.
            if (name.ToUpper().StartsWith(prefix.ToUpper()))
            {
                result = name.Remove(0, prefix.Length);
            }
            else result = name;

            // The suffix is tested on the name after prefix removal. For example, "X-Road-B" with
            // "x-" and "-b" becomes "Road-B" and then "Road".
            if (result.ToUpper().EndsWith(suffix.ToUpper()))
            {
                result = result.Remove(result.Length - suffix.Length, suffix.Length);
            }
            // If stripping leaves nothing, for example name "X-" with prefix "X-", the original
            // name is returned. The result is therefore empty only when the input name was empty.
            return result != "" ? result : name;
        }
        #endregion
    }
}
