/*
 * Exposes the program's read-only settings and the one shared container window. Settings come
 * through a single synchronized MySettings instance, which reads each value from app.config by its
 * key. The window is built the first time it is asked for, and built again after it has been
 * closed.
 */
using System.Configuration;

namespace correccionDigi.My
{
    /// <summary>The program's settings; values in app.config.</summary>
    internal sealed class MySettings : ApplicationSettingsBase
    {
        /// <summary>
        /// ApplicationSettingsBase.Synchronized wraps the instance so that reads from several
        /// threads share one lock.
        /// </summary>
        public static MySettings Default { get; } = (MySettings)Synchronized(new MySettings());

        /// <summary>
        /// Application-scoped settings have no setter, so these values can only change in
        /// app.config.
        /// </summary>
        [ApplicationScopedSetting]
        public string cadenaConexion => (string)this["cadenaConexion"];

        [ApplicationScopedSetting]
        public string PosicionSplitter_VerifCorr => (string)this["PosicionSplitter_VerifCorr"];

        [ApplicationScopedSetting]
        public string RutaDescargaImagenes => (string)this["RutaDescargaImagenes"];

        [ApplicationScopedSetting]
        public string pathArchivoConfigEscaner => (string)this["pathArchivoConfigEscaner"];

        [ApplicationScopedSetting]
        public string rutaAplicacionEscaner => (string)this["rutaAplicacionEscaner"];

        [ApplicationScopedSetting]
        public string RutaEjecutableRetoque => (string)this["RutaEjecutableRetoque"];
    }

    internal static class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }

    internal static class MyProject
    {
        internal static class Forms
        {
            private static frmContenedorMDI _frmContenedorMDI;

            /// <summary>The one container window, made again when it was closed.</summary>
            internal static frmContenedorMDI frmContenedorMDI
            {
                get
                {
                    // A closed form is disposed and cannot be shown again, so the getter checks
                    // IsDisposed as well as null before reusing it.
                    if (_frmContenedorMDI == null || _frmContenedorMDI.IsDisposed)
                        _frmContenedorMDI = new frmContenedorMDI();
                    return _frmContenedorMDI;
                }
            }
        }
    }
}
