/*
 * Appends an error message to err_update.log beside the executable. The file holds a serialized
 * DataSet, so each call reads it, adds a row to its log table and rewrites the whole file. Any
 * failure while logging is discarded, so callers never see an exception from it.
 */
using System.Windows.Forms;
using System.IO;
using System;
using System.Data;

namespace update2
{
    public static class classException
    {
        public static void exception(string message)
        {
            try
            {
                DataSet ds = new DataSet();
                // With no file yet the DataSet starts empty, and the checks below build the log
                // table and list column on first use.
                if (new FileInfo(Application.StartupPath + "\\err_update.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err_update.log");
                }
                if (!ds.Tables.Contains("log"))
                {
                    ds.Tables.Add("log");
                }
                if (!ds.Tables["log"].Columns.Contains("list"))
                {
                    ds.Tables["log"].Columns.Add("list");
                }
                DataRow dr = ds.Tables["log"].NewRow();
                dr["list"] = DateTime.Now.ToString() + "\n" + message;
                ds.Tables["log"].Rows.Add(dr);
                ds.WriteXml(Application.StartupPath + "\\err_update.log");
            }
            catch
            {
            }
        }
    }
}
