/*
 * Creates and seeds one tenant database on a server chosen by the IP and port that the caller
 * passes. The constructor opens an administrative connection whose default database is mysql.
 * MakeDatabase creates the database if it is missing, writes a database grant and, when absent, a
 * login named after it, switches to it and, when no Admin table exists, calls createTable.
 * createTable reads the easy_init template from the template server in the settings, copies every
 * table definition, empties the tables, fills seven of them through settingData and closes both
 * connections. Errors go to err.log.
 */
using System;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Data;

namespace update2
{
    public class DB_Create_AWS
    {
        MySqlConnection conn;
        MySqlConnection connStruct;
        MySqlCommand comm;
        MySqlCommand commStruct;
        MySqlDataAdapter adapter;
        MySqlDataAdapter adapterStruct;

        string strSchemaDbName = "easy_init";
        string strDbName = "";
        public DB_Create_AWS(string astrDbName, string strDBIP, string strPort)
        {
            strDbName = astrDbName;


            // The port comes from the caller, so each tenant server can listen on its own port.
            // The open below sits outside any try, so a connection failure throws from the
            // constructor.
            conn = new MySqlConnection(string.Format("Host={0};Database={1};UserName={2};Password={3};Port={4};charset=euckr;allow user variables=true;", strDBIP, "mysql", ConfigurationManager.AppSettings["CloudAdminUser"], ConfigurationManager.AppSettings["CloudAdminPassword"], strPort));
         
            comm = new MySqlCommand();
            comm.Connection = conn;
            adapter = new MySqlDataAdapter(comm);

            conn.Open();


        }


