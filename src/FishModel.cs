using UnityEngine;


/// <summary>
/// Holds no state or behaviour; every lifecycle method is empty.
/// </summary>
public class FishModel : MonoBehaviour
{
	// Use this for initialization
    private void Awake()
    {
        
    }

    private void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
