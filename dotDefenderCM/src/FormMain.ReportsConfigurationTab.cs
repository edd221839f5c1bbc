/*
 * Edits report accounts on the main form's reports tab: each account's name, scheduling time,
 * sites and e-mail recipients, plus a preview of how a recipient's report will look. Loading an
 * account, by the edit button or a double click on the accounts tree, fills tAccount, the name and
 * scheduling fields, and the mRecipient rows, then calls ExtractAccountSites and sets
 * IsUpgradeMode. Saving copies the fields and Sites back into tAccount and sends it to CMDal as an
 * update or an add, depending on IsUpgradeMode. The grid handlers rely on grid row i, mRecipient
 * row i and tAccount.Recipients[i] all being the same recipient. The resize handlers place the
 * controls in proportion to their group boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using DotDcmLib;
using Utility = DotDcmLib.Utility;
using DotDcmDal;
using System.Drawing;
using Infragistics.Win;

namespace dotDefenderCM
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Looks up the account whose AccountID, as a string, equals the Key of the active node in
        /// the accounts tree. If nothing matches, tAccount stays a new empty Account. If no node is
        /// active, the exception is caught and logged, and IsUpgradeMode is left as it was.
        /// </summary>
        private void reportsEditButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Initialize the layout of widgets.
                tAccount = new Account();
                
                foreach (Account account in AccountList)
                {
                    if (account.AccountID.ToString() == this.reportsAccountsTree.ActiveNode.Key)
                    {
                        // The match is used directly, not cloned as in
                        // reportsAccountsTree_DoubleClick, so edits to its Recipients change the
                        // object held in AccountList even before Save.
                        tAccount = (Account)account;
                        break;
                    }
                }
                
                this.reportsAccountNameText.Text = tAccount.Name;
                this.reportsSchedulingText.Value = tAccount.SchedulingTime;

                // The rows are rebuilt in Recipients order so that grid row i shows Recipients[i].
                // The handlers for cell buttons, list selection and removal depend on that index
                // match.
                this.mRecipient.Clear();
                foreach (Recipient recipient in tAccount.Recipients)
                {
                    this.mRecipient.Rows.Add(recipient.Address, recipient.reportType.ToString(), "Edit");
                }

                ExtractAccountSites();
                // Marks the loaded account as existing, so reportsSaveButton_Click calls
                // UpdateAccountData instead of AddAccount.
                IsUpgradeMode = true;
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Edit button raise an exception", ex);
            }
        }

        /// <summary>
        /// Resets the form through NewAccount and clears the alert labels; a later Save then takes
        /// the add path.
        /// </summary>
        private void reportsNewButton_Click(object sender, EventArgs e)
        {
            NewAccount();
            HideAlertLabels();
            IsUpgradeMode = false;
        }

        /// <summary>
        /// Does nothing unless ValidateAccountFields passes. On the update path, the result of
        /// UpdateAccountData is not checked, and the tree is refreshed and the form reset either
        /// way. On the add path, a failed AddAccount shows a message and leaves the form filled, so
        /// the user can retry.
        /// </summary>
        private void reportsSaveButton_Click(object sender, EventArgs e)
        {
            if(ValidateAccountFields())
            {
                tAccount.Name = this.reportsAccountNameText.Text;
                tAccount.SchedulingTime = (int)this.reportsSchedulingText.Value;
                // Clearing before AddRange makes the saved sites exactly the current Sites
                // collection, so a site missing from Sites is dropped from the account.
                tAccount.Sites.Clear();
                tAccount.Sites.AddRange(Sites);

                if(IsUpgradeMode)
                {
                    // Update account in data base
                    CMDal.Instance.UpdateAccountData(this.tAccount);
                    IsUpgradeMode = false;
                    this.RefreshAccountsTree();
                    // Clear all grids
                    NewAccount();
                    return;
                }

                // Add new account to data base
                if (CMDal.Instance.AddAccount(tAccount))
                {
                    this.RefreshAccountsTree();
                    this.NewAccount();
                    IsUpgradeMode = false;
                }
                else
                    MessageBox.Show("Failed to add customer");
            }
        }

        /// <summary>
        /// Keeps server and site checkboxes consistent, using fixCheckBoxFlag to stop the recursion
        /// that its own state changes start. Example: server S and sites A, B, C are all checked,
        /// and the user unchecks B. B has no children and its parent S is checked, so the flag is
        /// set to 1 and S is unchecked. S's own AfterCheck then reaches the else branch with the
        /// flag at 1 and skips it, so A and C stay checked. Finally the flag returns to 0.
        /// </summary>
        private void reportsSitesTree_AfterCheck(object sender, NodeEventArgs e)
        {
            // When a server is checked, all its sites are checked too
            if (e.TreeNode.CheckedState == CheckState.Checked)
            {
                // Each child set here raises its own AfterCheck in the checked branch, which
                // simply walks that child's nodes (none, for a site).
                foreach (UltraTreeNode child in e.TreeNode.Nodes)
                {
                    child.CheckedState = CheckState.Checked;
                    // Setting a child's state raises AfterCheck for that child too. The flag is
                    // also cleared once the parent has been unchecked below.
                    fixCheckBoxFlag = 0;
                }
            }
            // if we uncheck a site while its parent is checked then uncheck the parent
            // Therefore, the fixCheckBoxFlag may prevent AfterCheck recursive called
            else if(fixCheckBoxFlag == 0) 
            {
                foreach (UltraTreeNode child in e.TreeNode.Nodes)
                {
                    // Unchecking a server cascades to all of its sites. Each site's AfterCheck
                    // runs with the flag at 0 and finds its parent already unchecked, so it stops
                    // there.
                    child.CheckedState = CheckState.Unchecked;
                }

                // this will suppress the recursive call
                if (e.TreeNode.Parent != null && e.TreeNode.Parent.CheckedState == CheckState.Checked)
                {
                    fixCheckBoxFlag = 1;    
                    e.TreeNode.Parent.CheckedState = CheckState.Unchecked;
                    fixCheckBoxFlag = 0;
                }
            }
        }

        /// <summary>
        /// Fills the group box with the accounts tree, minus fixed margins. Example: a 200x300
        /// group box gives a tree 184 wide and 270 high at (8, 15).
        /// </summary>
        private void grpReportsAccountsList_Resize(object sender, EventArgs e)
        {
            Point margin = new Point(8, 30);
            this.reportsAccountsTree.Height = this.grpReportsAccountsList.Height - margin.Y;
            this.reportsAccountsTree.Width = this.grpReportsAccountsList.Width - (margin.X * 2);
            this.reportsAccountsTree.Location = new Point(margin.X, margin.Y / 2);
        }

        /// <summary>
        /// Lays the account panel out in proportion to the group box width and height. Example with
        /// a width of 1000: the name box is 120 wide and its label 180. The scheduling label starts
        /// 48 pixels right of the name box. The sites and recipients boxes are each 600 wide and
        /// 40% of the height, stacked with a 15-pixel gap. The preview is 300 wide at x = 650 and
        /// spans both boxes plus the gap.
        /// </summary>
        private void grpReportsAccountInformation_Resize(object sender, EventArgs e)
        {
            // account: name sheduling time alert labels
            Point AccountGroupBoxMargin = new Point(8, 30);
            this.reportsAccountNameText.Size = new Size((int)(this.grpReportsAccountInformation.Width * 0.12), 20);
            this.reportsAccountNameText.Top = AccountGroupBoxMargin.Y;
            this.reportsAccountNameLabel.Size = new Size((int)(this.grpReportsAccountInformation.Width * 0.18), 20);
            this.reportsAccountNameLabel.Top = AccountGroupBoxMargin.Y;
            this.reportsAccountNameAlertLabel.Location = new Point(this.reportsAccountNameLabel.Left, this.reportsAccountNameLabel.Bottom);
            this.reportsAccountNameAlertLabel.Width = this.reportsAccountNameText.Width + this.reportsAccountNameLabel.Width;
            this.reportsSchedulingTimeLabel.Location = new Point(this.reportsAccountNameText.Right + AccountGroupBoxMargin.X * 6, AccountGroupBoxMargin.Y);
            this.reportsSchedulingText.Location = new Point(this.reportsSchedulingTimeLabel.Right, AccountGroupBoxMargin.Y);
            this.reportsSchedulingTimeAlertLabel.Location = new Point(this.reportsSchedulingTimeLabel.Left, this.reportsSchedulingTimeLabel.Bottom);
            this.reportsSchedulingTimeAlertLabel.Size = new Size((int)(this.grpReportsAccountInformation.Width * 0.03), 20);
            this.reportsInHoursLabel.Location = new Point(this.reportsSchedulingText.Right, this.reportsSchedulingText.Top);
 
            // account: sites
            this.grpReportsSitesTree.Height = (int)(this.grpReportsAccountInformation.Height * 0.4);
            this.grpReportsSitesTree.Width = (int)(this.grpReportsAccountInformation.Width * 0.6);
            this.grpReportsSitesTree.Location = new Point(this.reportsAccountNameLabel.Left, this.reportsAccountNameLabel.Bottom + AccountGroupBoxMargin.Y / 2);
            this.reportsSitesAlertLabel.Location = new Point(this.grpReportsSitesTree.Left, this.grpReportsSitesTree.Bottom);

            // account: recipients
            this.grpReportsRecipientsGrid.Height = (int)(this.grpReportsAccountInformation.Height * 0.4);
            this.grpReportsRecipientsGrid.Width = (int)(this.grpReportsAccountInformation.Width * 0.6);
            this.grpReportsRecipientsGrid.Location = new Point(this.reportsAccountNameLabel.Left, this.grpReportsSitesTree.Bottom + AccountGroupBoxMargin.Y / 2);
            this.reportsRecipientEmailAlertLabel.Location = new Point(this.grpReportsRecipientsGrid.Left, this.grpReportsRecipientsGrid.Bottom);
           
            // resize preview report pane
            this.grpMainReportExample.Size = new Size((int)(this.grpReportsAccountInformation.Width * 0.3), this.grpReportsSitesTree.Height + this.grpReportsRecipientsGrid.Height + AccountGroupBoxMargin.Y / 2);
            this.grpMainReportExample.Location = new Point((int)(this.grpReportsAccountInformation.Width * 0.65), this.grpReportsSitesTree.Top);
        }

        /// <summary>
        /// The sites tree takes 90% of its box height minus the 30-pixel margin. Example: a box 200
        /// high gives a tree 150 high, placed 30 pixels down.
        /// </summary>
        private void grpReportsSitesTree_Resize(object sender, EventArgs e)
        {
            Point margin = new Point(8, 30);
            this.reportsSitesTree.Height = (int)(this.grpReportsSitesTree.Height * 0.9 - margin.Y);
            this.reportsSitesTree.Width = this.grpReportsSitesTree.Width - (margin.X * 2);
            this.reportsSitesTree.Location = new Point(margin.X, margin.Y);
        }

        /// <summary>
        /// Adds a placeholder grid row and a new Recipient in the same step, which keeps the grid
        /// rows and tAccount.Recipients in step by index.
        /// </summary>
        private void reportsAddRecipientButton_Click(object sender, EventArgs e)
        {
            this.mRecipient.Rows.Add("", "Full", "Edit");
            this.tAccount.Recipients.Add(new Recipient());
            this.recipientsGrid.DataBind();
        }

        /// <summary>
        /// Open the properties form for this recipient.
        /// </summary>
        /// <param name="sender">The Grid.</param>
        /// <param name="e">The cell.</param>
        private void recipientsGrid_ClickCellButton(object sender, CellEventArgs e)
        {
            // The properties dialog opens only when the address cell holds text that
            // Utility.IsEmail accepts; otherwise a message is shown. The dialog receives the
            // Recipients entry at the clicked row index, plus mOutputDirectory.
            if (this.recipientsGrid.Rows[e.Cell.Row.Index].Cells[0].Text != ""
                && this.recipientsGrid.Rows[e.Cell.Row.Index].Cells[0].Text != null
                && Utility.IsEmail(this.recipientsGrid.Rows[e.Cell.Row.Index].Cells[0].Text))
            {
                PropertiesForm dlg = new PropertiesForm(this.tAccount.Recipients[e.Cell.Row.Index], mOutputDirectory);
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.OK)
                {
                    // Refresh the preview pane.
                    this.RefreshPreviewReport();
                }
            }
            else
            {
                MessageBox.Show("Please enter a valid email address");
            }
        }

        /// <summary>
        /// Updates the preview report panel according to the selected recipient.
        /// </summary>
        private void RefreshPreviewReport()
        {
            // Reads the recipient at the grid's active row, so a row must be active and its index
            // must be within Recipients. The major colour goes to the first application label, the
            // details title and the contents bar, and the minor colour to the second label. The
            // logo loads only if the file exists, otherwise it is cleared. A report type other
            // than the three names handled leaves the preview text unchanged.
            if (this.tAccount != null)
            {
                // load color
                this.reportsPreviewApplicationLabel.Appearance.BackColor = this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].MajorbackgroundColor;
                this.reportsPreviewSecondApplicationLabel.Appearance.BackColor = this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].MinorbackgroundColor;
                this.reportsPreviewDetailsTitleLabel.Appearance.BackColor = this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].MajorbackgroundColor;
                this.reportsPreviewContents.Appearance.BackColor = this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].MajorbackgroundColor;

                // load logo
                if (File.Exists(this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].Logo))
                    this.reportsPreviewLogo.Image = Image.FromFile(Path.GetFullPath(this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].Logo)); // full path: Mono's image loader takes no '\'
                else
                    this.reportsPreviewLogo.Image = null;

                // load text
                switch (this.tAccount.Recipients[this.recipientsGrid.ActiveRow.Index].reportType.ToString())
                {
                    case "Full":
                        this.reportsPreviewContentText.Text = ReportPreviewFullContent;
                        break;
                    case "Executive":
                        this.reportsPreviewContentText.Text = ReportPreviewExecutiveContent;
                        break;
                    case "Technical":
                        this.reportsPreviewContentText.Text = ReportPreviewTechnicalContent;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the report-type column (cell 1) of the row and sets both the preview text and that
        /// recipient's reportType to match. Text that is not one of the three names changes
        /// neither.
        /// </summary>
        private void recipientsGrid_CellListSelect(object sender, CellEventArgs e)
        {
            switch (this.recipientsGrid.Rows[e.Cell.Row.Index].Cells[1].Text)
            {
                case "Full":
                    this.reportsPreviewContentText.Text = ReportPreviewFullContent;
                    this.tAccount.Recipients[e.Cell.Row.Index].reportType = ReportTemplate.Full;
                    break;
                case "Executive":
                    this.reportsPreviewContentText.Text = ReportPreviewExecutiveContent;
                    this.tAccount.Recipients[e.Cell.Row.Index].reportType = ReportTemplate.Executive;
                    break;
                case "Technical":
                    this.reportsPreviewContentText.Text = ReportPreviewTechnicalContent;
                    this.tAccount.Recipients[e.Cell.Row.Index].reportType = ReportTemplate.Technical;
                    break;
            }
        }

        /// <summary>
        /// Initializes the demo report: Logo and index.
        /// </summary>
        private void InitializePreviewReport()
        {
            // Sets the preview defaults. The logo comes from
            // mOutputDirectory\..\lib\resources\images\DD_logo600.tif, resolved with GetFullPath
            // and cleared if the file is missing. The colours follow the same major/minor split as
            // RefreshPreviewReport, and the default text is the Executive content.
            if (this.tAccount.Recipients != null)
            {
                // Load logo image to preview report panel
                if (File.Exists(string.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory)))
                    this.reportsPreviewLogo.Image = Image.FromFile(Path.GetFullPath(string.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory)));
                else
                    this.reportsPreviewLogo.Image = null;

                // initialize default color
                this.reportsPreviewApplicationLabel.Appearance.BackColor = Color.FromArgb(44, 95, 248);
                this.reportsPreviewSecondApplicationLabel.Appearance.BackColor = Color.FromArgb(144, 188, 253);
                this.reportsPreviewDetailsTitleLabel.Appearance.BackColor = Color.FromArgb(44, 95, 248);
                this.reportsPreviewContents.Appearance.BackColor = Color.FromArgb(44, 95, 248);

                // initialize default index
                this.reportsPreviewContentText.Text = ReportPreviewExecutiveContent;
            }
        }

        /// <summary>
        /// Load the preview report panel with recipient settings.
        /// </summary>
        /// <param name="sender">Grid</param>
        /// <param name="e">Event args</param>
        private void recipientsGrid_AfterRowActivate(object sender, EventArgs e)
        {
            // Refreshes the preview on every change of active row, so it always shows the active
            // recipient.
            this.RefreshPreviewReport();
        }

        /// <summary>
        /// Removes the recipient at the active row index from tAccount.Recipients and then from
        /// mRecipient. Both removals must hit the same position to keep the two lists aligned. If
        /// no row is active, the exception is caught and logged.
        /// </summary>
        private void reportsRemoveRecipientButton_Click(object sender, EventArgs e)
        {
            try
            {
	            // Update recipient list
                this.tAccount.Recipients.RemoveAt(this.recipientsGrid.ActiveRow.Index);

                // Update data source
                this.mRecipient.Rows.RemoveAt(this.recipientsGrid.ActiveRow.Index);

                // Update grid
                this.recipientsGrid.DataBind();
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(
                    Bravinia.Logger.LogSeverity.Fatal, "Unable to remove recipient from grid.", ex);
            }

        }

        /// <summary>
        /// Stacks the preview controls top to bottom. Example with a 300x500 box: the logo is
        /// 288x70 at (6, 18). Each application label is 30 high (70 / 2.3, truncated), and the
        /// details title is 30. The summary, server and data labels are 12 each. The contents box
        /// is 201 wide and 235 high.
        /// </summary>
        private void grpMainReportExample_Resize(object sender, EventArgs e)
        {
            Point margin = new Point(6, 6);
            this.reportsPreviewLogo.Location = new Point(margin.X, margin.Y * 3);
            this.reportsPreviewLogo.Size = new Size(this.grpMainReportExample.Width - (margin.X * 2), (int)(this.grpMainReportExample.Height * 0.14));

            this.reportsPreviewApplicationLabel.Size = new Size(this.reportsPreviewLogo.Size.Width, (int)(this.reportsPreviewLogo.Height / 2.3));
            this.reportsPreviewApplicationLabel.Location = new Point(margin.X, this.reportsPreviewLogo.Bottom + (margin.Y * 2));
       
            this.reportsPreviewSecondApplicationLabel.Size = new Size(this.reportsPreviewLogo.Width, (int)(this.reportsPreviewLogo.Height / 2.3));
            this.reportsPreviewSecondApplicationLabel.Location = new Point(margin.X, this.reportsPreviewApplicationLabel.Bottom);

            this.reportsPreviewDetailsTitleLabel.Size = new Size(this.reportsPreviewLogo.Width, this.reportsPreviewSecondApplicationLabel.Height);
            this.reportsPreviewDetailsTitleLabel.Location = new Point(margin.X, this.reportsPreviewSecondApplicationLabel.Bottom + (int)(margin.Y * 1.5));

            this.reportsPreviewSummeryLabel.Size = new Size(this.reportsPreviewLogo.Width, (int)(this.reportsPreviewDetailsTitleLabel.Height * 0.4));
            this.reportsPreviewSummeryLabel.Location = new Point(margin.X, this.reportsPreviewDetailsTitleLabel.Bottom);

            this.reportspreviewServerLabel.Size = new Size(this.reportsPreviewLogo.Width, (int)(this.reportsPreviewDetailsTitleLabel.Height * 0.4));
            this.reportspreviewServerLabel.Location = new Point(margin.X, this.reportsPreviewSummeryLabel.Bottom);

            this.reportsPreviewDataLabel.Size = new Size(this.reportsPreviewLogo.Width, (int)(this.reportsPreviewDetailsTitleLabel.Height * 0.4));
            this.reportsPreviewDataLabel.Location = new Point(margin.X, this.reportspreviewServerLabel.Bottom);

            this.grpReportsPreviewContent.Location = new Point(margin.X, this.reportsPreviewDataLabel.Bottom + (int)(margin.Y * 1.5));
            this.grpReportsPreviewContent.Size = new Size((int)(this.reportsPreviewLogo.Width * 0.7), (int)(this.grpMainReportExample.Height * 0.47));
        }

        /// <summary>
        /// Splits the contents box into a bar at 14% of its height and text at 83%, with a 3% gap
        /// between. Example with a height of 200: the bar is 28 high, and the text is 166 high
        /// starting at y = 36.
        /// </summary>
        private void grpReportsPreviewContent_Resize(object sender, EventArgs e)
        {
            Point margin = new Point(8, 8);
            this.reportsPreviewContents.Size = new Size(this.grpReportsPreviewContent.Width - 4, (int)(this.grpReportsPreviewContent.Height * 0.14));
            this.reportsPreviewContents.Location = new Point(2, 2);
            this.reportsPreviewContentText.Size = new Size(this.reportsPreviewContents.Width, (int)(this.grpReportsPreviewContent.Height * 0.83));
            this.reportsPreviewContentText.Location = new Point(2, this.reportsPreviewContents.Bottom + (int)(this.grpReportsPreviewContent.Height * 0.03));
        }

        /// <summary>
        /// Allows only valid characters to be typed into the account name.
        /// </summary>
        private void reportsAccountNameText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the keystroke, so only characters accepted by
            // IsValidCharacterName reach the text box.
            e.Handled = true;
            if (IsValidCharacterName(e.KeyChar))
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Char.IsNumber and Char.IsLetter accept any Unicode digit or letter, not only ASCII, so
        /// characters such as 'é' pass. Character 8 lets Backspace through, and character 22 lets
        /// the Ctrl+V shortcut through, so pasted text is not checked one key at a time.
        /// </summary>
        private bool IsValidCharacterName(char character)
        {
            // numbers 0-9
            if (Char.IsNumber(character))
                return true;

            // A-Z or a-z
            if (Char.IsLetter(character))
                return true;

            // allowed characters
            if (character ==  '.'
                || character ==  '-'
                || character ==  '_'
                || character ==  ' '
                || character == (char)8 //Backspace
                || character == (char)22) //CTRL+V
                return true;

            return false;
        }

        /// <summary>
        /// Checks if string is valid.
        /// </summary>
        private bool IsValidAccountNameString(string AccountNameField)
        {
            // Applies the same rule to every character of a whole string. An empty string returns
            // true.
            foreach (char c in AccountNameField)
                if (!IsValidCharacterName(c))
                    return false;

            return true;
        }

        /// <summary>
        /// Go into Update mode when double clicking the account tree.
        /// </summary>
        private void reportsAccountsTree_DoubleClick(object sender, EventArgs e)
        {
            // Loads an account the same way as reportsEditButton_Click, except the match is
            // cloned. Edits then stay on the copy until Save writes it with UpdateAccountData.
            try
            {
                // Initialize the layout of widgets.
                tAccount = new Account();
                foreach (Account account in AccountList)
                {
                    if (account.AccountID.ToString() == this.reportsAccountsTree.ActiveNode.Key)
                    {
                        tAccount = (Account)account.Clone();
                        break;
                    }
                }

                this.reportsAccountNameText.Text = tAccount.Name;
                this.reportsSchedulingText.Value = tAccount.SchedulingTime;

                this.mRecipient.Clear();
                foreach (Recipient recipient in tAccount.Recipients)
                {
                    this.mRecipient.Rows.Add(recipient.Address, recipient.reportType.ToString(), "Edit");
                }

                ExtractAccountSites();
                IsUpgradeMode = true;
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Edit button raise an exception", ex);
            }
        }

        /// <summary>
        /// Disposes the designer's components container when disposing is true, then lets the base
        /// Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
