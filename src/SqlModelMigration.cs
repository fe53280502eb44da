/*
 * Copies the table and column layout of a SQL Server database into an Access (Jet) file, and later
 * applies that layout to a SQL Server database by creating missing tables and columns and altering
 * columns that differ. ModelBuild reads sys.tables and syscolumns over one SqlConnection and
 * rewrites the DataBaseTableNames and DataBaseTableColumns tables in the Jet file at ModelDbPath.
 * DatabaseBuild reads those two tables back and issues CREATE TABLE or ALTER TABLE statements
 * against the server. Both methods build their connection string from SqlName and SqlDatabase,
 * plus either the user name and password or Guvenlibaglanti, so these properties must be set
 * before either call. Each change statement that succeeds is appended to CalistirilanSorgular and
 * each failure to HataliSorgularVeMEsajlari, while ModelBuild writes timestamped progress lines to
 * ModelBuildLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Management;

namespace Kutuphanem
{
    /// <summary>
    /// Holds the connection settings and the three result lists shared by ModelBuild and
    /// DatabaseBuild. Each build method opens and closes its own connections, so the instance keeps
    /// no open resources between calls.
    /// </summary>
    public class SqlModelMigration
    {
        /// <summary>
        /// File path of the Jet database. It is pasted directly into the OLE DB connection string,
        /// so it must name an existing file the Jet provider can open.
        /// </summary>
        private string modeldbpath;
        private string sqlName;
        private string sqlUserName;
        /// <summary>
        /// Read only when Guvenlibaglanti is false. The trusted-connection string leaves out both
        /// user id and password.
        /// </summary>
        private string sqlUserPass;
        /// <summary>
        /// Kütüphanemd Ortaksa Halinde Tek Database Varsa  
        /// </summary>
        private string sqlDatabase;
        /// <summary>
        ///  Guvenlibaglanti=True         Güvenli Bağlantı 
        ///  Guvenlibaglanti=False        Güvenli Bağlantı 
        /// </summary>
        private bool guvenlibaglanti;

        /// <summary>
        /// Each entry holds a failed statement or a descriptive message, followed by the exception
        /// text. DatabaseBuild replaces this list at its start, so after a run it holds only that
        /// run's failures.
        /// </summary>
        private List<string> hataliSorgularVeMEsajlari;

        /// <summary>
        /// Receives the text of every DDL or DBCC statement that ran without an exception, in
        /// execution order.
        /// </summary>
        private List<string> calistirilanSorgular;

        /// <summary>Model Build log metinleri (zaman + mesaj)</summary>
        private List<string> modelBuildLog;



        /// <summary>
        /// All three lists start empty, so a caller can read them before any build has run.
        /// </summary>
        public SqlModelMigration()
        {
            this.HataliSorgularVeMEsajlari = new List<string>();
            this.CalistirilanSorgular = new List<string>();
            this.ModelBuildLog = new List<string>();
        }

        /// <summary>
        /// Set Edilmesi Zorunludur 
        /// </summary>
        public string ModelDbPath
        {
            get { return modeldbpath; }
            set { modeldbpath = value; }
        }
        /// <summary>
        /// Set Edilmesi Zorunludur 
        /// </summary>
        public string SqlUserName
        {
            get { return sqlUserName; }
            set { sqlUserName = value; }
        }
        /// <summary>
        /// Set Edilmesi Zorunludur 
        /// </summary>
        public string SqlName
        {
            get { return sqlName; }
            set { sqlName = value; }
        }

        /// <summary>
        /// Set Edilmesi Zorunludur 
        /// </summary>
        public string SqlUserPass
        {
            get { return sqlUserPass; }
            set { sqlUserPass = value; }
        }
        /// <summary>
        ///  SqlDatabase  Set Edilmesi Zorunludur  
        /// </summary>
        public string SqlDatabase
        {
            get { return sqlDatabase; }
            set { sqlDatabase = value; }
        }

        /// <summary>
        /// Guvenlibaglanti=True         Güvenli Bağlantı 
        /// Guvenlibaglanti=False        Güvenli Bağlantı 
        /// </summary>
        public bool Guvenlibaglanti
        {
            get { return guvenlibaglanti; }
            set { guvenlibaglanti = value; }
        }

        /// <summary>
        /// ModelBuild Veya DatabaseBuild da Meydana Gelen Hataları ve Bunlara Ait Sorgular  Hata da Çıkarsa 
        /// </summary>
        public List<string> HataliSorgularVeMEsajlari
        {
            get { return hataliSorgularVeMEsajlari; }
            set { hataliSorgularVeMEsajlari = value; }
        }

        /// <summary>
        /// ModelBuild Veya DatabaseBuild da Çalıştırılan Sorgular
        /// </summary>
        public List<string> CalistirilanSorgular
        {
            get { return calistirilanSorgular; }
            set { calistirilanSorgular = value; }
        }

        /// <summary>ModelBuild işlemi sırasında ilerleme günlüğü</summary>
        public List<string> ModelBuildLog
        {
            get { return modelBuildLog; }
            set { modelBuildLog = value; }
        }

        /// <summary>
        /// Prefixes each line with local time as HH:mm:ss and two spaces; for example "14:05:09
        /// Model Build başladı.". If a caller set ModelBuildLog to null, the list is recreated
        /// first.
        /// </summary>
        private void AddModelBuildLog(string text)
        {
            if (this.ModelBuildLog == null)
                this.ModelBuildLog = new List<string>();
            this.ModelBuildLog.Add(
                DateTime.Now.ToString("HH:mm:ss") + "  " + text);
        }


        /// <summary>
        ///  Bu Metodu Database Path Beraber Çalıştırınız .Yoksa Hatalı Veriler  amaçsız alanları dolduruyor 
        /// </summary>
        public void ModelBuild()
        {
            // The start time is kept only to report the elapsed seconds in the summary at the end.
            DateTime BaslangicZamani = DateTime.Now;
            int tablocnt = 0;
            int kolonsayisi = 0;
            int bosTablo = 0;
            // A new list is created on every run, so the log never mixes lines from earlier
            // builds.
            this.ModelBuildLog = new List<string>();
            AddModelBuildLog("Model Build başladı.");
            AddModelBuildLog("Sunucu : " + this.SqlName);
            // An empty SqlDatabase produces "initial catalog=;" below, which makes the server
            // connect to the login's default database. The warning on the next line records that
            // case.
            AddModelBuildLog("Veritabanı : " + (string.IsNullOrEmpty(this.SqlDatabase) ? "(BOŞ — varsayılan katalog kullanılacak)" : this.SqlDatabase));
            AddModelBuildLog("Model dosyası : " + this.ModelDbPath);
            if (string.IsNullOrEmpty(this.SqlDatabase))
                AddModelBuildLog("UYARI: SqlDatabase boş. Bağlantı kullanıcı varsayılan veritabanına düşebilir, model eksik kalır.");

            /// Database Bulduğu OS x64Bit =64 X32 =32 değerini  bulur 
            int _AddressWidth = 0;
            // Reads AddressWidth from each Win32_Processor instance over WMI and keeps the last
            // value. Any WMI failure is swallowed, and _AddressWidth then stays 0.
            try
            {
                SelectQuery query = new SelectQuery("SELECT * FROM Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject mObj in searcher.Get())
                {
                    _AddressWidth = Convert.ToInt32(mObj.Properties["AddressWidth"].Value.ToString());
                }
            }
            catch { }


            /// Model.dbm Optimized Create and Connection 
            OleDbConnection modelcon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ModelDbPath + ";Persist Security Info=True");
            // There is no catch here, so a missing or locked model file throws out of ModelBuild
            // before any SQL Server work starts.
            modelcon.Open();
            AddModelBuildLog("Model.dbm (Access) açıldı.");
            OleDbCommand modelcmd = new OleDbCommand();
            modelcmd.Connection = modelcon;
            // The two model tables are dropped and recreated on every build, so the Jet file
            // always describes only the latest source database. A failed drop is expected when the
            // table does not exist yet, so it is logged and ignored.
            modelcmd.CommandText = "Drop Table DataBaseTableNames ";
            try
            {
                modelcmd.ExecuteNonQuery();
                AddModelBuildLog("DataBaseTableNames silindi.");
            }
            catch (Exception hata)
            {
                AddModelBuildLog("DataBaseTableNames silinemedi (ilk kurulum olabilir): " + hata.Message);
            }

            modelcmd.CommandText = "create Table  DataBaseTableNames(Adi varchar) ";
            try
            {
                modelcmd.ExecuteNonQuery();
                AddModelBuildLog("DataBaseTableNames oluşturuldu.");
            }
            catch (Exception hata)
            {
                // A failed create is only logged. The insert further down then throws, because
                // nothing handles the insert errors.
                AddModelBuildLog("HATA: DataBaseTableNames oluşturulamadı: " + hata.Message);
            }


            modelcmd.CommandText = "Drop Table DataBaseTableColumns ";
            try
            {
                modelcmd.ExecuteNonQuery();
                AddModelBuildLog("DataBaseTableColumns silindi.");
            }
            catch (Exception hata)
            {
                AddModelBuildLog("DataBaseTableColumns silinemedi (ilk kurulum olabilir): " + hata.Message);
            }

            // The columns match the fields read from syscolumns below. primarykeydir receives the
            // index_id of the primary-key index that contains the column, or null when the column
            // is not part of the primary key.
            modelcmd.CommandText = "create Table  DataBaseTableColumns(table_name varchar,column_name varchar,data_type varchar ,prec int,scale int,colstat int,isnullable int,colorder int,primarykeydir int) ";
            try
            {
                modelcmd.ExecuteNonQuery();
                AddModelBuildLog("DataBaseTableColumns oluşturuldu.");
            }
            catch (Exception hata)
            {
                AddModelBuildLog("HATA: DataBaseTableColumns oluşturulamadı: " + hata.Message);
            }


            /// Connection Type 
            /// SQL Server 
            StringBuilder sqlconstr = new StringBuilder();
            // SQL authentication variant. MultipleActiveResultSets is switched on in both
            // variants. Connect Timeout=15 gives up after 15 seconds if the server cannot be
            // reached.
            sqlconstr.Append("workstation id=Evrorel;");
            sqlconstr.Append("packet size=4096;");
            sqlconstr.Append("user id=" + this.SqlUserName + ";");
            sqlconstr.Append("password =" + this.SqlUserPass + ";");
            sqlconstr.Append("data source=" + this.SqlName + ";");
            sqlconstr.Append("persist security info=False;");
            sqlconstr.Append("Trusted_Connection=False;");
            sqlconstr.Append("initial catalog=" + this.SqlDatabase + ";");
            sqlconstr.Append("MultipleActiveResultSets=True;");
            sqlconstr.Append("Connect Timeout=15");


            if (this.Guvenlibaglanti)
            {
                // The builder is replaced, not changed in place, so the trusted string carries no
                // user id or password and uses the Windows identity of the process.
                sqlconstr = new StringBuilder();
                sqlconstr.Append("workstation id=Evrorel;");
                sqlconstr.Append("packet size=4096;");
                sqlconstr.Append("data source=" + this.SqlName + ";");
                sqlconstr.Append("initial catalog=" + this.SqlDatabase + ";");
                sqlconstr.Append("Trusted_Connection=True;");
                sqlconstr.Append("MultipleActiveResultSets=True;");
                sqlconstr.Append("Connect Timeout=15");
            }


            /// Connection 
            /// SQL Server 
            SqlConnection sqlconnection = new SqlConnection(sqlconstr.ToString());
            // Open is not wrapped in a try, so an unreachable server or rejected login ends
            // ModelBuild with an exception.
            sqlconnection.Open();
            AddModelBuildLog("SQL bağlantısı açıldı. Katalog : " + sqlconnection.Database);
            /// Database DataBaseTables   

            DataTable dt_databasetables = new DataTable();
            // sys.tables lists only user tables of the connected catalog, sorted by name, so
            // DataBaseTableNames is filled in alphabetical order.
            SqlDataAdapter dattabletable = new SqlDataAdapter("SELECT name FROM sys.tables order by name ", sqlconnection);
            dattabletable.Fill(dt_databasetables);
            tablocnt = dt_databasetables.Rows.Count;
            AddModelBuildLog("SQL tablo sayısı : " + tablocnt.ToString());
            foreach (DataRow drtable in dt_databasetables.Rows)
            {
                // TableName 
                string TableName = drtable["name"].ToString();

                /// bulunan tablo isimlerini Model.dbm ye yazıyoruz 
                modelcmd.Parameters.Clear();
                // Jet treats @P1 as a parameter, and OLE DB binds parameters by position rather
                // than by name. The order of the Add calls therefore has to follow the order of
                // the placeholders in the SQL text.
                modelcmd.CommandText = "insert into DataBaseTableNames(Adi) values(@P1) ";
                modelcmd.Parameters.Add("@P1", OleDbType.VarChar).Value = TableName;

                modelcmd.ExecuteNonQuery();


                // Database yinelenen tüm Tabloların kolon listelerini aldığımız dt_column tablosu 
                DataTable dt_column = new DataTable();
                // The table name is pasted into an object_id('...') literal, so single quotes are
                // doubled. For example, O'Brien becomes O''Brien. A null name turns into an empty
                // string.
                string _tn = (TableName ?? "").Replace("'", "''");
                // Joining syscolumns to systypes on xusertype gives one type name per column.
                // Columns typed sysname are left out. The subquery takes the index_id of the
                // primary-key index holding the column, ignoring included columns, and yields NULL
                // for any other column.
                string _colQuery = "SELECT object_name(c.id) AS table_name, c.name AS column_name, t.name AS data_type, c.prec, c.scale, c.length, c.colstat, c.isnullable, c.colorder, " +
                                   "[primarykeydir] = (" +
                                   "SELECT TOP 1 i.index_id " +
                                   "FROM sys.indexes i " +
                                   "INNER JOIN sys.index_columns ic ON i.object_id = ic.object_id AND i.index_id = ic.index_id " +
                                   "WHERE i.object_id = c.id AND ic.column_id = c.colid " +
                                   "  AND i.is_primary_key = 1 AND ic.is_included_column = 0 ) " +
                                   "FROM syscolumns AS c INNER JOIN systypes AS t ON c.xusertype = t.xusertype " +
                                   "WHERE c.id = object_id('" + _tn + "') AND t.name <> 'sysname'";
                SqlDataAdapter dat_column = new SqlDataAdapter(_colQuery, sqlconnection);
                try
                {
                    // If the column query fails, dt_column stays empty. The table is then logged
                    // and counted as a table without columns, and the loop moves on to the next
                    // table.
                    dat_column.Fill(dt_column);
                }
                catch (Exception kolonHata)
                {
                    AddModelBuildLog("HATA: " + TableName + " kolonları okunamadı: " + kolonHata.Message);
                }

                // kolonsayisi sums the columns over all tables and bosTablo counts tables that
                // yielded none. For example, three tables with 4, 0 and 6 columns give 10 and 1.
                // Both numbers are reported in the summary.
                int kolonAdedi = dt_column.Rows.Count;
                kolonsayisi += kolonAdedi;
                if (kolonAdedi == 0)
                {
                    bosTablo++;
                    AddModelBuildLog("UYARI: " + TableName + " — kolon yok (modelde CREATE TABLE boş kalır)");
                }
                else
                {
                    AddModelBuildLog(TableName + " — " + kolonAdedi.ToString() + " kolon");
                }

                /// Tablo Alanlarını Dönerek 
                /// Tablo Alanlarını Dosyaya Kaydediyoruz . 
                foreach (DataRow dr in dt_column.Rows)
                {
                    // One command object is reused for every insert, so the previous parameters
                    // must be cleared before each new set is added.
                    modelcmd.Parameters.Clear();
                    modelcmd.CommandText = "insert into DataBaseTableColumns(table_name,column_name,data_type,prec,scale,colstat,isnullable,colorder,primarykeydir) values(@P1,@P2,@P3,@P4,@P5,@P6,@P7,@P8,@P9) ";
                    // Values are passed as DataRow objects. A non-key column has DBNull in
                    // primarykeydir, and DatabaseBuild later reads that value back as an empty
                    // string through ToString.
                    modelcmd.Parameters.Add("@P1", OleDbType.VarChar).Value = dr["table_name"];
                    modelcmd.Parameters.Add("@P2", OleDbType.VarChar).Value = dr["column_name"];
                    modelcmd.Parameters.Add("@P3", OleDbType.VarChar).Value = dr["data_type"];
                    modelcmd.Parameters.Add("@P4", OleDbType.VarChar).Value = dr["prec"];
                    modelcmd.Parameters.Add("@P5", OleDbType.VarChar).Value = dr["scale"];
                    modelcmd.Parameters.Add("@P6", OleDbType.VarChar).Value = dr["colstat"];
                    modelcmd.Parameters.Add("@P7", OleDbType.VarChar).Value = dr["isnullable"];
                    modelcmd.Parameters.Add("@P8", OleDbType.VarChar).Value = dr["colorder"];
                    modelcmd.Parameters.Add("@P9", OleDbType.VarChar).Value = dr["primarykeydir"];
                    modelcmd.ExecuteNonQuery();
                }
            }

            // Clears the parameters left from the last insert before the connections are closed.
            modelcmd.Parameters.Clear();


            sqlconnection.Close();
            modelcon.Close();

            // The duration is printed with "N1", which gives one decimal in the current culture's
            // format; for example 12.3 sn.
            TimeSpan Gecenzaman = DateTime.Now - BaslangicZamani;
            AddModelBuildLog("----- Özet -----");
            AddModelBuildLog("Tablo : " + tablocnt.ToString());
            AddModelBuildLog("Kolon : " + kolonsayisi.ToString());
            AddModelBuildLog("Kolonu olmayan tablo : " + bosTablo.ToString());
            AddModelBuildLog("Süre : " + Gecenzaman.TotalSeconds.ToString("N1") + " sn");
            // The result counts as incomplete when the source had no tables at all, or when no
            // column could be read from any table.
            if (tablocnt == 0 || kolonsayisi == 0)
                AddModelBuildLog("SONUÇ: Model boş veya eksik. Kaynak veritabanını kontrol edin.");
            else
                AddModelBuildLog("SONUÇ: Model Build tamamlandı.");
        }

        /// <summary>
        /// Daa Önce Database Path Vermiş Olmalısınız 
        /// </summary>
        public void DatabaseBuild()
        {
            // Both result lists are replaced rather than cleared, so a caller still holding the
            // old list objects keeps the previous run's results.
            this.HataliSorgularVeMEsajlari = new List<string>();
            this.CalistirilanSorgular = new List<string>();
            /// Database Bulduğu OS x64Bit =64 X32 =32 değerini  bulur 
            int _AddressWidth = 0;
            // Same WMI lookup as in ModelBuild. A failure leaves the width at 0.
            try
            {
                SelectQuery query = new SelectQuery("SELECT * FROM Win32_Processor");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                foreach (ManagementObject mObj in searcher.Get())
                {
                    _AddressWidth = Convert.ToInt32(mObj.Properties["AddressWidth"].Value.ToString());
                }
            }
            catch { }
            /// Model.dbm Optimized Create and Connection 
            OleDbConnection modelcon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ModelDbPath + ";Persist Security Info=True");
            modelcon.Open();

            // DatabaseBuild works only from the model file. The tables are processed in the row
            // order Jet returns for this query.
            OleDbDataAdapter modelda = new OleDbDataAdapter("select  Adi from DataBaseTableNames ", modelcon);
            DataTable modeldb = new DataTable();
            modelda.Fill(modeldb);


            // Set Connection To Load Remote Database 
            string sqlconstr = "workstation id=Evrorel;packet size=4096;user id=" + SqlUserName + ";password =" + SqlUserPass + ";data source=" + SqlName + ";persist security info=False;Trusted_Connection=False;initial catalog=" + SqlDatabase + ";MultipleActiveResultSets=True;Connect Timeout=15";

            // The trusted string again drops the user id and password. Both strings point at the
            // SqlName server and the SqlDatabase catalog.
            if (this.Guvenlibaglanti)
            {
                sqlconstr = "workstation id=Evrorel;packet size=4096;data source=" + SqlName + ";initial catalog=" + SqlDatabase + ";Trusted_Connection=True;MultipleActiveResultSets=True;Connect Timeout=15";
            }
            SqlConnection sqlconnection = new SqlConnection(sqlconstr);
            sqlconnection.Open();

            /// Start 
            foreach (DataRow dr in modeldb.Rows)
            {
                // Model.dbm Edeki Tablo Adı 
                string tableName = dr["Adi"].ToString();
                /// SQL Database te tablo arama ve Res Değişkeni ile  kontrol.. 
                DataTable res = new DataTable();
                // Exact-name lookup in the target catalog. Whether the match ignores letter case
                // depends on the database collation. No rows means the table must be created.
                SqlDataAdapter tableda = new SqlDataAdapter("SELECT name FROM sys.tables where name=@P1 ", sqlconnection);
                tableda.SelectCommand.Parameters.AddWithValue("@P1", tableName);
                tableda.Fill(res);


                /// SQL Table Yok ise Model.dbm erdeki Tabloları Oluştur 
                if (res.Rows.Count == 0)
                {
                    // Builds a single CREATE TABLE statement from the model's columns, with each
                    // name wrapped by SqlKimlik.
                    StringBuilder tabloCreateSql = new StringBuilder();
                    tabloCreateSql.Append("CREATE TABLE ");
                    tabloCreateSql.Append(SqlKimlik(tableName));
                    tabloCreateSql.Append(" ( ");

                    // Ordering by colorder keeps the new table's column order the same as in the
                    // source database.
                    OleDbDataAdapter columnda = new OleDbDataAdapter("select  column_name,data_type,prec,scale,colstat,isnullable,primarykeydir from DataBaseTableColumns  where table_name=@P1 order by colorder ", modelcon);
                    columnda.SelectCommand.Parameters.Add("@P1", OleDbType.VarChar).Value = tableName;
                    DataTable columndata = new DataTable();
                    string primarykeycolumname = "";
                    columnda.Fill(columndata);

                    // A model table without columns would produce "CREATE TABLE [x] ( )". It is
                    // recorded as an error instead, and continue moves on to the next model table.
                    if (columndata.Rows.Count == 0)
                    {
                        HataliSorgularVeMEsajlari.Add("Hata: Modelde kolon bulunamadı, CREATE TABLE atlandı. Tablo : " + tableName);
                        continue;
                    }

                    foreach (DataRow drcolumn in columndata.Rows)
                    {
                        string column_name = drcolumn["column_name"].ToString();
                        string data_type = drcolumn["data_type"].ToString();
                        string prec = drcolumn["prec"].ToString();
                        string scale = drcolumn["scale"].ToString();
                        string colstat = drcolumn["colstat"].ToString();
                        string isnullable = drcolumn["isnullable"].ToString();
                        string primarykeydir = "";
                        // Every column that carries a key marker joins the constraint below, in
                        // column order.
                        try { primarykeydir = drcolumn["primarykeydir"].ToString(); } catch { }
                        if (primarykeydir != "")
                        {
                            // Key columns are joined with " ASC, " and the constraint text adds
                            // the last " ASC". For example, Id and Kod give "[Id] ASC, [Kod]", and
                            // the final key list reads "[Id] ASC, [Kod] ASC".
                            primarykeycolumname += (primarykeycolumname == "" ? "" : " ASC, ") + SqlKimlik(column_name);
                        }



                        tabloCreateSql.Append(SqlKimlik(column_name));
                        tabloCreateSql.Append(" ");
                        tabloCreateSql.Append(data_type);
                        // Adds "(n)", "(MAX)" or "(p ,s )" depending on the type; see
                        // AppendSqlTypeLength.
                        AppendSqlTypeLength(tabloCreateSql, data_type, prec, scale);


                        // IDENTITY is added only for integer, decimal or numeric types whose
                        // colstat has bit 1 set. The column is then always NOT NULL, whatever
                        // isnullable says.
                        if (IdentityDestekliVeriTipi(data_type) && ModelKolonIdentity(colstat))
                        {
                            tabloCreateSql.Append(" IDENTITY(1,1) ");
                            tabloCreateSql.Append(" NOT NULL");
                        }
                        else if (isnullable == "0")
                        {
                            // isnullable is compared as text. The model's int value 0 turns into
                            // "0" through ToString, and every other value, null included, gives
                            // NULL.
                            tabloCreateSql.Append(" NOT NULL");
                        }
                        else
                        {
                            tabloCreateSql.Append(" NULL");
                        }

                        tabloCreateSql.Append(", ");
                    }


                    // The check above guarantees at least one column, so there is always a
                    // trailing ", " to cut off here.
                    tabloCreateSql.Length -= 2;


                    if (primarykeycolumname != "")
                    {
                        // The constraint is named PK_ plus the table name. Each column is ascending
                        // and the index is clustered.
                        tabloCreateSql.Append(" ,CONSTRAINT " + SqlKimlik("PK_" + tableName) + " PRIMARY KEY CLUSTERED (	" + primarykeycolumname + " ASC )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ");
                    }


                    // The closing parenthesis comes after the optional constraint, so the primary
                    // key is defined inside the CREATE TABLE column list.
                    tabloCreateSql.Append(")");

                    SqlCommand sqlcommand = new SqlCommand();
                    sqlcommand.Connection = sqlconnection;
                    sqlcommand.CommandText = tabloCreateSql.ToString();

                    // A failed CREATE TABLE records the full statement and the exception, and the
                    // loop goes on with the next model table.
                    try
                    {
                        sqlcommand.ExecuteNonQuery();
                        this.CalistirilanSorgular.Add(tabloCreateSql.ToString());
                    }
                    catch (Exception hata)
                    {
                        this.HataliSorgularVeMEsajlari.Add("Sorgu : " + tabloCreateSql.ToString() + "\nHata Mesajı :" + hata.ToString());
                    }
                }
                else
                {


                    // Existing tables are handled column by column, so no ordering is needed.
                    // primarykeydir is not read here, so this path never changes primary keys.
                    OleDbDataAdapter columnda = new OleDbDataAdapter("select  column_name,data_type,prec,scale,colstat,isnullable from DataBaseTableColumns  where table_name=@P1", modelcon);
                    columnda.SelectCommand.Parameters.Add("@P1", OleDbType.VarChar).Value = tableName;
                    DataTable columndata = new DataTable();


                    columnda.Fill(columndata);

                    /// Bu Tablodaki Kolonları Rsk Etmek için Tüm Tablodaki Kolonları bir tabloya çekiyoruz ve 
                    /// Oradan Kontrol Ediyoruz Edilen Kolon Table de Yok ise Alter Table Add Column ile ekliyoruz 
                    /// Varsa Else kullanmayacağız
                    foreach (DataRow drcolumn in columndata.Rows)
                    {
                        string column_name = drcolumn["column_name"].ToString();
                        string data_type = drcolumn["data_type"].ToString();
                        string prec = drcolumn["prec"].ToString(); 
                        string scale = drcolumn["scale"].ToString();
                        string colstat = drcolumn["colstat"].ToString();
                        string isnullable = drcolumn["isnullable"].ToString();

                        DataTable alanchecktable = new DataTable();
                        // Fetches the live column with the same name, including its IsIdentity
                        // flag. The table and column names are pasted into the query with single
                        // quotes doubled.
                        SqlDataAdapter alandat = new SqlDataAdapter("SELECT object_name(c.id)    AS table_name,c.name AS column_name,t.name        AS data_type,c.prec,c.scale,c.length,c.colstat,c.isnullable, ISNULL(COLUMNPROPERTY(c.id, c.name, 'IsIdentity'), 0) AS is_identity FROM syscolumns AS c INNER JOIN systypes   AS t  ON c.xusertype = t.xusertype WHERE c.id = object_id( '" + tableName.Replace("'", "''") + "' ) AND c.name='" + column_name.Replace("'", "''") + "' AND t.name <> 'sysname' ", sqlconnection);
                        alandat.Fill(alanchecktable);
                        if (alanchecktable.Rows.Count > 0)
                        {
                            // The SQL name match follows the collation, but this check is ordinal.
                            // If a case-insensitive collation matches "Kod" to "KOD", the row
                            // comes back yet this test fails, and the column is left untouched.
                            // Index 1 is column_name, 2 is data_type and 3 is prec.
                            if (column_name == alanchecktable.Rows[0][1].ToString())
                            {
                                string sqlKolonTipi = alanchecktable.Rows[0][2].ToString();
                                string sqlPrec = alanchecktable.Rows[0][3].ToString();
                                // A type change, for example from int to bigint, goes through
                                // KolonVeriTipiniGuncelle. That method also maps text and ntext to
                                // their max forms.
                                if (!string.Equals(data_type, sqlKolonTipi, StringComparison.OrdinalIgnoreCase))
                                {
                                    KolonVeriTipiniGuncelle(sqlconnection, tableName, column_name, data_type, prec, scale, isnullable, sqlKolonTipi);
                                }
                                else if (prec != sqlPrec)
                                {
                                    // Same type but a different prec string: the column is altered
                                    // to the model length. For example, varchar prec 100 in the
                                    // model against 50 on the server gives "ALTER COLUMN [c]
                                    // varchar(100) NULL". A change in scale alone is not compared.
                                    StringBuilder tipQuery = new StringBuilder();
                                    tipQuery.Append("ALTER TABLE ");
                                    tipQuery.Append(SqlKimlik(tableName));
                                    tipQuery.Append(" ALTER COLUMN ");
                                    tipQuery.Append(SqlKimlik(column_name));
                                    tipQuery.Append(" ");
                                    tipQuery.Append(data_type);
                                    AppendSqlTypeLength(tipQuery, data_type, prec, scale);
                                    if (isnullable == "0") tipQuery.Append(" NOT NULL"); else tipQuery.Append(" NULL");
                                    SqlKomutuCalistir(sqlconnection, tipQuery.ToString(), "Sorgu TabLo Kolon Güncelleme");
                                }
                                // Runs after any type change. It applies only when the model marks
                                // the column as identity and the server reports it as not
                                // identity.
                                if (ModelKolonIdentity(colstat) && SqlKolonIdentityDurumu(sqlconnection, tableName, column_name) == 0)
                                {
                                    // The model type is used when it can carry IDENTITY. Otherwise
                                    // the live server type is passed on, and
                                    // IdentityKolonunuUygula checks it again.
                                    string identityTip = IdentityDestekliVeriTipi(data_type) ? data_type : sqlKolonTipi;
                                    IdentityKolonunuUygula(sqlconnection, tableName, column_name, identityTip, prec, scale);
                                }
                            }
                        }
                        else
                        {
                            // The column is missing on the server, so it is added with the same
                            // type, length, identity and null rules as in CREATE TABLE.
                            StringBuilder addcolumn = new StringBuilder();
                            addcolumn.Append("ALTER TABLE ");
                            addcolumn.Append(SqlKimlik(tableName));
                            addcolumn.Append(" ADD ");
                            addcolumn.Append(SqlKimlik(column_name));
                            addcolumn.Append(" ");
                            addcolumn.Append(data_type);
                            AppendSqlTypeLength(addcolumn, data_type, prec, scale);
                            if (IdentityDestekliVeriTipi(data_type) && ModelKolonIdentity(colstat))
                            {
                                addcolumn.Append(" IDENTITY(1,1) ");
                                addcolumn.Append(" NOT NULL");

                            }
                            else if (isnullable == "0")
                            {
                                addcolumn.Append(" NOT NULL");
                            }
                            else
                            {
                                addcolumn.Append(" NULL");
                            }


                            SqlCommand sqlcommand = new SqlCommand();
                            sqlcommand.Connection = sqlconnection;
                            sqlcommand.CommandText = addcolumn.ToString();
                            // A CommandTimeout of 0 means the command has no time limit. Adding a
                            // column to a large table can run longer than the default 30 seconds.
                            sqlcommand.CommandTimeout = 0;

                            // A rejected ADD, for example a NOT NULL column with no default on a
                            // table that already has rows, is recorded with its statement, and the
                            // loop continues with the next column.
                            try
                            {
                                sqlcommand.ExecuteNonQuery();
                                this.CalistirilanSorgular.Add(addcolumn.ToString());
                            }
                            catch (Exception hata)
                            {
                                this.HataliSorgularVeMEsajlari.Add("Sorgu : " + addcolumn.ToString() + "\nHata Mesajı :" + hata.ToString());
                            }
                        }
                    }
                }
            }

            // Both connections are closed only on this normal path.
            sqlconnection.Close();
            modelcon.Close();
        }

        /// <summary>
        /// Type names are compared exactly, so only lower-case names get a length. Both callers and
        /// KolonVeriTipiniGuncelle append the result directly after the type name.
        /// </summary>
        private static void AppendSqlTypeLength(StringBuilder query, string data_type, string prec, string scale)
        {
            // decimal and numeric get (prec, scale). Example: prec 18 and scale 2 give "(18 ,2 )".
            // The character and binary types get (prec), and prec -1 is written as (MAX). Every
            // other type gets no length at all.
            if (data_type == "decimal" || data_type == "numeric")
            {
                query.Append("(" + prec + " ," + scale + " )");
            }
            else if (data_type == "varchar" || data_type == "nvarchar" || data_type == "nchar" || data_type == "char" || data_type == "varbinary" || data_type == "binary")
            {
                if (prec == "-1") query.Append("(MAX)"); else query.Append("(" + prec + ")");
            }
        }

        /// <summary>
        /// Trims the name and compares it case-insensitively. Null returns false. Only int, bigint,
        /// smallint, tinyint, decimal and numeric qualify.
        /// </summary>
        private static bool IdentityDestekliVeriTipi(string data_type)
        {
            if (data_type == null) return false;
            string t = data_type.Trim().ToLowerInvariant();
            return t == "int" || t == "bigint" || t == "smallint" || t == "tinyint" || t == "decimal" || t == "numeric";
        }

        /// <summary>
        /// A numeric colstat counts as identity when its lowest bit is set. For example, "1" and
        /// "3" give true and "2" gives false. Null gives false.
        /// </summary>
        private static bool ModelKolonIdentity(string colstat)
        {
            if (colstat == null) return false;
            int c;
            if (int.TryParse(colstat.Trim(), out c)) return (c & 1) == 1;
            return colstat.Trim() == "1";
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any "]" inside it. For example, a]b becomes
        /// [a]]b], and null becomes [].
        /// </summary>
        private static string SqlKimlik(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes so the name can sit inside an N'...' literal. For example, O'Brien
        /// becomes O''Brien. Null gives an empty string.
        /// </summary>
        private static string SqlNMetin(string name)
        {
            return (name ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Runs a statement with no time limit and records it in the matching list. The bool result
        /// lets callers stop a multi-step sequence after the first failed step.
        /// </summary>
        private bool SqlKomutuCalistir(SqlConnection sqlconnection, string sql, string hataBaslik)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlconnection;
            cmd.CommandText = sql;
            cmd.CommandTimeout = 0;
            try
            {
                cmd.ExecuteNonQuery();
                this.CalistirilanSorgular.Add(sql);
                return true;
            }
            catch (Exception hata)
            {
                this.HataliSorgularVeMEsajlari.Add(hataBaslik + " : " + sql + "\nHata Mesajı :" + hata.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query returns no rows.
        /// Exceptions are not caught here, so each caller decides how to handle them.
        /// </summary>
        private object SqlSkaleriAl(SqlConnection sqlconnection, string sql)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlconnection;
            cmd.CommandText = sql;
            cmd.CommandTimeout = 0;
            return cmd.ExecuteScalar();
        }

        /// <summary>1 = identity, 0 = değil (SQL Server IsIdentity FN yumuşak null vermesin diye)</summary>
        private int SqlKolonIdentityDurumu(SqlConnection sqlconnection, string tableName, string columnName)
        {
            // COLUMNPROPERTY gives NULL for an unknown table or column, and ISNULL turns that into
            // 0. Any exception also returns 0, so 0 means either not identity or could not be
            // determined.
            try
            {
                object r = SqlSkaleriAl(sqlconnection,
                    "SELECT ISNULL(COLUMNPROPERTY(OBJECT_ID(N'" + SqlNMetin(tableName) + "'), N'" + SqlNMetin(columnName) + "', 'IsIdentity'), 0)");
                if (r == null || r == DBNull.Value) return 0;
                return Convert.ToInt32(r);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Builds ALTER COLUMN with the model type and nullability. For example, model type "text"
        /// gives "ALTER TABLE [T] ALTER COLUMN [c] varchar(max) NULL". The error header names the
        /// old and new types.
        /// </summary>
        private void KolonVeriTipiniGuncelle(SqlConnection sqlconnection, string tableName, string columnName, string data_type, string prec, string scale, string isnullable, string eskiTip)
        {
            StringBuilder tipQuery = new StringBuilder();
            tipQuery.Append("ALTER TABLE ");
            tipQuery.Append(SqlKimlik(tableName));
            tipQuery.Append(" ALTER COLUMN ");
            tipQuery.Append(SqlKimlik(columnName));
            tipQuery.Append(" ");
            // The text and ntext checks ignore case and surrounding spaces, but every other type
            // is written exactly as the model holds it.
            string modelTip = (data_type ?? "").Trim().ToLowerInvariant();
            if (modelTip == "text") { tipQuery.Append("varchar(max)"); }
            else if (modelTip == "ntext") { tipQuery.Append("nvarchar(max)"); }
            else
            {
                tipQuery.Append(data_type);
                AppendSqlTypeLength(tipQuery, data_type, prec, scale);
            }
            if (isnullable == "0") tipQuery.Append(" NOT NULL"); else tipQuery.Append(" NULL");

            SqlKomutuCalistir(sqlconnection, tipQuery.ToString(), "Sorgu Kolon Veri Türü Güncelleme (" + tableName + "." + columnName + " " + eskiTip + " -> " + data_type + ")");
        }

        /// <summary>
        /// Turns an existing column into an IDENTITY(1,1) column by dropping it and adding it
        /// again. First it removes the primary key, default, indexes and unique constraints that
        /// would block the drop. The old values in the column are discarded, and SQL Server fills
        /// the new column with generated numbers. The re-added column goes to the end of the
        /// table's column order.
        /// </summary>
        private void IdentityKolonunuUygula(SqlConnection sqlconnection, string tableName, string columnName, string data_type, string prec, string scale)
        {
            // Only the six integer and decimal types can carry IDENTITY. Any other type is
            // reported, and nothing is changed.
            if (!IdentityDestekliVeriTipi(data_type))
            {
                this.HataliSorgularVeMEsajlari.Add("  Tablo Ve Kolonda Identy  Değişikliği .Kontrol Ediniz. Tablo : " + tableName + " Kolon Adı :" + columnName + " Veri tipi identity desteklemiyor : " + data_type);
                return;
            }
            // Checks again on the server, so a column that is already identity is never dropped.
            if (SqlKolonIdentityDurumu(sqlconnection, tableName, columnName) == 1)
                return;

            string tAdi = SqlKimlik(tableName);
            string cAdi = SqlKimlik(columnName);
            string tStr = SqlNMetin(tableName);
            string cStr = SqlNMetin(columnName);

            StringBuilder tbltype = new StringBuilder();
            tbltype.Append(data_type);
            AppendSqlTypeLength(tbltype, data_type, prec, scale);

            // Set only when this method itself drops the primary key, so the key is recreated only
            // in that case.
            bool pkVardiBizdenDusur = false;
            // Refuses when another table's foreign key references this column, or when the column
            // is part of one of this table's own foreign keys. If these lookups throw, the method
            // goes on as if no foreign key exists.
            try
            {
                object fk = SqlSkaleriAl(sqlconnection,
                    "SELECT COUNT(*) FROM sys.foreign_key_columns fkc INNER JOIN sys.columns c ON c.object_id = fkc.referenced_object_id AND c.column_id = fkc.referenced_column_id " +
                    "WHERE fkc.referenced_object_id = OBJECT_ID(N'" + tStr + "') AND c.name = N'" + cStr + "'");
                if (fk != null && Convert.ToInt32(fk) > 0)
                {
                    this.HataliSorgularVeMEsajlari.Add("Identity uygulanamadı: kolona dışarıdan foreign key bağlı. Tablo : " + tableName + " Kolon : " + columnName);
                    return;
                }
                fk = SqlSkaleriAl(sqlconnection,
                    "SELECT COUNT(*) FROM sys.foreign_key_columns fkc INNER JOIN sys.columns c ON c.object_id = fkc.parent_object_id AND c.column_id = fkc.parent_column_id " +
                    "WHERE fkc.parent_object_id = OBJECT_ID(N'" + tStr + "') AND c.name = N'" + cStr + "'");
                if (fk != null && Convert.ToInt32(fk) > 0)
                {
                    this.HataliSorgularVeMEsajlari.Add("Identity uygulanamadı: kolon foreign key içinde. Tablo : " + tableName + " Kolon : " + columnName);
                    return;
                }
            }
            catch { }

            try
            {
                // Gets the name of the table's primary-key constraint, but only when its index
                // includes this column. Null or DBNull means the column is not in the primary key.
                object pkKon = SqlSkaleriAl(sqlconnection,
                    "SELECT kc.name FROM sys.key_constraints kc WHERE kc.parent_object_id = OBJECT_ID(N'" + tStr + "') AND kc.[type] = 'PK' " +
                    "AND EXISTS (SELECT 1 FROM sys.index_columns ic INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
                    "WHERE ic.object_id = kc.parent_object_id AND ic.index_id = kc.unique_index_id AND c.name = N'" + cStr + "')");
                if (pkKon != null && pkKon != DBNull.Value)
                {
                    object pkSayisi = SqlSkaleriAl(sqlconnection,
                        "SELECT COUNT(*) FROM sys.index_columns ic INNER JOIN sys.key_constraints kc ON kc.parent_object_id = ic.object_id AND kc.unique_index_id = ic.index_id " +
                        "WHERE kc.parent_object_id = OBJECT_ID(N'" + tStr + "') AND kc.[type] = 'PK'");
                    // A key over more than one column cannot be recreated on the new column alone,
                    // so the method stops. For example, a key on (A, B) with this column A gives a
                    // count of 2.
                    if (pkSayisi != null && Convert.ToInt32(pkSayisi) > 1)
                    {
                        this.HataliSorgularVeMEsajlari.Add("Identity uygulanamadı: kolon bileşik primary key içinde. Tablo : " + tableName + " Kolon : " + columnName);
                        return;
                    }
                    pkVardiBizdenDusur = true;
                    // If dropping the key fails, SqlKomutuCalistir has already logged it, and the
                    // method stops before the column is touched.
                    if (!SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " DROP CONSTRAINT " + SqlKimlik(pkKon.ToString()), "Identity PK düşürme"))
                        return;
                }
            }
            catch (Exception hata)
            {
                // Any exception in the key lookup or drop ends the method, with the table and
                // column recorded.
                this.HataliSorgularVeMEsajlari.Add("Identity PK düşürülemedi. Tablo : " + tableName + " Kolon : " + columnName + "\nHata Mesajı :" + hata.ToString());
                return;
            }

            try
            {
                // SQL Server refuses DROP COLUMN while a default constraint or an index depends on
                // the column. The default is removed first, and the index and unique steps below
                // serve the same purpose.
                object defKon = SqlSkaleriAl(sqlconnection,
                    "SELECT dc.name FROM sys.default_constraints dc INNER JOIN sys.columns c ON c.object_id = dc.parent_object_id AND c.column_id = dc.parent_column_id " +
                    "WHERE dc.parent_object_id = OBJECT_ID(N'" + tStr + "') AND c.name = N'" + cStr + "'");
                if (defKon != null && defKon != DBNull.Value)
                    SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " DROP CONSTRAINT " + SqlKimlik(defKon.ToString()), "Identity default düşürme");
            }
            catch { }

            try
            {
                // Only plain named indexes are dropped here. Indexes that back a primary key or
                // unique constraint cannot be removed with DROP INDEX, so unique constraints are
                // handled in the next block.
                DataTable indRes = new DataTable();
                SqlDataAdapter ida = new SqlDataAdapter(
                    "SELECT i.name FROM sys.indexes i WHERE i.object_id = OBJECT_ID(N'" + tStr + "') AND i.is_primary_key = 0 AND i.is_unique_constraint = 0 AND i.name IS NOT NULL " +
                    "AND EXISTS (SELECT 1 FROM sys.index_columns ic INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
                    "WHERE ic.object_id = i.object_id AND ic.index_id = i.index_id AND c.name = N'" + cStr + "')", sqlconnection);
                ida.Fill(indRes);
                for (int r = 0; r < indRes.Rows.Count; r++)
                {
                    string idxAdi = Convert.ToString(indRes.Rows[r][0]);
                    if (!string.IsNullOrEmpty(idxAdi))
                        SqlKomutuCalistir(sqlconnection, "DROP INDEX " + SqlKimlik(idxAdi) + " ON " + tAdi, "Identity index düşürme");
                }
            }
            catch { }
            try
            {
                // Unique constraints that include the column are dropped with ALTER TABLE ... DROP
                // CONSTRAINT. Each drop failure is logged, and the loop continues.
                DataTable uqRes = new DataTable();
                SqlDataAdapter uqa = new SqlDataAdapter(
                    "SELECT kc.name FROM sys.key_constraints kc WHERE kc.parent_object_id = OBJECT_ID(N'" + tStr + "') AND kc.[type] = 'UQ' " +
                    "AND EXISTS (SELECT 1 FROM sys.index_columns ic INNER JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id " +
                    "WHERE ic.object_id = kc.parent_object_id AND ic.index_id = kc.unique_index_id AND c.name = N'" + cStr + "')", sqlconnection);
                uqa.Fill(uqRes);
                for (int u = 0; u < uqRes.Rows.Count; u++)
                {
                    string uqAdi = Convert.ToString(uqRes.Rows[u][0]);
                    if (!string.IsNullOrEmpty(uqAdi))
                        SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " DROP CONSTRAINT " + SqlKimlik(uqAdi), "Identity unique düşürme");
                }
            }
            catch { }

            try
            {
                // Each step returns on failure. A failed drop leaves the column in place, while a
                // failed add after a successful drop leaves the table without the column.
                if (!SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " DROP COLUMN " + cAdi, "Identity kolon silme")) return;
                if (!SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " ADD " + cAdi + " " + tbltype.ToString() + " IDENTITY(1,1) NOT NULL", "Identity kolon ekleme")) return;

                // The key is restored on the new column only if this method removed it and no
                // primary key exists now. It gets the name PK_ plus the table name.
                if (pkVardiBizdenDusur)
                {
                    object pkHala = SqlSkaleriAl(sqlconnection, "SELECT COUNT(*) FROM sys.key_constraints WHERE parent_object_id = OBJECT_ID(N'" + tStr + "') AND [type] = 'PK'");
                    if (pkHala == null || Convert.ToInt32(pkHala) == 0)
                        SqlKomutuCalistir(sqlconnection, "ALTER TABLE " + tAdi + " ADD CONSTRAINT " + SqlKimlik("PK_" + tableName) + " PRIMARY KEY (" + cAdi + ")", "Identity PK ekleme");
                }

                // For a table with rows, the identity is reseeded to the largest value in the
                // column, so the next insert gets that value plus 1. For example, rows numbered 1
                // to 5 reseed to 5, and the next row gets 6.
                object satirSay = SqlSkaleriAl(sqlconnection, "SELECT COUNT(*) FROM " + tAdi);
                if (satirSay != null && Convert.ToInt32(satirSay) > 0)
                {
                    object maxDeger = SqlSkaleriAl(sqlconnection, "SELECT ISNULL(MAX(" + cAdi + "), 0) FROM " + tAdi);
                    long seed = 1;
                    // A MAX of NULL is turned into 0 by ISNULL. If the conversion throws, the seed
                    // falls back to 1.
                    try { seed = Convert.ToInt64(maxDeger); } catch { seed = 1; }
                    SqlKomutuCalistir(sqlconnection, "DBCC CHECKIDENT (N'" + tStr + "', RESEED, " + seed.ToString() + ")", "Identity reseed");
                }
            }
            catch (Exception hata)
            {
                // Any exception during the rebuild, including one from the scalar lookups, is
                // recorded with the table and column names.
                this.HataliSorgularVeMEsajlari.Add("Sorgu Identity Güncelleme : Tablo : " + tableName + " Kolon : " + columnName + "\nHata Mesajı :" + hata.ToString());
            }
        }
    }
}
