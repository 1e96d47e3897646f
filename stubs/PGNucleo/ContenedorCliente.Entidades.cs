// Stand-in for the host framework (PGNucleo): what PGFContenedorCliente offers the module's code (entity dialogs, entity types, active entity, composed icons).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;

namespace PGNucleo
{
    public partial class PGFContenedorCliente
    {
        private readonly Dictionary<Type, Type> _FormulariosDeEntidad = new Dictionary<Type, Type>();

        /// <summary>
        /// ID of the record the user is working on: that of the entity window in the topmost open
        /// dialog, or else of the entity open in the selected section; null when there is none.
        /// </summary>
        public int? IDEntidadActivo
        {
            get
            {
                foreach (PGDialogoModal dialogo in PGDialogoModal.Abiertos.Reverse())
                    if (dialogo.Control is PGVentanaEntidad ventanaDialogo)
                        return ventanaDialogo.Entidad?.ID;
                if (VentanaActiva is PGVentanaEntidad ventana && !ventana.ModoLista)
                    return ventana.Entidad?.ID;
                return null;
            }
        }

        /// <summary>The PGEntidadBD subclass with that name in the loaded assemblies (e.g. "Entidad_Vehiculo"), or null.</summary>
        public Type ClaseDeEntidad(string nombre) =>
            TiposCargados().FirstOrDefault(t => t.Name == nombre && typeof(PGEntidadBD).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>
        /// Opens record id of that entity type in its window, in a dialog (Aceptar saves); the record
        /// is read through the given context if any. Returns its ID when saved, null when cancelled.
        /// </summary>
        public int? AbrirEntidadModal(Type claseEntidad, int id, BD.BDDataContext dc = null) =>
            MostrarEntidadModal(FormularioDeEntidad(claseEntidad), id, dc);

        /// <summary>A new record of that entity type in a dialog; returns its ID when saved, null when cancelled.</summary>
        public int? CrearEntidadModal(Type claseEntidad) =>
            MostrarEntidadModal(FormularioDeEntidad(claseEntidad), null, null);

        /// <summary>Record id (null: new) in an entity window of that type, in a dialog; returns the boxed ID when saved, else null.</summary>
        public object AbrirEntidadModalStatic(Type claseVentana, int? id) => MostrarEntidadModal(claseVentana, id, null);

        /// <summary>The entity window type (PGVentanaEntidad and PGIFormularioEntidad) whose ClaseEntidad is that type.</summary>
        private Type FormularioDeEntidad(Type claseEntidad)
        {
            if (claseEntidad == null)
                return null;
            if (_FormulariosDeEntidad.TryGetValue(claseEntidad, out Type conocido))
                return conocido;
            bool inicializar = PGVentana.InicializarComponentes;
            PGVentana.InicializarComponentes = false;
            try
            {
                foreach (Type tipo in TiposCargados().Where(t => typeof(PGVentanaEntidad).IsAssignableFrom(t) && typeof(PGIFormularioEntidad).IsAssignableFrom(t)
                    && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    try
                    {
                        using (var sonda = (PGVentanaEntidad)Activator.CreateInstance(tipo))
                            _FormulariosDeEntidad[((PGIFormularioEntidad)sonda).ClaseEntidad] = tipo;
                    }
                    catch (Exception excepcion)
                    {
                        PGLog.LogError("Ventana de entidad " + tipo.Name, excepcion);
                    }
                }
            }
            finally
            {
                PGVentana.InicializarComponentes = inicializar;
            }
            _FormulariosDeEntidad.TryGetValue(claseEntidad, out Type encontrado);
            return encontrado;
        }

        private int? MostrarEntidadModal(Type claseVentana, int? id, BD.BDDataContext dc)
        {
            if (claseVentana == null)
            {
                MostrarAviso("No hay ninguna ficha para ese tipo de elemento");
                return null;
            }
            using (var ventana = (PGVentanaEntidad)Activator.CreateInstance(claseVentana))
            using (var dialogo = new PGDialogoModal())
            {
                ventana.EsVentanaEstatica = true;
                ventana.Cargar(id, dc);
                dialogo.OnAceptar += s =>
                {
                    if (ventana.GuardarCambios())
                        return true;
                    dialogo.MostrarAviso(ventana.MensajeEstado);
                    return false;
                };
                if (!dialogo.Mostrar(ventana.Entidad.NombreElemento, ventana.Entidad.NombreTipo, ventana))
                    return null;
                return ventana.Entidad.ID;
            }
        }

        private static IEnumerable<Type> TiposCargados()
        {
            foreach (Assembly ensamblado in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] tipos;
                try
                {
                    tipos = ensamblado.GetTypes();
                }
                catch (ReflectionTypeLoadException excepcion)
                {
                    tipos = excepcion.Types.Where(t => t != null).ToArray();
                }
                foreach (Type tipo in tipos)
                    yield return tipo;
            }
        }

        /// <summary>The image at that size with a small sign of the given kind in its lower right corner.</summary>
        public Image CrearIconoCompuesto(Image imagen, PGTipoIcono tipo, Size tamano)
        {
            Bitmap icono = PGUtilidades.GenerarBitmapDeImagen(imagen, tamano);
            string signo;
            Color color;
            switch (tipo)
            {
                case PGTipoIcono.add:
                case PGTipoIcono.A_añadir:
                    signo = "+"; color = Color.ForestGreen; break;
                case PGTipoIcono.remove:
                    signo = "-"; color = Color.Firebrick; break;
                case PGTipoIcono.Key:
                    signo = "K"; color = Color.Goldenrod; break;
                case PGTipoIcono.siluetas:
                    signo = "P"; color = Color.SteelBlue; break;
                default:
                    signo = "T"; color = Color.SlateGray; break;
            }
            int lado = Math.Max(8, Math.Min(tamano.Width, tamano.Height) / 2);
            var circulo = new Rectangle(tamano.Width - lado, tamano.Height - lado, lado - 1, lado - 1);
            using (Graphics g = Graphics.FromImage(icono))
            using (var relleno = new SolidBrush(color))
            using (var letra = new Font(FontFamily.GenericSansSerif, lado * 0.55f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var formato = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(relleno, circulo);
                g.DrawString(signo, letra, Brushes.White, circulo, formato);
            }
            return icono;
        }
    }
}
