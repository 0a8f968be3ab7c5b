/*
 * Scrolls a texture on one of this object's materials by adding uvAnimationRate per second to its
 * offset each frame.
 */
#region Namespaces

#endregion

using UnityEngine;

public class ScrollBehaviour : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    public int materialIndex;
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        uvOffset += (uvAnimationRate*Time.deltaTime);
        // The offset keeps growing while the renderer is hidden, so scrolling carries on from
        // where it would be.
        if (renderer.enabled)
        {
            renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
