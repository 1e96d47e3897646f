// Stand-in for the common library (PAComun): extension members on the data model's types (raw SQL, settings XML, images, deleting a visit).
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BD;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.ConfiguracionRecursosXML;

namespace PAComun
{
    public static class ExtensionBD
    {
        /// <summary>Types a settings XML may hold, found by the name of its root element.</summary>
        private static readonly Type[] TiposConfiguracion =
        {
            typeof(Configuracion_ModuloVisitas),
            typeof(NX0120_En_NX0410),
            typeof(Dispositivo_RFID)
        };

        /// <summary>Runs the SQL on the context's database and returns its rows.</summary>
        public static DataTable EjecutarConsultaSQL(this BDDataContext dc, string consulta)
        {
            return dc.EjecutarSQL(consulta);
        }

        /// <summary>The module's settings object, or null when the row has none.</summary>
        public static object LeerConfiguracion(this PGT_Modulo modulo)
        {
            return Deserializar(modulo.Configuracion);
        }

        /// <summary>Stores the settings object as XML on the row; the caller submits.</summary>
        public static void EscribirConfiguracion(this PGT_Modulo modulo, object configuracion)
        {
            modulo.Configuracion = Serializar(configuracion);
        }

        /// <summary>
        /// The resource's settings object (a reader's NX0120_En_NX0410, a card's Dispositivo_RFID),
        /// or null when it has none. A card always gives its code, taken from the row when its XML lacks it.
        /// </summary>
        public static object LeerConfiguracion(this REC_Recurso recurso)
        {
            object configuracion = Deserializar(recurso.Configuracion);
            if (recurso.IDTipoRecurso == (int)TipoRecurso.Tarjeta)
            {
                var rfid = configuracion as Dispositivo_RFID ?? new Dispositivo_RFID();
                if (string.IsNullOrEmpty(rfid.CodigoRFID))
                {
                    rfid.CodigoRFID = recurso.Codigo;
                }
                return rfid;
            }
            return configuracion;
        }

        /// <summary>The stored picture, or null when the row holds none.</summary>
        public static Image LeerImagen(this PAC_Imagen imagen)
        {
            if (imagen?.Imagen == null || imagen.Imagen.Length == 0)
            {
                return null;
            }
            using (var flujo = new MemoryStream(imagen.Imagen))
            using (Image leida = Image.FromStream(flujo))
            {
                return new Bitmap(leida);
            }
        }

        internal static string Serializar(object configuracion)
        {
            if (configuracion == null)
            {
                return null;
            }
            var serializador = new XmlSerializer(configuracion.GetType());
            var sinEspacios = new XmlSerializerNamespaces();
            sinEspacios.Add("", "");
            var ajustes = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (var texto = new StringWriter())
            {
                using (XmlWriter escritor = XmlWriter.Create(texto, ajustes))
                {
                    serializador.Serialize(escritor, configuracion, sinEspacios);
                }
                return texto.ToString();
            }
        }

        private static object Deserializar(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return null;
            }
            using (var texto = new StringReader(xml))
            using (XmlReader lector = XmlReader.Create(texto))
            {
                lector.MoveToContent();
                Type tipo = TiposConfiguracion.FirstOrDefault(t => t.Name == lector.LocalName);
                if (tipo == null)
                {
                    return null;
                }
                return new XmlSerializer(tipo).Deserialize(lector);
            }
        }
    }
}

namespace PAComun.Clases.ModuloGestionVisitas
{
    public static class ExtensionVisitas
    {
        /// <summary>Marks the visit and its visitor rows for deletion on the context; the caller submits.</summary>
        public static void EliminarDeBD(this VIS_Visita visita, BDDataContext dc)
        {
            foreach (VIS_VisitaPersona visitante in visita.VIS_VisitaPersonas.ToList())
            {
                dc.VIS_VisitaPersonas.DeleteOnSubmit(visitante);
            }
            dc.VIS_Visitas.DeleteOnSubmit(visita);
        }
    }
}
