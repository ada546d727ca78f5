/*
 * Captures a Created By value behind an enabling checkbox. Value and Checked read and write the
 * text box and checkbox directly. Unchecking disables the input panel, and clicking the group box
 * frame toggles the checkbox.
 */
using System;
using System.Windows.Forms;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public partial class EditStyleCreatedBy : UserControl
    {
        public EditStyleCreatedBy()
        {
            InitializeComponent();
        }

        #region Properties

        public string Value
        {
            get
            {
                return tbCreatedBy.Text;
            }
            set
            {
                tbCreatedBy.Text = value;
            }
        }

        public bool Checked
        {
            get
            {
                return cbCreatedBy.Checked;
            }
            set
            {
                cbCreatedBy.Checked = value;
            }
        }

        #endregion

        #region Event Handlers

        private void cbCreatedBy_CheckedChanged(object sender, EventArgs e)
        {
            pnlCreatedBy.Enabled = cbCreatedBy.Checked;
        }

        private void gbCreatedBy_Click(object sender, EventArgs e)
        {
            cbCreatedBy.Checked = !cbCreatedBy.Checked;
        }

        private void tbCreatedBy_Leave(object sender, EventArgs e)
        {
            // An empty or whitespace-only entry is rejected only while the option is checked.
            // Focus is put back on the text box, so the user cannot move on until they enter text
            // or uncheck the option.
            if (tbCreatedBy.Text.Trim() == "" && cbCreatedBy.Checked)
            {
                MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbCreatedBy.Focus();
            }
        }

        #endregion
    }
}
