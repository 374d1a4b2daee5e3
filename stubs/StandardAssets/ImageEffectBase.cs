// Replacement for the engine's Standard Assets ImageEffectBase (not the original): the effect's
// shader, set by the host, and a material made from it on first use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null)
                m_Material = new Material(shader);
            return m_Material;
        }
    }
}
