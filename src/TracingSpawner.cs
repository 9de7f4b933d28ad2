/*
 * Shows a set of child renderers at full opacity with a sound on spawn. After Dead is called, it
 * fades them out by 0.1 alpha per frame, then destroys itself. childRenderers must hold at least
 * one renderer, since the first one's alpha drives both fades.
 */
using UnityEngine;

public class TracingSpawner : MonoBehaviour {
    private bool initKey;
    private bool deadKey;
    
    public Renderer[] childRenderers;
    
    // Use this for initialization
    void Start () {
        initKey = false;
        deadKey = false;
        SetChildRenderersColor(1);

        GLOBAL.PlayFX("CG_Full_Path",false);
        
    }

    // Update is called once per frame
    void Update () {
        if(Time.timeScale == 0)return;

        if(initKey){
            if(childRenderers[0].material.color.a<1){
                SetChildRenderersColor(childRenderers[0].material.color.a+0.1f);
            }else{
                initKey = false;
            }
        }

        if(deadKey){
            // From full opacity this takes about ten unpaused frames.
            if(childRenderers[0].material.color.a>0){
                SetChildRenderersColor(childRenderers[0].material.color.a-0.1f);
            }else{
                Destroy(gameObject);
                deadKey = false;
            }
        }
    }

    public void Dead(){
        deadKey = true;
    }

    void SetChildRenderersColor(float alpha){
        foreach(Renderer r in childRenderers){
            r.material.color = new Color(1, 1, 1, alpha);
        }
    }
}
