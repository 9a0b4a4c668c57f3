// valrarex Web API stand-in: the program; `dotnet run --project stubs/server -- --urls http://127.0.0.1:5080`.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace valrarex.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = Servidor.Crear(args);
            app.Start();
            Console.WriteLine("valrarex Web API stand-in on " + string.Join(", ", app.Urls));
            app.WaitForShutdown();
        }
    }
}
