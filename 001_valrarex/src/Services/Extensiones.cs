using System;

namespace valrarex.Services
{
    public static class Extensiones
    {
        //... Aplica una acción al control recién creado y lo devuelve (para usarlo dentro de un inicializador)
        public static T PerformAction<T>(this T control, Action<T> accion)
        {
            accion(control);
            return control;
        }
    }
}
