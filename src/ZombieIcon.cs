/*
 * Makes an icon follow a target without being its child. Awake detaches the icon, turns it 180
 * degrees about Y, stores its offset from the target (the parent if none is set) and deactivates
 * it.
 */
using UnityEngine;

public class ZombieIcon : MonoBehaviour
{
	public Transform	TargetTransform;
	
	protected Vector3 _targetOffset;
	protected Vector3 _basePosition;
	
	private void Awake()
	{
		//detaching from parent, must follow manually
		if (TargetTransform == null)
		{
			TargetTransform = transform.parent;
		}
		transform.parent = null;
		transform.rotation = Quaternion.Euler(0, 180, 0);
		_targetOffset = transform.position - TargetTransform.position;
		
		gameObject.SetActive(false);
	}

	private void Start()
	{
		SubClassStart();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// This only computes the position; subclasses use it in SubClassUpdate.
		_basePosition = TargetTransform.position + _targetOffset;
		
		SubClassUpdate();
	}
	
	public virtual void SubClassStart(){}
	public virtual void SubClassUpdate(){}
}
