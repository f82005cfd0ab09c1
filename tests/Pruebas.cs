// One test a job of the game, through the scenes as the start builds them, then the rules they rest on.
// The tests share the engine's static state, so they run one at a time, each from cleared PlayerPrefs.
using System.Linq;
using Ejemplo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game from outside, as a player would. Each test loads a scene through Engine, presses
/// named buttons through Juego.Pulsar, advances time with Engine.Step or Engine.Run, and then reads
/// components found with FindObjectsOfType or values kept in PlayerPrefs. The constructor puts the
/// shared static state back to the same start before every test. The helpers build on each other:
/// Correr starts a word, Atrapar drops one letter on the car, CompletarPalabra repeats that until
/// the word ends, and GanarNivel plays every remaining word through to the level's end.
/// </summary>
public class Pruebas
{
    public Pruebas()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UINiveles.nivelCargado = 1;
        DesactivarTemporalmente.reactivar = false;
        // SimularItemsYBorrarDatos shows that the first flag gives five of each item and the
        // second erases saved progress, so passing false twice leaves the saved data as each test
        // sets it.
        Juego.Registrar(false, false);
    }

    /// <summary>
    /// Read again on every use, because a reload brings a new controller; NavegacionConTelonYSalir
    /// checks that Reintentar gives a different ControlNivel.
    /// </summary>
    static ControlGeneral General => ControlGeneral.singleton;
    static ControlNivel Nivel => ControlNivel.singleton;
    /// <summary>
    /// Single throws when there is no active component of type T or more than one, so a scene that
    /// holds a hidden or duplicated object fails the test here.
    /// </summary>
    static T Uno<T>() => UnityEngine.Object.FindObjectsOfType<T>().Single();
    /// <summary>
    /// Matched by GameObject name among active objects only, so a text whose object is inactive
    /// counts as missing and makes Single throw.
    /// </summary>
    static Text Texto(string nombre) => UnityEngine.Object.FindObjectsOfType<Text>().Single(t => t.gameObject.name == nombre);
    static Button Boton(string nombre) => UnityEngine.Object.FindObjectsOfType<Button>().Single(b => b.gameObject.name == nombre);
    /// <summary>
    /// Juego.Pulsar gives null for a press that went through, or a message such as "Item4 está
    /// desactivado\n" or "Siguiente no está a la vista\n" when the button is disabled or hidden.
    /// </summary>
    static void Pulsar(string boton) => Assert.Null(Juego.Pulsar(boton));

    /// <summary>Enters the level and starts its first word at full speed; no letters fall unless asked.</summary>
    static void Correr(bool letras = false)
    {
        Engine.Load("Nivel");
        Engine.Step();
        // Stops the spawner's repeated CrearLetra, so the only letters on the road are the ones
        // the test creates.
        if (!letras) Uno<Spawneador>().CancelInvoke("CrearLetra");
        Pulsar("Iniciar");
        // RondaDePalabra finds the speed between 2.8 and 3 once the first letters have fallen;
        // these 1.5 seconds let the run reach that speed before the test goes on.
        Engine.Run(1.5f);
    }

    /// <summary>Puts a copy of the prefab on the car, as if the car caught it.</summary>
    static GameObject EnElCarro(GameObject prefab)
    {
        var copia = UnityEngine.Object.Instantiate(prefab, Uno<CarControl>().transform.position, Quaternion.identity);
        Engine.Step();
        return copia;
    }

    static Letras Atrapar(string letra)
    {
        // The copy is placed on the car, so the next step treats it as caught.
        var copia = UnityEngine.Object.Instantiate(Uno<Spawneador>().letra, Uno<CarControl>().transform.position, Quaternion.identity);
        var letras = copia.GetComponent<Letras>();
        // Iniciar sets the letter before the step, so the catch is judged on the given letter and
        // not on the one the prefab holds.
        letras.Iniciar(letra);
        Engine.Step();
        return letras;
    }

    /// <summary>
    /// Relies on each correct catch moving GetLetraActual on to the next letter; the catch of the
    /// last letter sets enCarrera to false and ends the loop.
    /// </summary>
    static void CompletarPalabra()
    {
        while (General.enCarrera) Atrapar(General.GetLetraActual());
    }

    /// <summary>Completes this word and the rest of the level.</summary>
    static void GanarNivel()
    {
        CompletarPalabra();
        // indice counts from 0. With three words (Porcentaje shows "1 / 3"), the loop runs at
        // indice 0 and 1, and word 2 is completed inside it.
        while (Nivel.indice < Nivel.miConfiguracion.Palabras.Length - 1)
        {
            Pulsar("Siguiente");
            Engine.Step();
            Pulsar("Iniciar");
            CompletarPalabra();
        }
        // The last Siguiente, after the final word, opens the level's victory screen that the
        // tests then read.
        Pulsar("Siguiente");
        Engine.Step();
    }

    [Fact]
    public void TextoDeNivelDaPalabrasSinonimosDefinicionesYAyudas()
    {
        var configuracion = ScriptableObject.CreateInstance<Configuracion>();
        configuracion.texto = "casa (hogar): Lugar donde se vive|murcielago (quiróptero): Vuela de noche";
        configuracion.ConvertirDesdeTexto();
        Assert.Equal(new[] { "CASA", "MURCIELAGO" }, configuracion.Palabras.Select(p => p.palabra));
        Assert.Equal(new[] { "hogar", "quiróptero" }, configuracion.Palabras.Select(p => p.sinonimo));
        Assert.Equal("Vuela de noche", configuracion.Palabras[1].definicion.Trim());
        Assert.Equal(new[] { 2, 4 }, configuracion.Palabras.Select(p => p.ayudas.Length));
        // The help letters are indexes into the word, so each one must lie between 0 and the
        // word's length minus 1; for CASA that is 0 to 3.
        Assert.All(configuracion.Palabras, p => Assert.All(p.ayudas, a => Assert.InRange(a, 0, p.palabra.Length - 1)));

        configuracion.texto = "casa: sin sinónimo";
        // A line with no synonym in parentheses is expected to throw IndexOutOfRangeException
        // rather than yield a word.
        Assert.Throws<System.IndexOutOfRangeException>(configuracion.ConvertirDesdeTexto);
    }

    [Fact]
    public void MenuMuestraEstrellasYCargaSoloNivelesDesbloqueados()
    {
        // nivel is the highest unlocked level, and nivel1 is the star count kept for level 1.
        PlayerPrefs.SetInt("nivel", 2);
        PlayerPrefs.SetInt("nivel1", 3);
        Engine.Load("Menu");
        Engine.Step();
        var niveles = UnityEngine.Object.FindObjectsOfType<UINiveles>();
        // niveles[0] stands for level 1, which has 3 saved stars; level 2 has no stars yet but is
        // open, and level 3 stays locked.
        Assert.Equal("3 estrellas", niveles[0].imagenEstrellas.sprite.name);
        Assert.Equal("0 estrellas", niveles[1].imagenEstrellas.sprite.name);
        Assert.Equal("2", Texto("NumeroNivel2").text);
        Assert.False(niveles[1].imCandado.activeSelf);
        Assert.True(niveles[2].imCandado.activeSelf);
        Assert.Equal("Nivel3 está desactivado\n", Juego.Pulsar("Nivel3"));

        Pulsar("Nivel2");
        Engine.Run(1.5f);
        Assert.Equal("Nivel", Engine.scene);
        Assert.Equal("Nivel 2", Texto("NivelActual").text);
        // The loading screen's animator is shown and then hidden again during the load, in that
        // order.
        Assert.Equal(new[] { "visible=True", "visible=False" }, ControlEscenasLoading.singleton.miAnimator.history);
    }

    [Fact]
    public void RondaDePalabra()
    {
        Engine.Load("Nivel");
        Engine.Step();
        var palabra = Nivel.miConfiguracion.Palabras[0];
        Assert.All(new[] { Nivel.txtNivel, Nivel.txtNivel2, Nivel.txtNivel3, Nivel.txtNivel4 }, t => Assert.Equal("Nivel 1", t.text));
        Assert.Equal(palabra.definicion, Texto("Definicion").text);
        Assert.Equal("1 / 3", Texto("Porcentaje").text);
        // The word starts hidden as one "_ " per letter; a four-letter word gives "_ _ _ _ ".
        Assert.Equal(string.Concat(Enumerable.Repeat("_ ", palabra.palabra.Length)), Texto("Palabra").text);

        Pulsar("Iniciar");
        Engine.Step();
        // The mixer volume starts near -75 when the race begins and rises to between -5 and 0 once
        // letters are falling.
        Assert.InRange(General.AudioMix.audioMixer.values["volumen"], -75, -70);
        while (UnityEngine.Object.FindObjectsOfType<Letras>().Length < General.frecuencia) Engine.Step();
        Assert.InRange(General.velocidad, 2.8f, 3);
        Assert.InRange(General.AudioMix.audioMixer.values["volumen"], -5, 0);
        Assert.True(Uno<MovimientoCalle>().material.mainTextureOffset.y > 0);
        var letras = UnityEngine.Object.FindObjectsOfType<Letras>();
        Assert.All(letras, l => Assert.Contains(l.transform.position.x, new[] { -1f, 0, 1 }));
        // A letter made earlier has fallen further, so letters[0] sits below letters[1].
        Assert.True(letras[0].transform.position.y < letras[1].transform.position.y);
        // The letter at position frecuencia is the word's first letter, so the needed letter comes
        // along after that many spawns.
        Assert.Equal(palabra.palabra.Substring(0, 1), letras[General.frecuencia - 1].letra);
        // Removed so that none of them falls onto the car while it changes lanes.
        foreach (var l in letras) UnityEngine.Object.Destroy(l.gameObject);

        var carro = Uno<CarControl>().transform;
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(1);
        Engine.Press(KeyCode.LeftArrow);
        Engine.Run(1);
        // After two left presses the car sits at x -1, the left-most of the lanes checked above.
        Assert.Equal(-1, carro.position.x, 1);

        Atrapar(palabra.palabra.Substring(0, 1));
        Assert.StartsWith(palabra.palabra.Substring(0, 1), Texto("Palabra").text);
        var gasolina = Uno<ControlGasolina>().gasolinaActual;
        // Ñ is not the needed letter, so this catch is a mistake: one error, speed cut to almost
        // 0, 5 units of fuel lost and the car's "fall" trigger.
        Atrapar("Ñ");
        Assert.Equal(1, General.errores);
        Assert.InRange(General.velocidad, 0, 0.2f);
        Assert.Equal(gasolina - 5, Uno<ControlGasolina>().gasolinaActual, 1);
        Assert.Contains("fall", carro.GetComponent<Animator>().history);

        CompletarPalabra();
        Assert.False(General.enCarrera);
        Assert.Contains("victoria", General.AnimatorUI.history);
        int item = System.Array.IndexOf(General.nombres, Texto("ItemGanado").text);
        Assert.Equal(General.nombres[item], General.imgItem.sprite.name);
        // PlayerPrefs were cleared, so exactly one of the six item keys being 1 shows that a
        // finished word awards a single item, the one named on screen.
        Assert.Equal(new[] { item }, Enumerable.Range(0, 6).Where(i => PlayerPrefs.GetInt("item" + i, 0) == 1));
    }

    [Fact]
    public void SiguientePalabraSeAbreYElNivelSeGana()
    {
        Correr();
        CompletarPalabra();
        Pulsar("Siguiente");
        Engine.Step();
        var panel = Nivel.panel.transform;
        // One step after Siguiente, the panel is part-way through its scale animation; after half
        // a second it is at full size.
        Assert.InRange(panel.localScale.x, 0.01f, 0.99f);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.one, panel.localScale);
        Assert.Equal("2 / 3", Texto("Porcentaje").text);
        Assert.Equal(Nivel.miConfiguracion.Palabras[1].definicion, Texto("Definicion").text);

        Pulsar("Iniciar");
        GanarNivel();
        int letras = Nivel.miConfiguracion.Palabras.Sum(p => p.palabra.Length);
        Assert.Equal("3 estrellas", Uno<VictoriaNivel>().imgEstrellas.sprite.name);
        // With no errors, the money earned equals the total number of letters in the level's
        // words, and the game saves 3 stars and unlocks level 2.
        Assert.Equal(letras.ToString(), Texto("DineroGanado").text);
        Assert.Equal(3, PlayerPrefs.GetInt("nivel1", 0));
        Assert.Equal(letras, PlayerPrefs.GetInt("dinero", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("nivel", 1));
    }

    [Fact]
    public void EstrellasPorErroresGuardanLaMejorYElDineroSeSuma()
    {
        PlayerPrefs.SetInt("nivel1", 2);
        PlayerPrefs.SetInt("dinero", 7);
        Correr();
        // Four wrong letters give 1 star, yet nivel1 keeps the earlier 2, so only the best result
        // is saved, while the money is added to the earlier 7.
        for (int i = 0; i < 4; i++) Atrapar("Ñ");
        GanarNivel();
        Assert.Equal("1 estrellas", Uno<VictoriaNivel>().imgEstrellas.sprite.name);
        Assert.Equal(2, PlayerPrefs.GetInt("nivel1", 0));
        Assert.Equal(7 + General.score, PlayerPrefs.GetInt("dinero", 0));

        Engine.Load("Nivel");
        Engine.Step();
        Pulsar("Iniciar");
        Atrapar("Ñ");
        GanarNivel();
        // Replaying level 1 keeps nivel at 2, so a level already won unlocks nothing more.
        Assert.Equal(2, PlayerPrefs.GetInt("nivel1", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("nivel", 1));
    }

    [Fact]
    public void GasolinaSeGastaAvisaYSeAcaba()
    {
        Correr();
        var gasolina = Uno<ControlGasolina>();
        float antes = gasolina.gasolinaActual;
        Engine.Run(1);
        Assert.Equal(antes - 1, gasolina.gasolinaActual, 1);
        // The fuel slider shows the fraction left; with fuel at 90 of 100 the value is 0.9.
        Assert.Equal(gasolina.gasolinaActual / gasolina.gasolinaInicial, gasolina.slGasolina.value, 3);

        gasolina.gasolinaActual = gasolina.gasolinaInicial * 0.15f;
        // At 15 percent of the full tank, about three seconds bring the warning: the alarm sound
        // plays and the sinTiempo bool becomes true.
        Engine.Run(3.1f);
        Assert.True(gasolina.alarmaGasolina.isPlaying);
        Assert.Equal("sinTiempo=True", gasolina.animSinTiempo.history.Last());

        gasolina.gasolinaActual = 0.01f;
        float velocidad = General.velocidad;
        Engine.Run(0.5f);
        Assert.Contains("gameOver", General.AnimatorUI.history);
        // Running out of fuel sets off gameOver within half a second and lowers the speed, but the
        // race goes on for about one more second before enCarrera turns false; gameOver is
        // triggered only once.
        Assert.InRange(General.velocidad, 0.01f, velocidad - 1);
        Assert.True(General.enCarrera);
        Engine.Run(1);
        Assert.False(General.enCarrera);
        Assert.Single(General.AnimatorUI.history, "gameOver");
    }

    [Fact]
    public void ItemsSeGastanYActuan()
    {
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("item" + i, 1);
        // item2 is set to 2 because the test uses it twice; the others hold one each, and item4
        // has none, so its button starts disabled.
        PlayerPrefs.SetInt("item2", 2);
        Correr();
        Assert.Equal("1", Texto("CantidadItem0").text);
        Assert.False(Boton("Item4").interactable);
        var palabra = Nivel.miConfiguracion.Palabras[0].palabra;

        Pulsar("Item0");
        Engine.Step();
        Assert.Equal("0", Texto("CantidadItem0").text);
        Assert.False(Boton("Item0").interactable);
        // Item0 reveals the word's first letter and uses up its only unit, which disables the
        // button.
        Assert.StartsWith(palabra.Substring(0, 1), Texto("Palabra").text);

        var gasolina = Uno<ControlGasolina>();
        Pulsar("Item1");
        // Item1 drops a fuel item from above; the test moves it onto the car to catch it, which
        // adds 15 fuel and removes the item.
        var cayendo = Uno<Item>();
        Assert.Equal(TipoItem.gaolina, cayendo.tipo);
        float altura = cayendo.transform.position.y;
        Engine.Run(0.5f);
        Assert.True(cayendo.transform.position.y < altura);
        float antes = gasolina.gasolinaActual;
        cayendo.transform.position = Uno<CarControl>().transform.position;
        Engine.Step();
        Assert.Equal(antes + 15, gasolina.gasolinaActual, 0);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Item>());
        // A fuel item made below the road at y -5 is gone after one step and adds no fuel.
        var perdido = UnityEngine.Object.Instantiate(Uno<Spawneador>().items[1], new Vector3(1, -5, 0), Quaternion.identity);
        Engine.Step();
        Assert.True(perdido == null);
        Assert.Equal(antes + 15, gasolina.gasolinaActual, 0);

        Pulsar("Item2");
        Engine.Step();
        Assert.True(General.noErrores);
        var cronometro = Uno<Cronometro>();
        Assert.True(cronometro.miSlider.gameObject.activeSelf);
        Engine.Run(General.tiempoNoErrores / 2);
        Assert.InRange(cronometro.miSlider.value, 0.4f, 0.6f);
        Pulsar("Item2");
        // The second press halfway through restarts the no-errors timer: half a time plus 0.1 s
        // later it is still on, and only after another half does it end and hide the slider.
        Engine.Run(General.tiempoNoErrores / 2 + 0.1f);
        Assert.True(General.noErrores);
        Engine.Run(General.tiempoNoErrores / 2);
        Assert.False(General.noErrores);
        Assert.False(cronometro.miSlider.gameObject.activeSelf);

        // Item3 turns on highlighting and shows the timer slider again.
        Pulsar("Item3");
        Engine.Step();
        Assert.True(General.resaltar);
        Assert.True(cronometro.miSlider.gameObject.activeSelf);

        // All four items are now used up, item2 after its two presses, so every button is disabled
        // until the word's reward brings one of them back with a count of 1.
        Assert.All(Enumerable.Range(0, 4), i => Assert.False(Boton("Item" + i).interactable));
        CompletarPalabra();
        var ganado = Boton("Item" + System.Array.IndexOf(General.nombres, Texto("ItemGanado").text));
        Assert.True(ganado.interactable);
        Assert.Equal("1", ganado.GetComponent<BotonUIItem>().miTexto.text);
    }

    [Fact]
    public void LetraErradaSinErroresYResaltadoQueSeQuita()
    {
        Correr();
        General.ActivarNoErrores();
        float gasolina = Uno<ControlGasolina>().gasolinaActual;
        // With no-errors mode on, a wrong letter costs neither an error, speed nor fuel.
        Atrapar("Ñ");
        Assert.Equal(0, General.errores);
        Assert.NotEqual(0, General.velocidad);
        Assert.Equal(gasolina, Uno<ControlGasolina>().gasolinaActual, 1);

        General.ActivarResaltar();
        var palabra = Nivel.miConfiguracion.Palabras[0].palabra;
        var libre = UnityEngine.Object.Instantiate(Uno<Spawneador>().letra, new Vector3(1, 5, 0), Quaternion.identity).GetComponent<Letras>();
        libre.Iniciar(palabra.Substring(0, 1));
        var otra = UnityEngine.Object.Instantiate(Uno<Spawneador>().letra, new Vector3(-1, 5, 0), Quaternion.identity).GetComponent<Letras>();
        otra.Iniciar(palabra.Substring(1, 1));
        // With highlighting on, only a letter that matches the needed one gets the highlight
        // sprite.
        Assert.Equal(libre.imagenResaltado, libre.imagen.sprite);
        Assert.Equal(libre.imagenSinResaltar, otra.imagen.sprite);
        Atrapar(palabra.Substring(0, 1));
        // Once the first letter is caught, the needed letter changes, so after this step the free
        // copy of the first letter loses its highlight.
        Engine.Step();
        Assert.Equal(libre.imagenSinResaltar, libre.imagen.sprite);
    }

    [Fact]
    public void AyudasUnaVezPorPalabra()
    {
        PlayerPrefs.SetInt("item4", 2);
        PlayerPrefs.SetInt("item5", 2);
        Correr();
        var palabra = Nivel.miConfiguracion.Palabras[0];
        Pulsar("Item4");
        // Item4 reveals the letter at the word's first help index and uses one of its two units;
        // the button is then disabled for the rest of this word.
        Assert.Contains(palabra.palabra.Substring(palabra.ayudas[0], 1), Texto("Palabra").text);
        Assert.Equal("1", Texto("CantidadItem4").text);
        Assert.Equal("Item4 está desactivado\n", Juego.Pulsar("Item4"));
        Pulsar("Item5");
        Assert.Equal("Sinónimo: " + palabra.sinonimo, Texto("Sinonimo").text);
        Assert.False(Boton("Item5").interactable);

        Texto("Palabra").text = "sin cambio";
        // A second call during the same word leaves the text unchanged; the test writes a marker
        // first so that any rewrite would show.
        Nivel.MostrarAyudasLetras();
        Assert.Equal("sin cambio", Texto("Palabra").text);

        Engine.Run(1);
        Assert.False(Boton("Item4").interactable);
        // Siguiente stays hidden until the word is finished.
        Assert.Equal("Siguiente no está a la vista\n", Juego.Pulsar("Siguiente"));
        CompletarPalabra();
        Pulsar("Siguiente");
        Engine.Step();
        Assert.True(Boton("Item4").interactable);
        Assert.True(Boton("Item5").interactable);
        // The next word turns both help items on again and takes the synonym text away until Item5
        // is pressed once more.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.gameObject.name == "Sinonimo");
        Pulsar("Item5");
        Assert.Equal("Sinónimo: " + Nivel.miConfiguracion.Palabras[1].sinonimo, Texto("Sinonimo").text);
    }

    [Fact]
    public void TiendaCompraConElDineroGuardado()
    {
        PlayerPrefs.SetInt("dinero", 40);
        Engine.Load("Menu");
        Engine.Step();
        Assert.Equal("40", Texto("Dinero").text);
        Assert.Equal("30", Texto("Costo0").text);
        Pulsar("Comprar0");
        // The item costs 30, so buying it with 40 leaves 10 and saves one unit of item0.
        Assert.Equal(10, PlayerPrefs.GetInt("dinero", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("item0", 0));
        // The money and quantity texts show the new values only after about a second, not at once.
        Engine.Run(1.1f);
        Assert.Equal("10", Texto("Dinero").text);
        Assert.Equal("1", Texto("Cantidad0").text);
        // With 10 money left, Comprar0 is disabled while Comprar1 stays enabled.
        Assert.False(Boton("Comprar0").interactable);
        Assert.True(Boton("Comprar1").interactable);
    }

    [Fact]
    public void PausaCongelaLaCarreraYElMotor()
    {
        Correr(true);
        Engine.Run(1);
        var motor = Uno<CarControl>().GetComponent<AudioSource>();
        Pulsar("Pausa");
        Engine.Run(0.1f);
        // Pausing sets the time scale to 0 and pauses the engine sound; over two seconds, neither
        // the letter's height nor the fuel changes.
        Assert.Equal(0, Time.timeScale);
        Assert.False(motor.isPlaying);
        var letra = UnityEngine.Object.FindObjectsOfType<Letras>().First().transform;
        float altura = letra.position.y, gasolina = Uno<ControlGasolina>().gasolinaActual;
        Engine.Run(2);
        Assert.Equal(altura, letra.position.y);
        Assert.Equal(gasolina, Uno<ControlGasolina>().gasolinaActual);

        Pulsar("Continuar");
        Engine.Step();
        // Continuar puts the time scale back to 1 and plays the engine sound again, and the letter
        // falls further.
        Assert.Equal(1, Time.timeScale);
        Assert.True(motor.isPlaying);
        Assert.True(letra.position.y < altura);
    }

    [Fact]
    public void TutorialHastaQueNoSeVuelvaAMostrar()
    {
        Engine.Load("Nivel");
        Engine.Step();
        Pulsar("Cerrar");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Tutorial>());
        Engine.Load("Nivel");
        Engine.Step();
        // NoMostrar followed by Cerrar keeps the tutorial from appearing on later loads; Cerrar
        // alone hides it only for that load.
        Pulsar("NoMostrar");
        Pulsar("Cerrar");
        Engine.Load("Nivel");
        Engine.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Tutorial>());
    }

    [Fact]
    public void NavegacionConTelonYSalir()
    {
        Engine.Load("Nivel");
        Engine.Step();
        var telon = ControlEscenasLoading.singleton;
        var nivel = Nivel;
        Pulsar("Pausa");
        Engine.Run(0.1f);
        Pulsar("Reintentar");
        Engine.Run(1.5f);
        // Retrying from the pause menu reloads the level with the time scale back at 1.
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(nivel, Nivel);
        Pulsar("Menu");
        Engine.Run(1);
        // Leaving for the menu takes more than one second behind the loading screen, and the same
        // loading controller is still there after the load.
        Assert.Equal("Nivel", Engine.scene);
        Engine.Run(0.5f);
        Assert.Equal("Menu", Engine.scene);
        Assert.Same(telon, Uno<ControlEscenasLoading>());
        Pulsar("Salir");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SimularItemsYBorrarDatos()
    {
        Juego.Registrar(true, false);
        Engine.Load("Nivel");
        Engine.Step();
        // Registrar(true, false) gives five of every item, and each count shows "5".
        Assert.All(Enumerable.Range(0, 6), i => Assert.Equal("5", Texto("CantidadItem" + i).text));

        PlayerPrefs.SetInt("nivel", 3);
        PlayerPrefs.SetInt("tutorial", 1);
        Juego.Registrar(false, true);
        Engine.Load("Nivel");
        Engine.Step();
        // Registrar(false, true) erases saved progress: nivel is back at 1, items are at 0, and
        // the tutorial shows again though it had been turned off.
        Assert.Equal(1, PlayerPrefs.GetInt("nivel", 1));
        Assert.Equal("0", Texto("CantidadItem0").text);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Tutorial>());
    }
}
