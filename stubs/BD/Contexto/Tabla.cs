// Stand-in for the product's data model (BD): a table of the data context, queryable with LINQ.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BD
{
    /// <summary>
    /// A table of the context. Each query reads the table's rows (tracked rows keep their
    /// instance) and runs on them in memory; string comparisons in the query ignore case, as
    /// they do on the product's SQL Server.
    /// </summary>
    public sealed class Tabla<T> : IOrderedQueryable<T> where T : EntidadBD
    {
        private readonly BDDataContext _Contexto;

        internal Tabla(BDDataContext contexto)
        {
            _Contexto = contexto;
            Provider = new ProveedorConsultas(contexto);
            Expression = Expression.Constant(this);
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider { get; }

        public void InsertOnSubmit(T entidad) => _Contexto.InsertOnSubmit(entidad);
        public void DeleteOnSubmit(T entidad) => _Contexto.DeleteOnSubmit(entidad);

        internal IQueryable<T> Filas() => _Contexto.Leer<T>().AsQueryable();

        public IEnumerator<T> GetEnumerator() => _Contexto.Leer<T>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal sealed class Consulta<T> : IOrderedQueryable<T>
    {
        public Consulta(ProveedorConsultas proveedor, Expression expresion)
        {
            Provider = proveedor;
            Expression = expresion;
        }

        public Type ElementType => typeof(T);
        public Expression Expression { get; }
        public IQueryProvider Provider { get; }

        public IEnumerator<T> GetEnumerator() => ((ProveedorConsultas)Provider).Ejecutar<IEnumerable<T>>(Expression).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Runs a query by putting the tables' rows in place of the tables and handing it to LINQ to objects.</summary>
    internal sealed class ProveedorConsultas : IQueryProvider
    {
        private readonly BDDataContext _Contexto;

        public ProveedorConsultas(BDDataContext contexto) => _Contexto = contexto;

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new Consulta<TElement>(this, expression);

        public IQueryable CreateQuery(Expression expression)
        {
            Type elemento = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
            return (IQueryable)Activator.CreateInstance(typeof(Consulta<>).MakeGenericType(elemento), this, expression);
        }

        public TResult Execute<TResult>(Expression expression) => Ejecutar<TResult>(expression);
        public object Execute(Expression expression) => Ejecutar<object>(expression);

        /// <summary>
        /// Unlike LINQ to SQL, which translates the query to SQL and throws NotSupportedException
        /// for a method it cannot translate, this stub compiles the rewritten tree and runs it in
        /// memory. Any method the query calls simply runs, so a query that works here may still
        /// fail against the database.
        /// </summary>
        internal TResult Ejecutar<TResult>(Expression expresion)
        {
            Expression enMemoria = new VisitanteConsulta().Visit(expresion);
            return Expression.Lambda<Func<TResult>>(Expression.Convert(enMemoria, typeof(TResult))).Compile()();
        }

        /// <summary>Replaces each table by its rows and makes string comparisons ignore case (and nulls, as SQL does).</summary>
        private sealed class VisitanteConsulta : ExpressionVisitor
        {
            private static readonly MethodInfo _Igual = typeof(ComparacionSql).GetMethod(nameof(ComparacionSql.Igual));
            private static readonly MethodInfo _Contiene = typeof(ComparacionSql).GetMethod(nameof(ComparacionSql.Contiene));
            private static readonly MethodInfo _Empieza = typeof(ComparacionSql).GetMethod(nameof(ComparacionSql.Empieza));
            private static readonly MethodInfo _Termina = typeof(ComparacionSql).GetMethod(nameof(ComparacionSql.Termina));

            protected override Expression VisitConstant(ConstantExpression node)
            {
                Type tipo = node.Value?.GetType();
                if (tipo != null && tipo.IsGenericType && tipo.GetGenericTypeDefinition() == typeof(Tabla<>))
                {
                    object filas = tipo.GetMethod(nameof(Tabla<EntidadBD>.Filas), BindingFlags.NonPublic | BindingFlags.Instance).Invoke(node.Value, null);
                    return Expression.Constant(filas, typeof(IQueryable<>).MakeGenericType(tipo.GetGenericArguments()[0]));
                }
                return base.VisitConstant(node);
            }

            protected override Expression VisitBinary(BinaryExpression node)
            {
                if (node.Left.Type == typeof(string) && node.Right.Type == typeof(string)
                    && (node.NodeType == ExpressionType.Equal || node.NodeType == ExpressionType.NotEqual))
                {
                    Expression igual = Expression.Call(_Igual, Visit(node.Left), Visit(node.Right));
                    return node.NodeType == ExpressionType.Equal ? igual : Expression.Not(igual);
                }
                return base.VisitBinary(node);
            }

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                if (node.Object != null && node.Object.Type == typeof(string) && node.Arguments.Count == 1 && node.Arguments[0].Type == typeof(string))
                {
                    MethodInfo sustituto = node.Method.Name == nameof(string.Contains) ? _Contiene
                        : node.Method.Name == nameof(string.StartsWith) ? _Empieza
                        : node.Method.Name == nameof(string.EndsWith) ? _Termina
                        : node.Method.Name == nameof(string.Equals) ? _Igual : null;
                    if (sustituto != null)
                        return Expression.Call(sustituto, Visit(node.Object), Visit(node.Arguments[0]));
                }
                return base.VisitMethodCall(node);
            }
        }
    }

    /// <summary>String comparisons as SQL Server makes them: case ignored, false when a side is null.</summary>
    internal static class ComparacionSql
    {
        public static bool Igual(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        public static bool Contiene(string a, string b) => a != null && b != null && a.IndexOf(b, StringComparison.OrdinalIgnoreCase) >= 0;
        public static bool Empieza(string a, string b) => a != null && b != null && a.StartsWith(b, StringComparison.OrdinalIgnoreCase);
        public static bool Termina(string a, string b) => a != null && b != null && a.EndsWith(b, StringComparison.OrdinalIgnoreCase);
    }
}
