using UnityEngine;
using System.Collections.Generic;

public class CaptureScreen : MonoBehaviour {
    private bool shouldCapture = false;
    private int counter = 0;
    private int captureLimit = 1;
    public List<Texture> capturedScreenList = new List<Texture>();

    /// <summary>
    /// OnPostRender runs after the camera has rendered, so ReadPixels reads the finished frame;
    /// each scheduled capture fires once.
    /// </summary>
    void OnPostRender(){
        if(shouldCapture){
            shouldCapture = false;
            Texture t2D = Capture(new Rect(0,0,Screen.width, Screen.height),0,0);
            // Once the list is full it works as a ring buffer: the slot at counter is overwritten, its
            // old texture destroyed, and counter wraps at captureLimit, e.g. limit 3 fills slots 0,
            // 1, 2, then 0 again.
            if(capturedScreenList.Count + 1 > captureLimit){
                Destroy(capturedScreenList[counter]);
                capturedScreenList.RemoveAt(counter);
                capturedScreenList.Insert(counter++,t2D);
                if(counter > captureLimit - 1){
                    counter = 0;
                }
            }else{
                capturedScreenList.Add(t2D);
            }
        }
    }

    public void SetCaptureLimit(int limit){
        captureLimit = limit;
    }

    public void SheduleCapture(){
        shouldCapture = true;
    }
		
    public static Texture Capture( Rect captureZone, int destX, int destY ){
        Texture2D backgroundTexture = new Texture2D((int)captureZone.width,(int)captureZone.height,TextureFormat.RGB24,false);
        backgroundTexture.ReadPixels(captureZone,destX,destY,false);
        backgroundTexture.Apply();
        return backgroundTexture;
    }
}
