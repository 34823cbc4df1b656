/*
 * Holds one invoice read from a reply XML file; every field is kept as text, and UpdateCAE
 * converts only NroFactura to a number.
 */
namespace Alpha.Contable.InsertaCAE
{
    public class Factura
    {
         public string NroFactura { get; set; }
        public string LetraFactura { get; set; }
        public string CbteTipo { get; set; }
        public string PtoVta { get; set; }
        public string CAE { get; set; }
        public string FechaProceso { get; set; }
        public string VencimientoCAE { get; set; }
    }
}
