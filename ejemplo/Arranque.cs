// Starts the game on the Menu scene and plays it on the player's input, one line at a time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Ejemplo
{
    static class Arranque
    {
        static void Main(string[] args)
        {
            Juego.Registrar(args.Contains("simularItems"), args.Contains("borrarPP"));
            Engine.Load("Menu");
            // One frame runs first so Start has set up the Menu before the first screen.
            Engine.Step();
            Console.Write(Juego.Pantalla());
            string linea;
            while (!Engine.quit && (linea = Console.ReadLine()) != null)
            {
                linea = linea.Trim();
                if (Console.IsInputRedirected) Console.WriteLine("> " + linea);
                // A number plays that many seconds of frames at 1/60 s: 0.5 gives 30 frames, and 0
                // or anything under half a frame still runs one.
                if (float.TryParse(linea, NumberStyles.Float, CultureInfo.InvariantCulture, out float segundos)) Engine.Run(segundos);
                else
                {
                    if (linea == "izquierda") Engine.Press(KeyCode.LeftArrow);
                    else if (linea == "derecha") Engine.Press(KeyCode.RightArrow);
                    else if (linea != "") Console.Write(Juego.Pulsar(linea));
                    // Any other line, blank included, advances a single frame, during which a
                    // pressed arrow is seen by GetKeyDown.
                    Engine.Step();
                }
                Console.Write(Juego.Pantalla());
            }
        }
    }
}
