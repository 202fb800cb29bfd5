using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each frame calls OnPlayerApproach on the registered objects the player has come within
/// approachDistance of, until the call returns true.
/// </summary>
public class PlayerApproachObserver : SingletonMonoBehaviour<PlayerApproachObserver> {

	[SerializeField]
	private Transform m_Player = null;

	private List<IPlayerApproach> m_Events = new List<IPlayerApproach>();

	public void AddApproachEvent(IPlayerApproach _event) {
		if (!m_Events.Contains(_event)) {
			m_Events.Add(_event);
		}
	}

	public void RemoveApproachEvent(IPlayerApproach _event) {
		m_Events.Remove(_event);
	}

	void Update() {
		if (Pauser.isPause || m_Player == null) {
			return;
		}
		float playerZ = m_Player.position.z;
		foreach (IPlayerApproach e in m_Events.ToArray()) {
			// Destroyed objects (a section that was replaced) drop out of the list.
			if ((e as Object) == null) {
				m_Events.Remove(e);
			} else if (e.positionZ - playerZ <= e.approachDistance && e.OnPlayerApproach()) {
				m_Events.Remove(e);
			}
		}
	}
}
