/*
 * Keeps one object alive across scene loads: each new copy marks itself persistent, then
 * immediately destroys every other copy, so the newest survives.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour 
{
	static DontDestroy _instance = null;
	
	void Awake() 
	{
		DontDestroyOnLoad(transform.gameObject);
		
		foreach(DontDestroy obj in FindObjectsOfType(typeof(DontDestroy)) as DontDestroy[])
			if(obj.gameObject != gameObject)
				DestroyImmediate(obj.gameObject);
			else
				_instance = obj;
	}
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
