/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerManager : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
      
    }
   
}
