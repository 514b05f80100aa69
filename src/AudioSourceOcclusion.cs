/*
 * Each frame casts a line from mListener to this object against the mMask layers. While anything
 * blocks it, the AudioSource's maxDistance eases toward mOcclusionDistance; otherwise it eases
 * back to the value captured in Start. mListener must be assigned.
 */
using UnityEngine;

public class AudioSourceOcclusion : MonoBehaviour 
{
	private Transform mTransform = null;
	private AudioSource mAudioSource = null;
	
	public Transform mListener = null;
	
	public LayerMask mMask;
	
	public float mOcclusionDistance = 5;
	public float mFadeSpeed = 10;

	private float m_fMaxDistance;
	
	// Use this for initialization
	void Start ()
	{
		mTransform = transform;
		mAudioSource = GetComponent<AudioSource>();

		m_fMaxDistance = mAudioSource.maxDistance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float fNewMaxDist;
		if( Physics.Linecast( mListener.position, mTransform.position, mMask.value ) )
		{
			fNewMaxDist = mOcclusionDistance;
		}
		else
		{
			fNewMaxDist = m_fMaxDistance;
		}
		
		// With mFadeSpeed 10 at 60 fps, each frame moves maxDistance by about 0.17 units.
		mAudioSource.maxDistance = Mathf.MoveTowards( mAudioSource.maxDistance, fNewMaxDist, Time.deltaTime * mFadeSpeed );
	}
}
