// Stands in for SQL Server off Windows: no SQL Server runs here, so SqlConnection, SqlCommand and
// SqlDataAdapter work on a plain in-memory server (SqlBellekSunucusu). It holds tables, their
// columns and primary keys (no rows), applies the DDL that SqlModelMigration sends and answers its
// catalog queries. Only the members that SqlModelMigration calls are here.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        private readonly string dataSource;
        private readonly string catalog;

        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            object deger;
            // Only the data source and initial catalog keywords are read, so synonyms such as
            // Server or Database are ignored here, though SqlConnection accepts them.
            dataSource = b.TryGetValue("data source", out deger) ? Convert.ToString(deger) : "";
            catalog = b.TryGetValue("initial catalog", out deger) ? Convert.ToString(deger) : "";
            // A missing catalog means master in this stub, whereas SQL Server opens the login's
            // default database.
            if (catalog == "")
                catalog = "master";
        }

        public string Database
        {
            get { return catalog; }
        }

        internal Dictionary<string, SqlBellekSunucusu.Tablo> Veritabani { get; private set; }

        /// <summary>
        /// Open never contacts a server and creates the named database if it does not exist yet.
        /// SqlConnection fails on an unknown catalog and throws when the connection is already
        /// open.
        /// </summary>
        public void Open()
        {
            Veritabani = SqlBellekSunucusu.Veritabani(dataSource, catalog);
        }

        public void Close()
        {
            Veritabani = null;
        }

        internal Dictionary<string, SqlBellekSunucusu.Tablo> AcikVeritabani()
        {
            if (Veritabani == null)
                throw new InvalidOperationException("The connection is not open.");
            return Veritabani;
        }
    }

    public class SqlParameterCollection
    {
        internal readonly Dictionary<string, object> Degerler = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A repeated name overwrites the earlier value here and nothing is returned, unlike
        /// SqlParameterCollection, which adds another parameter and returns the SqlParameter.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Degerler[parameterName] = value;
        }
    }

    public class SqlCommand
    {
        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlConnection Connection { get; set; }
        public string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout is kept but never applied.
        /// </summary>
        public int CommandTimeout { get; set; }

        public SqlParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            SqlBellekSunucusu.Uygula(Connection.AcikVeritabani(), CommandText);
            return -1;
        }

        public object ExecuteScalar()
        {
            return SqlBellekSunucusu.Skaler(Connection.AcikVeritabani(), CommandText);
        }
    }

    public class SqlDataAdapter
    {
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand { CommandText = selectCommandText, Connection = selectConnection };
        }

        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            // The connection must already be open, unlike DbDataAdapter.Fill, which opens a closed
            // connection itself.
            SqlBellekSunucusu.Sorgu(SelectCommand.Connection.AcikVeritabani(), SelectCommand.CommandText, SelectCommand.Parameters.Degerler, dataTable);
            // Rows already in the table are counted too, whereas DbDataAdapter.Fill returns only
            // the rows it added or refreshed.
            return dataTable.Rows.Count;
        }
    }

    /// <summary>
    /// The in-memory server. Databases are keyed by data source and catalog and live as long as the
    /// process. Names match without regard to case. Calistir is the host's way to create tables.
    /// </summary>
    public static class SqlBellekSunucusu
    {
        internal class Kolon
        {
            public string Ad, Tip;
            public short Prec, Length;
            public object Scale;
            public bool Identity, Nullable;
        }

        internal class Tablo
        {
            public string Ad, PkAdi;
            public List<Kolon> Kolonlar = new List<Kolon>();
            public List<string> PkKolonlari = new List<string>();

            public Kolon Kolon(string ad)
            {
                return Kolonlar.Find(k => string.Equals(k.Ad, ad, StringComparison.OrdinalIgnoreCase));
            }

            public bool Anahtarda(string kolon)
            {
                return PkKolonlari.Any(k => string.Equals(k, kolon, StringComparison.OrdinalIgnoreCase));
            }
        }

        private static readonly Dictionary<string, Dictionary<string, Tablo>> veritabanlari = new Dictionary<string, Dictionary<string, Tablo>>(StringComparer.OrdinalIgnoreCase);

        private const string Ad = @"(\[(?:[^\]]|\]\])*\]|[\w#@$]+)";
        private const string Metin = @"N?'((?:[^']|'')*)'";
        private const RegexOptions Se = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>Runs a DDL statement on the database of the given data source and catalog.</summary>
        public static void Calistir(string dataSource, string initialCatalog, string sql)
        {
            Uygula(Veritabani(dataSource, string.IsNullOrEmpty(initialCatalog) ? "master" : initialCatalog), sql);
        }

        internal static Dictionary<string, Tablo> Veritabani(string dataSource, string catalog)
        {
            lock (veritabanlari)
            {
                Dictionary<string, Tablo> db;
                if (!veritabanlari.TryGetValue(dataSource + "|" + catalog, out db))
                    veritabanlari[dataSource + "|" + catalog] = db = new Dictionary<string, Tablo>(StringComparer.OrdinalIgnoreCase);
                return db;
            }
        }

        private static Exception Hata(string sql, string mesaj)
        {
            return new InvalidOperationException(mesaj + " Statement: " + sql);
        }

        private static string AdCoz(string ad)
        {
            return ad.StartsWith("[") ? ad.Substring(1, ad.Length - 2).Replace("]]", "]") : ad;
        }

        private static string MetinCoz(string metin)
        {
            return metin.Replace("''", "'");
        }

        private static Tablo TabloBul(Dictionary<string, Tablo> db, string sql, string ad)
        {
            Tablo t;
            if (!db.TryGetValue(ad, out t))
                throw Hata(sql, "Invalid object name '" + ad + "'.");
            return t;
        }

        private static Kolon KolonBul(Tablo t, string sql, string ad)
        {
            Kolon k = t.Kolon(ad);
            if (k == null)
                throw Hata(sql, "Invalid column name '" + ad + "'.");
            return k;
        }

        // object_id('T') or OBJECT_ID(N'T'): the table, or null when there is none.
        private static Tablo NesneTablosu(Dictionary<string, Tablo> db, string sql)
        {
            Match m = Regex.Match(sql, @"object_id\(\s*" + Metin + @"\s*\)", Se);
            Tablo t = null;
            if (m.Success)
                db.TryGetValue(MetinCoz(m.Groups[1].Value), out t);
            return t;
        }

        private static string KolonAdi(string sql)
        {
            Match m = Regex.Match(sql, @"(?:c\.name\s*=\s*|OBJECT_ID\(N'(?:[^']|'')*'\),\s*)" + Metin, Se);
            return m.Success ? MetinCoz(m.Groups[1].Value) : null;
        }

        // "[Ad] nvarchar(50) IDENTITY(1,1) NOT NULL": syscolumns' prec, scale and length as SQL Server gives them.
        private static Kolon KolonTanimi(string sql, string tanim)
        {
            // Only a name, a type with an optional size, IDENTITY and NULL or NOT NULL are
            // accepted. A DEFAULT, COLLATE or inline PRIMARY KEY that SQL Server accepts is
            // reported as incorrect syntax.
            Match m = Regex.Match(tanim.Trim(), "^" + Ad + @"\s+(\w+)\s*(?:\(([^)]*)\))?\s*(IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\))?\s*(NOT\s+NULL|NULL)?$", Se);
            if (!m.Success)
                throw Hata(sql, "Incorrect syntax near '" + tanim.Trim() + "'.");
            Kolon k = new Kolon { Ad = AdCoz(m.Groups[1].Value), Tip = m.Groups[2].Value.ToLowerInvariant(), Identity = m.Groups[4].Success };
            k.Nullable = !k.Identity && !Regex.IsMatch(m.Groups[5].Value, "^NOT", RegexOptions.IgnoreCase);
            string[] boyut = m.Groups[3].Success ? m.Groups[3].Value.Split(',').Select(s => s.Trim()).ToArray() : new string[0];
            int uzunluk = boyut.Length == 0 ? 1 : string.Equals(boyut[0], "MAX", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(boyut[0], CultureInfo.InvariantCulture);
            switch (k.Tip)
            {
                case "int": Boyut(k, 10, 0, 4); break;
                case "bigint": Boyut(k, 19, 0, 8); break;
                case "smallint": Boyut(k, 5, 0, 2); break;
                case "tinyint": Boyut(k, 3, 0, 1); break;
                case "bit": Boyut(k, 1, 0, 1); break;
                // A size such as float(24) is ignored here, so the column keeps precision 53 and
                // length 8. SQL Server stores float(1) to float(24) as real, with length 4.
                case "float": Boyut(k, 53, null, 8); break;
                case "money": Boyut(k, 19, 4, 8); break;
                case "datetime": Boyut(k, 23, 3, 8); break;
                case "date": Boyut(k, 10, 0, 3); break;
                case "uniqueidentifier": Boyut(k, 0, null, 16); break;
                case "text": case "ntext": case "image": Boyut(k, 0, null, 16); break;
                case "decimal": case "numeric":
                    int p = boyut.Length > 0 ? uzunluk : 18;
                    Boyut(k, p, boyut.Length > 1 ? int.Parse(boyut[1], CultureInfo.InvariantCulture) : 0, p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17);
                    break;
                case "varchar": case "char": case "varbinary": case "binary": Boyut(k, uzunluk, null, uzunluk); break;
                case "nvarchar": case "nchar": Boyut(k, uzunluk, null, uzunluk == -1 ? -1 : 2 * uzunluk); break;
                // Types not listed above, such as datetime2, real, time or xml, are rejected here
                // although SQL Server has them.
                default: throw Hata(sql, "Cannot find data type " + k.Tip + ".");
            }
            // The scale of a decimal or numeric identity column is not checked, so decimal(10,2)
            // IDENTITY is accepted here, which SQL Server rejects.
            if (k.Identity && !new[] { "int", "bigint", "smallint", "tinyint", "decimal", "numeric" }.Contains(k.Tip))
                throw Hata(sql, "Identity column '" + k.Ad + "' must be of data type int, bigint, smallint, tinyint, or decimal or numeric with a scale of 0.");
            return k;
        }

        private static void Boyut(Kolon k, int prec, object scale, int length)
        {
            k.Prec = (short)prec;
            k.Scale = scale ?? DBNull.Value;
            k.Length = (short)length;
        }

        private static void KolonEkle(Tablo t, string sql, Kolon k)
        {
            if (t.Kolon(k.Ad) != null)
                throw Hata(sql, "Column names in each table must be unique. Column name '" + k.Ad + "' is specified more than once.");
            if (k.Identity && t.Kolonlar.Any(x => x.Identity))
                throw Hata(sql, "Multiple identity columns specified for table '" + t.Ad + "'.");
            t.Kolonlar.Add(k);
        }

        private static void AnahtarEkle(Tablo t, string sql, string ad, string kolonlar)
        {
            if (t.PkAdi != null)
                throw Hata(sql, "Table '" + t.Ad + "' already has a primary key defined on it.");
            List<string> liste = new List<string>();
            foreach (string parca in kolonlar.Split(','))
            {
                Kolon k = KolonBul(t, sql, AdCoz(Regex.Replace(parca.Trim(), @"\s+(ASC|DESC)$", "", RegexOptions.IgnoreCase)));
                if (k.Nullable)
                    throw Hata(sql, "Cannot define PRIMARY KEY constraint on nullable column '" + k.Ad + "' in table '" + t.Ad + "'.");
                liste.Add(k.Ad);
            }
            t.PkAdi = ad;
            t.PkKolonlari = liste;
        }

        // Splits on the commas that are not inside parentheses.
        private static List<string> Parcala(string govde)
        {
            List<string> parcalar = new List<string>();
            int derinlik = 0, bas = 0;
            for (int i = 0; i < govde.Length; i++)
            {
                if (govde[i] == '(') derinlik++;
                else if (govde[i] == ')') derinlik--;
                else if (govde[i] == ',' && derinlik == 0)
                {
                    parcalar.Add(govde.Substring(bas, i - bas));
                    bas = i + 1;
                }
            }
            parcalar.Add(govde.Substring(bas));
            return parcalar;
        }

        private const string Anahtar = @"PRIMARY\s+KEY\s*(?:CLUSTERED|NONCLUSTERED)?\s*\(([^)]*)\)";

        internal static void Uygula(Dictionary<string, Tablo> db, string sql)
        {
            lock (db)
            {
                string s = sql.Trim();
                Match m;
                if ((m = Regex.Match(s, @"^CREATE\s+TABLE\s+" + Ad + @"\s*\((.*)\)$", Se)).Success)
                {
                    string ad = AdCoz(m.Groups[1].Value);
                    if (db.ContainsKey(ad))
                        throw Hata(sql, "There is already an object named '" + ad + "' in the database.");
                    Tablo t = new Tablo { Ad = ad };
                    foreach (string parca in Parcala(m.Groups[2].Value))
                    {
                        Match c = Regex.Match(parca.Trim(), @"^CONSTRAINT\s+" + Ad + @"\s+" + Anahtar, Se);
                        if (c.Success)
                            AnahtarEkle(t, sql, AdCoz(c.Groups[1].Value), c.Groups[2].Value);
                        else
                            KolonEkle(t, sql, KolonTanimi(sql, parca));
                    }
                    db[ad] = t;
                }
                else if ((m = Regex.Match(s, @"^ALTER\s+TABLE\s+" + Ad + @"\s+(.*)$", Se)).Success)
                {
                    Tablo t = TabloBul(db, sql, AdCoz(m.Groups[1].Value));
                    string geri = m.Groups[2].Value.Trim();
                    Match a;
                    if ((a = Regex.Match(geri, @"^ADD\s+CONSTRAINT\s+" + Ad + @"\s+" + Anahtar + "$", Se)).Success)
                        AnahtarEkle(t, sql, AdCoz(a.Groups[1].Value), a.Groups[2].Value);
                    else if ((a = Regex.Match(geri, @"^ADD\s+(.*)$", Se)).Success)
                        KolonEkle(t, sql, KolonTanimi(sql, a.Groups[1].Value));
                    else if ((a = Regex.Match(geri, @"^ALTER\s+COLUMN\s+(.*)$", Se)).Success)
                    {
                        Kolon yeni = KolonTanimi(sql, a.Groups[1].Value);
                        Kolon eski = KolonBul(t, sql, yeni.Ad);
                        if (yeni.Identity)
                            throw Hata(sql, "Incorrect syntax near the keyword 'IDENTITY'.");
                        if (t.Anahtarda(eski.Ad))
                            throw Hata(sql, "The object '" + t.PkAdi + "' is dependent on column '" + eski.Ad + "'.");
                        yeni.Ad = eski.Ad;
                        yeni.Identity = eski.Identity;
                        t.Kolonlar[t.Kolonlar.IndexOf(eski)] = yeni;
                    }
                    else if ((a = Regex.Match(geri, @"^DROP\s+COLUMN\s+" + Ad + "$", Se)).Success)
                    {
                        Kolon k = KolonBul(t, sql, AdCoz(a.Groups[1].Value));
                        if (t.Anahtarda(k.Ad))
                            throw Hata(sql, "The object '" + t.PkAdi + "' is dependent on column '" + k.Ad + "'.");
                        t.Kolonlar.Remove(k);
                    }
                    else if ((a = Regex.Match(geri, @"^DROP\s+CONSTRAINT\s+" + Ad + "$", Se)).Success)
                    {
                        string ad = AdCoz(a.Groups[1].Value);
                        if (!string.Equals(ad, t.PkAdi, StringComparison.OrdinalIgnoreCase))
                            throw Hata(sql, "'" + ad + "' is not a constraint.");
                        t.PkAdi = null;
                        t.PkKolonlari = new List<string>();
                    }
                    else
                        throw Hata(sql, "Statement not known to the SQL Server stand-in.");
                }
                else if ((m = Regex.Match(s, @"^DROP\s+INDEX\s+" + Ad + @"\s+ON\s+" + Ad + "$", Se)).Success)
                {
                    TabloBul(db, sql, AdCoz(m.Groups[2].Value));
                    // Only primary keys are held, and they are dropped as constraints.
                    throw Hata(sql, "Cannot drop the index '" + AdCoz(m.Groups[1].Value) + "', because it does not exist.");
                }
                else if ((m = Regex.Match(s, @"^DBCC\s+CHECKIDENT\s*\(\s*" + Metin + @"\s*,\s*RESEED\s*,\s*-?\d+\s*\)$", Se)).Success)
                {
                    // Only the table and its identity column are checked. No seed is held, so the
                    // reseed value has no effect.
                    Tablo t = TabloBul(db, sql, MetinCoz(m.Groups[1].Value));
                    if (!t.Kolonlar.Any(k => k.Identity))
                        throw Hata(sql, "Table '" + t.Ad + "' does not have the identity property.");
                }
                else
                    throw Hata(sql, "Statement not known to the SQL Server stand-in.");
            }
        }

        internal static object Skaler(Dictionary<string, Tablo> db, string sql)
        {
            lock (db)
            {
                string s = sql.Trim();
                Tablo t = NesneTablosu(db, s);
                Match m;
                if (Regex.IsMatch(s, @"COLUMNPROPERTY\(OBJECT_ID\(", Se))
                {
                    Kolon k = t == null ? null : t.Kolon(KolonAdi(s));
                    // A missing table or column gives 0 here, where COLUMNPROPERTY gives NULL.
                    return k != null && k.Identity ? 1 : 0;
                }
                // No foreign keys or default constraints are held, so these two queries always
                // give 0 and null.
                if (Regex.IsMatch(s, @"^SELECT COUNT\(\*\) FROM sys\.foreign_key_columns ", Se))
                    return 0;
                if (Regex.IsMatch(s, @"^SELECT dc\.name FROM sys\.default_constraints ", Se))
                    return null;
                if (Regex.IsMatch(s, @"^SELECT kc\.name FROM sys\.key_constraints kc .*\[type\] = 'PK'", Se))
                    return t != null && t.Anahtarda(KolonAdi(s)) ? t.PkAdi : null;
                if (Regex.IsMatch(s, @"^SELECT COUNT\(\*\) FROM sys\.index_columns ic INNER JOIN sys\.key_constraints kc .*\[type\] = 'PK'$", Se))
                    return t == null ? 0 : t.PkKolonlari.Count;
                if (Regex.IsMatch(s, @"^SELECT COUNT\(\*\) FROM sys\.key_constraints WHERE .*\[type\] = 'PK'$", Se))
                    return t != null && t.PkAdi != null ? 1 : 0;
                // Tables hold no rows, so once the names are found a row count and
                // ISNULL(MAX(column), 0) always give 0.
                if ((m = Regex.Match(s, @"^SELECT COUNT\(\*\) FROM " + Ad + "$", Se)).Success)
                {
                    TabloBul(db, sql, AdCoz(m.Groups[1].Value));
                    return 0;
                }
                if ((m = Regex.Match(s, @"^SELECT ISNULL\(MAX\(" + Ad + @"\), 0\) FROM " + Ad + "$", Se)).Success)
                {
                    KolonBul(TabloBul(db, sql, AdCoz(m.Groups[2].Value)), sql, AdCoz(m.Groups[1].Value));
                    return 0;
                }
                throw Hata(sql, "Statement not known to the SQL Server stand-in.");
            }
        }

        internal static void Sorgu(Dictionary<string, Tablo> db, string sql, Dictionary<string, object> parametreler, DataTable sonuc)
        {
            lock (db)
            {
                string s = sql.Trim();
                if (Regex.IsMatch(s, @"^SELECT name FROM sys\.tables order by name$", Se))
                {
                    sonuc.Columns.Add("name");
                    foreach (string ad in db.Keys.OrderBy(a => a, StringComparer.OrdinalIgnoreCase))
                        sonuc.Rows.Add(db[ad].Ad);
                }
                else if (Regex.IsMatch(s, @"^SELECT name FROM sys\.tables where name=@P1$", Se))
                {
                    sonuc.Columns.Add("name");
                    Tablo t;
                    if (db.TryGetValue(Convert.ToString(parametreler["@P1"]), out t))
                        sonuc.Rows.Add(t.Ad);
                }
                else if (Regex.IsMatch(s, @" FROM syscolumns AS c INNER JOIN systypes\s+AS t\s+ON c\.xusertype = t\.xusertype WHERE c\.id = object_id\(", Se))
                {
                    // The model's query gives primarykeydir; DatabaseBuild's column check gives is_identity.
                    bool model = s.Contains("[primarykeydir]");
                    foreach (string ad in new[] { "table_name", "column_name", "data_type" })
                        sonuc.Columns.Add(ad);
                    sonuc.Columns.Add("prec", typeof(short));
                    sonuc.Columns.Add("scale", typeof(int));
                    sonuc.Columns.Add("length", typeof(short));
                    sonuc.Columns.Add("colstat", typeof(short));
                    sonuc.Columns.Add("isnullable", typeof(int));
                    sonuc.Columns.Add(model ? "colorder" : "is_identity", model ? typeof(short) : typeof(int));
                    if (model)
                        sonuc.Columns.Add("primarykeydir", typeof(int));
                    Tablo t = NesneTablosu(db, s);
                    string kolon = model ? null : KolonAdi(s);
                    for (int i = 0; t != null && i < t.Kolonlar.Count; i++)
                    {
                        Kolon k = t.Kolonlar[i];
                        if (kolon != null && !string.Equals(k.Ad, kolon, StringComparison.OrdinalIgnoreCase))
                            continue;
                        DataRow r = sonuc.Rows.Add(t.Ad, k.Ad, k.Tip, k.Prec, k.Scale, k.Length, k.Identity ? 1 : 0, k.Nullable ? 1 : 0);
                        if (model)
                        {
                            r["colorder"] = i + 1;
                            // The primary key's index is the clustered index, index_id 1.
                            r["primarykeydir"] = t.Anahtarda(k.Ad) ? (object)1 : DBNull.Value;
                        }
                        else
                            r["is_identity"] = k.Identity ? 1 : 0;
                    }
                }
                else if (Regex.IsMatch(s, @"^SELECT i\.name FROM sys\.indexes i ", Se) || Regex.IsMatch(s, @"^SELECT kc\.name FROM sys\.key_constraints kc .*\[type\] = 'UQ'", Se))
                {
                    // Only primary keys are held: no other index or unique constraint exists.
                    sonuc.Columns.Add("name");
                }
                else
                    throw Hata(sql, "Statement not known to the SQL Server stand-in.");
            }
        }
    }
}
