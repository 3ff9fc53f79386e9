/*
 * On Start, assigns the same renderQueue value to every material in targetMaterials, in array
 * order.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    public int renderQueue;

    public Material[] targetMaterials;

    private void Start()
    {
        for (int i = 0; i < this.targetMaterials.Length; i++)
        {
            this.targetMaterials[i].renderQueue = this.renderQueue;
        }
    }
}
