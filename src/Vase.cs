/*
 * Vase target worth 30 points and 2.0 time. It plays the GrassCat sound at full volume before each
 * slice goes to the base class.
 */
using UnityEngine;

public class Vase : SliceableObject {
  
  public override int score {
		get { return 30; }
	}

	public override float time {
		get { return 2.0f; }
	}

  protected override void OnBeforeSlice (int _sliceCount, Vector3[] _points)
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("GrassCat",1f);
		base.OnBeforeSlice (_sliceCount, _points);
	}
}
