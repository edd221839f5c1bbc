/*
 * A modal dialog for editing one Server object's connection settings: name, type, host with an
 * optional ":port" suffix, description, credentials and SSL. The public properties read and write
 * the editor controls directly. The constructor fills the type list and OnLoad prepares edit mode,
 * while SetEnables keeps the SSL box and the AttackEvent task in step with the chosen type. The
 * OK, Test Connection and Monitoring Tasks handlers each copy values from the controls into the
 * shared server_ before using it, so the object the caller passed in is changed even if the dialog
 * is cancelled.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using NotificationUsageKind = DotDcmBusinessObjects.Enums.DefaultNotificationUsages;
using DotDcmLib;
using Utility = DotDcmLib.Utility;

namespace dotDefenderCM
{
    public partial class FormServer : Form
    {
        /// <summary>
        /// The object passed by the caller, mutated in place by validation, the connection test and
        /// the monitoring dialog, and handed back through the Server property.
        /// </summary>
        private readonly Server server_ = null;
        /// <summary>
        /// Rebuilt on every ValidateData call and read by okButton_Click to show every message
        /// collected in that pass.
        /// </summary>
        private StringBuilder error_ = null;
        /// <summary>
        /// Set by ValidateData from the host text, so Port reflects the last successful validation
        /// rather than any control.
        /// </summary>
        private int port_ = 0;

       
    
        #region public
        public string ServerName
        {
            get { return this.serverNameTextBox.Text; }
            set { this.serverNameTextBox.Text = value; }
        }

        public ServerType ServerType
        {
            get 
            {
                // A negative index, meaning nothing is selected, falls back to the first item.
                int index = this.serverTypeComboBox.SelectedIndex;
                if (0 > index)
                    index = 0;

                    // Items hold enum names added by the constructor, so the case-insensitive
                    // parse maps the shown text back to a ServerType.
                    return (ServerType)Enum.Parse(typeof(ServerType), this.serverTypeComboBox.Items[index].ToString(), true);
            }

            set 
            {
                Utility.SelectComboBoxValue(this.serverTypeComboBox, value.ToString());
            }
        }

  
        public string Hostname
        {
            get { return this.serverHostnameTextBox.Text; }
            set { this.serverHostnameTextBox.Text = value; }
        }

        public int Port
        {
            get { return port_; }
            set { this.port_ = value; }
        }

        public string Description
        {
            get { return this.serverDescriptionTextBox.Text; }
            set { this.serverDescriptionTextBox.Text = value; }
        }

        public string UserName
        {
            get { return this.usernameTextBox.Text; }
            set { this.usernameTextBox.Text = value; }
        }

        public string Password
        {
            get { return this.passwordTextBox.Text; }
            set { this.passwordTextBox.Text = value; }
        }

        public bool UseSsl
        {
            get { return this.chkboxUseSsl.Checked; }
            set { this.chkboxUseSsl.Checked = value; }
        }

        public Server Server
        {
            get { return this.server_; }
        }

        #endregion

        /// <summary>
        /// Returns the number after the first ':' in addr, or a default when there is none.
        /// Examples: "host:8080" gives 8080; "host:0" or "host:-5" gives -1, which ValidateData
        /// treats as an error; a non-numeric suffix leaves TryParse's 0. The default is chosen from
        /// the UseSsl checkbox: 80 without SSL, 443 with it.
        /// </summary>
        private Int32 ResolvePortFromAddress(string addr, bool useSSL)
        {
            Int32 port = 0;

            Int32 index = addr.IndexOf(':');
            if (-1 != index) // Custom port is specified
            {
                bool res = Int32.TryParse(addr.Substring(index + 1), out port);
                if (res && port <= 0)
                {
                    port = -1; // Indicate error
                }
            }
            else
            {
                if (!UseSsl)
                    port = 80;
                else
                    port = 443; // By default.
            }
            return port;
        }
         private void serverHostnameTextBox_TextChanged(object sender, EventArgs e)
         {

         }

        #region internal
        public FormServer(string title, Server server)
        {
            InitializeComponent();
            this.Text = title;
            // server_ is assigned before SelectedIndex is set, because setting SelectedIndex can
            // raise SelectedIndexChanged, whose handler reaches server_.Tasks through SetEnables.
            server_ = server;
            this.serverTypeComboBox.Items.Add(ServerType.DotDefender.ToString());
            this.serverTypeComboBox.Items.Add(ServerType.DotDefenderWithoutSensUp.ToString());
            this.serverTypeComboBox.SelectedIndex = 0;
        }
        #endregion

       

        #region private
        /// <summary>
        /// Any type other than DotDefender unchecks and disables SSL and turns off the server's
        /// AttackEvent task. DotDefender turns both back on. It runs on load and on every type
        /// change.
        /// </summary>
        private void SetEnables()
        {
            if (ServerType.DotDefender != ServerType)
            {
                this.UseSsl = false;
                this.chkboxUseSsl.Enabled = false;
                server_.Tasks[TaskType.AttackEvent].Enabled = false;
            }
            else 
            {
                this.chkboxUseSsl.Enabled = true;
                server_.Tasks[TaskType.AttackEvent].Enabled = true;
            }

            // Test Connection needs a non-empty host. serverHostnameTextBox_ValueChanged applies
            // the same rule while the user types.
            this.testConnectionButton.Enabled = 0 < this.serverHostnameTextBox.Text.Length;
          
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Edit mode is recognised only by the exact title string passed to the constructor.
            if ("Edit".Equals(this.Text))
            {
             
                // The stored host has no port, so the port is appended for display when it is not
                // the plain default. Example: non-SSL on 80 shows just the host; SSL on 8443 shows
                // "host:8443". ValidateData later splits the suffix off again.
                if(80 != server_.Port || ( server_.UseSSL && server_.Port!=443))
                    Hostname = String.Format("{0}:{1}", server_.HostName, server_.Port);
                // An existing server's type cannot be changed.
                this.serverTypeComboBox.Enabled = false;

            }
         
            SetEnables();
        }

        private void serverTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
           SetEnables();
        }

        private void monitorCfgButton_Click(object sender, EventArgs e)
        {
            // The monitoring dialog works on server_, so it must see the type currently chosen
            // here.
            server_.ServerType = ServerType;

            FormMonitorCfg fmc = new FormMonitorCfg(this.server_);
            fmc.GetMonitoringData();
            DialogResult res = fmc.ShowDialog();
            if (DialogResult.OK == res)
            {
          
                
                // Results are written back only on OK. After that the type is locked, since the
                // tasks were set up for it.
                fmc.PutMonitoringData();
                this.serverTypeComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true when the fields pass. The first group of checks collects every field error.
        /// Each later stage runs only if everything before it passed, so the user sees errors one
        /// stage at a time.
        /// </summary>
        bool ValidateData()
        {
            bool valid = true;

            // mandatory
            error_ = new StringBuilder();

            if (0 == this.ServerName.Length)
            {
                valid = false;
                error_.Append("Server name is undefined");
                error_.Append(Environment.NewLine);
            }

            if (256 < this.ServerName.Length)
            {
                valid = false;
                error_.Append("Server name length is greater than 256");
                error_.Append(Environment.NewLine);
            }

            if (0 == this.Hostname.Length)
            {
                valid = false;
                error_.Append("Host name is undefined");
                error_.Append(Environment.NewLine);
            }
            else if (Utility.IsHost(this.Hostname) == false)
            {
                valid = false;
                error_.Append("Host name is invalid");
                error_.Append(Environment.NewLine);
            }

            if (50 < this.Hostname.Length)
            {
                valid = false;
                error_.Append("Host name length is greater than 50");
                error_.Append(Environment.NewLine);
            }

            if (256 < this.Description.Length)
            {
                valid = false;
                error_.Append("Server description length is greater than 256");
                error_.Append(Environment.NewLine);
            }


            // The port is resolved only once the host text has passed its checks. The portless
            // host is stored on server_ even when the port is rejected.
            if (valid)
            {
                Int32 index = 0;
                if (-1 == (port_ = ResolvePortFromAddress(Hostname, UseSsl)))
                {
                    valid = false;
                    error_.Append("Server port must be a positive number");
                    error_.Append(Environment.NewLine);
                }
                // server_.HostName is the host without its port.
                if ((index = Hostname.IndexOf(':')) != -1)
                {
                    server_.HostName = Hostname.Substring(0, index);
                }
                else
                {
                    server_.HostName = Hostname;
                }
            }


            // Check notification settings
            if (valid && 
                server_.Tasks[TaskType.AttackEvent].Enabled == true &&
                (server_.DefaultNotificationUsages & (NotificationUsageKind.IdsImage)) == NotificationUsageKind.IdsImage)
            {
                // Overwrites valid with the result of the default notification check. This stage
                // is reached only when valid was already true, so nothing earlier is lost.
                valid = Helper.CheckDefualtAppNotificationSettings();
                if (valid == false)
                {
                    error_.AppendFormat("Default application notification settings is not valid{0}", Environment.NewLine);
                }
            }

          

            if (valid)
            {
                    if (0 == this.UserName.Length)
                    {
                        valid = false;
                        error_.Append("User name is not specified");
                        error_.Append(Environment.NewLine);
                    }
                    else if (50 < this.UserName.Length)
                    {
                        valid = false;
                        error_.Append("User name length is greater than 50");
                        error_.Append(Environment.NewLine);
                    }
            }

            if (valid)
            {
                    if (0 == this.Password.Length)
                    {
                        valid = false;
                        error_.Append("Password is not specified");
                        error_.Append(Environment.NewLine);
                    }
                    else if (50 < this.Password.Length)
                    {
                        valid = false;
                        error_.Append("Password length is greater than 50");
                        error_.Append(Environment.NewLine);
                      }
            }


            //--- Check notification settings
            if (valid &&  
                server_.Tasks[TaskType.Status].Enabled == true &&
                (server_.DefaultNotificationUsages & (NotificationUsageKind.TextMessage)) == NotificationUsageKind.TextMessage)
            {
                // Same check as above, applied here when the Status task uses text-message
                // notifications.
                valid = Helper.CheckDefualtAppNotificationSettings();
                if (valid == false)
                {
                    error_.AppendFormat("Default application notification settings is not valid{0}", Environment.NewLine);
                }
            }


            return valid;
        }


        private void okButton_Click(object sender, EventArgs e)
        {
            bool valid = this.ValidateData();
            if (valid == false)
            {
                // error_ was filled by the ValidateData call just above.
                MessageBox.Show(error_.ToString(), Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The dialog stays open after a failed validation.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                // Set here, not carried by the button: under Mono a button's DialogResult closes
                // the dialog before this handler runs.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void testConnectionButton_Click(object sender, EventArgs e)
        {
            // Cleared first so that a domain from an earlier test does not remain when the new
            // name has none.
            this.server_.DotDefenderDomain = "";

            // checks if a username contains domain name
            if (UserName.Contains("\\"))
            {
                String[] userDomain = UserName.Split(new string[] { "\\" }, StringSplitOptions.None);
                if (userDomain.Length == 2)
                {
                    this.server_.DotDefenderDomain = userDomain[0];
                    this.server_.DotDefenderUserName = userDomain[1];
                }
                else
                    this.server_.DotDefenderUserName = UserName;
            }
            else
                this.server_.DotDefenderUserName = UserName;

            this.server_.DotDefenderPassword = Password;
         

            // Update server's use ssl and port
            this.server_.UseSSL = UseSsl;
            // Example: "host:8443" gives 8443 whatever the SSL box says. A bare "host" gives 443
            // with SSL and 80 without.
            this.server_.Port = ResolvePortFromAddress(Hostname, UseSsl);

           
            // Generates host name for connection test
            String[] hosts = Hostname.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            // "host:8080" splits into two parts, so only "host" is kept. A host without ':' is
            // used as typed.
            if (hosts.Length > 1)
                this.server_.HostName = hosts[0];
            else
                this.server_.HostName = Hostname;

                
            // The test dialog reads every connection field from server_, which is why they are all
            // copied above first.
            FormConnectionTest ctest = new FormConnectionTest(server_);
            // Mono runs OnLoad, which starts the test, while it makes the handle of the shown dialog,
            // before the dialog knows its UI thread: the handle is made first.
            IntPtr handle = ctest.Handle;

           
            // The result is not checked. The test only reports to the user and changes nothing
            // here.
            ctest.ShowDialog();
        }

        /// <summary>
        /// Keeps the Test Connection button in step with the host text, as SetEnables does.
        /// </summary>
        private void serverHostnameTextBox_ValueChanged(object sender, EventArgs e)
        {
           
            testConnectionButton.Enabled = false;
            if (0 < this.serverHostnameTextBox.Text.Length)
                testConnectionButton.Enabled = true;
        }
       

        #endregion

    }

  
}
