/*
 * Builds an .xls licence report from the server list that CMDal returns. A single pass over the
 * servers tallies each one under its licence type by protection mode and, when a details sheet
 * exists, writes that server's row at once. The tallies are written to the "License Types" sheet
 * only after the pass, because a type's counts are complete only then. Every row goes through
 * AddRow, which appends below the sheet's last row, so each sheet's header must be added first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Utility = DotDcmLib.Utility;

namespace dotDcmReporter
{
    /// <summary>
    /// Writes the licence report of the managed servers as an .xls workbook: the sheet "License
    /// Types" counts the servers per licence type and mode; the detailed reports add the sheet
    /// "Servers" with each server's licence, type and expiry.
    /// </summary>
    public class LicensesReporter
    {
        private static readonly LicensesReporter instance_ = new LicensesReporter();

        public static LicensesReporter Instance
        {
            get { return instance_; }
        }

        public void BuildReport(ReportType reportType, string xlsPath)
        {
            List<Server> servers = CMDal.Instance.GetServers();
            Dictionary<string, LicenseTypeServersSummary> summaries = new Dictionary<string, LicenseTypeServersSummary>();
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet types = workbook.CreateSheet("License Types");
            // Executive reports get no "Servers" sheet; the null left here also makes the loop
            // skip writing per-server rows.
            ISheet details = reportType == ReportType.ExecutiveReport ? null : workbook.CreateSheet("Servers");
            AddRow(types, "License Type", "Total", "Protection", "Monitoring", "Disabled", "Other");
            if (details != null)
                AddRow(details, "Server Name", "Hostname", "Port", "License", "License Type", "Expiration");

            foreach (Server s in servers)
            {
                // A null or empty licence type becomes "NA", so such servers are counted together
                // under one key and never under a null key.
                string type = Utility.GetLicenseType(s.DotDefenderLicenseType);
                if (!summaries.ContainsKey(type))
                    summaries.Add(type, new LicenseTypeServersSummary(type));
                // Each server adds to exactly one counter; any DspID other than Protection,
                // Monitoring or Disabled lands in Other.
                if (s.DspID == DspIDType.Protection)
                    summaries[type].IncreaseProtection();
                else if (s.DspID == DspIDType.Monitoring)
                    summaries[type].IncreaseMonitoring();
                else if (s.DspID == DspIDType.Disabled)
                    summaries[type].IncreaseDisabled();
                else
                    summaries[type].IncreaseOther();

                if (details != null)
                {
                    // As on the console's Licenses tab: -999 is unknown, 0 never expires.
                    string expiration = "Never Expires";
                    // Expiry is in seconds since 1970. CheckLicenseDays rounds up, so 36 hours
                    // left reads "2 Days Left" and 12 hours past expiry gives 0, which reads
                    // "License Expired".
                    if (s.DotDefenderExpire == -999)
                        expiration = "NA";
                    else if (s.DotDefenderExpire != 0)
                    {
                        int days = Utility.CheckLicenseDays(s.DotDefenderExpire);
                        expiration = days > 0 ? string.Format("{0} Days Left", days) : "License Expired";
                    }
                    AddRow(details, s.Name, s.HostName, s.Port, s.DotDefenderLicense, type, expiration);
                }
            }
            // Rows come out in the dictionary's enumeration order, one row per distinct licence
            // type.
            foreach (LicenseTypeServersSummary summary in summaries.Values)
                AddRow(types, summary.LicenseType, summary.Total, summary.Protection, summary.Monitoring, summary.Disabled, summary.Other);

            // FileMode.Create replaces any existing file at xlsPath.
            using (FileStream stream = new FileStream(xlsPath, FileMode.Create, FileAccess.Write))
                workbook.Write(stream);
        }

        private static void AddRow(ISheet sheet, params object[] values)
        {
            // Rows are only ever added at the next free index starting from 0, so the count of
            // rows is also the index of the next one.
            IRow row = sheet.CreateRow(sheet.PhysicalNumberOfRows);
            for (int i = 0; i < values.Length; i++)
            {
                // Ints become numeric cells. Anything else is written as text, and null as an
                // empty string.
                if (values[i] is int)
                    row.CreateCell(i).SetCellValue((int)values[i]);
                else
                    row.CreateCell(i).SetCellValue(values[i] == null ? "" : values[i].ToString());
            }
        }
    }
}
