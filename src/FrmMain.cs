/*
 * Lets a user pick a reply XML file, shows the invoice it describes, and writes its CAE into
 * ventas_header through the sp_updateCAE stored procedure. On load the form resolves the
 * connection through DataAccessConfig, closes if none is found, and otherwise tries to create the
 * procedure. Browsing fills the shared factura field through LeerXML and then refreshes the
 * labels. Inserting sends whatever factura currently holds, which before any successful read is
 * the empty one made in the constructor.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Data.SqlClient;

namespace Alpha.Contable.InsertaCAE
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// The invoice of the last reply file that was read in full. A read that fails leaves it as it
        /// was.
        /// </summary>
        Factura factura;

        public FrmMain()
        {
            InitializeComponent();
            // Starts with an empty invoice so Cargarlbl and UpdateCAE always have an object to
            // read.
            factura = new Factura();
        }
        
        private void btn_buscarArchivo_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The dialog result is ignored; on cancel a new dialog's FileName stays empty, which
            // clears the path box and skips the read below while keeping the previous invoice.
            fileDialog.ShowDialog();
            txtPathXML.Text = fileDialog.FileName;
            if (!String.IsNullOrEmpty(fileDialog.FileName))
            {
                try
                {
                    // LeerXML reads the path from txtPathXML, so the assignment above must come
                    // first; the labels change only after a full read, and any failure leaves both
                    // the labels and the invoice as they were.
                    LeerXML();
                    Cargarlbl();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error al leer el archivo" + ex.Message.ToString());
                }
            }
        }

        private void Cargarlbl()
        {
            lbl_NumeroFactura.Text = ("Nro. Factura: " + factura.NroFactura);
            lblCAE.Text = ("CAE: " + factura.CAE);
            lbl_Vencimiento.Text = ("Fecha vencimiento: " + factura.VencimientoCAE);
            lblFechaProceso.Text = ("Fecha proceso: " + factura.FechaProceso);
            lbl_PtoVenta.Text = ("Punto de venta: " + factura.PtoVta);
            // Shows the mapped comprobante number (3, 12 or 13), not the raw CbteTipo code; the
            // letter is not displayed.
            lb_comprobanteID.Text = ("Comprobante ID: " + factura.CbteTipo);
        }

        private void LeerXML()
        {
            XmlDocument doc = new XmlDocument();
            // Throws on a missing file or malformed XML; btn_buscarArchivo_Click catches it.
            doc.Load(txtPathXML.Text);  
            // A local that hides the field, so a half-read invoice is never published.
            Factura factura = new Factura();

            XmlNodeList node_NroFactura = doc.GetElementsByTagName("CbteDesde");
            // Each lookup takes the first element with that tag anywhere in the document. A
            // missing tag makes [0] return null, so InnerText throws before the invoice is kept.
            factura.NroFactura = node_NroFactura[0].InnerText;

            XmlNodeList node_CAE = doc.GetElementsByTagName("CodAutorizacion");
            factura.CAE = node_CAE[0].InnerText;

            XmlNodeList node_FchVto = doc.GetElementsByTagName("FchVto");
            factura.VencimientoCAE = node_FchVto[0].InnerText;

            XmlNodeList node_FchProceso = doc.GetElementsByTagName("FchProceso");
            factura.FechaProceso = node_FchProceso[0].InnerText;

            XmlNodeList node_PtoVta = doc.GetElementsByTagName("PtoVta");
            factura.PtoVta = node_PtoVta[0].InnerText;

            XmlNodeList node_CbteTipo = doc.GetElementsByTagName("CbteTipo");
            // The same raw code feeds both mappings; for example 006 gives CbteTipo 3 and letter
            // B, and an unlisted code gives empty strings for both.
            factura.CbteTipo = RetornarEquivalenciaComprobante(node_CbteTipo[0].InnerText);
            factura.LetraFactura = RetornarLetraComprobante(node_CbteTipo[0].InnerText);

            this.factura = factura;
        }
       
        private void Form1_Load(object sender, EventArgs e)
        {
            // The connection must be set before forzaStore runs, since both it and UpdateCAE open
            // connections from DataAccessConfig.Connection.
            DataAccessConfig.Conectar("HISTORIAL");
            if (String.IsNullOrEmpty(DataAccessConfig.Connection))
            {
                MessageBox.Show(@"Para que este programa funcione, es necesario que la entidad CONTABLE exista en el DataAccessConfig (no lee el DataAccessConfigContable).");
                Application.Exit();
                // The return keeps forzaStore from running with an empty connection string while
                // the exit is processed.
                return;
            }
            else
            {
                forzaStore();
            }
        }

        /// <summary>
        /// Maps the reply's CbteTipo to a comprobante id: 001, 006, 019 and 1 give 3; 003, 008 and
        /// 021 give 12; 002, 007 and 020 give 13; anything else gives an empty string. The sets
        /// don't overlap, so at most one branch sets the value, and matching is exact, so 01 or a
        /// padded code gives an empty string.
        /// </summary>
        private string RetornarEquivalenciaComprobante(string ID)
        {
            string mID = "";
            if (ID == "001" || ID == "006" || ID == "019" || ID == "1")
            {
                mID = "3";
            }
            if (ID == "003" || ID == "008" || ID == "021" )
            {
                mID = "12";
            }
            if (ID == "002" || ID == "007"|| ID == "020")
            {
                mID = "13";
            }
            return mID;
        }

        /// <summary>
        /// The invoice letter of the reply's CbteTipo: 001, 002, 003 and 1 give A; 006, 007 and 008
        /// give B; 019, 020 and 021 give E. Any other code gives an empty string.
        /// </summary>
        private string RetornarLetraComprobante(string ID)
        {
            string mLetra = "";
            if (ID == "001" || ID == "002" || ID == "003" || ID == "1")
            {
                mLetra = "A";
            }
            if (ID == "006" || ID == "007" || ID == "008")
            {
                mLetra = "B";
            }
            if (ID == "019" || ID == "020" || ID == "021")
            {
                mLetra = "E";
            }
            return mLetra;
        }

        private void forzaStore()
        {
            try { //Force si no existe, el primer momento que se ejecuta en vez de enviar un error.
                // Runs CREATE PROCEDURE on every start; when the procedure already exists SQL
                // Server raises error 2714, which the first handler below logs and accepts.
                using (var conn = new System.Data.SqlClient.SqlConnection(DataAccessConfig.Connection))
                {
                    using (var com = new System.Data.SqlClient.SqlCommand())
                    {
                        com.Connection = conn;
                        conn.Open();
                        com.CommandType = System.Data.CommandType.Text;
                        // Rows are matched by letter, sucursal, invoice number and idCOmprobante,
                        // and only while fe_cae_nro is empty, so an invoice that already has a CAE
                        // is never overwritten. Because the procedure persists, editing this text
                        // has no effect on a database where it already exists.
                        com.CommandText = "create procedure sp_updateCAE(@fe_cae_nro nvarchar(35),@FE_F_VtoCAE nvarchar(35),@FE_IdProceso nvarchar(35),@FE_N_Factura nvarchar(35),@n_comprobante_letra varchar(50),@n_comprobante_sucursal varchar(50),@n_comprobante numeric(18,0),@idCOmprobante  numeric(18,0)) as update ventas_header set fe_cae_nro = @fe_cae_nro,FE_F_VtoCAE = @FE_F_VtoCAE, FE_IdProceso = @FE_IdProceso, FE_N_Factura = @FE_N_Factura  where n_comprobante_letra = @n_comprobante_letra  and n_comprobante_sucursal = @n_comprobante_sucursal and n_comprobante = @FE_N_Factura and idCOmprobante = @idCOmprobante AND fe_cae_nro = ''";
                        com.ExecuteNonQuery();
                    }
                }
            }
            catch(SqlException ex) when (ex.Number == 2714)
            {
                Log.Add("El store sp_updateCAE ya existe");
                //el sp ya existía, le damos aceptar igual.
            }
            catch(Exception ex)
            {
                // Any other failure is only logged and the form stays open; a later insert then
                // fails if the procedure is missing.
                Log.Add("No se pudo crear el store sp_updateCAE" + ex.ToString());
            }
            
        }


        private void btn_insertarCAE_Click(object sender, EventArgs e)
        {
            // UpdateCAE shows its own error box first when the call fails, so that failure shows two
            // messages.
            if (UpdateCAE())
            {
                MessageBox.Show("Realizado");
            }
            else
            {
                MessageBox.Show("Hubo un error al intentar actualizar el CAE");
            }
        }

        /// <summary>
        /// Returns true only when sp_updateCAE reports at least one affected row; any exception
        /// shows an error box and returns false.
        /// </summary>
        private bool UpdateCAE()
        {
            try
            {
                Utils.setDebug("Entre al store");
                // This text inlines the values for the log only; the command actually sent passes
                // them as parameters below.
                Log.Add("sp_updateCAE(@fe_cae_nro nvarchar(35),@FE_F_VtoCAE nvarchar(35),@FE_IdProceso nvarchar(35),@FE_N_Factura nvarchar(35),@n_comprobante_letra varchar(50),@n_comprobante_sucursal varchar(50),@n_comprobante numeric(18,0),@idCOmprobante  numeric(18,0))as"
                + "update ventas_header set fe_cae_nro = " + factura.CAE + ",FE_F_VtoCAE = " + factura.VencimientoCAE + ""
                + ", FE_IdProceso = " + factura.FechaProceso + ", FE_N_Factura = " + factura.NroFactura + "  " 
                + "where n_comprobante_letra = " + factura.LetraFactura + "  and n_comprobante_sucursal = " + factura.PtoVta + "" 
                + "and n_comprobante = " + factura.NroFactura + " and idCOmprobante = " + factura.CbteTipo + " AND fe_cae_nro = ''");
                using (var conn = new System.Data.SqlClient.SqlConnection(DataAccessConfig.Connection))
                {
                    using (var com = new System.Data.SqlClient.SqlCommand())
                    {
                        com.Connection = conn;
                        conn.Open();
                        // Parameter names must match the procedure's declaration created in
                        // forzaStore.
                        com.Parameters.AddWithValue("@fe_cae_nro", factura.CAE);
                        com.Parameters.AddWithValue("@FE_F_VtoCAE", factura.VencimientoCAE);
                        com.Parameters.AddWithValue("@FE_IdProceso", factura.FechaProceso);
                        com.Parameters.AddWithValue("@FE_N_Factura", factura.NroFactura);
                        com.Parameters.AddWithValue("@n_comprobante_letra", factura.LetraFactura);
                        com.Parameters.AddWithValue("@n_comprobante_sucursal", factura.PtoVta);
                        // Leading zeros vanish here, so 00001234 is sent as 1234; a non-numeric
                        // value throws FormatException, which the catch turns into false.
                        com.Parameters.AddWithValue("@n_comprobante", Convert.ToDouble(factura.NroFactura));
                        // An empty CbteTipo, from an unlisted code, is sent as NULL; under the
                        // default ANSI_NULLS setting idCOmprobante = NULL matches no row, so the
                        // update returns false.
                        if (!String.IsNullOrEmpty(factura.CbteTipo))
                        { 
                            com.Parameters.AddWithValue("@idCOmprobante", factura.CbteTipo);
                        }
                        else
                        {
                            com.Parameters.AddWithValue("@idCOmprobante", DBNull.Value);
                        }
                        com.CommandType = CommandType.StoredProcedure;
                        // Ninety seconds instead of SqlCommand's 30-second default.
                        com.CommandTimeout = 90;
                        com.CommandText = "sp_updateCAE";
                        // False when no row matched, or the invoice already holds a CAE.
                        return com.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al insertar CAE" + ex.Message.ToString());
                return false;
            }
        }
    }
}
