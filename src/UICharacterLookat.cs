/*
 * Empty component: Start and Update have no body.
 */
using UnityEngine;

public class UICharacterLookat : MonoBehaviour
{    
    void Start()
    {
    	
    }

    void Update()
    {
       
    }
}
