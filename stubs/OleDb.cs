// Stands in for Jet OLE DB (Microsoft.Jet.OLEDB.4.0) off Windows, where Mono's System.Data.OleDb
// is not implemented. Only the members that ExcelReader and SqlModelMigration call are here.
// An Excel connection ("Extended Properties=Excel ...") is read through ExcelDataReader; any other
// Data Source (the Access model file) is handed on to SQLite through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        VarChar = 200
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Liste = new List<OleDbParameter>();

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = parameterName, OleDbType = oleDbType };
            Liste.Add(p);
            return p;
        }

        public void Clear()
        {
            Liste.Clear();
        }
    }

    public class OleDbConnection : IDisposable
    {
        private readonly string dosya;
        private readonly bool excel;
        private SqliteConnection sqlite;
        private DataSet sayfalar;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            dosya = Convert.ToString(b["Data Source"]);
            object ek;
            excel = b.TryGetValue("Extended Properties", out ek) && Convert.ToString(ek).StartsWith("Excel", StringComparison.OrdinalIgnoreCase);
        }

        public ConnectionState State { get; private set; }

        /// <summary>
        /// Opening an already open connection starts over in this stub, whereas OleDbConnection
        /// throws InvalidOperationException.
        /// </summary>
        public void Open()
        {
            if (excel)
            {
                // The whole workbook is read here: each sheet becomes a table of its raw rows.
                sayfalar = new DataSet();
                using (FileStream akis = File.Open(dosya, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (IExcelDataReader okuyucu = ExcelReaderFactory.CreateReader(akis))
                {
                    do
                    {
                        DataTable sayfa = sayfalar.Tables.Add(okuyucu.Name);
                        while (okuyucu.Read())
                        {
                            while (sayfa.Columns.Count < okuyucu.FieldCount)
                                sayfa.Columns.Add("F" + (sayfa.Columns.Count + 1), typeof(object));
                            object[] satir = new object[okuyucu.FieldCount];
                            for (int i = 0; i < satir.Length; i++)
                                satir[i] = okuyucu.GetValue(i);
                            sayfa.Rows.Add(satir);
                        }
                    } while (okuyucu.NextResult());
                }
            }
            else
            {
                sqlite = new SqliteConnection("Data Source=" + dosya);
                sqlite.Open();
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Dispose();
            sqlite = null;
            sayfalar = null;
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Schema and restrictions are ignored here, and only a TABLE_NAME column is given, unlike
        /// OleDbConnection, whose table schema also has TABLE_TYPE and other columns and is
        /// filtered by the restrictions.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            AcikOlmali();
            DataTable tablo = new DataTable();
            tablo.Columns.Add("TABLE_NAME");
            if (excel)
            {
                foreach (DataTable sayfa in sayfalar.Tables)
                    tablo.Rows.Add(sayfa.TableName + "$");
            }
            else
            {
                using (SqliteCommand k = new SqliteCommand("select name from sqlite_master where type = 'table'", sqlite))
                using (SqliteDataReader r = k.ExecuteReader())
                    while (r.Read())
                        tablo.Rows.Add(r.GetString(0));
            }
            return tablo;
        }

        private void AcikOlmali()
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
        }

        internal SqliteCommand SqliteKomutu(string sql, OleDbParameterCollection parametreler)
        {
            AcikOlmali();
            if (excel)
                throw new NotSupportedException("Only select * from [Sheet$] is read from an Excel file: " + sql);
            SqliteCommand k = new SqliteCommand(sql, sqlite);
            foreach (OleDbParameter p in parametreler.Liste)
                k.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            return k;
        }

        // "select * from [Sayfa1$]": the sheet's first row gives the column names, as Jet's HDR=Yes.
        internal int SayfaDoldur(string sql, DataTable hedef)
        {
            AcikOlmali();
            Match m = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+\[(.+)\$\]\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException("Only select * from [Sheet$] is read from an Excel file: " + sql);
            DataTable sayfa = sayfalar.Tables[m.Groups[1].Value];
            if (sayfa == null)
                throw new InvalidOperationException("'" + m.Groups[1].Value + "$' is not a valid name. The workbook has no such sheet.");

            // The first row is always taken as the header, as if HDR=Yes, whatever the Extended
            // Properties say; Jet reads the first row as data when HDR=No.
            for (int i = 0; i < sayfa.Columns.Count; i++)
            {
                object baslik = sayfa.Rows.Count > 0 ? sayfa.Rows[0][i] : null;
                string ad = baslik == null || baslik == DBNull.Value || baslik.ToString() == "" ? "F" + (i + 1) : baslik.ToString();
                hedef.Columns.Add(ad, KolonTipi(sayfa, i));
            }
            for (int r = 1; r < sayfa.Rows.Count; r++)
            {
                DataRow satir = hedef.NewRow();
                for (int i = 0; i < sayfa.Columns.Count; i++)
                {
                    object deger = sayfa.Rows[r][i];
                    satir[i] = deger == null || deger == DBNull.Value ? DBNull.Value : Convert.ChangeType(deger, hedef.Columns[i].DataType);
                }
                hedef.Rows.Add(satir);
            }
            return sayfa.Rows.Count > 0 ? sayfa.Rows.Count - 1 : 0;
        }

        // A column whose values all have one type takes that type; a mixed column is read as text.
        private static Type KolonTipi(DataTable sayfa, int kolon)
        {
            Type tip = null;
            for (int r = 1; r < sayfa.Rows.Count; r++)
            {
                object deger = sayfa.Rows[r][kolon];
                if (deger == null || deger == DBNull.Value) continue;
                if (tip != null && tip != deger.GetType()) return typeof(string);
                tip = deger.GetType();
            }
            return tip ?? typeof(string);
        }

        internal bool Excel
        {
            get { return excel; }
        }
    }

    public class OleDbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand k = Connection.SqliteKomutu(CommandText, parameters))
                return k.ExecuteNonQuery();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand { CommandText = selectCommandText, Connection = selectConnection };
        }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>
        /// The connection must already be open here, unlike DbDataAdapter.Fill, which opens a
        /// closed connection and closes it again.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection baglanti = SelectCommand.Connection;
            if (baglanti.Excel)
                return baglanti.SayfaDoldur(SelectCommand.CommandText, dataTable);
            using (SqliteCommand k = baglanti.SqliteKomutu(SelectCommand.CommandText, SelectCommand.Parameters))
            using (SqliteDataAdapter a = new SqliteDataAdapter(k))
                return a.Fill(dataTable);
        }
    }
}
