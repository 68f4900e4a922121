// The host: loads the first scene, then runs the frames that each input line asks for.
using System;

Escenas.Registrar();
Escenas.Cargar(args.Length > 0 ? args[0] : "EscenaInicial");
for (string linea; (linea = Console.ReadLine()) != null;)
    if (!Escenas.Correr(linea))
        Console.Error.WriteLine("línea no leída: " + linea);
