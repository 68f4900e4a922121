/*
 * Plays the scenes that Escenas builds, using the same input lines the host reads, then checks
 * energies, positions, counts by tag, scene names and sound plays. Engine state is static and
 * shared: the object list, the frame clock and the energy counters outlive each test. For that
 * reason tests run one at a time, Cargar clears the counters before the load kills the old scene,
 * and Time.time keeps running from the previous test. Scene objects are reached by name or tag
 * through Find, which sees only active objects, while prefabs are reached through the components
 * that hold them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene that example/ builds and plays it with input lines, as a player would.
public class Juego
{
    /// <summary>
    /// Registrar runs again so every test has the builders and the invariant culture. The counters
    /// are zeroed before the load, so energy left by an earlier test cannot carry into the new
    /// scene.
    /// </summary>
    static void Cargar(string escena)
    {
        Escenas.Registrar();
        Energia.energy1 = Energia.energy2 = Nave.totalEnergy = 0;
        Escenas.Cargar(escena);
    }

    /// <summary>
    /// Each line must parse, so a mistyped line fails the test instead of quietly running no
    /// frames.
    /// </summary>
    static void Correr(params string[] lineas)
    {
        foreach (var linea in lineas)
            Assert.True(Escenas.Correr(linea));
    }

    /// <summary>
    /// Find gives null for a missing or inactive name, so these helpers throw
    /// NullReferenceException rather than returning a default.
    /// </summary>
    static T Buscar<T>(string nombre) => GameObject.Find(nombre).GetComponent<T>();
    static int Cuantos(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    static Vector3 Posicion(string nombre) => GameObject.Find(nombre).transform.position;

    /// <summary>
    /// The copy joins the scene at once, but its Start runs only in the next frame.
    /// </summary>
    static GameObject Poner(GameObject prefab, float x, float y, float z)
    {
        var o = Object.Instantiate(prefab);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    // Stops the enemy waves, so that only the enemies a test puts in play.
    static Enemigo SinOleadas()
    {
        var instanceador = Buscar<Instanceador>("Instanceador");
        instanceador.gameObject.SetActive(false);
        return instanceador.Enemigo.GetComponent<Enemigo>();
    }

    /// <summary>
    /// Sixty frames are 1.2 s of game time, after which the fade is clear. One press of energy2
    /// does not leave within the next 26 frames but does within 66, and holding energy1 also
    /// reaches Cortinilla.
    /// </summary>
    [Fact]
    public void ElTituloFundeYPasaALaCortinilla()
    {
        Cargar("EscenaInicial");
        Correr("60");
        Assert.True(Buscar<Fadeout>("FadeOut").N.color.a <= 0);
        Correr("1 energy2", "25");
        Assert.False(Buscar<Fadeout>("FadeOut").salir);
        Assert.Equal("EscenaInicial", Escenas.actual);
        Correr("40");
        Assert.Equal("Cortinilla", Escenas.actual);

        Cargar("EscenaInicial");
        Correr("10 energy1", "60");
        Assert.Equal("Cortinilla", Escenas.actual);
    }

    /// <summary>
    /// The film lasts 250 frames. At 10 + 250 frames after the load the scene has not changed, and
    /// 60 frames later it has; a press of energy1 after 60 frames ends it early.
    /// </summary>
    [Fact]
    public void LaCortinillaTerminaSolaOConUnBotonDeEnergia()
    {
        Cargar("Cortinilla");
        Correr("10");
        Assert.Equal(1, Buscar<AudioSource>("Pantalla").timesPlayed);
        Correr("250");
        Assert.Equal("Cortinilla", Escenas.actual);
        Correr("60");
        Assert.Equal("Escena 1", Escenas.actual);

        Cargar("Cortinilla");
        Correr("60", "1 energy1", "60");
        Assert.Equal("Escena 1", Escenas.actual);
    }

    [Theory]
    [InlineData("Gana")]
    [InlineData("Pierde")]
    public void LosFinalesVuelvenAlTitulo(string escena)
    {
        Cargar(escena);
        Correr("60", "1 energy1", "60");
        Assert.Equal("EscenaInicial", Escenas.actual);
    }

    /// <summary>
    /// Each line that holds a button gives one press, since GetButtonDown is true only on a line's
    /// first frame. Three lines with both buttons and one with energy1 alone make 4 presses for
    /// player 1, 3 for player 2 and 7 in total.
    /// </summary>
    [Fact]
    public void LasPulsacionesEnLaBolaSonLaEnergia()
    {
        Cargar("Escena 1");
        Correr("5 energy1 energy2", "5 energy1 energy2", "5 energy1 energy2", "5 energy1", "40");
        Assert.Equal((4, 3, 7), (Energia.energy1, Energia.energy2, Nave.totalEnergy));
        Correr("10 energy1", "40 energy1", "10");
        Assert.Equal((2, 0, 2), (Energia.energy1, Energia.energy2, Nave.totalEnergy));

        // Off the ball the energy drops at once.
        GameObject.Find("Jugador1").transform.position = new Vector3(-4, 1, 0);
        Correr("2");
        Assert.Equal(0, Nave.totalEnergy);
    }

    /// <summary>
    /// Two presses from each player and 70 idle frames bring the timer below 500 and light the
    /// thrusters. Once tiempoRestante is 0, the win takes more than 30 frames but at most 60.
    /// </summary>
    [Fact]
    public void LaEnergiaAvanzaLaNaveHastaGanar()
    {
        Cargar("Escena 1");
        var nave = Buscar<Nave>("Nave");
        Assert.False(nave.Propulsores.activeSelf);
        Correr("5 energy1 energy2", "5 energy1 energy2", "45", "25");
        Assert.True(nave.tiempoRestante < 500);
        Assert.Equal(400 - nave.tiempoRestante * 0.8f, nave.Navecita.rectTransform.localPosition.x, 3);
        Assert.True(nave.Propulsores.activeSelf);

        nave.tiempoRestante = 0;
        Correr("30");
        Assert.Equal("Escena 1", Escenas.actual);
        Correr("30");
        Assert.Equal("Gana", Escenas.actual);
    }

    /// <summary>
    /// With no energy the background still scrolls and the ball stays unturned. Three presses turn
    /// the ball and add more than 0.1 to the offset over the next 65 frames.
    /// </summary>
    [Fact]
    public void ElFondoSeDesplazaYLaBolaGiraConLaEnergia()
    {
        Cargar("Escena 1");
        var fondo = Buscar<MeshRenderer>("Fondo").material;
        var bola = GameObject.Find("bola_der").transform;
        Correr("50");
        Assert.True(fondo.mainTextureOffset.x > 0);
        Assert.Equal(0, bola.rotation.z);
        var antes = fondo.mainTextureOffset.x;
        Correr("5 energy1", "5 energy1", "5 energy1", "50");
        Assert.True(bola.rotation.z > 0);
        Assert.True(fondo.mainTextureOffset.x - antes > 0.1f);
    }

    /// <summary>
    /// The test waits for the first wave one frame at a time, up to 300 frames, and the enemy must
    /// appear near the radius-20 circle of spawn points. Setting the remaining time to 250 shortens
    /// the wave interval from 4 to 3.5.
    /// </summary>
    [Fact]
    public void LasOleadasSalenDeSeisPuntosCadaVezMasSeguido()
    {
        Cargar("Escena 1");
        for (int i = 0; i < 300 && Cuantos("Enemigo") == 0; i++)
            Correr("1");
        var p = GameObject.FindGameObjectsWithTag("Enemigo").Single().transform.position;
        Assert.InRange(System.MathF.Sqrt(p.x * p.x + p.z * p.z), 19.99f, 20.62f);

        var instanceador = Buscar<Instanceador>("Instanceador");
        Assert.Equal(4, instanceador.frecuenciaEnemigo, 3);
        Buscar<Nave>("Nave").tiempoRestante = 250;
        Correr("1");
        Assert.Equal(3.5f, instanceador.frecuenciaEnemigo, 3);
    }

    /// <summary>
    /// A lone enemy bullet placed high above is gone 105 frames later. An enemy copied 14 units out
    /// then closes to between 7.5 and 8 and stops, and its shot drops resistance from 50 to 48,
    /// leaving one explosion and no bullet in flight. The loop gives up after 600 frames if no hit
    /// comes.
    /// </summary>
    [Fact]
    public void LosEnemigosParanCercaYDisparanALaNave()
    {
        Cargar("Escena 1");
        var enemigo = SinOleadas();
        Poner(enemigo.Bala, 0, 30, 0);
        Correr("90");
        Assert.Equal(1, Cuantos("BalaEnemiga"));
        Correr("15");
        Assert.Equal(0, Cuantos("BalaEnemiga"));

        var nave = Buscar<Nave>("Nave");
        var e = Poner(enemigo.gameObject, 0, 1, 14);
        for (int i = 0; i < 600 && nave.resistencia == 50; i++)
            Correr("1");
        Assert.Equal(48, nave.resistencia);
        Assert.InRange(Vector3.Distance(e.transform.position, nave.transform.position), 7.5f, 8);
        Assert.Equal(Vector3.zero, e.GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, Cuantos("BalaEnemiga"));
        Assert.Single(Object.FindObjectsOfType<Explosion>());
    }

    /// <summary>
    /// The two enemies are 1 apart, so their 1-wide solid boxes do not overlap under the strict
    /// test, but their 3-wide triggers do. After 50 frames they must be more than 1.5 apart.
    /// </summary>
    [Fact]
    public void DosEnemigosQueSeTocanSeSeparan()
    {
        Cargar("Escena 1");
        var enemigo = SinOleadas().gameObject;
        var (a, b) = (Poner(enemigo, -0.5f, 1, 6).transform, Poner(enemigo, 0.5f, 1, 6).transform);
        Correr("50");
        Assert.True(b.position.x - a.position.x > 1.5f);
    }

    /// <summary>
    /// A bullet at (5, 0, 0) is inside the 12-wide Nave box, and each hit costs 2: 50 becomes 48,
    /// giving a bar of 48 / 50 = 0.96. The camera shakes and is back at 0 three frames later. From
    /// 44 the hit reaches 42 and kills Hamster5, showing Caras[4]; the hamster smokes, rises,
    /// squeaks once and is destroyed within 310 frames.
    /// </summary>
    [Fact]
    public void CadaImpactoCuestaResistenciaYUnHamster()
    {
        Cargar("Escena 1");
        var bala = SinOleadas().Bala;
        var nave = Buscar<Nave>("Nave");
        var camara = GameObject.Find("Main Camera").transform;
        Poner(bala, 5, 0, 0);
        Correr("1");
        Assert.Equal(48, nave.resistencia);
        Assert.Equal(0.96f, nave.Barra.localScale.x, 3);
        Assert.NotEqual(0, camara.localPosition.x);
        Correr("3");
        Assert.Equal(0, camara.localPosition.x);

        nave.resistencia = 44;
        Poner(bala, 5, 0, 0);
        Correr("1");
        var hamster = Buscar<Hamsters>("Hamster5");
        Assert.True(hamster.muerto);
        Assert.True(nave.Caras[4].activeSelf);
        Correr("2");
        Assert.True(hamster.Humo.activeSelf);
        Assert.True(hamster.transform.position.y > 1);
        Assert.Equal(1, hamster.GetComponent<AudioSource>().timesPlayed);
        Correr("310");
        Assert.True(hamster == null);
    }

    /// <summary>
    /// Each row sets the resistance before a hit of 2. Going from 44 to 42 kills the first hamster
    /// and 40 to 38 kills no more, then reaching 32, 22, 12 and 0 each kills one, five in all. With
    /// the time also at 0, the final hit leads to Pierde, not Gana.
    /// </summary>
    [Fact]
    public void UnHamsterMuereEn42_32_22_12YCeroYPerderVaAntesQueGanar()
    {
        Cargar("Escena 1");
        var bala = SinOleadas().Bala;
        var nave = Buscar<Nave>("Nave");
        foreach (var (antes, muertos) in new[] { (50f, 0), (44f, 1), (40f, 1), (34f, 2), (24f, 3), (14f, 4), (2f, 5) })
        {
            nave.resistencia = antes;
            Poner(bala, 5, 0, 0);
            Correr("310");
            Assert.Equal(muertos, nave.Caras.Count(c => c.activeSelf));
        }
        Assert.Equal(0, Cuantos("Hamster"));

        nave.tiempoRestante = 0;
        Poner(bala, 5, 0, 0);
        Correr("60");
        Assert.Equal("Pierde", Escenas.actual);
    }

    /// <summary>
    /// At speed 3 for 50 frames of 0.02 s, Jugador1 moves 3 units from x = -1 to 2 and faces +x,
    /// while Jugador2 stays idle at (1, 1, 0). Moved to x = 8, past the Nave's 6.5 edge, the player
    /// falls; particles show within 100 frames, and the player is back at (0, 1, 0) 200 frames
    /// later.
    /// </summary>
    [Fact]
    public void LosJugadoresCaminanYReaparecenAlCaer()
    {
        Cargar("Escena 1");
        SinOleadas();
        Correr("50 Horizontal1=1");
        var jugador = GameObject.Find("Jugador1").transform;
        Assert.Equal(2, jugador.position.x, 2);
        Assert.Equal(1, jugador.forward.x, 3);
        Assert.Equal("Camina", jugador.GetComponent<Animator>().lastTrigger);
        Assert.Equal(new Vector3(1, 1, 0), Posicion("Jugador2"));
        Assert.Equal("Idle", Buscar<Animator>("Jugador2").lastTrigger);

        jugador.position = new Vector3(8, 1, 0);
        Correr("100");
        Assert.True(Buscar<Respaw>("Respawn").particulas.activeSelf);
        Correr("200");
        Assert.Equal(new Vector3(0, 1, 0), jugador.position);
    }

    /// <summary>
    /// Horizontal2 at 0.25 for 10 frames moves the player 0.25 × 3 × 0.2 = 0.15 from x = 1. The
    /// one-frame line lets the new input take effect before the position is read, and the next 10
    /// frames with the same small input must not move the player at all.
    /// </summary>
    [Fact]
    public void DentroDeLaZonaMuertaElJugadorSeDetiene()
    {
        Cargar("Escena 1");
        Correr("10 Horizontal2=0.25");
        Assert.Equal(1.15f, Posicion("Jugador2").x, 3);
        Correr("1 Vertical2=0.2 Horizontal2=-0.15");
        var antes = Posicion("Jugador2");
        Correr("10 Vertical2=0.2 Horizontal2=-0.15");
        Assert.Equal(antes, Posicion("Jugador2"));
        Assert.Equal("Idle", Buscar<Animator>("Jugador2").lastTrigger);
    }

    /// <summary>
    /// The bullet must leave at speed 10 along z, which is what one AddForce of 500 gives in a 0.02
    /// s frame, toward the enemy at (-1, 1, 6) in front of Jugador1. Only Jugador1's sound plays;
    /// one hit leaves the enemy with resistance 2, the third destroys it, and the explosions are
    /// gone 50 frames later.
    /// </summary>
    [Fact]
    public void LosDisparosDestruyenAlEnemigoAlTercerImpacto()
    {
        Cargar("Escena 1");
        var enemigo = Poner(SinOleadas().gameObject, -1, 1, 6);
        Correr("1 Fire1");
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Bala").Single().GetComponent<Rigidbody>().velocity.z, 3);
        Correr("49");
        Assert.Equal((1, 0), (Buscar<AudioSource>("Jugador1").timesPlayed, Buscar<AudioSource>("Jugador2").timesPlayed));
        Assert.Equal(2, enemigo.GetComponent<Enemigo>().resistencia);
        Assert.Single(Object.FindObjectsOfType<Explosion>());
        Correr("1 Fire1", "49", "1 Fire1", "49");
        Assert.True(enemigo == null);
        Assert.Equal(2, Object.FindObjectsOfType<Explosion>().Length);
        Correr("50");
        Assert.Empty(Object.FindObjectsOfType<Explosion>());
    }

    /// <summary>
    /// The bullet keeps steering toward the first enemy at x = 6 when a second appears farther off
    /// at x = -7, so its x speed still rises. An enemy 3 away at z = -3 is nearer, takes over and
    /// turns the bullet toward -z.
    /// </summary>
    [Fact]
    public void LaBalaSigueAlEnemigoFijadoSalvoQueLlegueOtroMasCerca()
    {
        Cargar("Escena 1");
        var enemigo = SinOleadas().gameObject;
        var bala = Poner(Buscar<Press_Space_to_Fire>("Jugador1").Bullet, 0, 2, 0).GetComponent<Rigidbody>();
        Poner(enemigo, 6, 2, 0);
        Correr("1");
        Poner(enemigo, -7, 2, 0);
        var antes = bala.velocity;
        Correr("1");
        Assert.True(bala.velocity.x > antes.x);
        Poner(enemigo, 0, 2, -3);
        antes = bala.velocity;
        Correr("1");
        Assert.True(bala.velocity.z < antes.z);
    }

    /// <summary>
    /// Hamster1 first heads for its point at x = 4, and after 600 frames it is on its way back.
    /// </summary>
    [Fact]
    public void LosHamstersRecorrenSusPuntosEnBucle()
    {
        Cargar("Escena 1");
        SinOleadas();
        var hamster = Buscar<Rigidbody>("Hamster1");
        Correr("100");
        Assert.True(hamster.velocity.x > 0);
        Correr("500");
        Assert.True(hamster.velocity.x < 0);
    }

    /// <summary>
    /// The ball's sound starts only between 45 and 65 frames after a press, and it stops replaying
    /// once Jugador1 is off the ball.
    /// </summary>
    [Fact]
    public void LaBolaSuenaMientrasHayEnergia()
    {
        Cargar("Escena 1");
        var sonido = Buscar<AudioSource>("Musica");
        Correr("5 energy1", "40");
        Assert.Equal(0, sonido.timesPlayed);
        Correr("20");
        Assert.Equal(1, sonido.timesPlayed);
        GameObject.Find("Jugador1").transform.position = new Vector3(-4, 1, 0);
        Correr("2");
        var veces = sonido.timesPlayed;
        Correr("10");
        Assert.Equal(veces, sonido.timesPlayed);
    }

    /// <summary>
    /// Walking at speed 5 for 50 frames covers about 5 units, a jump lifts the character above 1.5,
    /// and it lands within 50 frames. Turning right faces +x, and 200 frames forward (20 units)
    /// carry it past the floor's 10.5 edge, so it drops below 0.
    /// </summary>
    [Fact]
    public void ElPersonajeCaminaGiraSaltaYCae()
    {
        Cargar("Player");
        var personaje = GameObject.Find("Personaje").transform;
        var control = personaje.GetComponent<CharacterController>();
        Correr("50 Vertical=1");
        Assert.Equal(4.9f, personaje.position.z, 2);
        Assert.True(control.isGrounded);
        Correr("10 Jump");
        Assert.True(personaje.position.y > 1.5f);
        Correr("50");
        Assert.True(control.isGrounded);
        Correr("10 Horizontal=1");
        Assert.True(personaje.forward.x > 0);
        Correr("200 Vertical=1");
        Assert.True(personaje.position.y < 0);
    }
}
