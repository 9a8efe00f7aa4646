/*
 * Unity behaviour with a private child-transform list; its start, update, drag and press handlers
 * have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;

public class KXAbsListView : MonoBehaviour
{

    private List<Transform> ChildList = new List<Transform>();
    
    void Start()
    {
      
    }

    void Update()
    {

    }

    void OnDrag(Vector2 delta)
    {
    }

    void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            
        }
        else
        {
           
        }
    }
}
