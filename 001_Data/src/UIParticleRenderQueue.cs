/*
 * Runs once in Awake and gives the renderer material of each active ParticleSystem under this
 * object the queue mRendererQueue, 3000 by default; children added later are not changed.
 */
using UnityEngine;

public class UIParticleRenderQueue : MonoBehaviour
{
    public int mRendererQueue = 3000;

    void Awake()
    {
        ParticleSystem[] particleSystems = this.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem items in particleSystems)
        {
            items.GetComponent<Renderer>().material.renderQueue = mRendererQueue;
        }
    }
}
