/*
 * Appends an error message to err_update.log beside the executable. The file holds a serialized
 * DataSet, so each call reads it, adds a row to its log table and rewrites the whole file. Any
 * failure while logging is discarded, so callers never see an exception from it.
 */
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using System;
using System.Data;

namespace update2
{
    public static class classException
    {
        public static void exception(string ee)
        {
            try
            {
                DataSet ds2 = new DataSet();
                // With no file yet the DataSet starts empty, and the checks below build the log
                // table and list column on first use.
                if (new FileInfo(Application.StartupPath + "\\err_update.log").Exists)
                {
                    ds2.ReadXml(Application.StartupPath + "\\err_update.log");
                }
                if (!ds2.Tables.Contains("log"))
                {
                    ds2.Tables.Add("log");
                }
                if (!ds2.Tables["log"].Columns.Contains("list"))
                {
                    ds2.Tables["log"].Columns.Add("list");
                }
                DataRow dr = ds2.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + ee;
                ds2.Tables["log"].Rows.Add(dr);
                ds2.WriteXml(Application.StartupPath + "\\err_update.log");
            }
            catch
            {
            }
        }
    }
}
