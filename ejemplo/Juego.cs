// The engine's part for the game: builds the Menu and Nivel scenes with their fields and buttons
// wired as the Inspector would (art is blank placeholders), clicks buttons, and shows the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ejemplo
{
    /// <summary>
    /// Keeps the loaded levels and the two command-line flags in static fields, because every scene
    /// load rebuilds its objects and reads them again from here.
    /// </summary>
    public static class Juego
    {
        public static Configuracion[] niveles;
        static bool simularItems, borrarPP;
        /// <summary>
        /// Item index i is shared everywhere: nombresItems[i] and precios[i] describe it,
        /// ItemTienda.item and BotonUIItem.cual hold i, and its saved count is shown under the key
        /// "item" + i.
        /// </summary>
        static readonly string[] nombresItems = { "Letra", "Gasolina", "Sin errores", "Resaltar", "Ayuda de letras", "Sinónimo" };
        static readonly int[] precios = { 30, 10, 20, 20, 15, 15 };
        /// <summary>
        /// Sprite n is named "n estrellas", so an index is a star count; VictoriaNivel indexes it
        /// with 1 to 3 stars and UINiveles gets the same array.
        /// </summary>
        static readonly Sprite[] estrellas = Enumerable.Range(0, 4).Select(n => new Sprite { name = n + " estrellas" }).ToArray();
        /// <summary>
        /// How many entries of each Animator's history Pantalla has already printed, so every
        /// change is printed once.
        /// </summary>
        static readonly Dictionary<Animator, int> vistos = new Dictionary<Animator, int>();

        /// <summary>Makes the levels from their texts and registers the scenes; the flags are
        /// ControlGeneral's Simular ones in Nivel.</summary>
        public static void Registrar(bool simular, bool borrar)
        {
            simularItems = simular;
            borrarPP = borrar;
            // Levels come from nivel1.txt, nivel2.txt and so on beside the program, stopping at
            // the first missing number: with files 1, 2 and 4 only two load; niveles[n - 1] is
            // level n.
            niveles = Enumerable.Range(1, 99).TakeWhile(n => File.Exists(Ruta(n))).Select(Cargar).ToArray();
            // The builders run later, each time Engine.Load is given that scene's name.
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene("Nivel", Nivel);
        }

        static string Ruta(int n) => Path.Combine(AppContext.BaseDirectory, "nivel" + n + ".txt");

        static Configuracion Cargar(int n)
        {
            var configuracion = ScriptableObject.CreateInstance<Configuracion>();
            configuracion.nivel = n;
            // The text is trimmed of surrounding whitespace before ConvertirDesdeTexto turns it
            // into the level's data.
            configuracion.texto = File.ReadAllText(Ruta(n)).Trim();
            configuracion.ConvertirDesdeTexto();
            return configuracion;
        }

        static void Menu()
        {
            Telon();
            // One UINiveles per loaded level, its button disabled, lock shown and number hidden as
            // the scene starts; UINiveles gets only its level number and the star sprites.
            for (int n = 1; n <= niveles.Length; n++)
            {
                var ui = Nuevo("Nivel" + n).AddComponent<UINiveles>();
                ui.nivel = n;
                ui.estrellas = estrellas;
                ui.miBoton = Boton(ui.gameObject, ui.CargarNivel);
                ui.miBoton.interactable = false;
                ui.imagenEstrellas = Nuevo("Estrellas" + n, ui.gameObject).AddComponent<Image>();
                ui.imCandado = Nuevo("Candado" + n, ui.gameObject);
                ui.imCandado.AddComponent<Image>().sprite = new Sprite { name = "candado" };
                ui.txtNivel = Texto("NumeroNivel" + n, ui.gameObject);
                ui.txtNivel.gameObject.SetActive(false);
            }
            // The money text reads the key "dinero", the same key VictoriaNivel.Ganar adds each
            // win's score to.
            Mostrador("Dinero", null, "dinero");
            for (int i = 0; i < nombresItems.Length; i++)
            {
                var tienda = Nuevo("Tienda" + i).AddComponent<ItemTienda>();
                tienda.item = i;
                tienda.costo = precios[i];
                Texto("NombreItem" + i, tienda.gameObject).text = nombresItems[i];
                tienda.txtCosto = Texto("Costo" + i, tienda.gameObject);
                tienda.btnComprar = Boton(Nuevo("Comprar" + i, tienda.gameObject), tienda.Comprar);
                Mostrador("Cantidad" + i, tienda.gameObject, "item" + i);
            }
            Boton(Nuevo("Salir"), Nuevo("Escenas").AddComponent<Escenas>().Salir);
        }

        static void Nivel()
        {
            Telon();
            // One object carries every AudioSource of the level, so the sounds are separate
            // components, not separate objects.
            var sonidos = Nuevo("Sonidos");
            // First, so that its Simular flags act before other scripts read the saved data.
            var general = Nuevo("ControlGeneral").AddComponent<ControlGeneral>();
            general.simularItems = simularItems;
            general.borrarPP = borrarPP;
            general.velocidad = 3;
            general.velocidadAceleracion = 5;
            general.frecuencia = 3;
            general.AnimatorUI = general.gameObject.AddComponent<Animator>();
            general.audioBien = sonidos.AddComponent<AudioSource>();
            general.audioMal = sonidos.AddComponent<AudioSource>();
            general.txtPalabra = Texto("Palabra");
            // The won item and Siguiente, shown when the word is won.
            var ganado = general.AnimatorUI.shows["victoria"] = Nuevo("PanelItemGanado");
            general.txtNombre = Texto("ItemGanado", ganado);
            general.imgItem = Nuevo("ImagenItemGanado", ganado).AddComponent<Image>();
            general.nombres = nombresItems;
            // Sprites are named after the items, in the same order as nombres, so whichever one an
            // Image shows, Pantalla prints it as [item name].
            general.imagenes = nombresItems.Select(n => new Sprite { name = n }).ToArray();
            general.imagenesFondo = new[] { Nuevo("Fondo").AddComponent<Image>() };
            general.textosFondo = new[] { Texto("TextoFondo") };
            general.AudioMix = new AudioMixerGroup();

            var nivel = Nuevo("ControlNivel").AddComponent<ControlNivel>();
            nivel.configuraciones = niveles;
            // Both controllers share the one Palabra text.
            nivel.txtPalabra = general.txtPalabra;
            nivel.txtNivel = Texto("NivelActual");
            nivel.fondoSinonimo = Nuevo("FondoSinonimo");
            nivel.txtSinonimo = Texto("Sinonimo", nivel.fondoSinonimo);
            nivel.audioVictoria = sonidos.AddComponent<AudioSource>();
            var panel = nivel.panel = Nuevo("PanelPalabra");
            panel.AddComponent<UITweenScale_view>();
            nivel.txtNivel2 = Texto("NivelPanel", panel);
            nivel.txtDefinicion = Texto("Definicion", panel);
            nivel.porcentaje = Texto("Porcentaje", panel);
            // Listeners run in the order added, so the word panel is hidden before
            // ControlNivel.Iniciar runs; Siguiente below likewise hides the won-item panel before
            // SiguienteNivel.
            Boton(Nuevo("Iniciar", panel), () => panel.SetActive(false), nivel.Iniciar);
            Boton(Nuevo("Siguiente", ganado), () => ganado.SetActive(false), nivel.SiguienteNivel);
            ganado.SetActive(false);

            var gasolina = Nuevo("ControlGasolina").AddComponent<ControlGasolina>();
            gasolina.gasolinaInicial = 90;
            gasolina.gasolinaPenalizada = 5;
            gasolina.gasolinaPremiada = 15;
            gasolina.slGasolina = Nuevo("Gasolina").AddComponent<Slider>();
            // The fuel bar starts full; the TiempoItem bar below starts hidden.
            gasolina.slGasolina.value = 1;
            gasolina.alarmaGasolina = sonidos.AddComponent<AudioSource>();
            gasolina.animSinTiempo = Nuevo("AvisoGasolina").AddComponent<Animator>();
            var cronometro = Nuevo("Cronometro").AddComponent<Cronometro>();
            cronometro.miSlider = Nuevo("TiempoItem").AddComponent<Slider>();
            cronometro.miSlider.gameObject.SetActive(false);
            Nuevo("Machetasos").AddComponent<Machetasos>();
            var victoria = Nuevo("VictoriaNivel").AddComponent<VictoriaNivel>();
            victoria.panel = Nuevo("PanelVictoria");
            victoria.estrellas = estrellas;
            victoria.imgEstrellas = Nuevo("EstrellasGanadas", victoria.panel).AddComponent<Image>();
            victoria.txtDinero = Texto("DineroGanado", victoria.panel);
            // This level-number text belongs to ControlNivel, though it sits inside
            // VictoriaNivel's panel, which stays hidden until Ganar turns it on.
            nivel.txtNivel4 = Texto("NivelVictoria", victoria.panel);
            victoria.panel.SetActive(false);
            var calle = Nuevo("Calle").AddComponent<MovimientoCalle>();
            calle.material = new Material();
            calle.calibracionVelocidad = 0.2f;

            var spawneador = Nuevo("Spawneador").AddComponent<Spawneador>();
            spawneador.timeSpawn = 0.8f;
            // Three spawn points at x −1, 0 and 1 and height 5, children of the spawner, match the
            // car's lanes from carrilMinimo to carrilMaximo.
            spawneador.posiciones = new[] { -1, 0, 1 }.Select(x => Nuevo("Carril" + x, spawneador.gameObject, x, 5).transform).ToArray();
            spawneador.letra = Letra();
            // One prefab per TipoItem value, in the enum's declared order.
            spawneador.items = Enum.GetValues<TipoItem>().Select(Objeto).ToArray();

            // The car starts in the middle lane at height −3, below the spawn points.
            var carro = Nuevo("Carro", null, 0, -3);
            carro.tag = "carro";
            var control = carro.AddComponent<CarControl>();
            control.velocidad = 10;
            control.carrilMinimo = -1;
            control.carrilMaximo = 1;
            control.rotacion = 15;
            Caja(carro);
            // The car's Rigidbody2D is what lets its box trigger against letters and gasolina,
            // which have none; two of those never trigger each other.
            carro.AddComponent<Rigidbody2D>();
            carro.AddComponent<Animator>();
            var motor = carro.AddComponent<AudioSource>();
            // Below the car, so that what it missed is removed.
            var limite = Nuevo("Limite", null, 0, -5);
            // A 5 by 0.5 box at height −5 spans all three lanes, with its own Rigidbody2D so it
            // triggers on whatever falls past the car.
            limite.AddComponent<Collider2D>().size = new Vector2(5, 0.5f);
            limite.AddComponent<Rigidbody2D>();

            for (int i = 0; i < nombresItems.Length; i++)
            {
                // A copy of i for the lambda below: capturing the loop variable itself would give
                // every listener its final value, 6.
                int cual = i;
                var item = Nuevo("Item" + i).AddComponent<BotonUIItem>();
                item.cual = i;
                item.miTexto = Texto("CantidadItem" + i, item.gameObject);
                // GastarUno is added first, so it runs before the item's effect on every click.
                var boton = Boton(item.gameObject, item.GastarUno);
                // Items 0 to 3 are passed by index to Spawneador.SpawnItem; 4 and 5 call
                // ControlNivel directly instead.
                if (i < 4)
                {
                    boton.onClick.AddListener(() => spawneador.SpawnItem(cual));
                    continue;
                }
                // Index 4, Ayuda de letras, shows the letter help and 5, Sinónimo, the synonym;
                // each then runs DesactivarTemporalmente on its own button, given to it as
                // btnBase.
                boton.onClick.AddListener(i == 4 ? (UnityAction)nivel.MostrarAyudasLetras : nivel.MostrarSinonimo);
                var desactivar = item.gameObject.AddComponent<DesactivarTemporalmente>();
                desactivar.btnBase = boton;
                boton.onClick.AddListener(desactivar.Desactivar);
            }

            var pausa = Nuevo("PanelPausa");
            nivel.txtNivel3 = Texto("NivelPausa", pausa);
            // Pausa sits at the root and Continuar inside the pause panel, so Continuar is listed
            // only while the panel is active; each runs Pausar.Pausa with its escala, 0 or 1,
            // before its panel action.
            Pausa("Pausa", null, 0, motor, () => pausa.SetActive(true));
            Pausa("Continuar", pausa, 1, motor, () => pausa.SetActive(false));
            pausa.SetActive(false);

            var tutorial = Nuevo("Tutorial").AddComponent<Tutorial>();
            Texto("TextoTutorial", tutorial.gameObject).text = "Lee la definición y atrapa en orden las letras de la palabra, moviendo el carro con las flechas.";
            // Each click passes the negation of noVuelveAMostrar, so it toggles.
            Boton(Nuevo("NoMostrar", tutorial.gameObject), () => tutorial.CambiarMostrar(!tutorial.noVuelveAMostrar));
            Boton(Nuevo("Cerrar", tutorial.gameObject), tutorial.ActualizarPPTuto, () => tutorial.gameObject.SetActive(false));

            var escenas = Nuevo("Escenas").AddComponent<Escenas>();
            Boton(Nuevo("Menu"), () => escenas.CambiarEscen("Menu"));
            Boton(Nuevo("Reintentar"), () => escenas.CambiarEscen("Nivel"));
        }

        /// <summary>The loading curtain; the copy in a later scene destroys itself.</summary>
        static void Telon()
        {
            var telon = Nuevo("Telon");
            telon.AddComponent<ControlEscenasLoading>().miAnimator = telon.AddComponent<Animator>();
            Nuevo("IconoCarga", telon).AddComponent<Rotador>().velRotacion = new Vector3(0, 0, -180);
        }

        static GameObject Letra()
        {
            var letras = Nuevo("Letra").AddComponent<Letras>();
            Caja(letras.gameObject);
            // Text and image sit under Visual, so hiding objeto hides the letter's look while its
            // box stays; Pantalla prints a letter only while objeto is active.
            letras.objeto = Nuevo("Visual", letras.gameObject);
            letras.miTexto = Texto("Texto", letras.objeto);
            letras.imagen = Nuevo("Imagen", letras.objeto).AddComponent<Image>();
            letras.imagen.sprite = letras.imagenSinResaltar = new Sprite { name = "letra" };
            letras.imagenResaltado = new Sprite { name = "letra resaltada" };
            letras.miAudio = letras.gameObject.AddComponent<AudioSource>();
            letras.miAudioError = letras.gameObject.AddComponent<AudioSource>();
            letras.miAudioError2 = letras.gameObject.AddComponent<AudioSource>();
            // The hit effects are separate root objects, each made a prefab of its own.
            letras.prBien = Engine.Prefab(Nuevo("EfectoBien"));
            letras.prMal = Engine.Prefab(Nuevo("EfectoMal"));
            // Prefab is called on the root last, which also takes Visual and its children out of
            // the scene.
            return Engine.Prefab(letras.gameObject);
        }

        /// <summary>Gasolina falls for the car to catch; the others are used as they appear.</summary>
        static GameObject Objeto(TipoItem tipo)
        {
            var item = Nuevo("Item" + tipo).AddComponent<Item>();
            item.tipo = tipo;
            // Only gasolina gets a box, so it alone can be caught by the car or reach Limite; the
            // other types have no collider and never trigger.
            if (tipo == TipoItem.gaolina)
            {
                item.autogastar = false;
                Caja(item.gameObject);
                item.gameObject.AddComponent<Destructor>();
            }
            return Engine.Prefab(item.gameObject);
        }

        static GameObject Nuevo(string nombre, GameObject padre = null, float x = 0, float y = 0)
        {
            // The object goes under padre, or the root when padre is null, at world position (x,
            // y, 0).
            var g = new GameObject(nombre);
            g.transform.parent = padre?.transform;
            g.transform.position = new Vector3(x, y, 0);
            return g;
        }

        static Text Texto(string nombre, GameObject padre = null) => Nuevo(nombre, padre).AddComponent<Text>();
        /// <summary>
        /// A 0.8 square box: two boxes overlap when their centres are under 0.8 apart on both axes,
        /// so a letter at height −2.3 touches the car at −3 in the same lane, but not one lane
        /// over, 1 apart.
        /// </summary>
        static void Caja(GameObject g) => g.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
        static void Mostrador(string nombre, GameObject padre, string clave) =>
            Texto(nombre, padre).gameObject.AddComponent<CargarPlayerPrefbs>().nombre = clave;

        static Button Boton(GameObject g, params UnityAction[] acciones)
        {
            var boton = g.AddComponent<Button>();
            // Listeners are added in argument order, which is the order a click runs them.
            foreach (var accion in acciones) boton.onClick.AddListener(accion);
            return boton;
        }

        static void Pausa(string nombre, GameObject padre, float escala, AudioSource motor, UnityAction panel)
        {
            var pausar = Nuevo(nombre, padre).AddComponent<Pausar>();
            pausar.escala = escala;
            pausar.audioCarro = motor;
            Boton(pausar.gameObject, pausar.Pausa, panel);
        }

        /// <summary>Clicks the active button of that name, or says why it can't.</summary>
        public static string Pulsar(string nombre)
        {
            // The first button found whose object has that name; a name shared by two buttons
            // reaches only one of them.
            var boton = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == nombre);
            if (boton == null) return nombre + " no está a la vista\n";
            if (!boton.interactable) return nombre + " está desactivado\n";
            boton.onClick.Invoke();
            // Null when clicked, so the caller's Console.Write prints nothing.
            return null;
        }

        /// <summary>What the screen shows: texts, pictures, sliders and buttons by their object's name,
        /// the car's lane, the falling letters and items, the animations set since the last look, and the
        /// buttons.</summary>
        public static string Pantalla()
        {
            // The header gives the scene and the scaled game time to one decimal.
            var s = new StringBuilder($"--- {Engine.scene}, {Time.time:0.0} s ---\n");
            var botones = new List<string>();
            // Only roots start a walk; children are reached through Mostrar's recursion, roots in
            // creation order.
            foreach (var g in Engine.objects.Where(g => g.transform.parent is null).ToList()) Mostrar(g, s, botones);
            return s.AppendLine("  botones: " + string.Join(", ", botones)).ToString();
        }

        static void Mostrar(GameObject g, StringBuilder s, List<string> botones)
        {
            // An inactive object hides its whole subtree, since children are only reached from
            // here.
            if (!g.activeSelf) return;
            var p = g.transform.position;
            var letra = g.GetComponent<Letras>();
            var item = g.GetComponent<Item>();
            // A letter prints one line and returns, so its Visual, Texto and Imagen children are
            // never listed themselves; " resaltada" is added while its image wears
            // imagenResaltado.
            if (letra != null)
            {
                if (letra.objeto.activeSelf)
                    s.AppendLine($"  letra {letra.letra} carril {p.x} altura {p.y:0.0}" + (letra.imagen.sprite == letra.imagenResaltado ? " resaltada" : ""));
                return;
            }
            if (item != null)
            {
                s.AppendLine($"  item {item.tipo} carril {p.x} altura {p.y:0.0}");
                return;
            }
            // The car's x is rounded to one decimal, so a position of 0.46 prints as 0.5.
            if (g.GetComponent<CarControl>() != null) s.AppendLine($"  carro carril {Math.Round(p.x, 1)}");
            var texto = g.GetComponent<Text>();
            if (texto != null && !string.IsNullOrEmpty(texto.text)) s.AppendLine($"  {g.name}: {texto.text}");
            var imagen = g.GetComponent<Image>();
            if (imagen != null && imagen.sprite != null) s.AppendLine($"  {g.name}: [{imagen.sprite.name}]");
            var slider = g.GetComponent<Slider>();
            if (slider != null) s.AppendLine($"  {g.name}: {slider.value:0.00}");
            var boton = g.GetComponent<Button>();
            // Buttons are gathered for the closing line rather than printed in place, with
            // disabled ones marked.
            if (boton != null) botones.Add(g.name + (boton.interactable ? "" : " (desactivado)"));
            var animator = g.GetComponent<Animator>();
            if (animator != null)
            {
                // An Animator not yet seen gives 0, so its whole history prints; the stored count
                // then skips those entries next time.
                vistos.TryGetValue(animator, out int vistas);
                foreach (var cambio in animator.history.Skip(vistas)) s.AppendLine($"  {g.name} anima {cambio}");
                vistos[animator] = animator.history.Count;
            }
            for (int i = 0; i < g.transform.childCount; i++) Mostrar(g.transform.GetChild(i).gameObject, s, botones);
        }
    }
}
