using UnityEngine;

/// <summary>
/// Shakes the camera. Temblar resets ciclo and sets intensidad; Update then offsets x by plus or
/// minus intensidad * deltaTime * 0.2 for three frames before snapping back to posINI.
/// </summary>
public class movCam : MonoBehaviour
{
    public float intensidad;
    private Vector3 posINI;
    private float x=0;
    private bool xMov=false;
    private int ciclo = 0;
    public bool activar = true;
    void Start()
    {
        posINI = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (activar)
            temblor();

        // ciclo reaching 3 ends the shake; with intensity 2 at 60 fps each offset is about 0.0067
        // units.
        if (ciclo > 2)
        {
            activar = false;
            transform.localPosition = posINI;
        }
        else
        {
            activar = true;
        }
    }

    public void Temblar(int inten)
    {
        ciclo = 0;
        intensidad = inten;
    }

    private void temblor()
    {
        if (intensidad > 0)
        {
            xMov = !xMov;
            if (xMov)
            {
                x = intensidad * Time.deltaTime * 0.2f;
            }
            else
            {
                x = (-intensidad) * Time.deltaTime * 0.2f;
            }
            Vector3 pos = new Vector3(posINI.x + x, posINI.y, posINI.z);
            transform.localPosition = pos;
            ciclo++;
        }
    }
}
