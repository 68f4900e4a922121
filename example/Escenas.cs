// The host's part: the scenes and prefabs the scripts load by name, built in code, and what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Every scene is a builder registered with SceneManager under the name a script loads. Correr then
/// drives the frames, and every 50th frame it prints the scene name, the fade alpha, the scene's
/// estado text and how often each AudioSource has played.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Name of the last scene built. It is set only after the builder has run, so during a frame
    /// that loads a scene it still names the old one.
    /// </summary>
    public static string actual;
    /// <summary>
    /// Status text for the printout. It is reset to empty before each build, so a scene that sets
    /// none prints nothing extra.
    /// </summary>
    static Func<string> estado;
    /// <summary>
    /// Frames run since the process started, counted over all lines and scenes. It is never reset,
    /// so the print rhythm carries across lines and scene loads.
    /// </summary>
    static int cuadros;
    /// <summary>
    /// Largest sideways camera offset seen since the last printout, so a shake lasting a few frames
    /// between prints is still reported.
    /// </summary>
    static float temblor;

    /// <summary>
    /// The invariant culture makes float.TryParse and the printed numbers use a dot, so
    /// "Horizontal1=0.25" reads as 0.25 under any system culture. Calling this again only replaces
    /// the builders, so tests can call it before every load.
    /// </summary>
    public static void Registrar()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Escena("EscenaInicial", () => Fundido().AddComponent<EscenaInicial>());
        Escena("Cortinilla", Cortinilla);
        Escena("Escena 1", Escena1);
        Escena("Gana", () => Fundido().AddComponent<CargarJuego>());
        Escena("Pierde", () => Fundido().AddComponent<CargarJuego>());
        Escena("Player", Personaje);
    }

    /// <summary>
    /// SceneManager runs this at the end of a frame, after killing every object. That order lets
    /// estado be reset before construir may set it, and actual changes only once the new objects
    /// exist.
    /// </summary>
    static void Escena(string nombre, Action construir) => SceneManager.Register(nombre, () =>
    {
        estado = () => "";
        construir();
        actual = nombre;
        Console.WriteLine("escena: " + nombre);
    });

    /// <summary>
    /// LoadScene only queues the name. The single frame run here builds the scene at its end, and
    /// that same frame still updates the old scene's objects and advances Time by 0.02.
    /// </summary>
    public static void Cargar(string escena)
    {
        SceneManager.LoadScene(escena);
        PlayerLoop.Frame();
    }

    // One input line: "N button... Axis=value..." runs N frames with those buttons pressed and axes held.
    public static bool Correr(string linea)
    {
        // A line such as "5 energy1 Horizontal2=0.25" gives n = 5, the button energy1 and the axis
        // Horizontal2 at 0.25. A line without a leading integer is refused before anything is
        // held.
        var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var ejes = new Dictionary<string, float>();
        if (partes.Length == 0 || !int.TryParse(partes[0], out var n))
            return false;
        foreach (var p in partes.Skip(1).Where(p => p.Contains('=')))
        {
            // A bad number after '=' also returns false before Input.Hold, so the previous line's
            // buttons and axes stay in force. If an axis is named twice, the last value wins.
            if (!float.TryParse(p[(p.IndexOf('=') + 1)..], out var valor))
                return false;
            ejes[p[..p.IndexOf('=')]] = valor;
        }
        // Input is set once per line. A button is down only in the first of the n frames, since
        // each frame's end clears it, but it stays held in all of them; n = 0 sets the input but
        // runs no frame.
        Input.Hold(partes.Skip(1).Where(p => !p.Contains('=')), ejes);
        for (int i = 0; i < n; i++)
        {
            PlayerLoop.Frame();
            // Camera.main is looked up every frame because a scene change inside the loop replaces
            // the camera. A scene without a camera leaves temblor as it is.
            var camara = Camera.main;
            if (camara != null)
                temblor = Math.Max(temblor, Math.Abs(camara.transform.localPosition.x));
            // Printing follows the global count, not the line: "60" then "40" prints after the
            // 50th and the 100th frame.
            if (++cuadros % 50 == 0)
            {
                // A scene without an active FadeOut makes the whole chain null, and the alpha then
                // prints blank.
                var fundido = GameObject.Find("FadeOut")?.GetComponent<Fadeout>().N.color.a;
                Console.WriteLine($"t={Time.time:0} escena=\"{actual}\" alpha={fundido:0.00} {estado()} sonidos="
                    + string.Join(",", Object.FindObjectsOfType<AudioSource>().Select(a => $"{a.name}:{a.timesPlayed}")));
                temblor = 0;
            }
        }
        return true;
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are local to padre; with no padre they
    /// are world coordinates.
    /// </summary>
    static GameObject Obj(string nombre, float x = 0, float y = 0, float z = 0, string tag = "Untagged", GameObject padre = null)
    {
        var o = new GameObject(nombre) { tag = tag };
        o.transform.SetParent(padre?.transform);
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// Builds an opaque black Image named FadeOut, the name Correr looks up, with a Fadeout whose N
    /// points back to the Image.
    /// </summary>
    static GameObject Fundido()
    {
        var fundido = Obj("FadeOut").AddComponent<Image>();
        fundido.color = new Color(0, 0, 0, 1);
        fundido.gameObject.AddComponent<Fadeout>().N = fundido;
        return fundido.gameObject;
    }

    /// <summary>
    /// Sizes are full widths. Overlaps compares twice the centre distance with the sum of the
    /// sizes, so two 1-wide boxes touch only when their centres are less than 1 apart.
    /// </summary>
    static Collider Caja(GameObject o, float x, float y, float z, bool trigger = false)
    {
        var c = o.AddComponent<Collider>();
        c.size = new Vector3(x, y, z);
        c.isTrigger = trigger;
        return c;
    }

    static Rigidbody Cuerpo(GameObject o, bool gravedad)
    {
        var r = o.AddComponent<Rigidbody>();
        r.useGravity = gravedad;
        return r;
    }

    /// <summary>
    /// The object is built inactive, so Find, tag searches and the frame loop skip it until
    /// something calls SetActive(true).
    /// </summary>
    static GameObject Oculto(string nombre, GameObject padre = null)
    {
        var o = Obj(nombre, padre: padre);
        o.SetActive(false);
        return o;
    }

    static string V(Vector3 v) => $"({v.x:0.00},{v.y:0.00},{v.z:0.00})";

    /// <summary>
    /// At 0.02 s a frame, the 5-second film plays for 250 frames once something calls its Play.
    /// </summary>
    static void Cortinilla()
    {
        Fundido();
        var pantalla = Obj("Pantalla");
        var pelicula = new MovieTexture { name = "intro", duration = 5 };
        pantalla.AddComponent<MeshRenderer>().material.mainTexture = pelicula;
        pantalla.AddComponent<AudioSource>().clip = new AudioClip { name = "intro" };
        pantalla.AddComponent<Video>();
        estado = () => $"pelicula={pelicula.isPlaying}";
    }

    /// <summary>
    /// Prefabs are made first because later components hold them. Prefab takes each one and its
    /// children out of the scene's list, so they never run and only their Instantiate copies are
    /// found or counted.
    /// </summary>
    static void Escena1()
    {
        Fundido();
        var explosion = Obj("Explosion").Prefab();
        explosion.AddComponent<Explosion>().tiempoMuerte = 1;

        var balaEnemiga = Obj("BalaEnemiga", tag: "BalaEnemiga").Prefab();
        Cuerpo(balaEnemiga, false);
        Caja(balaEnemiga, .2f, .2f, .2f);
        balaEnemiga.AddComponent<Bala>().Exp = explosion;

        var bala = Obj("Bala", tag: "Bala").Prefab();
        Cuerpo(bala, false);
        Caja(bala, .2f, .2f, .2f);
        var balaJugador = bala.AddComponent<BalaJugador>();
        balaJugador.Exp = explosion;
        balaJugador.distanciaMinima = 10;

        // The enemy gets a solid 1-wide box, a 3-wide trigger and a Cañon child one unit ahead. It
        // becomes a prefab only after the child exists, so the child leaves the scene with it.
        var enemigo = Obj("Enemigo", tag: "Enemigo");
        Cuerpo(enemigo, false);
        Caja(enemigo, 1, 1, 1);
        Caja(enemigo, 3, 3, 3, true);
        var e = enemigo.AddComponent<Enemigo>();
        (e.Bala, e.Explos, e.Cañon) = (balaEnemiga, explosion, Obj("Cañon", 0, 0, 1, padre: enemigo).transform);
        (e.velMov, e.velocidadDisparo, e.distanciaNave, e.frecuenciaDisparo) = (0.02f, 5, 8, 3);
        enemigo.Prefab();

        var nave = Obj("Nave", tag: "Nave");
        // The Nave box has no Rigidbody, so the players land on it. Its top is at 0.5, so a 1-high
        // player rests with its centre at y = 1, and only while |x| < 6.5 and |z| < 3.5.
        Caja(nave, 12, 1, 6);
        var n = nave.AddComponent<Nave>();
        n.Barra = Obj("Barra").transform;
        n.Navecita = Obj("Navecita").AddComponent<Image>();
        n.Caras = Enumerable.Range(1, 5).Select(i => Oculto("Cara" + i)).ToArray();
        n.Explosion = explosion;
        n.Propulsores = Oculto("Propulsores");
        n.duracionNivel = 0.1f;

        // Five hamsters sit at z = -2 to 2, each starting at x = -4 with a pair of points at x =
        // -4 and x = 4 on its own row. They have bodies without gravity and no collider.
        var hamsters = Enumerable.Range(1, 5).Select(i =>
        {
            var h = Obj("Hamster" + i, -4, 1, i - 3, "Hamster");
            Cuerpo(h, false);
            var c = h.AddComponent<Hamsters>();
            c.puntos = new[] { Obj("Punto", -4, 1, i - 3).transform, Obj("Punto", 4, 1, i - 3).transform };
            c.Humo = Oculto("Humo", h);
            var a = h.AddComponent<AudioObject>();
            (a.MusicSource, a.MusicClip) = (h.AddComponent<AudioSource>(), new AudioClip { name = "chillido", length = 1 });
            return c;
        }).ToArray();

        // Players start at x = -1 and x = 1, already inside bola_der and standing on the Nave.
        // Every component on a player gets the same indice string.
        var jugadores = new[] { "1", "2" }.Select(indice =>
        {
            var j = Obj("Jugador" + indice, indice == "1" ? -1 : 1, 1, 0, "Player");
            Cuerpo(j, true);
            Caja(j, 1, 1, 1);
            var p = j.AddComponent<Playeraux>();
            (p.indice, p.speed) = (indice, 3);
            j.AddComponent<Energia>().indice = indice;
            var f = j.AddComponent<Press_Space_to_Fire>();
            (f.indice, f.Bullet, f.Bullet_Emitter, f.Bullet_Forward_Force) = (indice, bala, Obj("Emisor", 0, 0, 1, padre: j), 500);
            var m = j.AddComponent<AudioManager>();
            (m.indice, m.MusicSource, m.MusicClip) = (indice, j.AddComponent<AudioSource>(), new AudioClip { name = "disparo" });
            // The Animator is returned so that estado can print each player's last trigger.
            return j.AddComponent<Animator>();
        }).ToArray();

        // bola_der is a 4-wide trigger centred on x = 0. A 1-wide player overlaps it only while
        // |x| < 2.5, so a player moved to x = -4 is off it.
        var bola = Obj("bola_der", 0, 1.5f, 0);
        Caja(bola, 4, 2, 4, true);
        var fondo = Obj("Fondo", 0, -5, 20).AddComponent<MeshRenderer>();
        fondo.gameObject.AddComponent<Escenario>();
        Caja(Obj("ZonaDeGuerra", tag: "ZonaDeGuerra"), 34, 10, 34, true);

        var instanceador = Obj("Instanceador").AddComponent<Instanceador>();
        (instanceador.Enemigo, instanceador.frecuenciaEnemigo) = (enemigo, 4);
        // Six spawn points lie on a circle of radius 20, 60 degrees apart: i = 0 is at (0, 1, 20)
        // and i = 1 at about (17.32, 1, 10). Each point is turned to face the centre.
        var puntos = Enumerable.Range(0, 6).Select(i =>
        {
            var (x, z) = (20 * MathF.Sin(i * MathF.PI / 3), 20 * MathF.Cos(i * MathF.PI / 3));
            var p = Obj("Punto" + (i + 1), x, 1, z).transform;
            p.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
            return p;
        }).ToArray();
        (instanceador.punto1, instanceador.punto2, instanceador.punto3) = (puntos[0], puntos[1], puntos[2]);
        (instanceador.punto4, instanceador.punto5, instanceador.punto6) = (puntos[3], puntos[4], puntos[5]);

        var respawn = Obj("Respawn", 0, 3, 0).AddComponent<Respaw>();
        respawn.particulas = Obj("Particulas", padre: respawn.gameObject);
        var camara = Obj("Main Camera", 0, 10, -15, "MainCamera");
        camara.AddComponent<Camera>();
        camara.AddComponent<movCam>();
        var musica = Obj("Musica").AddComponent<Audiobola>();
        (musica.MusicSource, musica.MusicClip) = (musica.gameObject.AddComponent<AudioSource>(), new AudioClip { name = "bola", length = 1 });

        // The bola value is 2·atan2(z, w) in degrees, which is the angle of a turn about z alone.
        // Destroyed hamsters count as dead, because a destroyed component compares equal to null.
        estado = () => $"energy1={Energia.energy1} energy2={Energia.energy2} totalEnergy={Nave.totalEnergy} "
            + $"tiempoRestante={n.tiempoRestante:0.0} resistencia={n.resistencia} barra={n.Barra.localScale.x:0.00} "
            + $"navecita={n.Navecita.rectTransform.localPosition.x:0.0} propulsores={n.Propulsores.activeSelf} "
            + $"fondo={fondo.material.mainTextureOffset.x:0.000} bola={2 * MathF.Atan2(bola.transform.rotation.z, bola.transform.rotation.w) * 180 / MathF.PI:0.0} "
            + $"enemigos={GameObject.FindGameObjectsWithTag("Enemigo").Length} balasEnemigas={GameObject.FindGameObjectsWithTag("BalaEnemiga").Length} "
            + $"balas={GameObject.FindGameObjectsWithTag("Bala").Length} hamsters={hamsters.Count(h => h != null && !h.muerto)} "
            + $"muertos={hamsters.Count(h => h == null || h.muerto)} hamstersX={string.Join(",", hamsters.Where(h => h != null).Select(h => $"{h.transform.position.x:0.0}"))} caras={n.Caras.Count(c => c.activeSelf)} "
            + $"explosiones={Object.FindObjectsOfType<Explosion>().Length} particulas={respawn.particulas.activeSelf} "
            + string.Join(" ", jugadores.Select(a => $"{a.name}={V(a.transform.position)} anim={a.lastTrigger}"))
            + $" camara={temblor:0.000}";
    }

    /// <summary>
    /// The 1-high floor at y = -0.5 has its top at 0, so the 2-high controller starting at y = 1
    /// stands on it. The floor has no Rigidbody, which StandOn requires of a ground.
    /// </summary>
    static void Personaje()
    {
        Caja(Obj("Suelo", 0, -0.5f, 0), 20, 1, 20);
        var personaje = Obj("Personaje", 0, 1, 0);
        var control = personaje.AddComponent<CharacterController>();
        control.size = new Vector3(1, 2, 1);
        personaje.AddComponent<Player>().speed = 5;
        estado = () => $"personaje={V(personaje.transform.position)} grounded={control.isGrounded}";
    }
}
