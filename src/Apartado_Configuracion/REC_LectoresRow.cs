/*
 * Wraps one link between a reader and an entry post so a grid can show and edit it. Seleccionado
 * is worked out from the parent form's selected post, and UpdateSeleccionado tells bound controls
 * to read it again. SetPuesto and RemovePuesto move the link between posts and set Changed.
 * LectorItem holds the reader columns shown in the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PGNucleo;
using BD;

namespace Modulo_GestionVisitas.Apartado_Configuracion
{
    public class REC_LectoresRow : INotifyPropertyChanged
	{
		[Browsable(false)]
		public bool NeedInsert = false;
		[Browsable(false)]
		public bool Changed = false;
		[Browsable(false)]
		public VIS_PuestoEntrada_Lector lector { get; set; }
		private FConfiguracion parent = null;

		[ReadOnly(false)]
		[Browsable(false)]
		public bool Seleccionado
		{
			get
			{
				// Seleccionado is computed on each read and stores nothing, so a null parent or no
				// selected post gives false.
				if (parent == null || parent.PuestoSeleccionado == null)
					return false;

				return (parent.PuestoSeleccionado == lector.VIS_PuestoEntrada);
			}
		}
		public string NSerie { get; set; }
		public string Nombre { get; set; }
		public string Descripción { get; set; }

		public REC_LectoresRow(FConfiguracion parent, VIS_PuestoEntrada_Lector lector)
		{
			this.parent = parent;
			this.lector = lector;

			// A negative IDPuestoEntrada, e.g. -1, sets NeedInsert; 0 or above leaves it false.
			if (lector.IDPuestoEntrada < 0)
				NeedInsert = true;
		}

		public void UpdateSeleccionado()
		{
			// Seleccionado has no setter, so callers must call this after the parent's selection
			// changes, or bound controls keep the old value.
			SendPropertyChanged("Seleccionado");
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public void SetPuesto(VIS_PuestoEntrada puesto)
		{
            // The lector is detached from the previous post's collection first, so it is not left
            // listed under two posts.
            if (lector.VIS_PuestoEntrada != null)
                lector.VIS_PuestoEntrada.VIS_PuestoEntrada_Lectors.Remove(lector);

			lector.VIS_PuestoEntrada = puesto;
			Changed = true;
		}
		public bool RemovePuesto(VIS_PuestoEntrada puesto)
		{
			// Only the post currently linked is removed; any other post returns false and leaves
			// Changed untouched.
			if (lector.VIS_PuestoEntrada == puesto)
			{
                lector.VIS_PuestoEntrada = null;
                puesto.VIS_PuestoEntrada_Lectors.Remove(lector);
                // The ID is reset to 0, not to a negative value, so a row built later from this
                // lector would not set NeedInsert.
                lector.IDPuestoEntrada = 0;
				Changed = true;
				return true;
			}

			return false;
		}

		public bool IsAssigned()
		{
			return (lector.VIS_PuestoEntrada != null);
		}
	}
	public class LectorItem
	{
		[Browsable(false)]
		public int IDLector { get; set; }
		public string NSerie { get; set; }
		public string Nombre { get; set; }
		public string Descripción { get; set; }
	}
}
