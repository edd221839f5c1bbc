/*
 * Gathers report options in a dialog, turns them into an XML parameter string and hands it to a
 * PDF or HTML reporter, then opens the output file from a temp folder. On load, the site tree gets
 * one node per server with a child node per site, and the node keys carry the server id and site
 * name so that Sites can rebuild Site objects from whatever is checked. Event handlers keep
 * dependent controls in step: the event count is editable only for the Full report type, the
 * severity editor only while its check box is on, and the Leave handlers reset typed text to an
 * allowed value. The Report button runs CreateReport, which reads Sites, the dates, the combos,
 * mMaxEvents and the severity setting in one pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Bravinia.Logger;
using DotDcmDal;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinTree;

namespace dotDefenderCM
{
    public partial class FormHtmlReport : Form
    {
        /// <summary>
        /// Written only by txtEventsNo_ValueChanged and sent as the Events element; text that does
        /// not parse gives 50.
        /// </summary>
        int mMaxEvents;
        DataTable dtReportType;
        /// <summary>
        /// Holds "Default" plus one row for each file picked in btnGetLogo_Click; picking the same
        /// file twice adds a second row.
        /// </summary>
        DataTable dtLogos;
        DataTable dtDisplayType;
		
        public FormHtmlReport()
        {
            InitializeComponent();
           
          
            // Each combo is bound to a one-column DataTable, and its Value is then set to one of
            // the row strings; the Leave handlers and CreateReport compare against these exact
            // strings.
            dtReportType = new DataTable();
            dtReportType.Columns.Add("Type");
            // The event count starts disabled because the default report type is Executive;
            // comboReportType_ValueChanged enables it only for Full.
            txtEventsNo.Text = "50";
            txtEventsNo.Enabled = false;



            dtReportType.Rows.Add(new object[] { "Executive" });
            dtReportType.Rows.Add(new object[] { "Technical" });
            dtReportType.Rows.Add(new object[] { "Full" });

            comboReportType.DataSource = dtReportType;
            comboReportType.DataBind();

            comboReportType.Value = "Executive";



            dtLogos = new DataTable();
            dtLogos.Columns.Add("Path");
            dtLogos.Rows.Add(new object[] { "Default" });

            comboLogo.DataSource = dtLogos;
            comboLogo.DataBind();

            comboLogo.Value = "Default";

            dtDisplayType = new DataTable();
            dtDisplayType.Columns.Add("Type");
            dtDisplayType.Rows.Add(new object[] { "PDF Report"});
            dtDisplayType.Rows.Add(new object[] { "HTML Report"});
            

            ComboDisplayT.DataSource = dtDisplayType;
            ComboDisplayT.DataBind();

            ComboDisplayT.Value = "PDF Report";

			// The check box starts off with the editor disabled, so CreateReport sends severity -1
			// unless the user turns the filter on.
			checkSeverity.Checked = false;
			numSeverity.Enabled = false;
        }

        private void FormHtmlReport_Load(object sender, EventArgs e)
        {
            // The default period is the last seven days up to the moment the form loads.
            dateStartTime.DateTime = DateTime.Now.Subtract(new TimeSpan(7, 0, 0, 0));
            dateEndTime.DateTime = DateTime.Now;

            List<Server> servers = CMDal.Instance.GetServers();
            foreach (Server server in servers)
            {
                // A server node's key is its id as a decimal string, which the Sites getter parses
                // back with int.Parse.
                UltraTreeNode servernode = treeSites.Nodes.Add(string.Format("{0}", server.Id));
                servernode.Text = server.HostName;

                List<Site> sites = CMDal.Instance.GetServerSites(server.Id);

                foreach (Site siteMap in sites)
                {
                    // A site node's key joins server id and site name, e.g. server 3 and site
                    // "Shop" give "3_ddcmsite_Shop", which Sites splits back into "3" and "Shop".
                    UltraTreeNode node = servernode.Nodes.Add(string.Format("{0}_ddcmsite_{1}", server.Id, siteMap.Name));
                    node.Text = siteMap.Name;
                }
            }
        }

        /// <summary>
        /// Builds the sites for the report from the tree's check states; when nothing is checked at
        /// all, every site of every server is returned.
        /// </summary>
        public Site[] Sites
        {
            get
            {
                List<Site> listSites = new List<Site>();
                foreach (UltraTreeNode node in treeSites.Nodes)
                {
                    // A checked server node whose site nodes are all still checked stands for all of
                    // its sites, so they are fetched fresh from the DAL rather than read from the child nodes.
                    if (node.CheckedState == CheckState.Checked && AllSitesChecked(node))
                    {
                        listSites.AddRange(
                            CMDal.Instance.GetServerSites(int.Parse(node.Key)));
                    }
                    else
                    {
                        foreach (UltraTreeNode subnode in node.Nodes)
                        {
                            if (subnode.CheckedState == CheckState.Checked)
                            {
                                // A key that splits into other than two parts, such as a site name
                                // that itself contains the separator, adds no site.
                                string[] ret = subnode.Key.Split(new string[] { "_ddcmsite_" }, StringSplitOptions.None);
                                if (ret.Length == 2)
                                {
                                    Site site = new Site();
                                    site.ServerID = int.Parse(ret[0]);
                                    site.Name = ret[1];
                                    site.Hostname =
                                        DotDcmDal.CMDal.Instance.GetServer(site.ServerID).HostName;
                                    listSites.Add(site);
                                }
                            }
                        }
                    }
                }
                int numChecked = listSites.Count;

                List<Server> servers = new List<Server>();
                servers.AddRange(Helper.Instance.Dal.GetServers());
                // An empty selection means all sites: the server list is read and each server's
                // sites are added.
                if (numChecked == 0)
                {
                    foreach (Server server in servers)
                    {
                        listSites.AddRange(DotDcmDal.CMDal.Instance.GetServerSites(server.Id));
                    }
                }

                return listSites.ToArray();
            }
        }

        /// <summary>
        /// Returns true for a server node with no child nodes, since no child fails the test.
        /// </summary>
        private bool AllSitesChecked(UltraTreeNode serverNode)
        {
            foreach (UltraTreeNode subnode in serverNode.Nodes)
            {
                if (subnode.CheckedState != CheckState.Checked)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checking a node checks only its direct children, while unchecking clears all descendants
        /// through UncheckNodes; an indeterminate state changes nothing.
        /// </summary>
        private void treeSites_AfterCheck(object sender, NodeEventArgs e)
        {

            if (e.TreeNode.CheckedState == CheckState.Checked)
            {
                foreach (UltraTreeNode node in e.TreeNode.Nodes)
                {
                    node.CheckedState = CheckState.Checked;
                }
            }
            else if (e.TreeNode.CheckedState == CheckState.Unchecked)
            {
                UncheckNodes(e.TreeNode);
            }
        }

        private void UncheckNodes(UltraTreeNode rootNode)
        {
            foreach (UltraTreeNode node in rootNode.Nodes)
            {
                node.CheckedState = CheckState.Unchecked;
                UncheckNodes(node);
            }
        }

        /// <summary>
        /// Text that is empty or not an integer sets the limit to 50 rather than leaving the
        /// previous value.
        /// </summary>
        private void txtEventsNo_ValueChanged(object sender, EventArgs e)
        {
            int val = 0;
            bool b = int.TryParse(txtEventsNo.Text, out val);

            if (!b)
            {
                mMaxEvents = 50;
                return;
            }

            mMaxEvents = val;
        }


        /// <summary>
        /// Only the Full report uses a user-set event limit, so the editor is enabled just for that
        /// type.
        /// </summary>
        private void comboReportType_ValueChanged(object sender, EventArgs e)
        {
            if (comboReportType.Value as string == "Full")
            {
                txtEventsNo.Enabled = true;
            }
            else
            {
                txtEventsNo.Enabled = false;
            }

        }

        private void btnGetLogo_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenDlg = new OpenFileDialog();

            OpenDlg.Title = "Choose logo file";
            OpenDlg.Multiselect = false;
            OpenDlg.Filter = "Jpeg File (*.jpg)|*.jpg|Bitmap File (*.bmp)|*.bmp|All Files(*.*)|*.*";
            OpenDlg.FilterIndex = 0;
            OpenDlg.Multiselect = false;

            if (OpenDlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is added as a new row before it is selected, because the combo's
                // Value must match a row of dtLogos.
                dtLogos.Rows.Add(new object[] { OpenDlg.FileName });
                comboLogo.Value = OpenDlg.FileName;
            }
        }

        /// <summary>
        /// Builds the XML in one try block; if building throws, the error is logged and the partly
        /// built string is still passed to the reporter chosen below.
        /// </summary>
        public void CreateReport()
        {
            StringBuilder sb = new StringBuilder();

            try
            {

                sb.Append("<ReportParameters><sites>");

                foreach (Site site in this.Sites)
                {
                    sb.Append(string.Format("<site><Server_id>{0}</Server_id>", site.ServerID));
                    // Site name, hostname and logo path pass through SecurityElement.Escape so
                    // characters such as & or < do not break the XML.
                    sb.Append(string.Format("<Site_name>{0}</Site_name>", System.Security.SecurityElement.Escape(site.Name)));
                    sb.Append(string.Format("<hostname>{0}</hostname></site>", System.Security.SecurityElement.Escape(site.Hostname)));
                }
                sb.Append("</sites>");

                // Both ends of the period are converted to UTC before DotDcmLib turns them into
                // numbers.
                sb.Append(string.Format("<dates><from>{0}</from><to>{1}</to></dates>",
                    DotDcmLib.Utility.DateTime2LongTimeUtc_Long(dateStartTime.DateTime.ToUniversalTime()),
                    DotDcmLib.Utility.DateTime2LongTimeUtc_Long(dateEndTime.DateTime.ToUniversalTime())));

                sb.Append(string.Format("<report>{0}</report>", comboReportType.Value as string));

                sb.Append(string.Format("<Events>{0}</Events>", mMaxEvents));
                // The "Default" row sends an empty logo element rather than the word Default.
                if (comboLogo.Value as string == "Default")
                {
					sb.Append(string.Format("<logo>{0}</logo>", ""));
                }
                else
                {
                    sb.Append(string.Format("<logo>{0}</logo>", System.Security.SecurityElement.Escape(comboLogo.Value as string)));
                }


                // The two header colours are fixed RGB values, not taken from any control.
                sb.Append("<colors><Header1><R>44</R><G>95</G><B>248</B></Header1>");
                sb.Append("<Header2><R>144</R><G>188</G><B>253</B></Header2></colors>");

				if (checkSeverity.Checked)
				{
                    // numSeverity is limited to 0..100, so -1 in the else branch is outside any
                    // value the editor can produce.
                    sb.Append(string.Format("<severity>{0}</severity>", (int)(numSeverity.Value)));
				}
				else
				{
					sb.Append("<severity>-1</severity>");
				}

                sb.Append("</ReportParameters>");
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(LogSeverity.Error, "Create xml string Failed.", ex);

            }

            //----HTML Parameters
            if (ComboDisplayT.Value as string == "HTML Report")
            {
                try
                {
                    dotDcmReporter.HtmlReporter hr = new dotDcmReporter.HtmlReporter();
                    hr.Generate(sb.ToString());
                    // The output folder is the temp directory one level above
                    // Program.CurrentDirectoryPath, created if absent before the file in it is
                    // opened.
                    string temp = System.IO.Path.GetFullPath(Program.CurrentDirectoryPath + @"\..\temp");

                    if (!System.IO.Directory.Exists(temp))
                    {
                        System.IO.Directory.CreateDirectory(temp);
                    }

                    string path = string.Format(@"{0}\HtmlReport.html", temp);
                    // Process.Start with a file path lets the shell open the file with its
                    // associated program.
                    System.Diagnostics.Process.Start(path);
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error, "Failed to create HTML report.", ex);
                }
            }

            //------PDF parameters
            if (ComboDisplayT.Value as string == "PDF Report")
            {
                try
                {
                    dotDcmReporter.PdfReporter pr = new dotDcmReporter.PdfReporter();
                    pr.GeneratePdfReport(sb.ToString(), false);
                    string temp = System.IO.Path.GetFullPath(Program.CurrentDirectoryPath + @"\..\temp");

                    if (!System.IO.Directory.Exists(temp))
                    {
                        System.IO.Directory.CreateDirectory(temp);
                    }

                    string path = string.Format(@"{0}\PDFReport.pdf", temp);
                    System.Diagnostics.Process.Start(path);
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error, "Failed to create Pdf report.", ex);
                }
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set to OK even when CreateReport throws, so the error is only
                // logged; setting DialogResult closes the form when it was shown modally.
                CreateReport();
            }
            catch (Exception ex)
            {

                Helper.Instance.Log.Report(LogSeverity.Error, "Create report failed", ex);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        { DialogResult = DialogResult.Cancel; }

        /// <summary>
        /// Only digits and backspace (character code 8) get through, so a typed minus sign or
        /// letter is dropped.
        /// </summary>
        private void txtEventsNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Allow only for number!  
            e.Handled = !Char.IsDigit(e.KeyChar) && !(e.KeyChar == (Char)8);  
        }

        private void txtEventsNo_Leave(object sender, EventArgs e)
        {
            // An emptied box becomes "50"; a value that does not parse as int, or is above 500,
            // e.g. "600", shows the limit message and is reset to "50".
            if(txtEventsNo.Text == "")
                txtEventsNo.Text ="50";
            int events;
            if (!int.TryParse(txtEventsNo.Text, out events) || events > 500)
            {
                MessageBox.Show("500 Events is the limit");
                txtEventsNo.Text = "50";


            }
        }

        private void ComboDisplayT_Leave(object sender, EventArgs e)
        {
            // Typed text matching neither display type falls back to PDF Report, which
            // CreateReport handles.
            if (ComboDisplayT.Text != "PDF Report" && ComboDisplayT.Text != "HTML Report")
                ComboDisplayT.Text = "PDF Report";
        }

        private void comboReportType_Leave(object sender, EventArgs e)
        {
            // Any report type other than the three bound rows is reset to Executive, which also
            // disables the event count through comboReportType_ValueChanged if the value changes.
            if (comboReportType.Text != "Executive" && comboReportType.Text != "Full" && comboReportType.Text != "Technical")
                comboReportType.Text = "Executive";

        }

        private void checkSeverity_CheckedChanged(object sender, EventArgs e)
        {
			if (checkSeverity.Checked)
			{
				numSeverity.Enabled = true;
			}
			else
			{
				numSeverity.Enabled = false;
			}

        }

    }
}
