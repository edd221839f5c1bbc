/*
 * Lets the user pick one operation mode and tick destination servers, then hands both to a
 * progress dialog that applies the change. On load, a one-column table of the three modes is bound
 * to the combo, and the list view gets one item per server from the data layer, each tagged with
 * its Server object. OK checks that at least one server is ticked. It then builds the progress
 * dialog with the parsed mode, adds every ticked server and records its Id. Finally it takes on
 * the progress dialog's result, and callers read ChangedServersIdentifiers afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using System.Data;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;

namespace dotDefenderCM
{
    public partial class FormSetOperationMode: Form
    {
        /// <summary>
        /// Rebuilt on every ValidateData call and read by buttonOK_Click only when validation
        /// fails.
        /// </summary>
        StringBuilder error_;
        /// <summary>
        /// The combo's Text is later turned back into an OperationMode with Enum.Parse, so the
        /// values in the Mode column must display as enum names.
        /// </summary>
        DataTable dtOperationModes;
        /// <summary>
        /// Ids are appended on each validated OK and never cleared, so the list only grows over the
        /// form's life.
        /// </summary>
        private List<int> mChangedServersIdentifiers_ = null;
        #region Constructors

        public FormSetOperationMode()
        {
            mChangedServersIdentifiers_ = new List<int>();
            InitializeComponent();
        }

        #endregion Constructors

        #region Private Methods
        private void SetOperationModeForm_Load(object sender, EventArgs e)
        {
            dtOperationModes = new DataTable();
            dtOperationModes.Columns.Add("Mode");
            dtOperationModes.Rows.Add(DotDcmBusinessObjects.Enums.OperationMode.Disabled);
            dtOperationModes.Rows.Add(DotDcmBusinessObjects.Enums.OperationMode.Monitoring);
            dtOperationModes.Rows.Add(DotDcmBusinessObjects.Enums.OperationMode.Protection);
            this.comboBoxOperationMode.DataSource = dtOperationModes;
            this.comboBoxOperationMode.DataBind();

            //Load Source Server List
            LoadSrcSercerList();
            // Row 0 is Disabled, so the dialog opens in Disabled mode; this must come after DataBind.
            this.comboBoxOperationMode.SelectedRow = this.comboBoxOperationMode.Rows[0];
        }
        /// <summary>
        /// Returns false with a message in error_ when no server is ticked; with several servers
        /// ticked it returns true.
        /// </summary>
        private bool ValidateData()
        {
            bool isValid_ = true;
            error_ = new StringBuilder();

            // Candidates To Destination Server
            if (this.listViewDestination.CheckedItems.Count == 0)
            {
                isValid_ = false;
                error_.Append(Strings.NoItemWasSelectedFromTheListDst);
                error_.Append(Environment.NewLine);
            }


            return isValid_;
        }
        /// <summary>
        /// Unchecking Select All clears every item, including ones the user ticked one by one.
        /// </summary>
        private void checkBoxDestination_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDestination.Checked == true)
            {
                foreach (UltraListViewItem item in this.listViewDestination.Items)
                {
                    item.CheckState = System.Windows.Forms.CheckState.Checked;
                }
            }
            else
            {
                foreach (UltraListViewItem item in this.listViewDestination.Items)
                {
                    item.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
            }

        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateData())
            {
                // Enum.Parse throws if the text is not an OperationMode name; the combo is a
                // DropDownList, so its text comes from a bound row.
                FormSettingOperationModeProgress frmProgress_ = new FormSettingOperationModeProgress((OperationMode)Enum.Parse(typeof(OperationMode),comboBoxOperationMode.Text));
                // Mono runs OnLoad, which starts the jobs, while it makes the handle of the shown dialog, before
                // the dialog knows its UI thread, so the jobs' Invoke would run on their own threads: the
                // handle is made first.
                IntPtr handle = frmProgress_.Handle;
                // Each item's Tag was set to its Server in LoadSrcSercerList, so the as-cast
                // yields that Server.
                foreach (UltraListViewItem item in this.listViewDestination.CheckedItems)
                {
                    frmProgress_.AddServer(item.Tag as Server);
                    mChangedServersIdentifiers_.Add((item.Tag as Server).Id);
                }

                // Setting DialogResult on this modal form closes it with whatever result the
                // progress dialog returned.
                this.DialogResult = frmProgress_.ShowDialog();

            }
            else
            {
                System.Windows.Forms.MessageBox.Show(error_.ToString(), Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion Private Methods

        #region Private Methods

        private void LoadSrcSercerList()
        {
            Helper.Instance.Log.MethodEntrance();
            List<Server> sourceServers_ = null;
            try
            {
                // If GetServers threw or returned null, the outer catch logs it and the list stays
                // empty.
                sourceServers_ = Helper.Instance.Dal.GetServers();

                if (sourceServers_.Count == 0)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Helper.Instance.Dal.GetServers - returned zero servers");
                    return;
                }
                else
                {
                    string[] subItems_ = new string[4];
                    foreach (Server server_ in sourceServers_)
                    {
                        // The inner try means a failing server only loses its own row; the rest
                        // are still added.
                        try
                        {
                            // The order must match the four subitem columns added in the designer:
                            // Server name, Server Hostname, Operation Mode, Security Profile Name.
                            subItems_[0] = (server_.Name);
                            subItems_[1] = (server_.HostName);
                            subItems_[2] = server_.DspID.ToString();
                            subItems_[3] = server_.DspName;

                            UltraListViewItem srcListItem_ = new UltraListViewItem(server_.Id, subItems_);
                            srcListItem_.Tag = server_;
                            listViewDestination.Items.Add(srcListItem_);
                            
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
                        }
                    }                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
            }
            Helper.Instance.Log.MethodExit();
        }
        #endregion Private Methods

        /// <summary>
        /// Returns the live list, not a copy, so callers see every later addition.
        /// </summary>
        public List<int> ChangedServersIdentifiers
        {
            get { return mChangedServersIdentifiers_; }
        }

    }
}
