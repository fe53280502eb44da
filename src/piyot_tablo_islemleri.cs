/*
 * Reshapes DataTables for display. piyot_tablo2 swaps rows and columns, piyot_tablo_1 builds a
 * cross table from three chosen columns, and datagridi_tabloya_don copies a DataGridView's cells
 * into a new DataTable. Each result is a new table whose columns are string-typed; the source
 * tables are only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace Kutuphanem
{
   public class piyot_tablo_islemleri
    {
       /// <summary>
       /// Each distinct value of columnX becomes a result column, and each remaining source column
       /// becomes a result row whose cells hold that column's value from each source row. For
       /// example, source columns Key, P, Q with rows (a,1,2) and (b,3,4) give columns Key, a, b
       /// and rows P: 1, 3 and Q: 2, 4. An empty columnX means the first column.
       /// </summary>
       public static System.Data.DataTable piyot_tablo2(System.Data.DataTable table,string columnX ,params string[] columnsToIgnore)
        {
            DataTable result = new DataTable();

            if (columnX == "")
                columnX = table.Columns[0].ColumnName;
            result.Columns.Add(columnX);

            List<string> columnsToInvert = new List<string>();
            List<string> columnsToIgnoreList = new List<string>();

            if (columnsToIgnore.Length > 0)
                columnsToIgnoreList.AddRange(columnsToIgnore);
            if (!columnsToIgnoreList.Contains(columnX))
                columnsToIgnoreList.Add(columnX);

            //Generating columns
            foreach (DataRow dr in table.Rows)
            {
                string val = dr[columnX].ToString();
                if (!columnsToInvert.Contains(val))
                {
                    columnsToInvert.Add(val);
                    result.Columns.Add(val);
                }
                else
                {
                    // Duplicate columnX values throw, because each value must name its own result
                    // column.
                    throw new Exception("The inversion used must have unique values for column " + columnX);
                }
            }

            //Generating rows
            foreach (DataColumn col in table.Columns)
            {
                // Source columns listed in columnsToIgnore, columnX itself and any column whose
                // name equals a columnX value produce no row.
                if (!columnsToInvert.Contains(col.ColumnName) && !columnsToIgnoreList.Contains(col.ColumnName))
                {
                    DataRow resultRow = result.NewRow();
                    resultRow[0] = col.ColumnName;
                    result.Rows.Add(resultRow);
                }

            }
            for (int i = 0; i < result.Rows.Count; i++)
            {
                for (int j = 1; j < result.Columns.Count; j++ )
                {
                    // Result column j stands for source row j - 1, because column 0 holds the row
                    // labels.
                    result.Rows[i][j] = table.Rows[j - 1][result.Rows[i][0].ToString()].ToString();
                }
            }
            return result;
       }

       /// <summary>
       /// Distinct columnX values become columns and distinct columnY values become rows, both in
       /// first-seen order; each cell takes veri_z from the source rows that match that row and
       /// column. An empty columnX means the first column, and an empty columnY or veri_z throws. A
       /// columnX value equal to columnY throws DuplicateNameException when its column is added.
       /// </summary>
       public static System.Data.DataTable piyot_tablo_1(System.Data.DataTable tablo, string columnX, string columnY, String veri_z, string bos_deger,bool toplanacak_deger)
       {
           DataTable result = new DataTable();
           if (columnX == "")
               columnX = tablo.Columns[0].ColumnName;
           result.Columns.Add(columnY);

          
           List<string> columnsToInvert = new List<string>();

          
          //kolon değerleri alınacak
           foreach (DataRow dr in tablo.Rows)
           {
               string val = dr[columnX].ToString();
               if (!columnsToInvert.Contains(val))
               {
                   columnsToInvert.Add(val);
                   result.Columns.Add(val);
               }
           }
           
           //Generating rows
           if (columnY != "" && veri_z != "")
           {
               List<string> satır_kayıtlarım = new List<string>();

               foreach (DataRow dr1 in tablo.Rows)
               {
                   if (!satır_kayıtlarım.Contains(dr1[columnY].ToString()))
                       satır_kayıtlarım.Add(dr1[columnY].ToString());
               }

               foreach (string Satirkayıt in satır_kayıtlarım)
               {
                   DataRow resultRow = result.NewRow();
                   resultRow[0] = Satirkayıt;
                   // Brackets and backslashes in the column name, and quotes in the value, are
                   // escaped so that Select reads the filter literally.
                   DataRow[] selectRows = tablo.Select("[" + columnY.Replace("\\", "\\\\").Replace("]", "\\]") + "]='" + Satirkayıt.Replace("'", "''") + "'");
                   foreach (DataRow onerow in selectRows)
                   {
                       string kolondegeri = onerow[columnX].ToString();
                       foreach (DataColumn dcol in result.Columns)
                       {
                           if (dcol.ColumnName==kolondegeri)
                           {
                               // When summing, the first value meets an empty DBNull cell,
                               // Convert.ToDecimal throws, and the catch stores the raw value;
                               // later values are added as decimals. For example, 2 then 3 gives
                               // "2", then 5. A value that will not convert is kept only if the
                               // cell is still empty.
                               if (toplanacak_deger)
                               {
                                   try
                                   {
                                       resultRow[kolondegeri] = Convert.ToDecimal(resultRow[kolondegeri]) + Convert.ToDecimal(onerow[veri_z]);
                                   }
                                   catch
                                   {
                                       if (resultRow[kolondegeri].ToString() == "")
                                           resultRow[kolondegeri] = onerow[veri_z];
                                   }
                               }
                               else
                               {
                                   // Without summing, the last matching source row wins.
                                   resultRow[kolondegeri] = onerow[veri_z];                                 
                               }
                           }
                       }
                   }

                   result.Rows.Add(resultRow);
               }
           }
           else
           {
               throw new Exception("The columns to perform inversion are not provided");
           }
           // Afterwards every empty cell, including those in the label column, is filled with
           // bos_deger.
           if (bos_deger!="")
           {
               foreach (DataRow drrow in result.Rows)
               {
                   foreach (DataColumn dcol in result.Columns)
                   {
                       if (drrow[dcol.ColumnName].ToString()=="")
                           drrow[dcol.ColumnName] = bos_deger;
                   }

               }
           }
           return result;
       }


       public static DataTable datagridi_tabloya_don(DataGridView dtgrid)
       {
          DataTable dtblo = new DataTable();
          dtblo.Rows.Clear();

          // The grid's last column is not copied; header texts become column names, so two equal
          // headers throw DuplicateNameException.
          for (int i = 0; i < dtgrid.Columns.Count-1; i++)
          {
              dtblo.Columns.Add(dtgrid.Columns[i].HeaderCell.Value.ToString());
          }

            // The last three grid rows are not copied, so a grid with three rows or fewer gives an
            // empty table.
            for (int i = 0; i < dtgrid.Rows.Count - 3; i++)
            {
                dtblo.Rows.Add();
                for (int j = 0; j < dtgrid.Columns.Count - 1; j++)
                {
                    dtblo.Rows[i][j] = dtgrid.Rows[i].Cells[j].Value;
                }
            }
            return dtblo;
       }
    }
}
