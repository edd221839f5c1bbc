/*
 * Shows the license stored at a fixed destination path and lets the user import a replacement. The
 * constructor validates that file and fills the read-only name, type and expiry boxes only if it
 * passes or warns. Import picks a file, demands read permission, validates it, then copies it over
 * the destination. The boxes are then refilled by rereading the destination, not the chosen file.
 * The button's caption then becomes "Continue", and the next click closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.Permissions;

using Infragistics.Win.Misc;

using Bravinia.Logger;
using DotDcmLib;

namespace dotDefenderCM
{
	public class FormLicense : System.Windows.Forms.Form
	{
		/// <summary>
		/// Checked at startup, overwritten on a successful import, and read by
		/// DisplayLicenseInformation.
		/// </summary>
		private string licenseDestinationPath = null;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton ImportButton;
		private Infragistics.Win.Misc.UltraLabel NameLabel;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor expirationTextEditor;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor nameTextEditor;
		private Infragistics.Win.Misc.UltraLabel expirationLabel;
		private Infragistics.Win.Misc.UltraLabel validLabel;
		private System.Windows.Forms.OpenFileDialog LicenseFileDialog;
		private Infragistics.Win.Misc.UltraLabel invalidLabel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor typeEditorText;
		private Infragistics.Win.Misc.UltraLabel typeLabel;

		public FormLicense(string path)
		{
			licenseDestinationPath = path;

			InitializeComponent();

			ValidationResult licenseValidationResult = CmLicense.CheckLicense(licenseDestinationPath);

			// An invalid existing license leaves all three boxes empty.
			if (licenseValidationResult == ValidationResult.ValidationPassed ||
				licenseValidationResult == ValidationResult.ValidationWarning)
			{
				DisplayLicenseInformation();
			}

			// InitializeComponent sets FileName to "openFileDialog1", so it is cleared here;
			// FilterIndex is 1-based, so 2 selects "All files".
			LicenseFileDialog.FileName = "";
			LicenseFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*"; 
			LicenseFileDialog.FilterIndex = 2;
			LicenseFileDialog.InitialDirectory = @"c:\";
			LicenseFileDialog.RestoreDirectory = true ;
		}

		private void ImportButton_Click(object sender, EventArgs e)
		{
			// The caption doubles as the dialog's state: the first successful import changes it,
			// and later clicks only close the form.
			if (ImportButton.Text != "Continue")
			{
				if (LicenseFileDialog.ShowDialog() == DialogResult.OK
					&& CheckFilePermissions(LicenseFileDialog.FileName))
				{
					ValidationResult licenseValidationResult = CmLicense.CheckLicense(LicenseFileDialog.FileName);

					if (licenseValidationResult == ValidationResult.ValidationPassed ||
						licenseValidationResult == ValidationResult.ValidationWarning)
					{
						// If the copy fails, the error is logged and neither label changes.
						if (CopyLicense(LicenseFileDialog.FileName))
						{
							invalidLabel.Visible = false;
							validLabel.Visible = true;

							DisplayLicenseInformation();
							ImportButton.Text = "Continue";
						}
					}

					else
					{
						// A rejected file is never copied, so the destination keeps its previous
						// license.
						validLabel.Visible = false;
						invalidLabel.Visible = true;
					}
				}
			}

			else
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		private void DisplayLicenseInformation()
		{
			string name = "";
			string expires = "";
			CMLicenseType type = CMLicenseType.Invalid;

			try
			{
				// Each prefix is stripped with Replace, so "Expires: X" shows "X". If Enum.Parse
				// meets an unknown type name it throws, later lines are skipped, and the values
				// found so far are still shown.
				using (StreamReader sr = new StreamReader(licenseDestinationPath))
				{
					string line;

					while ((line = sr.ReadLine()) != null)
					{
						if (line.StartsWith("Name:"))
						{
							name = line.Replace("Name: ","");
						}

						if (line.StartsWith("Type:"))
						{
							line = line.Replace("Type: ","");
							type = (CMLicenseType)Enum.Parse(typeof(CMLicenseType), line);
						}

						if (line.StartsWith("Expires:"))
						{
							expires = line.Replace("Expires: ","");
						}
					}
				}
			}

			catch(Exception ex)
			{
				Helper.Instance.Log.Report(LogSeverity.Error, "Unable to get license file information.", ex);
			}

			nameTextEditor.Text = name;
			typeEditorText.Text = type.ToString();
			expirationTextEditor.Text = expires;
		}

		private bool CopyLicense(string licenseFilePath)
		{
			try
			{
				File.Copy(licenseFilePath, licenseDestinationPath, true);
				return true;
			}
			catch(Exception ex)
			{
				Helper.Instance.Log.Report(LogSeverity.Error, "Unable to copy the new license file.", ex);
				return false;
			}
		}

		private bool CheckFilePermissions(string filePath)
		{		
			FileIOPermissionAccess access = FileIOPermissionAccess.Read;
			// A failed demand is logged and returns false, so the import silently does nothing.
			FileIOPermission myPermission  = new FileIOPermission(access, filePath);

			try
			{
				myPermission.Demand();
			}
			catch(Exception ex)
			{
				Helper.Instance.Log.Report(LogSeverity.Error, "Missing read permissions to read license file.", ex);
				return false;
			}

			return true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The valid and invalid labels share one spot and start hidden, so only one is shown at a
		/// time.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.ImportButton = new Infragistics.Win.Misc.UltraButton();
			this.NameLabel = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.invalidLabel = new Infragistics.Win.Misc.UltraLabel();
			this.validLabel = new Infragistics.Win.Misc.UltraLabel();
			this.expirationTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.nameTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.expirationLabel = new Infragistics.Win.Misc.UltraLabel();
			this.LicenseFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.typeEditorText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.typeLabel = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.expirationTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeEditorText)).BeginInit();
			this.SuspendLayout();
			// 
			// ImportButton
			// 
			this.ImportButton.Location = new System.Drawing.Point(146, 133);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(112, 23);
			this.ImportButton.TabIndex = 0;
			this.ImportButton.Text = "Import License";
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// NameLabel
			// 
			appearance2.TextVAlignAsString = "Middle";
			this.NameLabel.Appearance = appearance2;
			this.NameLabel.Location = new System.Drawing.Point(16, 34);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(88, 21);
			this.NameLabel.TabIndex = 1;
			this.NameLabel.Text = "Name: ";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.typeEditorText);
			this.ultraGroupBox1.Controls.Add(this.typeLabel);
			this.ultraGroupBox1.Controls.Add(this.invalidLabel);
			this.ultraGroupBox1.Controls.Add(this.validLabel);
			this.ultraGroupBox1.Controls.Add(this.expirationTextEditor);
			this.ultraGroupBox1.Controls.Add(this.nameTextEditor);
			this.ultraGroupBox1.Controls.Add(this.ImportButton);
			this.ultraGroupBox1.Controls.Add(this.expirationLabel);
			this.ultraGroupBox1.Controls.Add(this.NameLabel);
			this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(407, 186);
			this.ultraGroupBox1.TabIndex = 2;
			this.ultraGroupBox1.Text = "License Information";
			// 
			// invalidLabel
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			appearance1.ForeColor = System.Drawing.Color.Red;
			appearance1.TextHAlignAsString = "Center";
			appearance1.TextVAlignAsString = "Middle";
			this.invalidLabel.Appearance = appearance1;
			this.invalidLabel.Location = new System.Drawing.Point(178, 162);
			this.invalidLabel.Name = "invalidLabel";
			this.invalidLabel.Size = new System.Drawing.Size(55, 20);
			this.invalidLabel.TabIndex = 6;
			this.invalidLabel.Text = "Invalid";
			this.invalidLabel.UseAppStyling = false;
			this.invalidLabel.Visible = false;
			// 
			// validLabel
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.ForeColor = System.Drawing.Color.Lime;
			appearance3.TextHAlignAsString = "Center";
			appearance3.TextVAlignAsString = "Middle";
			this.validLabel.Appearance = appearance3;
			this.validLabel.Location = new System.Drawing.Point(178, 162);
			this.validLabel.Name = "validLabel";
			this.validLabel.Size = new System.Drawing.Size(55, 20);
			this.validLabel.TabIndex = 5;
			this.validLabel.Text = "Valid";
			this.validLabel.UseAppStyling = false;
			this.validLabel.Visible = false;
			// 
			// expirationTextEditor
			// 
			this.expirationTextEditor.Location = new System.Drawing.Point(121, 91);
			this.expirationTextEditor.Name = "expirationTextEditor";
			this.expirationTextEditor.ReadOnly = true;
			this.expirationTextEditor.Size = new System.Drawing.Size(160, 21);
			this.expirationTextEditor.TabIndex = 8;
			// 
			// nameTextEditor
			// 
			this.nameTextEditor.Location = new System.Drawing.Point(121, 34);
			this.nameTextEditor.Name = "nameTextEditor";
			this.nameTextEditor.ReadOnly = true;
			this.nameTextEditor.Size = new System.Drawing.Size(160, 21);
			this.nameTextEditor.TabIndex = 3;
			// 
			// expirationLabel
			// 
			appearance4.TextVAlignAsString = "Middle";
			this.expirationLabel.Appearance = appearance4;
			this.expirationLabel.Location = new System.Drawing.Point(16, 91);
			this.expirationLabel.Name = "expirationLabel";
			this.expirationLabel.Size = new System.Drawing.Size(88, 21);
			this.expirationLabel.TabIndex = 2;
			this.expirationLabel.Text = "Expiration Date: ";
			// 
			// LicenseFileDialog
			// 
			this.LicenseFileDialog.FileName = "openFileDialog1";
			// 
			// typeEditorText
			// 
			this.typeEditorText.Location = new System.Drawing.Point(121, 62);
			this.typeEditorText.Name = "typeEditorText";
			this.typeEditorText.ReadOnly = true;
			this.typeEditorText.Size = new System.Drawing.Size(160, 21);
			this.typeEditorText.TabIndex = 4;
			// 
			// typeLabel
			// 
			appearance5.TextVAlignAsString = "Middle";
			this.typeLabel.Appearance = appearance5;
			this.typeLabel.Location = new System.Drawing.Point(16, 62);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(88, 21);
			this.typeLabel.TabIndex = 7;
			this.typeLabel.Text = "Type:";
			// 
			// FormLicense
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(407, 186);
			this.Controls.Add(this.ultraGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLicense";
			this.Text = "License";
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.expirationTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameTextEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeEditorText)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
