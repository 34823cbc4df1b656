/*
 * Looks up the connection details for a named entity through DamNetMain and keeps the resulting
 * connection string in the static Connection field, which FrmMain reads each time it opens a
 * SqlConnection. Only the SQL2000 and Access2000 types set it, and for Access the %ProgramFiles%
 * placeholder is expanded. Failures are logged, never thrown, so the caller tests Connection
 * afterward.
 */
using System;
using System.Windows.Forms;
using Alpha.DamNet;
using System.Text.RegularExpressions;
using Alpha.Contable.InsertaCAE;

namespace Alpha.Contable.InsertaCAE
{
    public static class DataAccessConfig
    {
        #region Propiedades

        /// <summary>
        /// Stays empty unless a lookup returns one of the two handled types; Form1_Load treats an
        /// empty value as no connection.
        /// </summary>
        public static string Connection = "";
        private static string tipoDeConexion = "";

        #endregion

        #region Metodos
        /// <summary>
        /// Conexion con datosConex.xml
        /// </summary>
        public static void Conectar(string Entidad)
        {
            DatosConexionNet xml;
            DamNetMain _damMain = new DamNetMain();
            try
            {
                xml = _damMain.getDatosConexion(Entidad);
                if (xml != null && xml.Tipo == Tipos.SQL2000)
                {
                    tipoDeConexion = xml.Tipo.ToString();
                    Connection = xml.ConnectionStringNet;
                }
                if (xml != null && xml.Tipo == Tipos.Access2000)
                {
                    tipoDeConexion = xml.Tipo.ToString();
                    Connection = xml.ConnectionStringNet;
                    /* Obtenemos el directorio de archivos de programa   */
                    var programDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                    // The match ignores case, and % has no special meaning in a regex, so
                    // %programfiles% in the stored string is also replaced by this machine's
                    // Program Files folder.
                    Connection = Regex.Replace(Connection, "%ProgramFiles%", programDir, RegexOptions.IgnoreCase);
                }

                if (xml.Equals(""))
                {
                }
                if (!String.IsNullOrEmpty(Connection))
                {
                    Log.Add("Me conecte al servidor: " + tipoDeConexion);                   
                }
            }
            catch (Exception ex)
            {
                Log.Add("No me pude conectar al servidor" + ex.ToString());              
            }
        }

        #endregion
    }
}
