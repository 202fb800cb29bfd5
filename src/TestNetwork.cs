using NCMB;

using UnityEngine;


public class TestNetwork : MonoBehaviour {

	/// <summary>
	/// Serialized so each instance can set its stage in the Inspector.
	/// </summary>
	[SerializeField]
	int stageNum;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Space ) ) {
		}
	}
}
