/*
 * Creates and seeds one tenant database on the main server. The constructor opens an
 * administrative connection whose default database is mysql. MakeDatabase creates the tenant
 * database if it is missing, grants a user named after it, switches the connection to it and, when
 * no Admin table exists, calls createTable. createTable reads the easy_init template over a second
 * connection, copies every table definition, empties those tables and fills seven of them through
 * settingData, then closes both connections. Errors go to err.log.
 */
using System;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Data;

namespace update2
{
    public class DB_Create_ASP
    {
        MySqlConnection conn;
        MySqlConnection connStruct;
        MySqlCommand comm;
        MySqlCommand commStruct;
        MySqlDataAdapter adapter;
        MySqlDataAdapter adapterStruct;

        string strSchemaDbName = "easy_init";
        string strDbName = "";
        public DB_Create_ASP(string astrDbName)
        {
            strDbName = astrDbName;
            conn = new MySqlConnection(string.Format("Host={0};Database={1};UserName={2};Password={3};charset=euckr;allow user variables=true;", ConfigurationManager.AppSettings["CentralServer"], "mysql", ConfigurationManager.AppSettings["CentralUser"], ConfigurationManager.AppSettings["CentralPassword"]));
            comm = new MySqlCommand();
            comm.Connection = conn;
            adapter = new MySqlDataAdapter(comm);

            // The connection opens outside any try, so a failure here throws from the constructor
            // instead of reaching err.log.
            conn.Open();


        }


        public bool MakeDatabase()
        {
            try
            {

                ///////////////////////데이터베이스 만들기///////////////////////////////////////

                string quotedDbName = "`" + strDbName.Replace("`", "``") + "`";
                // Clears parameters left on the shared command. The @dbName set here is reused by
                // the grant count and the REPLACE below.
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@dbPattern", strDbName.Replace("\\", "\\\\").Replace("_", "\\_").Replace("%", "\\%"));
                comm.Parameters.AddWithValue("@dbName", strDbName);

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
                }

                //FLUSH PRIVILEGES
                comm.CommandText = "flush privileges;";
                comm.ExecuteNonQuery();

                /////데이터베이스 선택/////////
                comm.CommandText = string.Format("use {0};", quotedDbName);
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
        /// stamps the Admin registration date. Both connections are closed afterward, so this
        /// object cannot run more commands.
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

            settingData("Admin");

            settingData("Cash");

            settingData("Check_db");
            settingData("Item");
            settingData("Part");
            settingData("Products_punit");
            settingData("com_code");


            // Sets regdate on every copied Admin row to the current server time.
            comm.CommandText = "UPDATE Admin SET regdate=now();";
            comm.ExecuteNonQuery();

            connStruct.Close();
            conn.Close();

            return true;
        }

        private void ConnectStructData()
        {
            connStruct = new MySqlConnection(string.Format("Host={0};Database={1};UserName={2};Password={3};charset=euckr;allow user variables=true;", ConfigurationManager.AppSettings["CentralServer"], strSchemaDbName, ConfigurationManager.AppSettings["SchemaUser"], ConfigurationManager.AppSettings["SchemaPassword"]));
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
