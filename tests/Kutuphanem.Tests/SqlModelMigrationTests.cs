/*
 * Runs SqlModelMigration end to end. SqlBellekSunucusu.Calistir sets up the source and target
 * catalogs, ModelBuild writes the source schema into a SQLite model file, and DatabaseBuild brings
 * a target catalog in line with that model. Each test gets fresh catalog and model names from
 * GUIDs, so no state carries between tests. Results are checked through the model tables and the
 * CalistirilanSorgular and HataliSorgularVeMEsajlari lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using Mono.Data.Sqlite;
using Xunit;

namespace Kutuphanem.Tests
{
    // Kaynak ve hedef veritabanları SQL Server stand-in'inde, model dosyası Jet yerine SQLite'ta.
    public class SqlModelMigrationTests
    {
        const string Sunucu = "yerel";

        static string YeniKatalog()
        {
            return "db" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// ModelDbPath names the model file; SqlDatabase picks the catalog that the call reads or
        /// changes.
        /// </summary>
        static SqlModelMigration Goc(string katalog, string model)
        {
            return new SqlModelMigration { ModelDbPath = model, SqlName = Sunucu, SqlDatabase = katalog, SqlUserName = "sa", SqlUserPass = "sifre" };
        }

        static string YeniModel()
        {
            return Path.Combine(Path.GetTempPath(), "model_" + Guid.NewGuid().ToString("N") + ".dbm");
        }

        static List<string> Model(string model, string sql)
        {
            DataTable t = new DataTable();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + model))
            using (SqliteDataAdapter a = new SqliteDataAdapter(sql, c))
                a.Fill(t);
            // Each row becomes its values joined with |, and a DBNull value turns into an empty
            // field, as in the scale of nvarchar columns.
            return t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToList();
        }

        static List<string> ModelKolonlari(string model)
        {
            return Model(model, "select table_name, column_name, data_type, prec, scale, colstat, isnullable, colorder, primarykeydir from DataBaseTableColumns order by table_name, colorder");
        }

        static string Kaynak()
        {
            string katalog = YeniKatalog();
            // Musteri has an IDENTITY key, a decimal with scale and an nvarchar(max) column; Urun
            // has a varchar key and a nullable numeric.
            SqlBellekSunucusu.Calistir(Sunucu, katalog, "CREATE TABLE Musteri (Id int IDENTITY(1,1) NOT NULL, Ad nvarchar(50) NOT NULL, Bakiye decimal(18,2) NOT NULL, Notu nvarchar(max) NULL, CONSTRAINT PK_Musteri PRIMARY KEY (Id))");
            SqlBellekSunucusu.Calistir(Sunucu, katalog, "CREATE TABLE Urun (Kod varchar(20) NOT NULL, Fiyat numeric(10,3) NULL, CONSTRAINT PK_Urun PRIMARY KEY (Kod))");
            return katalog;
        }

        static string KaynakModeli(string katalog)
        {
            string model = YeniModel();
            Goc(katalog, model).ModelBuild();
            return model;
        }

        [Fact]
        public void ModelBuildTablolariVeKolonlariModeleYazar()
        {
            string model = YeniModel();
            SqlModelMigration goc = Goc(Kaynak(), model);
            goc.ModelBuild();

            Assert.Equal(new[] { "Musteri", "Urun" }, Model(model, "select Adi from DataBaseTableNames order by Adi"));
            // Fields follow the query order: table, column, type, precision, scale, colstat,
            // isnullable, colorder, primarykeydir. colstat is 1 only for the IDENTITY column,
            // nvarchar(max) has precision -1, and primarykeydir is set only on key columns.
            Assert.Equal(new[]
            {
                "Musteri|Id|int|10|0|1|0|1|1",
                "Musteri|Ad|nvarchar|50||0|0|2|",
                "Musteri|Bakiye|decimal|18|2|0|0|3|",
                "Musteri|Notu|nvarchar|-1||0|1|4|",
                "Urun|Kod|varchar|20||0|0|1|1",
                "Urun|Fiyat|numeric|10|3|0|1|2|",
            }, ModelKolonlari(model));
            Assert.EndsWith("SONUÇ: Model Build tamamlandı.", goc.ModelBuildLog.Last());
        }

        [Fact]
        public void BosKaynakModeliEksikDiyeBildirilir()
        {
            SqlModelMigration goc = Goc(YeniKatalog(), YeniModel());
            goc.ModelBuild();
            // A catalog with no tables gives an empty model, which ModelBuild reports in its last
            // log line.
            Assert.EndsWith("SONUÇ: Model boş veya eksik. Kaynak veritabanını kontrol edin.", goc.ModelBuildLog.Last());
        }

        [Fact]
        public void BosHedefeTablolarModeldekiGibiKurulur()
        {
            string kaynak = Kaynak();
            SqlBellekSunucusu.Calistir(Sunucu, kaynak, "CREATE TABLE Siparis (No int NOT NULL, Satir int NOT NULL, CONSTRAINT PK_Siparis PRIMARY KEY (No, Satir))");
            string model = KaynakModeli(kaynak);
            string hedef = YeniKatalog();
            SqlModelMigration goc = Goc(hedef, model);
            // The target has no tables, so each model table is created by one CREATE TABLE
            // statement and nothing else runs.
            goc.DatabaseBuild();

            Assert.Empty(goc.HataliSorgularVeMEsajlari);
            Assert.Equal(3, goc.CalistirilanSorgular.Count);
            Assert.StartsWith("CREATE TABLE [Musteri] ( [Id] int IDENTITY(1,1)  NOT NULL, [Ad] nvarchar(50) NOT NULL, [Bakiye] decimal(18 ,2 ) NOT NULL, [Notu] nvarchar(MAX) NULL ,CONSTRAINT [PK_Musteri] PRIMARY KEY CLUSTERED (	[Id] ASC )", goc.CalistirilanSorgular[0]);
            // A composite key is written as one constraint that lists both columns in key order.
            Assert.StartsWith("CREATE TABLE [Siparis] ( [No] int NOT NULL, [Satir] int NOT NULL ,CONSTRAINT [PK_Siparis] PRIMARY KEY CLUSTERED (	[No] ASC, [Satir] ASC )", goc.CalistirilanSorgular[1]);
            Assert.StartsWith("CREATE TABLE [Urun] ( [Kod] varchar(20) NOT NULL, [Fiyat] numeric(10 ,3 ) NULL ,CONSTRAINT [PK_Urun]", goc.CalistirilanSorgular[2]);

            // Building a model from the new target must reproduce the source model exactly.
            Assert.Equal(ModelKolonlari(model), ModelKolonlari(KaynakModeli(hedef)));
        }

        [Fact]
        public void EksikKolonEklenirTipVeBoyutDegisirIdentityUygulanir()
        {
            string model = KaynakModeli(Kaynak());
            string hedef = YeniKatalog();
            // This Musteri lacks IDENTITY on Id, has a narrower Ad, an int Bakiye, no Notu column
            // and a differently named key; Urun already matches the model.
            SqlBellekSunucusu.Calistir(Sunucu, hedef, "CREATE TABLE Musteri (Id int NOT NULL, Ad nvarchar(20) NOT NULL, Bakiye int NOT NULL, CONSTRAINT PK_Eski PRIMARY KEY (Id))");
            SqlBellekSunucusu.Calistir(Sunucu, hedef, "CREATE TABLE Urun (Kod varchar(20) NOT NULL, Fiyat numeric(10,3) NULL, CONSTRAINT PK_Urun PRIMARY KEY (Kod))");
            SqlModelMigration goc = Goc(hedef, model);
            goc.DatabaseBuild();

            Assert.Empty(goc.HataliSorgularVeMEsajlari);
            // Adding IDENTITY needs the column rebuilt. The old key is dropped, Id is dropped and
            // re-added, and the model's key is restored before the other columns are altered or
            // added. Urun gives no statements.
            Assert.Equal(new[]
            {
                "ALTER TABLE [Musteri] DROP CONSTRAINT [PK_Eski]",
                "ALTER TABLE [Musteri] DROP COLUMN [Id]",
                "ALTER TABLE [Musteri] ADD [Id] int IDENTITY(1,1) NOT NULL",
                "ALTER TABLE [Musteri] ADD CONSTRAINT [PK_Musteri] PRIMARY KEY ([Id])",
                "ALTER TABLE [Musteri] ALTER COLUMN [Ad] nvarchar(50) NOT NULL",
                "ALTER TABLE [Musteri] ALTER COLUMN [Bakiye] decimal(18 ,2 ) NOT NULL",
                "ALTER TABLE [Musteri] ADD [Notu] nvarchar(MAX) NULL",
            }, goc.CalistirilanSorgular);

            // A second run finds nothing to change, and both lists hold only that run's entries.
            goc.DatabaseBuild();
            Assert.Empty(goc.CalistirilanSorgular);
            Assert.Empty(goc.HataliSorgularVeMEsajlari);
        }

        [Fact]
        public void BilesikAnahtardakiKolonaIdentityUygulanmazVeSonrakiKolonaGecilir()
        {
            string kaynak = YeniKatalog();
            // The source table has no primary key, so the model marks No as IDENTITY with no key
            // direction.
            SqlBellekSunucusu.Calistir(Sunucu, kaynak, "CREATE TABLE Siparis (No int IDENTITY(1,1) NOT NULL, Satir int NOT NULL, Tutar money NULL)");
            string hedef = YeniKatalog();
            SqlBellekSunucusu.Calistir(Sunucu, hedef, "CREATE TABLE Siparis (No int NOT NULL, Satir int NOT NULL, CONSTRAINT PK_Siparis PRIMARY KEY (No, Satir))");
            SqlModelMigration goc = Goc(hedef, KaynakModeli(kaynak));
            goc.DatabaseBuild();

            // No sits in the target's composite key, so IDENTITY is refused with a message and no
            // statement. Processing still goes on to add the missing Tutar column.
            Assert.Equal(new[] { "Identity uygulanamadı: kolon bileşik primary key içinde. Tablo : Siparis Kolon : No" }, goc.HataliSorgularVeMEsajlari);
            Assert.Equal(new[] { "ALTER TABLE [Siparis] ADD [Tutar] money NULL" }, goc.CalistirilanSorgular);
        }
    }
}
