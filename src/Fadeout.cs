using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Fades the Image N from opaque to clear at vel alpha per second when the scene opens. Once
/// another script sets apagar it fades back to opaque, and reaching full alpha raises salir, which
/// the scene scripts poll before loading the next scene.
/// </summary>
public class Fadeout : MonoBehaviour
{
    public Image N;
    public bool EnNegro = true;
    public float vel=1;
    public bool apagar = false;
    public bool salir = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (EnNegro && !apagar)
        {
            if (N.color.a > 0)
            {
                N.color = new Vector4(N.color.r, N.color.g, N.color.b, N.color.a - vel * Time.deltaTime);
            }
            else
            {
                EnNegro = false;
            }
        }

        // apagar takes over from the fade-in, so a fade-out requested midway starts from the
        // current alpha.
        if (apagar)
        {
            if (N.color.a < 1)
            {
                N.color = new Vector4(N.color.r, N.color.g, N.color.b, N.color.a + vel * Time.deltaTime);
            }
            else
            {
                salir = true;
            }
        }
    }
}
