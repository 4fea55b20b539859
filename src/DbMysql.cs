/*
 * Reads the subscriptions that a customer account holds from the central server. connect opens a
 * connection and binds the shared command to it, company_list runs its queries on that command,
 * and disconnect closes it, so calls must come in that order. Failures are written to
 * err_update.log and become a false or empty result instead of an exception.
 */
using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace update2
{
    class DbMysql
    {
        MySqlConnection conn;
        MySqlCommand com;
        MySqlDataAdapter adapter;

        /// <summary>
        /// 데이터베이스와 접속 합니다.
        /// </summary>
        /// <returns></returns>
        public bool connect()
        {
            // Returns true only when Open succeeds and the state reads Open. Any exception is
            // logged and yields false.
            try
            {
                string constr = "SERVER=" + ConfigurationManager.AppSettings["CentralServer"] + ";Database=easypanme;Uid=" + ConfigurationManager.AppSettings["CentralUser"] + ";Pwd=" + ConfigurationManager.AppSettings["CentralPassword"] + ";allow user variables=true;charset=utf8;";

                conn = new MySqlConnection();
                com = new MySqlCommand();
                conn.ConnectionString = constr;
                conn.Open();

                com.Connection = conn;

                if (conn.State == System.Data.ConnectionState.Open)
                    return true;
            }
            catch (Exception err)
            {
                classException.exception(err.ToString());
            }

            return false;
        }

        public void disconnect()
        {
            try
            {
                // If connect was never called, conn is null and the resulting exception is only
                // logged.
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
            catch (Exception err)
            {
                classException.exception(err.ToString());
            }
        }

        public DataTable company_list(string id)
        {
            DataTable tab = new DataTable("company");
            try
            {
                com.Parameters.Clear();
                // The same @id parameter serves both queries below, because the parameters are not
                // cleared between them.
                com.Parameters.AddWithValue("@id", id);
                com.CommandText = "SELECT count(*) FROM g5_member WHERE mb_id=@id;";
                string cnt = com.ExecuteScalar().ToString();
                // Only an id that matches exactly one member row goes on. Zero or several matches
                // return the empty company table.
                if (cnt == "1")
                {
                    // Keeps subscriptions that have started and ended no more than four days ago.
                    // Run on day 10, an end date on day 7 passes (7 >= 6) and one on day 5 does
                    // not. The outer join leaves ip, port and watch null when no cloud instance
                    // row matches.
                    com.CommandText = @"SELECT tpm.idx AS num, tpm.company, tpm.db_name, tpm.edate, tpm.cloud, cdi.ip, cdi.port, cdi.watch 
                                                        FROM tbl_pay_month AS tpm 
                                                            LEFT OUTER JOIN cloud_db_instance AS cdi
                                                                ON (tpm.cloud = cdi.cloud AND tpm.instance_name = cdi.instance_name) 
                                                        WHERE parents_id=@id AND sdate <= now() AND edate >= now() - interval 4 day";
                    adapter = new MySqlDataAdapter();
                    adapter.SelectCommand = com;
                    adapter.Fill(tab);
                }
            }
            catch (Exception err)
            {
                classException.exception(err.ToString());
            }
            // The table named company comes back empty when the account fails the check or a query
            // throws.
            return tab;
        }
    }
}
