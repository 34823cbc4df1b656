// Stand-in for the maker's library Alpha.DamNet: only the members that this program calls.
using System;
using System.IO;
using System.Xml;

namespace Alpha.DamNet
{
    public enum Tipos
    {
        SQL2000,
        Access2000
    }

    public class DatosConexionNet
    {
        public Tipos Tipo { get; set; }
        public string ConnectionStringNet { get; set; }
    }

    public class DamNetMain
    {
        /// <summary>
        /// Reads the entity from datosConex.xml in the program's folder; null when the file holds no such entity.
        /// </summary>
        public DatosConexionNet getDatosConexion(string entidad)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datosConex.xml"));
            foreach (XmlElement nodo in doc.GetElementsByTagName("entidad"))
            {
                if (nodo.GetAttribute("nombre") == entidad)
                {
                    return new DatosConexionNet
                    {
                        Tipo = (Tipos)Enum.Parse(typeof(Tipos), nodo.GetAttribute("tipo")),
                        ConnectionStringNet = nodo.GetAttribute("connectionString")
                    };
                }
            }
            return null;
        }
    }
}
