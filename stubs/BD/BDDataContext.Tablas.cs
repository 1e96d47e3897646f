// Stand-in for the product's data model (BD): the tables and views of the data context.
namespace BD
{
    public partial class BDDataContext
    {
        /// <summary>
        /// These properties return this stub's own Tabla&lt;T&gt;, one instance cached per entity
        /// type by the context. LINQ to SQL's generated properties return
        /// System.Data.Linq.Table&lt;T&gt; from GetTable&lt;T&gt;.
        /// </summary>
        public Tabla<ACC_Acceso> ACC_Accesos => Tabla<ACC_Acceso>();
        public Tabla<ACC_Persona> ACC_Personas => Tabla<ACC_Persona>();
        public Tabla<ACC_Perfil> ACC_Perfils => Tabla<ACC_Perfil>();
        public Tabla<ACC_Perfil_Recurso> ACC_Perfil_Recursos => Tabla<ACC_Perfil_Recurso>();
        public Tabla<ACC_HistoricoPerfilPersona> ACC_HistoricoPerfilPersonas => Tabla<ACC_HistoricoPerfilPersona>();
        public Tabla<ACC_Lector_ZonasAcceso> ACC_Lector_ZonasAccesos => Tabla<ACC_Lector_ZonasAcceso>();
        public Tabla<ACC_TipoRecursoLector> ACC_TipoRecursoLectors => Tabla<ACC_TipoRecursoLector>();
        public Tabla<CLI_Cliente> CLI_Clientes => Tabla<CLI_Cliente>();
        public Tabla<CLI_Contacto> CLI_Contactos => Tabla<CLI_Contacto>();
        public Tabla<CTT_Entidad> CTT_Entidads => Tabla<CTT_Entidad>();
        public Tabla<CTT_Empleado> CTT_Empleados => Tabla<CTT_Empleado>();
        public Tabla<CTT_Empresa> CTT_Empresas => Tabla<CTT_Empresa>();
        public Tabla<CTT_Vehiculo> CTT_Vehiculos => Tabla<CTT_Vehiculo>();
        public Tabla<PAC_Persona> PAC_Personas => Tabla<PAC_Persona>();
        public Tabla<PAC_Imagen> PAC_Imagens => Tabla<PAC_Imagen>();
        public Tabla<PAC_Calendario> PAC_Calendarios => Tabla<PAC_Calendario>();
        public Tabla<PLA_Zona> PLA_Zonas => Tabla<PLA_Zona>();
        public Tabla<PLA_TipoZona> PLA_TipoZonas => Tabla<PLA_TipoZona>();
        public Tabla<PLA_Plaza> PLA_Plazas => Tabla<PLA_Plaza>();
        public Tabla<PLA_TipoPlaza> PLA_TipoPlazas => Tabla<PLA_TipoPlaza>();
        public Tabla<REC_Recurso> REC_Recursos => Tabla<REC_Recurso>();
        public Tabla<REC_TipoRecurso> REC_TipoRecursos => Tabla<REC_TipoRecurso>();
        public Tabla<REC_HistoricoAsignacionRecurso> REC_HistoricoAsignacionRecursos => Tabla<REC_HistoricoAsignacionRecurso>();
        public Tabla<TRA_Trabajador> TRA_Trabajadors => Tabla<TRA_Trabajador>();
        public Tabla<PGT_Modulo> PGT_Modulos => Tabla<PGT_Modulo>();
        public Tabla<PGT_Usuario> PGT_Usuarios => Tabla<PGT_Usuario>();
        public Tabla<VIS_Visita> VIS_Visitas => Tabla<VIS_Visita>();
        public Tabla<VIS_VisitaPersona> VIS_VisitaPersonas => Tabla<VIS_VisitaPersona>();
        public Tabla<VIS_Vehiculo> VIS_Vehiculos => Tabla<VIS_Vehiculo>();
        public Tabla<VIS_HistoricoConductor> VIS_HistoricoConductors => Tabla<VIS_HistoricoConductor>();
        public Tabla<VIS_Comentario> VIS_Comentarios => Tabla<VIS_Comentario>();
        public Tabla<VIS_PuestoEntrada> VIS_PuestoEntradas => Tabla<VIS_PuestoEntrada>();
        public Tabla<VIS_PuestoEntrada_Lector> VIS_PuestoEntrada_Lectors => Tabla<VIS_PuestoEntrada_Lector>();
        public Tabla<VCTT_DatosEntidad> VCTT_DatosEntidads => Tabla<VCTT_DatosEntidad>();
        public Tabla<VCTT_EntidadActivaObra> VCTT_EntidadActivaObras => Tabla<VCTT_EntidadActivaObra>();
        public Tabla<VREC_CodigoRecurso> VREC_CodigoRecursos => Tabla<VREC_CodigoRecurso>();
        public Tabla<VREC_Persona_Tarjeta> VREC_Persona_Tarjetas => Tabla<VREC_Persona_Tarjeta>();
        public Tabla<VREC_Persona_TAGVehiculo> VREC_Persona_TAGVehiculos => Tabla<VREC_Persona_TAGVehiculo>();
        public Tabla<ZK_ProfaceX_Persona> ZK_ProfaceX_Personas => Tabla<ZK_ProfaceX_Persona>();
    }
}
