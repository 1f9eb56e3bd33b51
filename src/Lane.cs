/*
 * Reports the object found by a box cast along the lane, caching it and casting again only once
 * TimeSinceLastUpdate reaches 1.
 */
using UnityEngine;

public class Lane : MonoBehaviour
{
    public LayerMask RaycastLayer;
    public Transform RaycastOrigin;
    public BoxCollider2D RaycastBox;
    public GameObject lastHitObject;
    public Window JanelaDaLinha;
    TimeSince TimeSinceLastUpdate;
    public BoxCollider2D SpawnArea;
    



   void Update(){
        

    }
    
      public GameObject HitObject{
        get{
            // Until then the cached reference is returned as is, even if that object has been
            // destroyed since.
            if(TimeSinceLastUpdate < 1)
                return lastHitObject;

            // The cast is given the box collider's size, the lane's z rotation, RaycastOrigin's
            // right direction, 8 and RaycastLayer; a miss stores null.
            var hit = ExtDebug.BoxCast(RaycastOrigin.position, RaycastBox.size,transform.rotation.eulerAngles.z,RaycastOrigin.right, 8, RaycastLayer);
            
            if (hit){
               
                lastHitObject = hit.transform.gameObject;
            }
            else{
                
                lastHitObject = null;
            }
         TimeSinceLastUpdate=0;
            return lastHitObject;
                
        }
     }



}
