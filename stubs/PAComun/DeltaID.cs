// Stand-in for the common library (PAComun): the ID-document scanner (DeltaID); it reads a document file the user picks instead of a device.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BD;

namespace PAComun
{
    /// <summary>
    /// ID-document scanner. The stand-in reads a small XML file in place of a scan:
    /// <code>
    /// &lt;Documento&gt;
    ///   &lt;NumeroDocumento&gt;11111111H&lt;/NumeroDocumento&gt;
    ///   &lt;Nombre&gt;Pedro&lt;/Nombre&gt;
    ///   &lt;Apellido1&gt;Gómez&lt;/Apellido1&gt;
    ///   &lt;Apellido2&gt;Díaz&lt;/Apellido2&gt;
    /// &lt;/Documento&gt;
    /// </code>
    /// </summary>
    public static class DeltaID
    {
        /// <summary>The scanner is always there: it is a file picker.</summary>
        public static bool ExisteDeltaID()
        {
            return true;
        }

        /// <summary>Lets the user pick a document file and hands its text to the callback; nothing when cancelled.</summary>
        public static void LeeDocumento(Action<string> procesar)
        {
            using (var dialogo = new OpenFileDialog())
            {
                dialogo.Title = "Documento de identidad escaneado";
                dialogo.Filter = "Documentos (*.xml)|*.xml|Todos los ficheros (*.*)|*.*";
                if (dialogo.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                procesar(File.ReadAllText(dialogo.FileName));
            }
        }

        /// <summary>
        /// Reads the document's data. When a person with that document number exists in the context,
        /// persona becomes that person and existia is true; otherwise persona (a new one if null) is
        /// filled with the data, unsaved, and existia is false.
        /// </summary>
        public static void DatosXml(BDDataContext dc, ref string xml, ref PAC_Persona persona, out bool existia)
        {
            XElement documento = XElement.Parse(xml);
            string numero = Valor(documento, "NumeroDocumento");
            PAC_Persona encontrada = string.IsNullOrEmpty(numero) ? null
                : dc.PAC_Personas.FirstOrDefault(p => p.Documento != null && p.Documento.Trim().ToUpper() == numero.ToUpper());
            existia = encontrada != null;
            if (existia)
            {
                persona = encontrada;
                return;
            }
            if (persona == null)
            {
                persona = new PAC_Persona();
            }
            persona.Documento = numero;
            persona.Nombre = Valor(documento, "Nombre");
            persona.Apellido1 = Valor(documento, "Apellido1");
            persona.Apellido2 = Valor(documento, "Apellido2");
            persona.IDTipoDocumento = -1;
        }

        private static string Valor(XElement documento, string nombre)
        {
            string valor = documento.Element(nombre)?.Value.Trim();
            return string.IsNullOrEmpty(valor) ? null : valor;
        }
    }
}
