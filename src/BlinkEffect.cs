using UnityEngine;

public class BlinkEffect : MonoBehaviour
{
    public Material targetMaterial;
    public Color glowColor = Color.yellow;
    public float blinkSpeed = 5f;        // Velocidad de la intermitencia
    public float maxIntensity = 50f;     // Intensidad máxima del emissionValue
    public float minIntensity = 0f;      // Intensidad mínima (puede ser más negativa para más intermitencia)

    private float emissionValue;
    private bool increasing = true;

    void Update()
    {
        // Ajustar el valor de emission entre minIntensity y maxIntensity para crear un efecto de intermitencia
        if (increasing)
        {
            // The value can overshoot maxIntensity by one frame's step before reversing, e.g. 49.9
            // + 0.1 = 50.0 at 60 fps with speed 5.
            emissionValue += Time.deltaTime * blinkSpeed;
            if (emissionValue >= maxIntensity)
            {
                increasing = false;
            }
        }
        else
        {
            emissionValue -= Time.deltaTime * blinkSpeed;
            // Starting at zero with minIntensity 0 gives a full cycle of 50/5 = 10 seconds each
            // way.
            if (emissionValue <= minIntensity)
            {
                increasing = true;
            }
        }

        // Actualizar el color de emisión
        targetMaterial.SetColor("_EmissionColor", glowColor * emissionValue);
    }
}
