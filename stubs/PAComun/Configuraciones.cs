// Stand-in for the common library (PAComun): settings objects stored as XML in text columns (module row, resource rows).
namespace PAComun.Clases.ModuloGestionVisitas
{
    /// <summary>Settings of the visits module, stored as XML on its PGT_Modulo row (ID 14000).</summary>
    public class Configuracion_ModuloVisitas
    {
        /// <summary>Days that finished visits stay in the gate's list.</summary>
        public int DiasMostrarVisitasFinalizadas { get; set; }

        /// <summary>Days back that not-started visits stay in the gate's list.</summary>
        public int DiasAnterioresMostrarVisitasSinIniciar { get; set; }

        /// <summary>Days ahead that not-started visits show in the gate's list.</summary>
        public int DiasPosterioresMostrarVisitasSinIniciar { get; set; }

        /// <summary>The gate lists only today's visits.</summary>
        public bool SoloVisitasHoy { get; set; } = true;

        /// <summary>The access selector adds the site's entry and exit readers by itself.</summary>
        public bool AnadirLectoresInOut { get; set; } = true;
    }
}

namespace PAComun.ConfiguracionRecursosXML
{
    /// <summary>Settings of a card reader resource.</summary>
    public class NX0120_En_NX0410
    {
        /// <summary>The reader is a card issue or return desk, not a turnstile.</summary>
        public bool EsLectorEspecial { get; set; }
    }

    /// <summary>Settings of a card resource.</summary>
    public class Dispositivo_RFID
    {
        /// <summary>The code the card gives when read.</summary>
        public string CodigoRFID { get; set; }
    }
}
