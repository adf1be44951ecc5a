/*
 * Drives a soldier's Animator through one integer parameter, "Anim", using the named state codes.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour {

	public const int A_RUN = 0;
	public const int A_IDLE = 1;
	public const int A_FIRE_POSE = 2;
	public const int A_FIRE = 3;
	public const int A_SITIDLE = 4;
	public const int A_DEATHSTANDING = 10;
	public const int A_DEATHSITTING = 11;

	protected Animator animator;

	protected int lastAnimState;

	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
		animator.SetInteger("Anim",A_RUN);
	}

	public void setAnimState(int state)
	{
		// A sitting death that follows a run becomes a standing death; for example, state 11 after
		// RUN plays 10.
		if (state == A_DEATHSITTING)
		{
			if (lastAnimState == A_RUN)
				state = A_DEATHSTANDING;
		}
		animator.SetInteger("Anim",state);
		lastAnimState = state;
	}

	void OnEnable()
	{
		// Resetting on enable makes a re-enabled soldier count as running again.
		lastAnimState = A_RUN;
	}

	// Update is called once per frame
	void Update () {
	}
}
