using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alpha.Contable.InsertaCAE.Tests
{
    public class FrmMainTests
    {
        static readonly string DataFile = Path.Combine(Path.GetTempPath(), "insertacae-" + Guid.NewGuid() + ".db");
        static readonly string Historial;

        static FrmMainTests()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Historial = "Data Source=127.0.0.1," + port + ";Initial Catalog=HISTORIAL;User ID=sa;Password=sa";
            // Written to the base directory, where DamNetMain reads it, before any test calls
            // Conectar.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datosConex.xml"),
                "<datosConex><entidad nombre='HISTORIAL' tipo='SQL2000' connectionString='" + Historial + "' />"
                + "<entidad nombre='CONTABLE' tipo='Access2000' connectionString='Data Source=%programFILES%\\contable.mdb' /></datosConex>");
            string[] args = { port.ToString(), DataFile };
            new Thread(() => SqlServer.Program.Main(args)) { IsBackground = true }.Start();
            // Up to 100 tries 100 ms apart, about ten seconds; if the server never answers, the
            // loop just ends and the tests fail later on connecting.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Exceptions raised inside the invoked method arrive wrapped in TargetInvocationException,
        /// which the first test relies on.
        /// </summary>
        static object Call(FrmMain form, string method, params object[] args)
        {
            return typeof(FrmMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static Control Field(FrmMain form, string control)
        {
            return (Control)typeof(FrmMain).GetField(control, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>A form that has read a reply file, as btn_buscarArchivo_Click does after the dialog.</summary>
        static FrmMain Leer(string cbteTipo)
        {
            string path = Path.Combine(Path.GetTempPath(), "respuesta-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, "<RespuestaConsulta><ResultGet><CbteDesde>150</CbteDesde><CbteTipo>" + cbteTipo
                + "</CbteTipo><PtoVta>2</PtoVta><Resultado>A</Resultado><CodAutorizacion>71234567890123</CodAutorizacion>"
                + "<FchVto>20261223</FchVto><FchProceso>20261213103000</FchProceso></ResultGet></RespuestaConsulta>");
            FrmMain form = new FrmMain();
            Field(form, "txtPathXML").Text = path;
            Call(form, "LeerXML");
            return form;
        }

        static object Sql(string sql)
        {
            using (SqliteConnection db = new SqliteConnection("Data Source=" + DataFile))
            {
                db.Open();
                return new SqliteCommand(sql, db).ExecuteScalar();
            }
        }

        [Fact]
        public void LeerXML_MuestraLaRespuestaEnLasEtiquetas()
        {
            FrmMain form = Leer("006");
            Call(form, "Cargarlbl");

            Assert.Equal("Nro. Factura: 150", Field(form, "lbl_NumeroFactura").Text);
            Assert.Equal("CAE: 71234567890123", Field(form, "lblCAE").Text);
            Assert.Equal("Fecha vencimiento: 20261223", Field(form, "lbl_Vencimiento").Text);
            Assert.Equal("Fecha proceso: 20261213103000", Field(form, "lblFechaProceso").Text);
            Assert.Equal("Punto de venta: 2", Field(form, "lbl_PtoVenta").Text);
            // Type 006 maps to comprobante ID 3, as RetornarEquivalenciaComprobante also shows
            // below.
            Assert.Equal("Comprobante ID: 3", Field(form, "lb_comprobanteID").Text);

            // A reply with only CbteDesde makes LeerXML fail, and the labels must still show the
            // values of the earlier, complete read.
            File.WriteAllText(Field(form, "txtPathXML").Text, "<RespuestaConsulta><ResultGet><CbteDesde>151</CbteDesde></ResultGet></RespuestaConsulta>");
            Assert.Throws<TargetInvocationException>(() => Call(form, "LeerXML"));
            Call(form, "Cargarlbl");
            Assert.Equal("Nro. Factura: 150", Field(form, "lbl_NumeroFactura").Text);
        }

        [Fact]
        public void RetornarEquivalenciaComprobante_AgrupaLosTipos()
        {
            FrmMain form = new FrmMain();

            Assert.Equal("3", Call(form, "RetornarEquivalenciaComprobante", "006"));
            Assert.Equal("12", Call(form, "RetornarEquivalenciaComprobante", "008"));
            Assert.Equal("13", Call(form, "RetornarEquivalenciaComprobante", "020"));
            // Only the three-digit code matches; "6" gives an empty string.
            Assert.Equal("", Call(form, "RetornarEquivalenciaComprobante", "6"));
        }

        [Fact]
        public void Conectar_TomaLaEntidadDeDatosConex()
        {
            DataAccessConfig.Conectar("CONTABLE");
            Assert.Equal("Data Source=" + Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\contable.mdb", DataAccessConfig.Connection);

            DataAccessConfig.Conectar("HISTORIAL");
            Assert.Equal(Historial, DataAccessConfig.Connection);

            // An entity that datosConex.xml does not hold leaves Connection at the previous value.
            DataAccessConfig.Conectar("NO_EXISTE");
            Assert.Equal(Historial, DataAccessConfig.Connection);
        }

        [Fact]
        public void forzaStore_CreaElProcedimientoUnaSolaVez()
        {
            // The row B, 2, 150, 3 matches the reply: PtoVta 2, CbteDesde 150, and type 006 as ID
            // 3, so UpdateCAE finds it and returns true.
            Sql("delete from procedures; delete from ventas_header;"
                + "insert into ventas_header (n_comprobante_letra, n_comprobante_sucursal, n_comprobante, idCOmprobante) values ('B', '2', 150, 3)");
            DataAccessConfig.Conectar("HISTORIAL");
            FrmMain form = Leer("006");

            Call(form, "forzaStore");
            Assert.Equal(1L, Sql("select count(*) from procedures where name = 'sp_updateCAE'"));
            Call(form, "forzaStore");
            Assert.Equal(1L, Sql("select count(*) from procedures where name = 'sp_updateCAE'"));
            Assert.True((bool)Call(form, "UpdateCAE"));
        }

        [Fact]
        public void UpdateCAE_EscribeElCAEEnLaFacturaSinCAE()
        {
            DataAccessConfig.Conectar("HISTORIAL");
            FrmMain form = Leer("006");
            Call(form, "forzaStore");
            // Three rows: invoice 150 without a CAE, 151 without a CAE, and another 150 that
            // already has CAE '999'.
            Sql("delete from ventas_header;"
                + "insert into ventas_header (n_comprobante_letra, n_comprobante_sucursal, n_comprobante, idCOmprobante) values ('B', '2', 150, 3), ('B', '2', 151, 3);"
                + "insert into ventas_header (n_comprobante_letra, n_comprobante_sucursal, n_comprobante, idCOmprobante, fe_cae_nro) values ('B', '2', 150, 3, '999');");

            Assert.True((bool)Call(form, "UpdateCAE"));

            // Only the 150 row that had no CAE gets the CAE, due date, process date and invoice
            // number from the reply.
            Assert.Equal("71234567890123|20261223|20261213103000|150", Sql("select fe_cae_nro || '|' || FE_F_VtoCAE || '|' || FE_IdProceso || '|' || FE_N_Factura from ventas_header where n_comprobante = 150 and fe_cae_nro <> '999'"));
            Assert.Equal(2L, Sql("select count(*) from ventas_header where FE_F_VtoCAE is null"));
            // Row 151 is expected to hold an empty CAE afterwards, so only invoice 150 is
            // targeted.
            Assert.Equal(1L, Sql("select count(*) from ventas_header where n_comprobante = 151 and fe_cae_nro = ''"));
            // Once that row has its CAE, a second call is expected to report false.
            Assert.False((bool)Call(form, "UpdateCAE"));
        }
    }
}
