/*
 * Edits a recipient's report settings (two header colours, an event count, a logo path and an
 * optional minimum severity) and manages the named templates kept through Helper.Instance.Dal. The
 * constructor loads the stored templates into templatesList and into a name/Id table bound to
 * reportTemplateCombo. It then fills the controls from the template whose Id equals
 * recipient.TemplateId, or else from the recipient's own values. The controls and the two temp
 * colour fields hold the working values until SaveButton_Click copies them onto the recipient and
 * links a template by matching the combo text against templatesList. Editing any value while
 * "default" is selected renames the selection to "Custom".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Collections.Generic;

using Infragistics.Win.UltraWinGrid;

using DotDcmBusinessObjects;
using System.Windows.Forms;


namespace dotDefenderCM
{
    /// <summary>
    /// Report properties of a recipient.
    /// </summary>
    public class PropertiesForm : System.Windows.Forms.Form
    {
        private Infragistics.Win.Misc.UltraButton BrowseButton;
        private Infragistics.Win.UltraWinGrid.UltraCombo LogoCombo;

        /// <summary>
        /// Edited in place: SaveButton_Click writes every form value into it, and
        /// BrowseButton_Click sets its Logo as soon as a file is chosen.
        /// </summary>
        private Recipient recipient;
        private Infragistics.Win.Misc.UltraButton Header1Button;
        private Infragistics.Win.Misc.UltraButton Header2Button;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Header1Text;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor Header2Text;
        private Infragistics.Win.Misc.UltraButton SaveButton;
        private Infragistics.Win.Misc.UltraButton DefaultButton;
        private Infragistics.Win.Misc.UltraButton CancelClickButton;
        private Infragistics.Win.Misc.UltraGroupBox grpHeadersColors;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraGroupBox grpLogoChoose;
        private OpenFileDialog FileBrowserDialog;
        private Infragistics.Win.Misc.UltraGroupBox grpEvents;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor EventsText;
        /// <summary>
        /// Rows of (name, Id) behind reportTemplateCombo, rebuilt by InitializeReportTemplate with
        /// a display-only "Custom" row first.
        /// </summary>
        private DataTable mReportTemplate;
        private UltraCombo reportTemplateCombo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton SaveTemplateButton;
        private Infragistics.Win.Misc.UltraButton DeleteTemplateButton;
        private Infragistics.Win.Misc.UltraLabel reportsTemplateAlertLabel;
        /// <summary>
        /// In-memory copy of the stored templates, searched by IsTemplateExist, the row-selected
        /// handler and HandleRecipientTemplate, so it is reloaded after every save or delete.
        /// </summary>
        private List<Template> templatesList = new List<Template>();
        /// <summary>
        /// Used only to build the logo path of the generated default template.
        /// </summary>
        private string mOutputDirectory;
        private Infragistics.Win.Misc.UltraGroupBox grpSeverity;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numSeverity;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkSeverity;
        /// <summary>
        /// Working header colours, shown as the back colours of Header1Text and Header2Text and
        /// copied to the recipient or a template on save.
        /// </summary>
        private Color tempMajorBgColor;
        private Color tempMinorBgColor;
 
        /// <summary>
        /// tempOutputDirectory matters only when the store has no templates and a default one is
        /// generated.
        /// </summary>
        public PropertiesForm(Recipient tRecipient, string tempOutputDirectory)
        {
            InitializeComponent(); 
            this.recipient = tRecipient;
            this.mOutputDirectory = tempOutputDirectory;
            // Both colours start empty and are always replaced in the constructor, by
            // DisplayTemplate or ExtractCustomRecipientProperties.
            tempMajorBgColor = new Color();
            tempMinorBgColor = new Color();
            this.DefaultButton.Left = grpLogoChoose.Left;
            this.mReportTemplate = new DataTable();
            DataColumn keyCol = new DataColumn();
            keyCol.ColumnName = "key";
            keyCol.ColumnMapping = MappingType.Hidden;
            // The display name must stay the first column, because the row-selected handler reads
            // the name from Cells[0]; the key column is hidden from the drop-down.
            this.mReportTemplate.Columns.Add("Report Template");
            this.mReportTemplate.Columns.Add(keyCol);
            // The template list has to be loaded before the recipient's template is looked up in
            // it, and both must happen before the table is bound to the combo.
            this.InitializeReportTemplate();
            this.HandleRecipientTemplate();
            this.reportTemplateCombo.DataSource = this.mReportTemplate;
            this.reportTemplateCombo.DataBind();
        }


        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog; templates saved or deleted
            // earlier stay in the store.
            this.DialogResult = DialogResult.Cancel;
        }

        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            int templateId = 0;
            // Matching is by the combo text, not the selected row, so a typed name that equals a
            // stored template links to it.
            if (this.IsTemplateExist(ref templateId))
            {
                recipient.TemplateId = templateId;
            }
            else
            {
                // TemplateId 0 means the recipient carries its own values. HandleRecipientTemplate
                // falls back to them when no stored template has the recipient's Id.
                recipient.TemplateId = 0;
            }
            recipient.Logo = this.LogoCombo.Text;
            recipient.MajorbackgroundColor = this.tempMajorBgColor;
            recipient.MinorbackgroundColor = this.tempMinorBgColor;
            // EventsText_KeyPress lets only digits and backspace through, and EventsText_Leave
            // turns empty or over-500 text into 50; this conversion relies on that text being
            // numeric.
            recipient.Events = Convert.ToInt32(this.EventsText.Text);
            if (checkSeverity.Checked)
            {
                // InitializeComponent limits numSeverity to MinValue 0 and MaxValue 100, so the
                // stored severity falls in that range.
                recipient.Severity = (int)numSeverity.Value;
            }
            else
            {
                // -1 means no severity filter. Templates use the same value, and both display
                // paths test for it.
                recipient.Severity = -1;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void DefaultButton_Click(object sender, System.EventArgs e)
        {
            // Only the combo text changes here; saving resolves the name against templatesList.
            this.reportTemplateCombo.Text = "default";
        }

        private void Header1Button_Click(object sender, System.EventArgs e)
        {
            // The dialog opens on the current colour, and the field changes only when the user
            // confirms with OK.
            ColorDialog diag = new ColorDialog();
            diag.Color = this.tempMajorBgColor;
            if (diag.ShowDialog() == DialogResult.OK)
            {
                this.tempMajorBgColor = diag.Color;
                Header1Text.Appearance.BackColor = this.tempMajorBgColor;
                // Editing a value while "default" is selected renames the selection to "Custom".
                // On Save, "Custom" matches no stored template, so TemplateId becomes 0 and the
                // edited values go on the recipient alone. Under any other template name, edits
                // keep the name, and Save still links that template's Id.
                if (this.reportTemplateCombo.Text == "default")
                {
                    this.reportTemplateCombo.Text = "Custom";
                }
            }
        }
        /// <summary>
        /// Works like Header1Button_Click for the minor colour, previewed in Header2Text.
        /// </summary>
        private void Header2Button_Click(object sender, System.EventArgs e)
        {
            ColorDialog diag = new ColorDialog();
            diag.Color = this.tempMinorBgColor;
            if (diag.ShowDialog() == DialogResult.OK)
            {
                this.tempMinorBgColor = diag.Color;
                Header2Text.Appearance.BackColor = this.tempMinorBgColor;
                if (this.reportTemplateCombo.Text == "default")
                {
                    this.reportTemplateCombo.Text = "Custom";
                }
            }
        }

        private void BrowseButton_Click(object sender, System.EventArgs e)
        {
            // Five single-extension entries; the first one, .jpg, is selected when the dialog
            // opens unless FilterIndex is changed.
            this.FileBrowserDialog.Filter = "Jpeg Files (*.jpg)|*.jpg|BMP Files (*.bmp)|*.bmp|PNG Files (*.png)|*.png|TIF Files (*.tif)|*.tif|GIF Files (*.gif)|*.gif";
            // The file dialog is parented to this form's Owner, not to this form.
            if (DialogResult.OK == this.FileBrowserDialog.ShowDialog(this.Owner))
            {
                this.LogoCombo.Text = this.FileBrowserDialog.FileName;
                // Save sets Logo again from LogoCombo.Text, so a name typed over the chosen file
                // wins.
                recipient.Logo = this.FileBrowserDialog.FileName;
                if (this.reportTemplateCombo.Text == "default")
                {
                    this.reportTemplateCombo.Text = "Custom";
                }
            }
        }

        private void EventsText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only typed keys pass through this check; EventsText_Leave validates the text that
            // ends up in the box.
            e.Handled = !Char.IsDigit(e.KeyChar) && e.KeyChar != 8;//handle only digits and backspace
        }

        private void EventsText_Leave(object sender, System.EventArgs e)
        {
            // An empty box becomes 50, the event count of the generated default template. That
            // keeps the later integer conversions from receiving an empty string.
            int events;
            if (this.EventsText.Text == "")
            {
                this.EventsText.Text = "50";
            }
            else if (!int.TryParse(this.EventsText.Text, out events) || events > 500)
            {
                // Counts over 500 are rejected and reset to 50 rather than clamped to 500.
                MessageBox.Show("500 Events is the limit");
                this.EventsText.Text = "50";
            }
            else if (this.reportTemplateCombo.Text == "default" && (this.EventsText.Value as string) != "50")
            {
                this.reportTemplateCombo.Text = "Custom";
            }
        }

        private void SaveTemplateButton_Click(object sender, EventArgs e)
        {
            int templateId = 0;
            // Empty, "default" and "Custom" are reserved names. Any other name updates the stored
            // template of that name, or is added with Id 0 when none matches.
            if (this.reportTemplateCombo.Text!="" && this.reportTemplateCombo.Text != "default" && this.reportTemplateCombo.Text != "Custom")
            {
                this.reportsTemplateAlertLabel.Text = "";
                if(this.IsTemplateExist(ref templateId))
                {
                    // The matched template's stored values are overwritten by the form's values
                    // under the same Id.
                    Helper.Instance.Dal.UpdateTemplateData(GetFormTemplate(templateId));
                }
                else
                {
                    // A new template is passed with Id 0; the reload below brings back whatever Id
                    // the store then holds for it.
                    Helper.Instance.Dal.AddTemplate(GetFormTemplate(0));
                }
                // Reloading keeps the combo rows and IsTemplateExist in step with the store.
                this.InitializeReportTemplate();
            }
            else if (this.reportTemplateCombo.Text == "default" || this.reportTemplateCombo.Text == "Custom")
            {
                this.reportsTemplateAlertLabel.Text = "Access denied";
            }
        }

        /// <summary>
        /// Finds the stored template whose name equals the chosen row's name; the first one wins if
        /// names repeat. The "Custom" row matches no stored template unless one has that name, so
        /// choosing it leaves the controls unchanged.
        /// </summary>
        private void reportTemplateCombo_RowSelected(object sender, RowSelectedEventArgs e)
        {
            foreach (Template template in templatesList)
            {
                // A null row ends the loop without changing what is shown.
                if (e.Row != null && template.Name == e.Row.Cells[0].Value as string)
                {
                    DisplayTemplate(template);
                    break;
                }
                else if (e.Row == null)
                {
                    break;
                }
            }
        }

        private void DeleteTemplateButton_Click(object sender, EventArgs e)
        {
            // Matching is by combo text, so text that names no stored template, such as "Custom",
            // makes the click do nothing.
            int templateId = 0;
            if (this.IsTemplateExist(ref templateId))
            {
                // The template with Id 1 cannot be deleted from this form.
                if (templateId != 1)
                {
                    this.reportsTemplateAlertLabel.Text = "";
                    try
                    {
                        Helper.Instance.Dal.DeleteTemplate(templateId);
                        this.InitializeReportTemplate();
                        // After the list is reloaded, the combo text goes back to the generated
                        // template's name.
                        reportTemplateCombo.Text = "default";
                    }
                    catch (Exception ex)
                    {
                        // If DeleteTemplate throws, the reload and the reset are skipped, so the
                        // list and the combo stay as they were, and the failure is only logged.
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Delete template failed", ex);
                    }
                }
                else
                {
                    this.reportsTemplateAlertLabel.Text = "Access denied";
                }
            }
        }

        #region Report Template
        /// <summary>
        /// Reloads templatesList from the store and rebuilds the combo table. It seeds a default
        /// template first if the store has none. For a store holding default (Id 1) and Weekly (Id
        /// 4), the rows become Custom/0, default/1, Weekly/4.
        /// </summary>
        private void InitializeReportTemplate()
        {
            templatesList.Clear();
            templatesList.AddRange(Helper.Instance.Dal.GetTemplates());
            if (templatesList.Count < 1)
            {
                // The new template is read back from the store rather than added from the local
                // object, so list entries carry the Ids the store holds.
                Helper.Instance.Dal.AddTemplate(GetDefaultTemplate());
                templatesList.AddRange(Helper.Instance.Dal.GetTemplates());
            }
            // Clear removes rows only; the two columns set up in the constructor remain.
            this.mReportTemplate.Clear();
            // "Custom" is a display-only row with key 0 and is never stored. It is always first,
            // ahead of the stored templates.
            this.mReportTemplate.Rows.Add("Custom", 0);
            foreach (Template template in templatesList)
            {
                this.mReportTemplate.Rows.Add(template.Name, template.Id);
            }
            // Rebinding makes the combo show the rebuilt rows after saves and deletes.
            this.reportTemplateCombo.DataBind();
        }

        /// <summary>
        /// Seed values for the template written to the store when it is empty, and the source of
        /// the 50 used as the fallback event count.
        /// </summary>
        private Template GetDefaultTemplate()
        {
            Template template = new Template();
            template.Name = "default";
            template.Header1 = Color.FromArgb(44, 95, 248);
            template.Header2 = Color.FromArgb(144, 188, 253);
            template.Events = 50;
            // With mOutputDirectory "D:\app\bin", the logo path is
            // "D:\app\bin\..\lib\resources\images\DD_logo600.tif", which is under D:\app\lib.
            template.Logo = string.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory);
            return template;
        }

        /// <summary>
        /// Shows the recipient's stored template when its Id is found, otherwise the recipient's
        /// own values under "Custom".
        /// </summary>
        private void HandleRecipientTemplate()
        {
            // The combo text is set before DisplayTemplate, so checkSeverity_CheckedChanged sees
            // the matched name when it tests for "default".
            bool hasTemplate = false;
            foreach (Template template in templatesList)
            {
                // The first template with the recipient's Id wins. An Id missing from the list,
                // for example after a delete, falls back to the recipient's own values.
                if (template.Id == recipient.TemplateId)
                {
                    this.reportTemplateCombo.Text = template.Name;
                    this.DisplayTemplate(template);
                    hasTemplate = true;
                    break;
                }
            }
            if (!hasTemplate)
            {
                this.ExtractCustomRecipientProperties();
            }
        }

        private void ExtractCustomRecipientProperties()
        {
            this.reportTemplateCombo.Value = "Custom";
            this.EventsText.Text = this.recipient.Events.ToString();
            this.LogoCombo.Text = this.recipient.Logo;
            // Rebuilt from R, G and B alone, so the colours shown and later saved are fully
            // opaque.
            this.tempMajorBgColor = Color.FromArgb(this.recipient.MajorbackgroundColor.R, this.recipient.MajorbackgroundColor.G, this.recipient.MajorbackgroundColor.B);
            this.tempMinorBgColor = Color.FromArgb(this.recipient.MinorbackgroundColor.R, this.recipient.MinorbackgroundColor.G, this.recipient.MinorbackgroundColor.B);
            // The preview boxes show fixed text; only their back colour carries the value.
            this.Header1Text.Text = "Example";
            this.Header1Text.Appearance.BackColor = this.tempMajorBgColor;
            this.Header2Text.Text = "Example";
            this.Header2Text.Appearance.BackColor = this.tempMinorBgColor;
            // When the filter is off, numSeverity is disabled and keeps whatever value it held
            // before.
            if (recipient.Severity != -1)
            {
                this.checkSeverity.Checked = true;
                this.numSeverity.Enabled = true;
                this.numSeverity.Value = recipient.Severity;
            }
            else
            {
                this.checkSeverity.Checked = false;
                this.numSeverity.Enabled = false;
            }
        }

        /// <summary>
        /// Builds a template from the current form values under the combo text as its name; pass 0
        /// for a template not yet stored.
        /// </summary>
        private Template GetFormTemplate(int templateId)
        {
            Template template = new Template();
            template.Id = templateId;
            // The combo text becomes the template name as typed, so a save under a new name
            // creates a new template rather than renaming the old one.
            template.Name = reportTemplateCombo.Text;
            // int.Parse expects the numeric text that the EventsText handlers keep in the box.
            template.Events = int.Parse(this.EventsText.Text);
            template.Header1 = this.tempMajorBgColor;
            template.Header2 = this.tempMinorBgColor;
            template.Logo = this.LogoCombo.Text;
            if (checkSeverity.Checked)
            {
                template.Severity = (int)this.numSeverity.Value;
            }
            else
            {
                template.Severity = -1;
            }
            return template;
        }

        /// <summary>
        /// Finds a stored template whose name equals the combo text exactly (case-sensitive); the
        /// first match wins if names repeat. templateId is left unchanged when nothing matches.
        /// </summary>
        private bool IsTemplateExist(ref int templateId)
        {
            bool isFound = false;
            foreach (Template template in this.templatesList)
            {
                if (this.reportTemplateCombo.Text == template.Name)
                {
                    templateId = template.Id;
                    isFound = true;
                    break;
                }
            }
            return isFound;
        }

        private void DisplayTemplate(Template template)
        {
            // FromArgb(R, G, B) forces alpha to 255, so a stored (128, 44, 95, 248) shows and
            // saves as (255, 44, 95, 248).
            this.tempMajorBgColor = Color.FromArgb(template.Header1.R, template.Header1.G, template.Header1.B);
            this.tempMinorBgColor = Color.FromArgb(template.Header2.R, template.Header2.G, template.Header2.B);
            this.Header1Text.Appearance.BackColor = this.tempMajorBgColor;
            this.Header2Text.Appearance.BackColor = this.tempMinorBgColor;
            // Replacing the text here does not raise EventsText_Leave, so a shown template never
            // triggers the rename to "Custom" through the events box.
            this.EventsText.Text = template.Events.ToString();
            this.LogoCombo.Text = template.Logo;
            if (template.Severity != -1)
            {
                // Setting Checked raises checkSeverity_CheckedChanged, which renames a "default"
                // selection to "Custom".
                this.checkSeverity.Checked = true;
                // numSeverity is enabled through checkSeverity_CheckedChanged rather than here.
                this.numSeverity.Value = template.Severity;
            }
            else
            {
                this.checkSeverity.Checked = false;
                // The explicit disable covers the case where Checked was already false and no
                // CheckedChanged event is raised.
                this.numSeverity.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Turning the filter on counts as an edit of "default"; turning it off only disables the
        /// editor and keeps the template name.
        /// </summary>
        private void checkSeverity_CheckedChanged(object sender, EventArgs e)
        {
            if (checkSeverity.Checked)
            {
                if (this.reportTemplateCombo.Text == "default")
                {
                    this.reportTemplateCombo.Text = "Custom";
                }
                numSeverity.Enabled = true;
            }
            else
            {
                numSeverity.Enabled = false;
            }   
        }    


        /// <summary>
        /// Designer container for components, disposed together with the form when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; base.Dispose handles the form
            // and its child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance bowseAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Heade1Appearanc = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Header2Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance statusAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance deleteTemplateAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance saveTemplateAppearance = new Infragistics.Win.Appearance();
            this.BrowseButton = new Infragistics.Win.Misc.UltraButton();
            this.LogoCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.Header1Button = new Infragistics.Win.Misc.UltraButton();
            this.Header2Button = new Infragistics.Win.Misc.UltraButton();
            this.Header1Text = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.Header2Text = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.SaveButton = new Infragistics.Win.Misc.UltraButton();
            this.DefaultButton = new Infragistics.Win.Misc.UltraButton();
            this.CancelClickButton = new Infragistics.Win.Misc.UltraButton();
            this.grpHeadersColors = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpSeverity = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.numSeverity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.checkSeverity = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.reportsTemplateAlertLabel = new Infragistics.Win.Misc.UltraLabel();
            this.DeleteTemplateButton = new Infragistics.Win.Misc.UltraButton();
            this.SaveTemplateButton = new Infragistics.Win.Misc.UltraButton();
            this.reportTemplateCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.grpEvents = new Infragistics.Win.Misc.UltraGroupBox();
            this.EventsText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpLogoChoose = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.FileBrowserDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.LogoCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Header1Text)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Header2Text)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHeadersColors)).BeginInit();
            this.grpHeadersColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).BeginInit();
            this.grpSeverity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTemplateCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEvents)).BeginInit();
            this.grpEvents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EventsText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogoChoose)).BeginInit();
            this.grpLogoChoose.SuspendLayout();
            this.SuspendLayout();
            // 
            // BrowseButton
            // 
            bowseAppearance.BackColor = System.Drawing.Color.Transparent;
            bowseAppearance.Image = global::dotDefenderCM.Properties.Resources.folder1;
            this.BrowseButton.Appearance = bowseAppearance;
            this.BrowseButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.BrowseButton.Location = new System.Drawing.Point(266, 23);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(26, 22);
            this.BrowseButton.TabIndex = 7;
            this.BrowseButton.UseAppStyling = false;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // LogoCombo
            // 
            this.LogoCombo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.LogoCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.LogoCombo.DisplayLayout.UseFixedHeaders = true;
            this.LogoCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.LogoCombo.Location = new System.Drawing.Point(19, 23);
            this.LogoCombo.Name = "LogoCombo";
            this.LogoCombo.Size = new System.Drawing.Size(246, 22);
            this.LogoCombo.TabIndex = 6;
            this.LogoCombo.Text = "Default";
            // 
            // Header1Button
            // 
            this.Header1Button.Location = new System.Drawing.Point(19, 26);
            this.Header1Button.Name = "Header1Button";
            this.Header1Button.Size = new System.Drawing.Size(121, 25);
            this.Header1Button.TabIndex = 8;
            this.Header1Button.Text = "Header1";
            this.Header1Button.Click += new System.EventHandler(this.Header1Button_Click);
            // 
            // Header2Button
            // 
            this.Header2Button.Location = new System.Drawing.Point(158, 26);
            this.Header2Button.Name = "Header2Button";
            this.Header2Button.Size = new System.Drawing.Size(121, 25);
            this.Header2Button.TabIndex = 9;
            this.Header2Button.Text = "Header2";
            this.Header2Button.Click += new System.EventHandler(this.Header2Button_Click);
            // 
            // Header1Text
            // 
            Heade1Appearanc.ForeColor = System.Drawing.Color.White;
            Heade1Appearanc.TextHAlignAsString = "Center";
            Heade1Appearanc.TextVAlignAsString = "Middle";
            this.Header1Text.Appearance = Heade1Appearanc;
            this.Header1Text.Location = new System.Drawing.Point(19, 57);
            this.Header1Text.Name = "Header1Text";
            this.Header1Text.ReadOnly = true;
            this.Header1Text.Size = new System.Drawing.Size(121, 21);
            this.Header1Text.TabIndex = 10;
            this.Header1Text.Text = "Example";
            this.Header1Text.UseAppStyling = false;
            // 
            // Header2Text
            // 
            Header2Appearance.ForeColor = System.Drawing.Color.Black;
            Header2Appearance.TextHAlignAsString = "Center";
            Header2Appearance.TextVAlignAsString = "Middle";
            this.Header2Text.Appearance = Header2Appearance;
            this.Header2Text.Location = new System.Drawing.Point(158, 57);
            this.Header2Text.Name = "Header2Text";
            this.Header2Text.ReadOnly = true;
            this.Header2Text.Size = new System.Drawing.Size(121, 21);
            this.Header2Text.TabIndex = 11;
            this.Header2Text.Text = "Example";
            this.Header2Text.UseAppStyling = false;
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(198, 358);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(58, 25);
            this.SaveButton.TabIndex = 13;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // DefaultButton
            // 
            this.DefaultButton.Location = new System.Drawing.Point(12, 358);
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Size = new System.Drawing.Size(58, 25);
            this.DefaultButton.TabIndex = 12;
            this.DefaultButton.Text = "Default";
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // CancelClickButton
            // 
            this.CancelClickButton.Location = new System.Drawing.Point(262, 358);
            this.CancelClickButton.Name = "CancelButton";
            this.CancelClickButton.Size = new System.Drawing.Size(58, 25);
            this.CancelClickButton.TabIndex = 14;
            this.CancelClickButton.Text = "Cancel";
            this.CancelClickButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // grpHeadersColors
            // 
            this.grpHeadersColors.Controls.Add(this.Header2Button);
            this.grpHeadersColors.Controls.Add(this.Header1Button);
            this.grpHeadersColors.Controls.Add(this.Header1Text);
            this.grpHeadersColors.Controls.Add(this.Header2Text);
            this.grpHeadersColors.Location = new System.Drawing.Point(12, 65);
            this.grpHeadersColors.Name = "grpHeadersColors";
            this.grpHeadersColors.Size = new System.Drawing.Size(308, 89);
            this.grpHeadersColors.TabIndex = 17;
            this.grpHeadersColors.Text = "Choose Headers Colors:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.grpSeverity);
            this.ultraGroupBox2.Controls.Add(this.reportsTemplateAlertLabel);
            this.ultraGroupBox2.Controls.Add(this.DeleteTemplateButton);
            this.ultraGroupBox2.Controls.Add(this.SaveTemplateButton);
            this.ultraGroupBox2.Controls.Add(this.reportTemplateCombo);
            this.ultraGroupBox2.Controls.Add(this.CancelClickButton);
            this.ultraGroupBox2.Controls.Add(this.grpEvents);
            this.ultraGroupBox2.Controls.Add(this.SaveButton);
            this.ultraGroupBox2.Controls.Add(this.grpLogoChoose);
            this.ultraGroupBox2.Controls.Add(this.DefaultButton);
            this.ultraGroupBox2.Controls.Add(this.grpHeadersColors);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox2.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(331, 395);
            this.ultraGroupBox2.TabIndex = 18;
            // 
            // grpSeverity
            // 
            this.grpSeverity.Controls.Add(this.ultraLabel4);
            this.grpSeverity.Controls.Add(this.numSeverity);
            this.grpSeverity.Controls.Add(this.checkSeverity);
            this.grpSeverity.Location = new System.Drawing.Point(12, 277);
            this.grpSeverity.Name = "grpSeverity";
            this.grpSeverity.Size = new System.Drawing.Size(308, 73);
            this.grpSeverity.TabIndex = 22;
            this.grpSeverity.Text = "Severity Filter";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(34, 47);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(106, 17);
            this.ultraLabel4.TabIndex = 2;
            this.ultraLabel4.Text = "Minimum severity:";
            // 
            // numSeverity
            // 
            this.numSeverity.Location = new System.Drawing.Point(142, 45);
            this.numSeverity.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.numSeverity.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.numSeverity.MaxValue = 100;
            this.numSeverity.MinValue = 0;
            this.numSeverity.Name = "numSeverity";
            this.numSeverity.PromptChar = ' ';
            this.numSeverity.Size = new System.Drawing.Size(66, 21);
            this.numSeverity.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.numSeverity.TabIndex = 1;
            // 
            // checkSeverity
            // 
            this.checkSeverity.Location = new System.Drawing.Point(19, 21);
            this.checkSeverity.Name = "checkSeverity";
            this.checkSeverity.Size = new System.Drawing.Size(69, 20);
            this.checkSeverity.TabIndex = 0;
            this.checkSeverity.Text = "Enabled";
            this.checkSeverity.CheckedChanged += new System.EventHandler(this.checkSeverity_CheckedChanged);
            // 
            // reportsTemplateAlertLabel
            // 
            statusAppearance.BackColor = System.Drawing.Color.Transparent;
            statusAppearance.ForeColor = System.Drawing.Color.Red;
            this.reportsTemplateAlertLabel.Appearance = statusAppearance;
            this.reportsTemplateAlertLabel.Location = new System.Drawing.Point(112, 41);
            this.reportsTemplateAlertLabel.Name = "reportsTemplateAlertLabel";
            this.reportsTemplateAlertLabel.Size = new System.Drawing.Size(162, 18);
            this.reportsTemplateAlertLabel.TabIndex = 21;
            // 
            // DeleteTemplateButton
            // 
            deleteTemplateAppearance.BackColor = System.Drawing.Color.Transparent;
            deleteTemplateAppearance.Image = global::dotDefenderCM.Properties.Resources.delete;
            deleteTemplateAppearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            deleteTemplateAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            deleteTemplateAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.DeleteTemplateButton.Appearance = deleteTemplateAppearance;
            this.DeleteTemplateButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.DeleteTemplateButton.ImageSize = new System.Drawing.Size(14, 14);
            this.DeleteTemplateButton.Location = new System.Drawing.Point(298, 19);
            this.DeleteTemplateButton.Name = "DeleteTemplateButton";
            this.DeleteTemplateButton.Size = new System.Drawing.Size(22, 22);
            this.DeleteTemplateButton.TabIndex = 20;
            this.DeleteTemplateButton.UseAppStyling = false;
            this.DeleteTemplateButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.DeleteTemplateButton.Click += new System.EventHandler(this.DeleteTemplateButton_Click);
            // 
            // SaveTemplateButton
            // 
            saveTemplateAppearance.BackColor = System.Drawing.Color.Transparent;
            saveTemplateAppearance.BorderColor = System.Drawing.Color.Transparent;
            saveTemplateAppearance.BorderColor2 = System.Drawing.Color.Transparent;
            saveTemplateAppearance.Image = global::dotDefenderCM.Properties.Resources.disk;
            saveTemplateAppearance.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            saveTemplateAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            saveTemplateAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.SaveTemplateButton.Appearance = saveTemplateAppearance;
            this.SaveTemplateButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.SaveTemplateButton.ImageSize = new System.Drawing.Size(14, 14);
            this.SaveTemplateButton.Location = new System.Drawing.Point(278, 19);
            this.SaveTemplateButton.Name = "SaveTemplateButton";
            this.SaveTemplateButton.Size = new System.Drawing.Size(22, 22);
            this.SaveTemplateButton.TabIndex = 8;
            this.SaveTemplateButton.UseAppStyling = false;
            this.SaveTemplateButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.SaveTemplateButton.Click += new System.EventHandler(this.SaveTemplateButton_Click);
            // 
            // reportTemplateCombo
            // 
            this.reportTemplateCombo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.reportTemplateCombo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.reportTemplateCombo.DisplayLayout.UseFixedHeaders = true;
            this.reportTemplateCombo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.reportTemplateCombo.Location = new System.Drawing.Point(112, 19);
            this.reportTemplateCombo.Name = "reportTemplateCombo";
            this.reportTemplateCombo.Size = new System.Drawing.Size(165, 22);
            this.reportTemplateCombo.TabIndex = 18;
            this.reportTemplateCombo.Text = "default";
            this.reportTemplateCombo.RowSelected += new Infragistics.Win.UltraWinGrid.RowSelectedEventHandler(this.reportTemplateCombo_RowSelected);
            // 
            // grpEvents
            // 
            this.grpEvents.Controls.Add(this.EventsText);
            this.grpEvents.Location = new System.Drawing.Point(12, 157);
            this.grpEvents.Name = "grpEvents";
            this.grpEvents.Size = new System.Drawing.Size(308, 52);
            this.grpEvents.TabIndex = 0;
            this.grpEvents.Text = "Events:";
            // 
            // EventsText
            // 
            this.EventsText.Location = new System.Drawing.Point(19, 22);
            this.EventsText.Name = "EventsText";
            this.EventsText.Size = new System.Drawing.Size(46, 21);
            this.EventsText.TabIndex = 16;
            this.EventsText.Text = "50";
            this.EventsText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EventsText_KeyPress);
            this.EventsText.Leave += new System.EventHandler(this.EventsText_Leave);
            // 
            // grpLogoChoose
            // 
            this.grpLogoChoose.Controls.Add(this.LogoCombo);
            this.grpLogoChoose.Controls.Add(this.BrowseButton);
            this.grpLogoChoose.Location = new System.Drawing.Point(12, 215);
            this.grpLogoChoose.Name = "grpLogoChoose";
            this.grpLogoChoose.Size = new System.Drawing.Size(308, 56);
            this.grpLogoChoose.TabIndex = 1;
            this.grpLogoChoose.Text = "Choose Logo:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(12, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(94, 22);
            this.ultraLabel1.TabIndex = 19;
            this.ultraLabel1.Text = "Report Template:";
            // 
            // FileBrowserDialog
            // 
            this.FileBrowserDialog.FileName = "logo";
            // 
            // PropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 395);
            this.Controls.Add(this.ultraGroupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "PropertiesForm";
            this.Text = "Properties Template";
            ((System.ComponentModel.ISupportInitialize)(this.LogoCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Header1Text)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Header2Text)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHeadersColors)).EndInit();
            this.grpHeadersColors.ResumeLayout(false);
            this.grpHeadersColors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).EndInit();
            this.grpSeverity.ResumeLayout(false);
            this.grpSeverity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTemplateCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEvents)).EndInit();
            this.grpEvents.ResumeLayout(false);
            this.grpEvents.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EventsText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogoChoose)).EndInit();
            this.grpLogoChoose.ResumeLayout(false);
            this.grpLogoChoose.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
