using UnityEngine;

public class ModifiedExpouse : MonoBehaviour
{
    public Material material;
    public float exposureWeight = 0.5f;  // Valor deseado para _EmissionExposureWeight en el material

    /// <summary>
    /// Reapplies the weight every frame, so Inspector edits take effect live. With no material, the
    /// error is logged once per frame.
    /// </summary>
    void Update()
    {
        // Asegúrate de que el material se asigna en el Inspector
        if (material != null)
        {
            material.SetFloat("_EmissionExposureWeight", exposureWeight);
        }
        else
        {
            Debug.LogError("Material no asignado en el script.");
        }
    }
}