        public bool MakeDatabase()
        {
            try
            {

                ///////////////////////데이터베이스 만들기///////////////////////////////////////

                string quotedDbName = "`" + strDbName.Replace("`", "``") + "`";
                // Clears parameters left on the shared command. @dbName is reused by both count
                // queries and both REPLACE statements below.
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@dbPattern", strDbName.Replace("\\", "\\\\").Replace("_", "\\_").Replace("%", "\\%"));
                comm.Parameters.AddWithValue("@dbName", strDbName);
                comm.Parameters.AddWithValue("@loginPassword", ConfigurationManager.AppSettings["CloudLoginPassword"]);

                // The pattern is the name with LIKE's wildcards escaped, so ExecuteScalar gives null
                // only when no database has exactly this name. An existing shop12 or shopX1 doesn't
                // stand for shop_1.
                comm.CommandText = "show databases like @dbPattern;";
                object obj = comm.ExecuteScalar();
                if (obj == null)
                {
                    comm.CommandText = string.Format("Create database {0};", quotedDbName);
                    comm.ExecuteNonQuery();
                }

                ///////////////////////데이터베이스 끝///////////////////////////////////////

            


                ///////////////////////사용자계정////////////////////////////////////
                comm.CommandText = "select count(*) from db where Db=@dbName;";
                obj = comm.ExecuteScalar();
                if (obj.ToString() == "0")
                {
                    // Gives the user named after the database, from any host, every listed
                    // privilege on it except Grant, Alter_routine and Execute.
                    comm.CommandText = @"REPLACE INTO mysql.db
                (Host, Db, User, Select_priv, Insert_priv, Update_priv, Delete_priv, Create_priv, Drop_priv, Grant_priv, References_priv, Index_priv, Alter_priv, Create_tmp_table_priv, Lock_tables_priv, Create_view_priv, Show_view_priv, Create_routine_priv, Alter_routine_priv, Execute_priv, Event_priv, Trigger_priv)
                VALUES
                ('%', @dbName, @dbName, 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'N', 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'Y', 'N', 'N', 'Y', 'Y');
                ";
                    comm.ExecuteNonQuery();

                    // The grant takes effect also for a login that exists already.
                    comm.CommandText = "flush privileges";
                    comm.ExecuteNonQuery();
                }

                // The login row is added only when no account of that name exists for any host.
                comm.CommandText = "select count(*) from user where user=@dbName;";
                obj = comm.ExecuteScalar();
                if (obj.ToString() == "0")
                {
                    // Creates the login named after the database for any host, with its password
                    // hashed by password() and every global privilege set to N, so its rights come
                    // only from the mysql.db row. The column list is explicit, so the server's
                    // mysql.user table must have each of these columns.
                    comm.CommandText = @"REPLACE INTO mysql.user
                                                      (Host, User, Password, 
                                                      Select_priv, Insert_priv, Update_priv, Delete_priv, Create_priv, 
                                                      Drop_priv, Reload_priv, Shutdown_priv, Process_priv, File_priv, 
                                                      Grant_priv, References_priv, Index_priv, Alter_priv,  Show_db_priv, 
                                                      Super_priv, Create_tmp_table_priv, Lock_tables_priv, Execute_priv, Repl_slave_priv, 
                                                      Repl_client_priv, Create_view_priv, Show_view_priv, Create_routine_priv, Alter_routine_priv, 
                                                      Create_user_priv, Event_priv, Trigger_priv, Create_tablespace_priv, ssl_type, 
                                                      ssl_cipher, x509_issuer, x509_subject, max_questions, max_updates, 
                                                      max_connections, max_user_connections, plugin, authentication_string, password_expired)
                                                    VALUES
                                                      ('%', @dbName, password(@loginPassword), 
                                                      'N', 'N', 'N', 'N', 'N',
                                                      'N', 'N', 'N', 'N', 'N',
                                                      'N', 'N', 'N', 'N', 'N', 
                                                      'N', 'N', 'N', 'N', 'N', 
                                                      'N', 'N', 'N', 'N', 'N', 
                                                      'N', 'N', 'N', 'N', '', 
                                                      '', '', '', 0, 0,
                                                      0, 0, 'mysql_native_password', '', 'N');";
                    comm.ExecuteNonQuery();

                    //FLUSH PRIVILEGES
                    comm.CommandText = "flush privileges";
                    comm.ExecuteNonQuery();


                }

                

                /////데이터베이스 선택/////////
                comm.CommandText = "use " + quotedDbName;
                comm.ExecuteNonQuery();

                //테이블 없으면 생성
                comm.CommandText = "show tables like 'Admin%'";
                obj = comm.ExecuteScalar();
                if (obj == null)
                {
                    createTable();
                }

                /////데이터베이스 끝///////////////
            }
            catch (Exception err)
            {
                exception(err.ToString());
                return false;
            }
            finally
            {
                // Closes both connections also when createTable doesn't run or a step fails.
                conn.Close();
                if (connStruct != null)
                {
                    connStruct.Close();
                }
            }
            // Returns false when a step failed; the failure is written to err.log.
            return true;
        }
        /// <summary>
        /// Copies the structure of every template table, then the data of seven fixed tables, then
        /// stamps the Admin registration date. The closing step, the seeding calls and the update
        /// sit outside the per-table try, so their exceptions reach the catch in MakeDatabase. Both
        /// connections are closed afterward.
        /// </summary>
        private bool createTable()
        {
            ConnectStructData();
            DataTable structTable = new DataTable("tablelist");

            commStruct.CommandText = string.Format("SELECT table_name FROM information_schema.tables WHERE table_schema = '{0}';", strSchemaDbName);
            adapterStruct.Fill(structTable);
            foreach (DataRow tableRow in structTable.Rows)
            {

            
            // Each table has its own try, so a failed table is logged and the loop goes on to the
            // next.
            try
            {
                    
                    DataTable dt = new DataTable("TableSchema");

                    commStruct.CommandText = string.Format("show create table {0}.{1}", strSchemaDbName, tableRow[0].ToString());
                    adapterStruct.SelectCommand = commStruct;
                    adapterStruct.Fill(dt);

                    // The second column of SHOW CREATE TABLE holds the statement text. Adding IF
                    // NOT EXISTS keeps a table that is already there, and the TRUNCATE below then
                    // empties it before seeding.
                    comm.CommandText = dt.Rows[0][1].ToString().Replace("CREATE TABLE", "CREATE TABLE IF NOT EXISTS");
                    comm.ExecuteNonQuery();

                    comm.CommandText = string.Format("TRUNCATE {0}", tableRow[0].ToString());
                    comm.ExecuteNonQuery();


                
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }
            }

            // These calls come after every table exists, because settingData inserts into the new
            // database under the template's table names.
            settingData("Admin");

            settingData("Cash");

            settingData("Check_db");
            settingData("Item");
            settingData("Part");
            settingData("Products_punit");
            settingData("com_code");


            // Sets regdate on every copied Admin row to the current time of the tenant server.
            comm.CommandText = "UPDATE Admin SET regdate=now();";
            comm.ExecuteNonQuery();

            connStruct.Close();
            conn.Close();

            return true;
        }

        private void ConnectStructData()
        {
            // The template is always read from the settings' template server and port, whatever
            // server the constructor was given.
            connStruct = new MySqlConnection(string.Format("Host={0};Database={1};UserName={2};Password={3};Port={4};charset=euckr;allow user variables=true;", ConfigurationManager.AppSettings["TemplateServer"], strSchemaDbName, ConfigurationManager.AppSettings["CloudAdminUser"], ConfigurationManager.AppSettings["CloudAdminPassword"], ConfigurationManager.AppSettings["TemplatePort"]));
            commStruct = new MySqlCommand();
            commStruct.Connection = connStruct;
            adapterStruct = new MySqlDataAdapter(commStruct);
            connStruct.Open();
        }

