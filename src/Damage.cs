using UnityEngine;

public class Damage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The string must match the method name; the object is removed one second after Start.
        Invoke("DestroyThis",1);   
    }

    void DestroyThis(){
        Destroy(gameObject);
    }

}
