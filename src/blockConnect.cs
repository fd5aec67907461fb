using UnityEngine;
/// <summary>
/// Sits beside a FixedJoint2D that it only ever switches off.
/// </summary>
public class blockConnect : MonoBehaviour {
    bool test;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
        if (!gameObject.GetComponent<blockConnect>()) gameObject.GetComponent<FixedJoint2D>().enabled=false;
    }
    void OnCollisionEnter2D(Collision2D c)
    {
    }
    
}
