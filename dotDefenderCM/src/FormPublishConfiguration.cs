/*
 * Shows a dialog for choosing one source server and one or more destination servers, then hands
 * them to a publishing progress dialog. On load, one list of servers fills both list views, and
 * each row carries its Server object in Tag. In the source list, selecting a row and checking a
 * row are tied together, so checking one row unchecks the others. OK runs ValidateData, which
 * fills error_ with messages. If it passes, the source and destination servers go to
 * FormPublishingConfigurationProgress, and that dialog's result becomes this form's result.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace dotDefenderCM
{
    public partial class FormPublishConfiguration : Form
    {
         
        public FormPublishConfiguration()
        {
            InitializeComponent();
        }
        #region PrivateFunctions

        /// <summary>
        /// Builds two separate items per server, one for each list, with the server Id as the item
        /// Value and the same Server object as Tag. When there are no servers, it logs a warning
        /// and leaves both lists empty.
        /// </summary>
        private void LoadSrcSercerList()
        {
            Helper.Instance.Log.MethodEntrance();
            System.Collections.Generic.List<DotDcmBusinessObjects.Server> Srvr = null;
            try
            {
                Srvr = Helper.Instance.Dal.GetServers();
                if (Srvr.Count == 0)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Helper.Instance.Dal.GetServers - returned zero servers");
                    return;
                }
                Infragistics.Win.UltraWinListView.UltraListViewItem uliServerItem;
                string[] subItemsArray = new string[4];
                foreach (DotDcmBusinessObjects.Server curSrvr in Srvr)
                {
                    // A server that fails to load is logged and skipped, so the rest of the
                    // servers still load.
                    try
                    {
                        subItemsArray[0] = curSrvr.Name;
                        subItemsArray[1] = curSrvr.HostName;
                        subItemsArray[2] = curSrvr.DspName;
                        // A null version is shown as "NA" in the Version column.
                        subItemsArray[3] = (curSrvr.DotDefenderVersion == null ? "NA" : curSrvr.DotDefenderVersion.ToString());
                        uliServerItem = new Infragistics.Win.UltraWinListView.UltraListViewItem(curSrvr.Id, subItemsArray);
                        uliServerItem.Tag = curSrvr;
                        listViewSource.Items.Add(uliServerItem);
                        uliServerItem = new Infragistics.Win.UltraWinListView.UltraListViewItem(curSrvr.Id, subItemsArray);
                        uliServerItem.Tag = curSrvr;
                        listViewDestination.Items.Add(uliServerItem);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message); 
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message); 
            }
            Helper.Instance.Log.MethodExit();
        }


        #endregion


        #region PrivateEvents
        private void PublishConfigurationForm_Load(object sender, EventArgs e)
        {
            LoadSrcSercerList();
        }


        #endregion

        /// <summary>
        /// Starts a fresh error_ on each call and adds one line for each rule that fails. The three
        /// count checks all run, so checking no source and no destination gives two messages. The
        /// later checks run only while ret is still true. At that point exactly one source and at
        /// least one destination are checked, so CheckedItems[0] is safe to read.
        /// </summary>
        private bool ValidateData()
        {
            bool ret = true;
            error_ = new StringBuilder();
            // Check checked item source wasn't selected at all
            if (listViewSource.CheckedItems.Count == 0)
            {
                ret = false;
                error_.Append(Strings.NoItemWasSelectedFromTheListSrc);
                error_.Append(Environment.NewLine);
            }
            // Check that more than one checked item source were selected
            if (listViewSource.CheckedItems.Count > 1)
            {
                ret = false;
                error_.Append(Strings.OnlyOneItemShouldBeSelectedFromTheListSrc);
                error_.Append(Environment.NewLine);
            }
            // Check checked item destination wasn't selected at all
            if (listViewDestination.CheckedItems.Count == 0)
            {
                ret = false;
                error_.Append(Strings.NoItemWasSelectedFromTheListDst);
                error_.Append(Environment.NewLine);
            }

            if (ret) //in case that the sourse has been selected and destination has been selected
            {
                // Check if the source server has also been selected as a destination
                DotDcmBusinessObjects.Server srcServer = (listViewSource.CheckedItems[0].Tag as DotDcmBusinessObjects.Server);
                // Stops at the first destination that has the source's Id, so this rule adds only
                // one message.
                foreach (Infragistics.Win.UltraWinListView.UltraListViewItem uli in listViewDestination.CheckedItems)
                {
                    DotDcmBusinessObjects.Server destServer = uli.Tag as DotDcmBusinessObjects.Server;
                    if (srcServer.Id == destServer.Id)
                    {
                        ret = false;
                        error_.Append(Strings.DstServerListContainsSrcServer);
                        error_.Append(Environment.NewLine);
                        break;
                    }
                }
            }

            if(ret) //in case that the sourse has been selected and destination has been selected
            {
                //Check that all destination versions equal the source version
                Infragistics.Win.UltraWinListView.UltraListViewItem srcPick = listViewSource.CheckedItems[0];
                DotDcmBusinessObjects.Server srcServerCompatbility = srcPick.Tag as DotDcmBusinessObjects.Server;
                // When the source version is null, the version check is skipped, so destinations
                // of any version pass.
                if (srcServerCompatbility.DotDefenderVersion != null)
                {
                    foreach (Infragistics.Win.UltraWinListView.UltraListViewItem uli in listViewDestination.CheckedItems)
                    {
                        DotDcmBusinessObjects.Server dstVersionsTocheck = uli.Tag as DotDcmBusinessObjects.Server;

                        // A destination whose version is not equal to the source's adds one
                        // message and stops the loop.
                        if (!srcServerCompatbility.DotDefenderVersion.Equals(dstVersionsTocheck.DotDefenderVersion))
                        {
                            ret = false;
                            error_.Append(Strings.NonEqualVersions);
                            error_.Append(Environment.NewLine);
                            break;
                        }

                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// Sets every destination row to match the Select All box. Unchecking the box also clears
        /// rows that were checked by hand.
        /// </summary>
        private void checkBoxDestination_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDestination.Checked)
            {
                foreach (Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItemTemp in listViewDestination.Items)
                {
                    ultraListViewItemTemp.CheckState=CheckState.Checked;
                }

            }
            else
            {
                foreach (Infragistics.Win.UltraWinListView.UltraListViewItem ultraListViewItemTemp in listViewDestination.Items)
                {
                    ultraListViewItemTemp.CheckState = CheckState.Unchecked;
                }

            }
        }

        /// <summary>
        /// On success, the progress dialog is built for the single checked source. After that, each
        /// checked destination is added to it, and then it is shown. On failure, all the messages
        /// collected in error_ are shown together.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateData())
            {
                Infragistics.Win.UltraWinListView.UltraListViewItem tempSrcSrv = listViewSource.CheckedItems[0];
                DotDcmBusinessObjects.Server curSrvrItem = tempSrcSrv.Tag as DotDcmBusinessObjects.Server;
                 
                FormPublishingConfigurationProgress selSecurityProtoForm = new FormPublishingConfigurationProgress(curSrvrItem);
                // Mono runs OnLoad, which starts the work, while it makes the handle of the shown dialog,
                // before the dialog knows its UI thread: the handle is made first.
                IntPtr handle = selSecurityProtoForm.Handle;
                // The destinations are added in the order of CheckedItems, before ShowDialog.
                foreach (Infragistics.Win.UltraWinListView.UltraListViewItem uli in listViewDestination.CheckedItems)
                {
                    selSecurityProtoForm.AddServer(uli.Tag as DotDcmBusinessObjects.Server);
                }
          
                // Setting DialogResult on this modal form closes it whenever the progress dialog
                // returns a result other than None.
                this.DialogResult = selSecurityProtoForm.ShowDialog();
            }
            else
            {
                MessageBox.Show(error_.ToString(), Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Makes selection drive the checks in the source list, comparing rows by their integer Id
        /// Value. For example, with rows 3 and 7 where 3 is checked, selecting 7 checks 7 and
        /// unchecks 3. An empty selection is ignored.
        /// </summary>
        private void listViewSource_ItemSelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e)
        {
            if (e.SelectedItems.Count == 0)
                return;
            int ItemID = Convert.ToInt32(e.SelectedItems[0].Value);
            foreach (Infragistics.Win.UltraWinListView.UltraListViewItem item in  listViewSource.Items)
            {
                if (Convert.ToInt32(item.Value) != ItemID)
                {
                    if (item.CheckState == CheckState.Checked)
                        item.CheckState = CheckState.Unchecked;
                }
                else
                {
                    item.CheckState = CheckState.Checked; 
                } 
            }
        }

        /// <summary>
        /// Checking a row also selects it. After that, if the first selected row's Value is not
        /// this row's Value, the change is turned into Unchecked. ValidateData still rejects more
        /// than one checked source.
        /// </summary>
        private void listViewSource_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventArgs e)
        {  
            if (e.NewValue == CheckState.Checked)
            {
                listViewSource.SelectedItems.Add(e.Item,true); 
            }
            if (listViewSource.SelectedItems.Count > 0 && listViewSource.SelectedItems[0].Value != e.Item.Value)
                e.NewValue = CheckState.Unchecked;
        }

    }
}
