/*
 * Reads Excel workbooks through the Jet OLE DB 4.0 provider in Excel 8.0 mode. Each method takes a
 * fresh connection from ReturnConnection, opens it, does one job and closes it. The jobs are
 * listing sheet names, loading one sheet into a DataTable, or only testing that the file opens.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
namespace Kutuphanem
{
    public class ExcelReader
    {
        private string fileNamem;
        public ExcelReader(string fileName)
        {
            fileNamem = fileName;
        }
        /// <summary>
        /// Makes two passes over the schema: the first counts table names that contain no
        /// underscore so the result array can be sized, and the second copies those names in order.
        /// For example, names "A$" and "A$_B" give ["A$"]. Returns null when the file cannot be
        /// opened or has no tables; errors are swallowed.
        /// </summary>
        public string[] LoadSchemaFromFile()
        {
            string[] val = null;
            string[] arr = null;
            OleDbConnection cnn = ReturnConnection;
            try
            {
                cnn.Open();
                DataTable dt = cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null });
                if (dt.Rows.Count > 0)
                {
                    arr = new string[dt.Rows.Count];
                    int i = 0;
                    int o = 0;
                    int t = 0;
                    char[] chrs = "_".ToCharArray();
                    foreach (DataRow dr in dt.Rows)
                    {
                        arr[i] = dr["TABLE_NAME"].ToString();
                        if (arr[i].Split(chrs).Length == 1)
                            t++;
                        i++;
                    }
                    val = new string[t];
                    i = 0;
                    for (i = 0; i < arr.Length; i++)
                    {
                        if (arr[i].Split(chrs).Length == 1)
                        {
                            val[o] = arr[i];
                            o++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (cnn != null && cnn.State == ConnectionState.Open)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return val;
        }
        public DataTable belirli_sheet_yukle(string sheet_adi)
        {
            OleDbConnection cnn = ReturnConnection;
            DataTable dt = null;
            try
            {
                cnn.Open();
                // The sheet name is placed inside brackets, so a name such as "Sheet1$" selects
                // that whole sheet.
                OleDbDataAdapter da = new OleDbDataAdapter("select * from [" + sheet_adi + "]", cnn);
                dt = new DataTable();
                da.Fill(dt);
            }
            catch (Exception ex)
            {
                // On failure the error is shown and dt is returned as it is: null if opening
                // failed, otherwise the table as filled so far.
                Kutuphanem.messageboxlarım.hata_mesaj(ex.Message, "Hata");
            }
            finally
            {
                if (cnn != null && cnn.State == ConnectionState.Open)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
            return dt;
        }
        public OleDbConnection ReturnConnection
        {
            get
            {
                // Each access builds a new, unopened connection that the caller must open and
                // close.
                return new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileNamem + ";Jet OLEDB:Engine Type=5; Extended Properties=Excel 8.0");
            }
        }
        public bool TestFile
        {
            get
            {
                // True only if the file opens with this provider; any exception gives false.
                try
                {
                    OleDbConnection cnn = ReturnConnection;
                    cnn.Open();
                    cnn.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
