/*
 * Sets blocks.isRangeSup when a Groud-tagged collider enters this trigger and clears it when any
 * other collider enters.
 */
using UnityEngine;

public class skill6 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Groud")
        {
            
            Debug.Log("Vidna");
            blocks.isRangeSup = true;
        }
        else
        {
            blocks.isRangeSup = false;
        }
    }
}
