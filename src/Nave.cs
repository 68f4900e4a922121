using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Holds the ship's state. resistencia starts at ten per Hamster found at Start, and each
/// BalaEnemiga hit removes 2 and shakes the camera through movCam. totalEnergy, written by Energia,
/// shows the thrusters and wears down tiempoRestante. Each frame scales the health bar and moves
/// the Navecita icon; below zero health or at zero time it fades out and loads Pierde or Gana.
/// </summary>
public class Nave : MonoBehaviour
{
    public static int totalEnergy= 0;
    public float resistencia;
    GameObject[] HamstersL;
    public Transform Barra;
    public GameObject[] Caras;
    float resistenciaInicial;
    public GameObject Explosion;
    public int inte = 2;
    public float tiempoRestante = 500;
    public Image Navecita;
    public float ultimaResta = 0;
    public float duracionNivel = 1;
    public GameObject Propulsores;

    void Start()
    {
        HamstersL = GameObject.FindGameObjectsWithTag("Hamster");
        resistencia = HamstersL.Length*10;
        resistenciaInicial = resistencia;
    }

    void Update()
    {
        Propulsores.SetActive(totalEnergy>0);
        if (resistencia / resistenciaInicial >= 0)
            Barra.localScale = new Vector3(resistencia / resistenciaInicial, 1, 1);

        // Progress only counts while ultimaResta is under a second old; Energia sets it
        // when a player steps onto the ball, and each counted frame renews it.
        if (Time.time - ultimaResta < 1)
        {
            // int over float yields a float rate: energy 8 with duracionNivel 1 removes 2 per
            // second, so 500 lasts 250 s.
            tiempoRestante-=(totalEnergy / (4 * duracionNivel) * Time.deltaTime);
            ultimaResta = Time.time;
        }

        if (resistencia < 0)
        {
            GameObject.Find("FadeOut").GetComponent<Fadeout>().apagar = true;
            if (GameObject.Find("FadeOut").GetComponent<Fadeout>().salir)
                SceneManager.LoadScene("Pierde");
        }
        else if (tiempoRestante <= 0)
        {
            GameObject.Find("FadeOut").GetComponent<Fadeout>().apagar = true;
            if (GameObject.Find("FadeOut").GetComponent<Fadeout>().salir)
                SceneManager.LoadScene("Gana");
        }

        // The icon slides from x 0 at tiempoRestante 500 to x 400 at 0.
        Navecita.rectTransform.localPosition = new Vector3(400-tiempoRestante*0.8f, 0, 0);
    }

    private void OnCollisionEnter(Collision c)
    {
        if(c.gameObject.tag == "BalaEnemiga")
        {
            resistencia -= 2f;
            Camera.main.GetComponent<movCam>().Temblar(inte);
            // With five Hamsters resistencia starts at 50, so 2-point hits land exactly on 42, 32,
            // 22, 12 and 0, each marking the last found Hamster muerto. Caras is indexed by the
            // remaining count, so it needs one entry per Hamster.
            if(resistencia == 42f || resistencia == 32f || resistencia == 22 || resistencia == 12 || resistencia <= 0)
            {
                HamstersL = GameObject.FindGameObjectsWithTag("Hamster");
                if (HamstersL.Length > 0)
                {
                    HamstersL[HamstersL.Length - 1].GetComponent<Hamsters>().muerto = true;
                    GameObject Exp = Instantiate(Explosion);
                    Exp.transform.position = HamstersL[HamstersL.Length - 1].transform.position;
                    Exp.transform.rotation = HamstersL[HamstersL.Length - 1].transform.rotation;
                    Caras[HamstersL.Length - 1].SetActive(true);
                }
            }
        }
    }
}
