/*
 * A plain pair of strings, Name and Value.
 */
namespace Alpha.Contable.InsertaCAE
{
    public class TipoComprobante
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
