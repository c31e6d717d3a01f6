namespace correccionDigi
{
    /// <summary>A case file of a batch, with its state in the HIS.</summary>
    public class ClshistoriaImp
    {
        public string _numhistoria;
        public int _coleccion_historia;
        public int _estado_historia;
        public int _tipo_historia;

        public ClshistoriaImp(int idlote, string numhistoria)
        {
            _numhistoria = numhistoria;
        }
    }
}
