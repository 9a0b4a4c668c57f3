// Stand-in for Xamarin.Forms.DependencyService: the platform head registers its implementations, the shared code asks for them.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public static class DependencyService
    {
        private static readonly Dictionary<Type, Type> registrados = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, object> instancias = new Dictionary<Type, object>();

        public static void Register<TImpl>() where TImpl : class, new()
        {
            lock (registrados)
            {
                foreach (var tipo in typeof(TImpl).GetInterfaces())
                    registrados[tipo] = typeof(TImpl);
                registrados[typeof(TImpl)] = typeof(TImpl);
            }
        }

        /// <summary>
        /// Get has no fetch-target argument here: each requested type gets one cached instance,
        /// while Xamarin.Forms can also build a new one per call.
        /// </summary>
        public static T Get<T>() where T : class
        {
            lock (registrados)
            {
                if (!instancias.TryGetValue(typeof(T), out var instancia))
                {
                    if (!registrados.TryGetValue(typeof(T), out var tipo))
                        return null;
                    instancia = Activator.CreateInstance(tipo);
                    instancias[typeof(T)] = instancia;
                }
                return (T)instancia;
            }
        }
    }
}