        /// <summary>
        /// Copies every row of one template table into the table of the same name in the new
        /// database. An empty template table returns before any insert.
        /// </summary>
        private void settingData(string strTableName)
        {

            DataTable dtStruct = new DataTable(strTableName);

            commStruct.CommandText = string.Format("SELECT * FROM {0}.{1}", strSchemaDbName, strTableName);
            adapterStruct.Fill(dtStruct);
            if (dtStruct == null || dtStruct.Rows.Count == 0) return;

            try
            {
                /// query 문 만들기
                comm.Parameters.Clear();

                // Builds one parameterized insert from the template's columns. For columns idx and
                // name on Item it becomes INSERT INTO Item (idx,name)  VALUES(@idx,@name) once
                // Substring drops each trailing comma.
                string query = "INSERT INTO " + strTableName + " (";
                string valuesStr = " VALUES(";

                foreach (DataColumn col in dtStruct.Columns)
                {
                    query += col.ColumnName + ",";
                    valuesStr += "@" + col.ColumnName + ",";
                }

                query = query.Substring(0, query.Length - 1);
                valuesStr = valuesStr.Substring(0, valuesStr.Length - 1);

                query += ") ";
                valuesStr += ") ";

                comm.CommandText = query + valuesStr;


                ////사용자 데이터 불러오기
                for (int i = 0; i < dtStruct.Rows.Count; i++)
                {

                    DataRow dr = dtStruct.Rows[i];

                    try
                    {
                        // Parameters are rebuilt for each row so that no value carries over from
                        // the previous row.
                        comm.Parameters.Clear();
                        for (int j = 0; j < dtStruct.Columns.Count; j++)
                        {
                            // A null date reads as an empty string and is sent as NULL. Any other
                            // date is sent as year-month-day hour:minute:second text.
                            if (dtStruct.Columns[j].DataType.Name == "DateTime")
                            {
                                if (dr[j].ToString() == "")
                                {
                                    comm.Parameters.AddWithValue("@" + dtStruct.Columns[j].ColumnName, DBNull.Value);
                                }
                                else
                                {
                                    comm.Parameters.AddWithValue("@" + dtStruct.Columns[j].ColumnName, Convert.ToDateTime(dr[j]).ToString("yyyy-MM-dd HH:mm:ss"));
                                }
                            }
                            else if (dtStruct.Columns[j].DataType.Name == "Int32" || dtStruct.Columns[j].DataType.Name == "Int16" || dtStruct.Columns[j].DataType.Name == "Int64" || dtStruct.Columns[j].DataType.Name == "Decimal" || dtStruct.Columns[j].DataType.Name == "Long" || dtStruct.Columns[j].DataType.Name == "Double")
                            {
                                // Numeric columns send NULL for a null value and the value's text
                                // otherwise.
                                if (dr[j].ToString() == "")
                                {
                                    comm.Parameters.AddWithValue("@" + dtStruct.Columns[j].ColumnName, DBNull.Value);
                                }
                                else
                                {
                                    comm.Parameters.AddWithValue("@" + dtStruct.Columns[j].ColumnName, dr[j].ToString());
                                }
                            }
                            else
                            {
                                // All other types are sent as they were read, so a null stays NULL
                                // and a flag or a blob keeps its value.
                                comm.Parameters.AddWithValue("@" + dtStruct.Columns[j].ColumnName, dr[j]);
                            }
                        }

                        comm.ExecuteNonQuery();
                    }
                    catch (Exception err)
                    {
                        // The log entry lists each parameter with the parameter count, its name
                        // and its value, then the table, the first column's name, type and value,
                        // and the row index.
                        string parameterlist = "";
                        foreach (MySqlParameter par in comm.Parameters)
                        {
                            parameterlist += "\n" + comm.Parameters.Count + "|" + par.ParameterName + " = " + par.Value;
                        }
                        exception("dt라인넘버:" + i + "?\n" + parameterlist + "\n" + strTableName + "|" + dtStruct.Columns[0].ColumnName + "(" + dtStruct.Columns[0].DataType.Name + ") " + dr[0].ToString() + "    " + err.Message + "(" + i + ")\n" + err.ToString());
                        // A second failure of the row is not logged again, and the next rows go on.
                        try
                        {
                            comm.ExecuteNonQuery();
                        }
                        catch { }
                    }
                }
            }
            catch (Exception err)
            {
                exception(err.ToString());
            }

        }


        /// <summary>
        /// 예외처리
        /// </summary>
        /// <param name="message"></param>
        public void exception(string message)
        {
            // Appends a timestamped entry to err.log beside the executable by rewriting the whole
            // XML file. Any failure while logging is discarded.
            try
            {
                DataSet ds = new DataSet();
                if (new FileInfo(Application.StartupPath + "\\err.log").Exists)
                {
                    ds.ReadXml(Application.StartupPath + "\\err.log");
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
                ds.WriteXml(Application.StartupPath + "\\err.log");
            }
            catch
            {
            }
        }
    }
}
