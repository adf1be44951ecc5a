using UnityEngine;
using System.Collections;

public class DLCScriptController : MonoBehaviour
{
    public bool shouldStopMovement;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(stopMvement());
	}

	/// <summary>
	/// Checks once per second. The request stays pending until MovementFlag was actually true and
	/// has been cleared. Needs an object tagged TestObj that carries MovingObject.
	/// </summary>
	private IEnumerator stopMvement()
	{
		while (true)
		{
			if(this.shouldStopMovement)
			{
				GameObject testObject = GameObject.FindGameObjectWithTag("TestObj");
          		MovingObject mov = testObject.GetComponent<MovingObject> ();
				if(mov.MovementFlag)
				{
					mov.MovementFlag = false;
					shouldStopMovement = false;
				}
			}
			yield return new WaitForSeconds(1);
		}
	}


	// Update is called once per frame
	void Update ()
	{
	}
}
