/*
 * On Start, sets the renderer's sorting layer to UI or UIParticles according to sortLayer; the
 * renderer is reached through the ParticleSystem component, so one must be attached.
 */
using UnityEngine;

public enum SortLayers{
    ui,
    uiparticle
};

public class SortParticleLayer : MonoBehaviour {
    public SortLayers sortLayer = SortLayers.ui;

    void Start () {
        if(sortLayer == SortLayers.ui){
            GetComponent<ParticleSystem>().gameObject.GetComponent<Renderer>().sortingLayerName = "UI";
        }else if(sortLayer == SortLayers.uiparticle){
            GetComponent<ParticleSystem>().gameObject.GetComponent<Renderer>().sortingLayerName = "UIParticles";
        }
	}
}
