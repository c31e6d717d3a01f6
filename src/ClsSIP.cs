namespace correccionDigi
{
    /// <summary>Patient and episode data of a SIP, as the HIS returns it and production stores it.</summary>
    public class ClsSIP
    {
        public string _sip;
        public int _numhistoria;
        public string _nombre;
        public string _apellido1;
        public string _apellido2;
        public string _Episodio;
        public string _fecdocu;
        public string _fechatermino;
        public int _codigo_servicio;
        public string _desc_servicio;
    }
}
