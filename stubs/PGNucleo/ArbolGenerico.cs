// Stand-in for the host framework (PGNucleo): PGArbolGenerico, a tree built from a list of objects and the names of their properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo.ArbolGenerico
{
    /// <summary>
    /// A tree of objects: each object is a node whose text is its CampoTexto property, whose parent
    /// is the object (or the ID) in its CampoObjetoPadre property, ordered by CampoPosicion; its
    /// CampoDescripcion is the tooltip and AsignacionImagenes gives its image.
    /// </summary>
    public class PGArbolGenerico : UserControl
    {
        public delegate void Delegate_AntesSeleccionNodo(object sender, TreeViewCancelEventArgs e);
        public delegate void Delegate_DespuesSeleccionNodo(object sender, TreeViewEventArgs e);

        private readonly TreeView _Arbol = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ShowNodeToolTips = true };
        private bool _SuspenderRepintado;

        public PGArbolGenerico()
        {
            Controls.Add(_Arbol);
            _Arbol.BeforeSelect += (s, e) => AntesSeleccionNodo?.Invoke(this, e);
            _Arbol.AfterSelect += (s, e) => DespuesSeleccionNodo?.Invoke(this, e);
        }

        public event Delegate_AntesSeleccionNodo AntesSeleccionNodo;
        public event Delegate_DespuesSeleccionNodo DespuesSeleccionNodo;

        public string CampoID { get; set; }
        public string CampoObjetoPadre { get; set; }
        public string CampoTexto { get; set; }
        public string CampoDescripcion { get; set; }
        public string CampoPosicion { get; set; }
        public Type TipoNodo { get; set; }
        public List<object> ListaNodos { get; set; }
        public ImageList ListaImagenes { get; set; }
        public Dictionary<object, int> AsignacionImagenes { get; set; }
        /// <summary>False: the tree has a single root (the first top-level object).</summary>
        public bool NodoRaizMultiple { get; set; }
        /// <summary>Drag-and-drop settings, kept for the callers: this stand-in tree never moves nodes.</summary>
        public bool PermitirDragNDrop { get; set; }
        public List<object> ListaNodosDragDropProhibido { get; set; }
        public bool SoloLectura { get; set; }

        /// <summary>True holds back painting (BeginUpdate) until set back to false.</summary>
        public bool SuspenderRepintado
        {
            get => _SuspenderRepintado;
            set
            {
                if (value == _SuspenderRepintado)
                    return;
                _SuspenderRepintado = value;
                if (value)
                    _Arbol.BeginUpdate();
                else
                    _Arbol.EndUpdate();
            }
        }

        public TreeNode NodoSeleccionado
        {
            get => _Arbol.SelectedNode;
            set => _Arbol.SelectedNode = value;
        }

        /// <summary>The first top-level node.</summary>
        public TreeNode NodoRaiz => _Arbol.Nodes.Count > 0 ? _Arbol.Nodes[0] : null;

        /// <summary>Gives the tree its objects, images and the image of each object.</summary>
        public void SetNodos(Type tipoNodo, List<object> nodos, ImageList imagenes, Dictionary<object, int> asignacionImagenes)
        {
            TipoNodo = tipoNodo;
            ListaNodos = nodos;
            ListaImagenes = imagenes;
            AsignacionImagenes = asignacionImagenes;
        }

        /// <summary>Builds the nodes from ListaNodos.</summary>
        public void EscribirDatosEnControl()
        {
            _Arbol.BeginUpdate();
            try
            {
                _Arbol.Nodes.Clear();
                _Arbol.ImageList = ListaImagenes;
                List<object> objetos = ListaNodos ?? new List<object>();
                var nodos = objetos.ToDictionary(o => o, CrearNodo);
                foreach (object objeto in Ordenar(objetos))
                {
                    object padre = Padre(objeto, objetos);
                    if (padre != null)
                        nodos[padre].Nodes.Add(nodos[objeto]);
                    else if (NodoRaizMultiple || _Arbol.Nodes.Count == 0)
                        _Arbol.Nodes.Add(nodos[objeto]);
                    else
                        _Arbol.Nodes[0].Nodes.Add(nodos[objeto]);
                }
            }
            finally
            {
                _Arbol.EndUpdate();
            }
        }

        /// <summary>Collapses the tree leaving the top level open.</summary>
        public void ComprimirArbol()
        {
            _Arbol.CollapseAll();
            foreach (TreeNode raiz in _Arbol.Nodes)
                raiz.Expand();
        }

        public TreeNode BuscarObjetoEnArbol(object objeto) => Todos(_Arbol.Nodes).FirstOrDefault(n => Equals(n.Tag, objeto));

        /// <summary>Shows the object's node with the image of that key in ListaImagenes.</summary>
        public void ActualizarImagenObjecto(object objeto, string claveImagen)
        {
            TreeNode nodo = BuscarObjetoEnArbol(objeto);
            if (nodo != null)
                nodo.ImageKey = nodo.SelectedImageKey = claveImagen;
        }

        /// <summary>Shows the object's current text and description on its node.</summary>
        public void ActualizarObjetoEnArbol(object objeto)
        {
            TreeNode nodo = BuscarObjetoEnArbol(objeto);
            if (nodo == null)
                return;
            nodo.Text = Convert.ToString(Leer(objeto, CampoTexto));
            nodo.ToolTipText = Convert.ToString(Leer(objeto, CampoDescripcion));
        }

        private TreeNode CrearNodo(object objeto)
        {
            var nodo = new TreeNode(Convert.ToString(Leer(objeto, CampoTexto))) { Tag = objeto, ToolTipText = Convert.ToString(Leer(objeto, CampoDescripcion)) };
            if (AsignacionImagenes != null && AsignacionImagenes.TryGetValue(objeto, out int imagen) && imagen >= 0)
                nodo.ImageIndex = nodo.SelectedImageIndex = imagen;
            return nodo;
        }

        /// <summary>The parent among the objects: the CampoObjetoPadre value itself, or the object whose CampoID equals it.</summary>
        private object Padre(object objeto, List<object> objetos)
        {
            object valor = Leer(objeto, CampoObjetoPadre);
            if (valor == null || ReferenceEquals(valor, objeto))
                return null;
            if (objetos.Contains(valor))
                return valor;
            return objetos.FirstOrDefault(o => !ReferenceEquals(o, objeto) && Equals(Leer(o, CampoID), valor));
        }

        /// <summary>Parents before children; siblings by CampoPosicion, then by text.</summary>
        private IEnumerable<object> Ordenar(List<object> objetos)
        {
            var resultado = new List<object>();
            void Anadir(object padre)
            {
                foreach (object hijo in objetos.Where(o => Equals(Padre(o, objetos), padre))
                    .OrderBy(o => Leer(o, CampoPosicion) as IComparable)
                    .ThenBy(o => Convert.ToString(Leer(o, CampoTexto))))
                {
                    resultado.Add(hijo);
                    Anadir(hijo);
                }
            }
            Anadir(null);
            return resultado;
        }

        private static object Leer(object objeto, string propiedad) =>
            string.IsNullOrEmpty(propiedad) ? null : objeto.GetType().GetProperty(propiedad)?.GetValue(objeto);

        private static IEnumerable<TreeNode> Todos(TreeNodeCollection nodos)
        {
            foreach (TreeNode nodo in nodos)
            {
                yield return nodo;
                foreach (TreeNode hijo in Todos(nodo.Nodes))
                    yield return hijo;
            }
        }
    }
}
